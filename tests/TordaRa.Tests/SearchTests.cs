/*
 * Checks the main and mini searchers. For the main search it covers the result lists (primaries,
 * phrases, translations, amendments, users), accent-free retry, Czech word endings, word
 * splitting, the substring setting, and browsing book and user headwords. It also covers search
 * within one book and lookup of a file in a media bank. The Search helper attaches to the shared
 * searcher's three events for one call only, and records into the lists of this test instance.
 * xUnit creates a new instance for each test, so these lists start empty every time.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using TordaRa.Data;
using TordaRa.Logic;
using Xunit;

namespace TordaRa.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// One SearchedIndexes is added per DataToDisplay event.
        /// </summary>
        private readonly ArrayList displays = new ArrayList();
        /// <summary>
        /// One title, or user index, is added for each keyword shown. The mini search tests add
        /// Keyword objects or titles here too.
        /// </summary>
        private readonly ArrayList shown = new ArrayList();

        public SearchTests()
        {
            World.Ensure();
        }

        /// <summary>
        /// Runs the main window search, noting each DataToDisplay and each keyword shown.
        /// </summary>
        private SearchedIndexes Search(string text)
        {
            // The handlers are local so that finally can detach them. Handlers left on the shared
            // searcher would keep writing into the lists of finished tests.
            EventHandler<DataToDisplayEventArgs> display = (s, e) => displays.Add(e.SearchedIndexes);
            EventHandler<DataToVisualizeEventArgs> visualize = (s, e) => shown.Add(e.VisualizedKeyword.Title);
            EventHandler<UserDataToVisualizeEventArgs> user = (s, e) => shown.Add(e.VisualizedKeyword.Index);
            MbeApp.appSearcher.DataToDisplay += display;
            MbeApp.appSearcher.DataToVisualize += visualize;
            MbeApp.appSearcher.UserDataToVisualize += user;
            try
            {
                return MbeApp.appSearcher.Search(text, null);
            }
            finally
            {
                MbeApp.appSearcher.DataToDisplay -= display;
                MbeApp.appSearcher.DataToVisualize -= visualize;
                MbeApp.appSearcher.UserDataToVisualize -= user;
            }
        }

        private static string[] Titles(ArrayList found)
        {
            // Book keywords give their Title and user keywords their Index. Any other item type
            // throws InvalidCastException.
            return found.Cast<object>().Select(k => k is Keyword ? ((Keyword)k).Title : ((UserKeyword)k).Index).ToArray();
        }

        [Fact]
        public void PrimaryHitIsListedAndShown()
        {
            Search("dog");

            // The first display event carries the hit list with dog first, taken from the EnCs01
            // book.
            Keyword dog = (Keyword)((SearchedIndexes)displays[0]).primaries[0];
            Assert.Equal("dog", dog.Title);
            Assert.Equal(World.EnCs01, dog.KeywordBook.FileName);
            Assert.Equal("dog", shown[0]);
        }

        /// <summary>
        /// The cases are an accent-free retry ("kocka" gives "kočka"), endings reduced to the
        /// headword ("ženu" gives "žena", "malá" gives "malý"), and a trailing space that is
        /// ignored.
        /// </summary>
        [Theory]
        [InlineData("kocka", "kočka")]
        [InlineData("ženu", "žena")]
        [InlineData("malá", "malý")]
        [InlineData("ženu ", "žena")]
        public void AccentFreeRetryAndCzechEndingsFindTheHeadword(string text, string headword)
        {
            Assert.Contains(headword, Titles(Search(text).primaries));
            Assert.Equal(headword, shown[0]);
        }

        [Fact]
        public void SplitWordsAreFoundEach()
        {
            // Text with a space is searched word by word, and each word's headword joins the
            // primaries.
            string[] primaries = Titles(Search("tea river").primaries);

            Assert.Contains("tea", primaries);
            Assert.Contains("river", primaries);
        }

        [Fact]
        public void AClickedTextIsSearchedWordByWord()
        {
            ArrayList displayed = new ArrayList();
            EventHandler<DataToDisplayEventArgs> display = (s, e) => displayed.Add(e.SearchedIndexes);
            MbeApp.appSearcher.DataToDisplay += display;
            try
            {
                // The brackets and the plural "rivers" still lead to "tea" and "river". One
                // DataToDisplay event is raised for each word, which makes two.
                string[] primaries = Titles(MbeApp.appSearcher.SplittedWordsSearch("(tea rivers)", null).primaries);

                Assert.Contains("tea", primaries);
                Assert.Contains("river", primaries);
                Assert.Equal(2, displayed.Count);
            }
            finally
            {
                MbeApp.appSearcher.DataToDisplay -= display;
            }
        }

        [Fact]
        public void SubstringSettingDecidesOnLongerHeadwords()
        {
            bool setting = MbeApp.settings.SearchAlwaysInSubstrings;
            try
            {
                // When set, longer headwords containing the word, such as "dog house", are listed.
                // When cleared, only the exact headword is listed.
                MbeApp.settings.SearchAlwaysInSubstrings = true;
                Assert.Contains("dog house", Titles(Search("dog").primaries));
                MbeApp.settings.SearchAlwaysInSubstrings = false;
                Assert.Equal(new[] { "dog" }, Titles(Search("dog").primaries));
            }
            finally
            {
                MbeApp.settings.SearchAlwaysInSubstrings = setting;
            }
        }

        [Fact]
        public void PhraseTranslationAndAmendmentHitsAreListed()
        {
            Assert.Contains("dog days", Titles(Search("dog days").phrases));
            Assert.Contains("prozradit tajemství", Titles(Search("prozradit tajemství").translations));
            // Two amendment hits carry "geogr." as their title.
            Assert.Equal(new[] { "geogr.", "geogr." }, Titles(Search("geogr.").amendments));
            // One keyword is shown per search. For "dog days" it is the entry dog, which holds the
            // phrase.
            Assert.Equal(new object[] { "dog", "prozradit tajemství", "geogr." }, shown.ToArray());
        }

        [Fact]
        public void UserKeywordIsFoundShownAndBrowsedInSortedOrder()
        {
            // A unique name keeps the new dictionary from clashing with ones made by earlier runs.
            string name = "search" + Guid.NewGuid().ToString("N");
            Book book = MbeApp.userDictionaries.CreateDictionary(name, "en");
            // Its priority equals the number of books active before it is added.
            book.Priority = (byte)MbeApp.bookcase.ActiveBooks.Count;
            MbeApp.bookcase.ActiveBooks.Add(book);
            try
            {
                UserDict dictionary = MbeApp.userDictionaries.Dictionaries.Cast<UserDict>().Single(d => d.Name == name);
                dictionary.AddKeyword("mole", "krtek");
                dictionary.AddKeyword("kiwi", "kivi");
                dictionary.AddKeyword("lynx", "rys");

                Assert.Equal(new[] { "lynx" }, Titles(Search("lynx").users));
                Assert.Equal(new object[] { "lynx" }, shown.ToArray());
                // The browse order is sorted: kiwi, lynx, mole. Next from lynx gives mole, and two
                // steps back from mole give kiwi, with kiwi's translation.
                MbeApp.appSearcher.FindNext();
                Assert.Equal("mole", MbeApp.appSearcher.CurrentUserKeyword.Index);
                MbeApp.appSearcher.FindBefore();
                MbeApp.appSearcher.FindBefore();
                Assert.Equal("kiwi", MbeApp.appSearcher.CurrentUserKeyword.Index);
                Assert.Equal("kivi", MbeApp.appSearcher.CurrentUserKeyword.Translation);
            }
            finally
            {
                // The book is taken out of the shared active list so that later searches do not
                // see it.
                MbeApp.bookcase.ActiveBooks.Remove(book);
            }
        }

        [Fact]
        public void BookHeadwordsAreBrowsedInIndexOrderAndStopAtTheEnds()
        {
            // Index order around dog is cat, dog, dog house. Next from dog gives dog house, and
            // two steps back give cat.
            Search("dog");
            MbeApp.appSearcher.FindNext();
            Assert.Equal("dog house", MbeApp.appSearcher.CurrentKeyword.Title);
            MbeApp.appSearcher.FindBefore();
            MbeApp.appSearcher.FindBefore();
            Assert.Equal("cat", MbeApp.appSearcher.CurrentKeyword.Title);

            // "bank" is the first headword, so stepping back stays on it. DataPos is compared
            // because the current keyword may be another object for the same entry.
            Keyword first = (Keyword)Search("bank").primaries[0];
            MbeApp.appSearcher.FindBefore();
            Assert.Equal(first.DataPos, MbeApp.appSearcher.CurrentKeyword.DataPos);
            // "woman" is the last headword, so stepping forward stays on it.
            Search("woman");
            MbeApp.appSearcher.FindNext();
            Assert.Equal("woman", MbeApp.appSearcher.CurrentKeyword.Title);
        }

        [Fact]
        public void MiniSearchInOneBookShowsTheHitOrGivesFalse()
        {
            Book csEn = World.Book(World.CsEn01);
            EventHandler<DataToVisualizeEventArgs> visualize = (s, e) => shown.Add(e.VisualizedKeyword);
            MbeApp.miniSearcher.MiniDataToVisualize += visualize;
            try
            {
                // A hit returns true and raises MiniDataToVisualize. A miss returns false and
                // raises nothing, so the recorded list holds exactly one keyword.
                Assert.True(MbeApp.miniSearcher.FindAnyInCurrentBook(csEn, "pes"));
                Assert.False(MbeApp.miniSearcher.FindAnyInCurrentBook(csEn, "qwxz"));
            }
            finally
            {
                MbeApp.miniSearcher.MiniDataToVisualize -= visualize;
            }
            Keyword pes = (Keyword)shown.Cast<object>().Single();
            Assert.Equal("pes", pes.Title);
            // The shown keyword belongs to the very book object that was searched.
            Assert.Same(csEn, pes.KeywordBook);
        }

        [Fact]
        public void MiniSearchGivesTheFlatListAndShowsTheFirst()
        {
            EventHandler<DataToVisualizeEventArgs> visualize = (s, e) => shown.Add(e.VisualizedKeyword.Title);
            MbeApp.miniSearcher.MiniDataToVisualize += visualize;
            try
            {
                // The mini search returns one flat list, and the first hit is shown.
                Assert.Equal("cat", Titles(MbeApp.miniSearcher.Search("cat"))[0]);
                // The next search is matched with its accents first again.
                Assert.Equal(new string[] { "byt" }, Titles(MbeApp.miniSearcher.Search("byt")));
            }
            finally
            {
                MbeApp.miniSearcher.MiniDataToVisualize -= visualize;
            }
            Assert.Equal(new object[] { "cat", "byt" }, shown.ToArray());
        }

        [Fact]
        public void MultimediaIndexSearchGivesTheStoredFile()
        {
            // The media bank of EnCs01 in the work folder. The loop below finds the stub folder
            // that holds the original media files.
            string bank = Path.Combine(World.Work, "Dictionaries", "EnCs01.mbp");
            string media = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(media, "stubs", "books")))
            {
                media = Path.GetDirectoryName(media);
            }

            // The returned keyword locates the file inside the bank by DataPos and DataLen.
            Keyword sound = MbeApp.appSearcher.MultimediaIndexSearch(bank, "dog.mp3");

            byte[] stored = new byte[sound.DataLen];
            using (FileStream fs = File.OpenRead(bank))
            {
                fs.Seek(sound.DataPos, SeekOrigin.Begin);
                // The whole stored length must be read back, and those bytes must equal the
                // original file.
                Assert.Equal(stored.Length, fs.Read(stored, 0, stored.Length));
            }
            Assert.Equal(File.ReadAllBytes(Path.Combine(media, "stubs", "books", "media", "dog.mp3")), stored);
            // A file name missing from the bank gives null.
            Assert.Null(MbeApp.appSearcher.MultimediaIndexSearch(bank, "cat.mp3"));
        }

        [Fact]
        public void NoHitListsAndShowsNothing()
        {
            // No hit leaves all five lists empty and shows nothing.
            SearchedIndexes found = Search("qwxz");

            Assert.Empty(found.primaries);
            Assert.Empty(found.phrases);
            Assert.Empty(found.translations);
            Assert.Empty(found.amendments);
            Assert.Empty(found.users);
            Assert.Empty(shown);
        }
    }
}
