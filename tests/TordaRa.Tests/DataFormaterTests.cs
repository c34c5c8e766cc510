/*
 * Checks two static helpers of DataFormater: turning a display document into HTML with an XSL
 * stylesheet, and reading one stored entry back from a book file. EntryLoader derives from
 * DataFormater so that the test can call LoadData from inside a derived type.
 */
using System.IO;
using TordaRa.Data;
using TordaRa.Logic;
using Xunit;

namespace TordaRa.Tests
{
    public class DataFormaterTests
    {
        public DataFormaterTests()
        {
            World.Ensure();
        }

        private class EntryLoader : DataFormater
        {
            internal static string Load(Keyword keyword)
            {
                // LoadData reads the entry from the keyword's book file, starting at the byte
                // offset DataPos and reading DataLen bytes.
                return LoadData(keyword.KeywordBook.FileName, keyword.DataPos, keyword.DataLen);
            }
        }

        [Fact]
        public void ConvertToHtmlTransformsWithTheTemplateAndGivesNullWithoutOne()
        {
            string xml = "<DataToDisplay><LEFT-BLOCK><H2>dog</H2><P><SEARCHED>pes</SEARCHED></P></LEFT-BLOCK></DataToDisplay>";

            string html = DataFormater.ConvertToHtml(xml, Path.Combine(World.Work, "Settings", "BookLikeTemplate.xsl"));

            Assert.Contains("<div id=\"LEFT-BLOCK\"", html);
            Assert.Contains("<span class=\"SEARCHED\">pes</span>", html);
            // A stylesheet path that does not exist gives null rather than an exception.
            Assert.Null(DataFormater.ConvertToHtml(xml, Path.Combine(World.Work, "Settings", "Missing.xsl")));
        }

        [Fact]
        public void LoadDataGivesBackTheStoredEntry()
        {
            Keyword dog = (Keyword)MbeApp.appSearcher.Search("dog", null).primaries[0];

            // The raw entry keeps its own tag markers, and only its opening is compared.
            Assert.StartsWith("<H>dog<VID>dog.mp3<I>dog1.png<I>dog2.png<TI>zool.<P>pes<EOB>", EntryLoader.Load(dog));
        }
    }
}
