/*
 * Checks the bookcase, user dictionaries and themes against shared application state prepared by
 * World.Ensure. Fresh creates a second instance so a test can check what an earlier instance
 * saved. Tests that rewrite the books file put back the two-book file in a finally block, because
 * the file is shared with the other tests.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Properties;
using Xunit;

namespace TordaRa.Tests
{
    public class BookcaseTests
    {
        public BookcaseTests()
        {
            World.Ensure();
        }

        /// <summary>
        /// Passing true lets Activator use a non-public constructor.
        /// </summary>
        private static T Fresh<T>()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        /// <summary>
        /// Gives the file names in list order, for comparison with expected arrays.
        /// </summary>
        private static string[] Files(ArrayList books)
        {
            return books.Cast<Book>().Select(b => b.FileName).ToArray();
        }

        [Fact]
        public void NewBookIsActivatedReorderedSavedAndReadBack()
        {
            try
            {
                // The books file names only CsEn01, so EnCs01 must show up as the single new book.
                World.WriteBooksXml(World.CsEn01);
                Bookcase bookcase = Fresh<Bookcase>();
                Book enCs = bookcase.NewBooks.Cast<Book>().Single();
                Assert.Equal(World.EnCs01, enCs.FileName);
                Assert.Equal("English-Czech", enCs.Name);
                Assert.Equal("Czech-English", enCs.OppositeBookName);
                Assert.True(enCs.DisplayBlocks);

                // Appended with the next priority, as the tool window does.
                enCs.Priority = (byte)bookcase.ActiveBooks.Count;
                bookcase.ActiveBooks.Add(enCs);
                bookcase.SelectedBook = enCs;
                // Moves the selected book from position 1 to 0, giving it priority 0.
                bookcase.ChangePriority(true);
                Assert.Equal(new[] { World.EnCs01, World.CsEn01 }, Files(bookcase.ActiveBooks));
                Assert.Equal(0, enCs.Priority);
                bookcase.SelectedBook = (Book)bookcase.ActiveBooks[1];
                bookcase.MoveToAvailableBooks();
                bookcase.SaveBooks();

                // Read back, both books are listed, so none is new.
                Bookcase readBack = Fresh<Bookcase>();
                Assert.Equal(new[] { World.EnCs01 }, Files(readBack.ActiveBooks));
                Assert.Equal(new[] { World.CsEn01 }, Files(readBack.AvailableBooks));
                Assert.Empty(readBack.NewBooks);
                // The active English-Czech book's opposite name is "Czech-English", which matches
                // the available CsEn01.
                Assert.Same(readBack.AvailableBooks[0], readBack.FindOppositeBook((Book)readBack.ActiveBooks[0]));
            }
            finally
            {
                World.WriteBooksXml(World.EnCs01, World.CsEn01);
            }
        }

        [Fact]
        public void MalformedBooksFileIsReportedAndEveryBookOfferedNew()
        {
            Bookcase bookcase = null;
            try
            {
                // An unclosed root makes the XML invalid.
                File.WriteAllText(MbeSettings.SettingsDir + MbeSettings.BooksFile, "<Bookcase><ActiveBooks>");
                // CloseMessageBox runs the action, closes the message box it shows and returns its
                // text.
                Assert.Equal(Messages.mInvalidFile, World.CloseMessageBox(() => bookcase = Fresh<Bookcase>()));
            }
            finally
            {
                World.WriteBooksXml(World.EnCs01, World.CsEn01);
            }
            // Checked after the restore, since the instance has already read the broken file.
            Assert.Empty(bookcase.ActiveBooks);
            Assert.Empty(bookcase.AvailableBooks);
            Assert.Equal(new[] { World.CsEn01, World.EnCs01 }, Files(bookcase.NewBooks));
        }

        [Fact]
        public void UserDictionaryKeywordIsAddedEditedAndReadBack()
        {
            // A unique name, because dictionaries stay on disk across runs.
            string name = "words" + Guid.NewGuid().ToString("N");
            Book book = MbeApp.userDictionaries.CreateDictionary(name, "en");
            UserDict dictionary = MbeApp.userDictionaries.Dictionaries.Cast<UserDict>().Single(d => d.Name == name);
            dictionary.AddKeyword("oak", "dub");
            dictionary.AddKeyword("elm", "jilm");
            UserKeyword list = new UserKeyword();
            list.KeywordBook = book;
            // Index 0 is "oak": the unsorted load keeps the order of adding.
            dictionary.SelectedKeyword = (UserKeyword)UserDictionaries.UserKeywordListLoad(list)[0];
            dictionary.EditKeyword("oak tree", "dub letní");

            ArrayList keywords = UserDictionaries.UserKeywordListLoad(list);
            // The edited keyword keeps its place.
            Assert.Equal(new[] { "oak tree:dub letní", "elm:jilm" },
                keywords.Cast<UserKeyword>().Select(k => k.Index + ":" + k.Translation).ToArray());
            Assert.Equal("en", Fresh<UserDictionaries>().Dictionaries.Cast<UserDict>().Single(d => d.Name == name).Language);
            // A duplicate name returns null and reports mAlreadyExists.
            Assert.Equal(Messages.mAlreadyExists, World.CloseMessageBox(() => Assert.Null(MbeApp.userDictionaries.CreateDictionary(name, "cs"))));
        }

        [Fact]
        public void ThemeIsFilledRenamedReloadedAndEmptied()
        {
            string name = "theme" + Guid.NewGuid().ToString("N");
            string newName = name + "new";
            MbeApp.userThemes.CreateTheme(name);
            Theme theme = MbeApp.userThemes.Themes.Cast<Theme>().Single(t => t.Name == name);
            Keyword dog = (Keyword)MbeApp.appSearcher.Search("dog", null).primaries[0];
            UserKeyword kiwi = new UserKeyword();
            kiwi.Index = "kiwi";
            kiwi.KeywordBook = new Book();
            kiwi.KeywordBook.FileName = MbeSettings.UserDictionariesDir + "fruit.mbu";
            theme.AddCurrentKeyword(dog);
            MbeApp.userThemes.SelectedTheme = theme;
            MbeApp.userThemes.RenameTheme(newName);
            // Renaming to the theme's own new name is reported as a duplicate.
            Assert.Equal(Messages.mAlreadyExists, World.CloseMessageBox(() => MbeApp.userThemes.RenameTheme(newName)));
            theme.AddCurrentKeyword(kiwi);
            // The same keyword cannot be added twice.
            Assert.Equal(Messages.mAlreadyExists, World.CloseMessageBox(() => theme.AddCurrentKeyword(dog)));

            // StartsWith finds the theme under its new name.
            Theme readBack = Fresh<UserThemes>().Themes.Cast<Theme>().Single(t => t.Name.StartsWith(name));
            Assert.Equal(newName, readBack.Name);
            readBack.LoadKeywords();
            Assert.Equal(new[] { "dog", "kiwi" }, readBack.UserThemeKeywords.Cast<UserThemeKeyword>().Select(k => k.Index).ToArray());
            // The keyword's book file name is stored with it.
            Assert.Equal(World.EnCs01, ((UserThemeKeyword)readBack.UserThemeKeywords[0]).BookFileName);
            // Removing through readBack is saved, so the reload of theme sees only kiwi.
            readBack.RemoveKeyword(0);
            theme.LoadKeywords();
            Assert.Equal(new[] { "kiwi" }, theme.UserThemeKeywords.Cast<UserThemeKeyword>().Select(k => k.Index).ToArray());
        }
    }
}
