/*
 * Checks how entries become HTML: the main view through AppDataFormater, the mini view through
 * MiniDataFormater, and user keywords in both. The tests also cover how the panel menu of the main
 * window changes block widths, and which stylesheet copy XSLStylesheet reads. The tests share the
 * program's singletons through MbeApp. Each test that changes a setting, a book flag or the
 * current keyword puts it back in a finally block, and each test that writes a user stylesheet
 * deletes it, so the other tests see the defaults.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using TordaRa.Properties;
using Xunit;

namespace TordaRa.Tests
{
    public class DisplayTests
    {
        public DisplayTests()
        {
            World.Ensure();
        }

        // Not static fields: the program's singletons must not be touched before World is set up.
        private static string UserXsl
        {
            // Path of the user stylesheet copy for EnCs01 in the settings folder. Tests that may
            // write it delete it afterwards.
            get { return MbeSettings.SettingsDir + "EnCs01.xsl"; }
        }

        private static Keyword Dog()
        {
            return (Keyword)MbeApp.appSearcher.Search("dog", null).primaries[0];
        }

        [Fact]
        public void EntryShowsItsBlocksWordsAndMediaIcons()
        {
            // With no mark and no phrase the entry is formatted plainly. Formatting also fills
            // appHtmlParser and multimediaDataLoader as a side effect, which the last three
            // asserts read.
            string html = AppDataFormater.DataToXml(Dog(), null, null);

            Assert.Contains("<div id=\"LEFT-BLOCK\"", html);
            Assert.Contains("<h2><span class=\"SEARCHED\">dog</span> </h2>", html);
            Assert.Contains("<span class=\"P\"><span class=\"SEARCHED\">pes</span>", html);
            Assert.Contains("<div id=\"RIGHT-BLOCK\"", html);
            Assert.Contains("<div id=\"MEDIA-BLOCK\"", html);
            Assert.Contains("<span class=\"P-BLOCK\">psí dny</span>", html);
            Assert.Contains("<span class=\"F-BLOCK\">hot dog</span>", html);
            // The icon carries the media file and its book's file name, so that a later click can
            // find the bank to extract from.
            string icon = "<img id=\"VID\" file=\"dog.mp3\" book=\"" + World.EnCs01 + "\"";
            Assert.Contains(icon, html);
            Assert.Contains("<img id=\"images\"", html);
            // Assert.Single shows that exactly one pronunciation icon was collected for dog, and
            // that its markup starts with the icon tag above.
            Assert.StartsWith(icon, (string)Assert.Single(MbeApp.appHtmlParser.Pronunciations));
            Assert.True(MbeApp.appHtmlParser.ContainsImage);
            Assert.Equal(new object[] { "dog1.png", "dog2.png" }, MbeApp.multimediaDataLoader.ImagesFileNamesList.ToArray());
        }

        [Fact]
        public void MarkedPhraseIsHighlightedAndRepeatedInTheTopBlockOfBooksThatHaveOne()
        {
            Keyword dog = Dog();
            // Mark "F" with text "dog days" highlights that phrase. In the entry body its headword
            // part shows as "~" (see the next assert), while the top block repeats the phrase with
            // the full word.
            string html = AppDataFormater.DataToXml(dog, "F", "dog days");

            Assert.Contains("<div class=\"TOP-BLOCK\"><span class=\"MARKED\"><span class=\"F\"><span class=\"SEARCHED\">dog</span> " +
                "<span class=\"SEARCHED\">days</span> </span><span class=\"P\"><span class=\"SEARCHED\">psí</span>", html);
            Assert.Contains("<span class=\"MARKED\"><span class=\"F\"><span class=\"SEARCHED\">~</span> <span class=\"SEARCHED\">days</span>", html);

            // DisplayTopBlock belongs to the shared book object, so it is set back in finally even
            // if formatting throws.
            dog.KeywordBook.DisplayTopBlock = false;
            try
            {
                html = AppDataFormater.DataToXml(dog, "F", "dog days");
            }
            finally
            {
                dog.KeywordBook.DisplayTopBlock = true;
            }
            // Without the top block the phrase is still marked in the body.
            Assert.DoesNotContain("<div class=\"TOP-BLOCK\">", html);
            Assert.Contains("<span class=\"MARKED\"><span class=\"F\">", html);
        }

        [Fact]
        public void MiniEntryWrapsEachTranslationWholeInsideItsTranslationAndKeepsThePronunciation()
        {
            // The mini view keeps the whole translation "psí dny" inside one P span and keeps the
            // pronunciation icon.
            string html = MiniDataFormater.MiniDataToXml(Dog());

            Assert.Contains("<span class=\"P\"><span class=\"SEARCHED\">psí dny</span>", html);
            Assert.Contains("<img id=\"VID\" file=\"dog.mp3\" book=\"" + World.EnCs01 + "\"", html);

            // An entry ending in a section mark shows; one whose book file is gone shows nothing.
            Keyword beVerb = (Keyword)MbeApp.appSearcher.Search("být", null).primaries[0];
            Assert.Contains("to be", AppDataFormater.DataToXml(beVerb, null, null));
            // A fresh Book whose file does not exist makes both the mini and the main formatter
            // return null instead of throwing.
            beVerb.KeywordBook = new Book();
            beVerb.KeywordBook.FileName = Path.Combine("Dictionaries", "Gone01.mbk");
            Assert.Null(MiniDataFormater.MiniDataToXml(beVerb));
            Assert.Null(AppDataFormater.DataToXml(beVerb, null, null));
        }

        [Fact]
        public void UserKeywordShowsInTheMainAndTheMiniViewEvenWithAnAmpersand()
        {
            // The line break in the translation should come out as <br /> in the main view. The
            // second keyword checks that "&" is escaped to "&amp;" in both views.
            UserKeyword puppy = NewUserKeyword("puppy", "štěně\r\nmladý pes");
            UserKeyword rnd = NewUserKeyword("R&D", "výzkum & vývoj");

            string html = AppDataFormater.UserDataToXml(puppy);
            Assert.Contains("<h2>puppy</h2>", html);
            Assert.Contains("<span class=\"P\">štěně<br />mladý pes</span>", html);

            html = MiniDataFormater.UserMiniDataToXml(puppy);
            Assert.Contains("<span class=\"H\">puppy</span>", html);
            Assert.Contains("<span class=\"P\">štěně", html);

            Assert.Contains("výzkum &amp; vývoj", AppDataFormater.UserDataToXml(rnd));
            Assert.Contains("výzkum &amp; vývoj", MiniDataFormater.UserMiniDataToXml(rnd));
        }

        [Fact]
        public void PanelsMenuSavesWidthsThatThePageThenUses()
        {
            Keyword dog = Dog();
            Keyword current = MbeApp.appSearcher.CurrentKeyword;
            MbeSettings settings = MbeApp.settings;
            // The four shared display flags are saved in this order and restored by index in
            // finally.
            bool[] flags = { settings.DisplayRightBlock, settings.DisplayMediaBlock, settings.DisplayTranslationsBlock, settings.DisplayPhrasesBlock };
            try
            {
                World.WithMainWindow(delegate(TordaRaMainFrm main)
                {
                    // With no book entry shown there are no panels to set.
                    MbeApp.appSearcher.CurrentKeyword = null;
                    ContextMenuStrip menu = World.Field<ContextMenuStrip>(main, "dataDisplayWebBrowserConMnuStrip");
                    menu.Show(new System.Drawing.Point());
                    menu.Close();
                    // Opening the context menu while CurrentKeyword is null leaves the Panels item
                    // disabled.
                    Assert.False(World.Field<ToolStripMenuItem>(main, "panelsToolStripMenuItem").Enabled);

                    // The page is refreshed with Back and Forward left as they were.
                    MbeApp.appSearcher.Search("dog", main);
                    MbeApp.appSearcher.Search("cat", main);
                    World.Call(main, "historyBackToolStripSplitBtn_ButtonClick", main, EventArgs.Empty);
                    int back = MbeApp.history.HistoryBackList.Count;
                    World.Call(main, "hideMediaToolStripMenuItem_Click", main, EventArgs.Empty);
                    Assert.Equal("cat", ((Keyword)Assert.Single(MbeApp.history.HistoryForwardList)).Title);
                    Assert.Equal(back, MbeApp.history.HistoryBackList.Count);
                    string html = AppDataFormater.DataToXml(dog, null, null);
                    Assert.DoesNotContain("id=\"MEDIA-BLOCK\"", html);
                    Assert.Contains("<div id=\"TRANSLATIONS-BLOCK\"", html);
                    // With media hidden and the other blocks still shown, the left block keeps 68%
                    // width.
                    Assert.Contains("<div id=\"LEFT-BLOCK\" style=\"float:left;width:68%;\"", html);

                    World.Call(main, "hideAllToolStripMenuItem_Click", main, EventArgs.Empty);
                    html = AppDataFormater.DataToXml(dog, null, null);
                    // Hiding every panel removes the right block and widens the left one to 100%.
                    Assert.Contains("<div id=\"LEFT-BLOCK\" style=\"float:left;width:100%;\"", html);
                    Assert.DoesNotContain("id=\"RIGHT-BLOCK\"", html);

                    World.Call(main, "showAllToolStripMenuItem_Click", main, EventArgs.Empty);
                    html = AppDataFormater.DataToXml(dog, null, null);
                    Assert.Contains("<div id=\"LEFT-BLOCK\" style=\"float:left;width:68%;\"", html);
                    // Show all brings back the 68% left block, the full-width media block and the
                    // phrases block.
                    Assert.Contains("<div id=\"MEDIA-BLOCK\" style=\"width:100%;overflow:hidden;\"", html);
                    Assert.Contains("<div id=\"PHRASES-BLOCK\"", html);

                    // A toggle follows the flags that all books share, not the shown book's
                    // stylesheet: media hidden on dog is shown again from pes.
                    World.Call(main, "hideMediaToolStripMenuItem_Click", main, EventArgs.Empty);
                    Keyword pes = (Keyword)MbeApp.appSearcher.Search("pes", main).primaries[0];
                    World.Call(main, "hideMediaToolStripMenuItem_Click", main, EventArgs.Empty);
                    // The first toggle turned media off while dog was shown. The second, made
                    // after the CsEn01 entry pes was searched, turned it back on, because both
                    // toggles act on one shared flag.
                    Assert.True(settings.DisplayMediaBlock);
                    Assert.Contains("<div id=\"MEDIA-BLOCK\"", AppDataFormater.DataToXml(pes, null, null));
                });
            }
            finally
            {
                MbeApp.appSearcher.CurrentKeyword = current;
                settings.DisplayRightBlock = flags[0];
                settings.DisplayMediaBlock = flags[1];
                settings.DisplayTranslationsBlock = flags[2];
                settings.DisplayPhrasesBlock = flags[3];
                // Deletes the user stylesheet copies that the panel actions may have written for
                // both books.
                File.Delete(UserXsl);
                File.Delete(MbeSettings.SettingsDir + "CsEn01.xsl");
            }
        }

        [Fact]
        public void StylesheetIsTakenFromTheUserCopyElseTheWorkFolderCopyElseTheTemplate()
        {
            // Work-folder copy of the book's stylesheet. It is written inside the test and deleted
            // in finally.
            string workXsl = Path.Combine(World.Work, "Settings", "EnCs01.xsl");
            XSLStylesheet stylesheet = new XSLStylesheet();
            string template = File.ReadAllText(Path.Combine(World.Work, "Settings", "BookLikeTemplate.xsl"));
            try
            {
                stylesheet.LoadXslStylesheet("EnCs01.xsl");
                // Before any copy is written, the width comes from the template's "width:68%".
                Assert.Equal(68, stylesheet.ExplorerLeftBlockWidth);

                // ExplorerLeftBlockWidth is read from the left block style, so a work copy with
                // 50% wins over the template.
                File.WriteAllText(workXsl, template.Replace("float:left;width:68%;", "float:left;width:50%;"));
                stylesheet.LoadXslStylesheet("EnCs01.xsl");
                Assert.Equal(50, stylesheet.ExplorerLeftBlockWidth);

                // A user copy with 40% wins over the work copy, which is still present.
                File.WriteAllText(UserXsl, template.Replace("float:left;width:68%;", "float:left;width:40%;"));
                stylesheet.LoadXslStylesheet("EnCs01.xsl");
                Assert.Equal(40, stylesheet.ExplorerLeftBlockWidth);
            }
            finally
            {
                File.Delete(workXsl);
                File.Delete(UserXsl);
            }
        }

        [Fact]
        public void BrokenUserStylesheetIsReportedAndKept()
        {
            // A truncated stylesheet that cannot be parsed as XSL.
            File.WriteAllText(UserXsl, "<xsl:stylesheet");
            try
            {
                XSLStylesheet stylesheet = new XSLStylesheet();
                // CloseMessageBox gives back the text of the message box that loading shows, which
                // must be the invalid-file message.
                Assert.Equal(Messages.mInvalidFile, World.CloseMessageBox(() => stylesheet.LoadXslStylesheet("EnCs01.xsl")));
                // Saving afterwards leaves the broken user file as it was.
                stylesheet.SaveStylesheets("EnCs01.xsl");
                Assert.Equal("<xsl:stylesheet", File.ReadAllText(UserXsl));
            }
            finally
            {
                File.Delete(UserXsl);
            }
        }

        /// <summary>
        /// Builds a user keyword only in memory. Its book path is formed from the user dictionaries
        /// folder and the user file extension, and no file is created here.
        /// </summary>
        private static UserKeyword NewUserKeyword(string index, string translation)
        {
            UserKeyword keyword = new UserKeyword();
            keyword.Index = index;
            keyword.Translation = translation;
            keyword.KeywordBook = new Book();
            keyword.KeywordBook.FileName = MbeSettings.UserDictionariesDir + "Mine" + MbeSettings.MbuFileExtension;
            return keyword;
        }
    }
}
