using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Presentation;
using Xunit;

namespace TordaRa.Tests
{
    public class WindowsTests
    {
        public WindowsTests()
        {
            World.Ensure();
        }

        [Fact]
        public void TheSettingsWindowAppliesAndSavesAtOnce()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                bool substrings = MbeApp.settings.SearchAlwaysInSubstrings;
                SettingsToolWindow settings = new SettingsToolWindow(0);
                settings.Show(main);
                try
                {
                    World.Field<CheckBox>(settings, "settingsSubstringsChkBox").Checked = !substrings;
                    World.Field<NumericUpDown>(settings, "settingsTreeFontNumUpDown").Value = 11;
                    World.Field<NumericUpDown>(settings, "settingsIntervalNumUpDown").Value = 120;

                    Assert.Equal(!substrings, MbeApp.settings.SearchAlwaysInSubstrings);
                    Assert.Equal(11f, World.Field<TreeView>(main, "searchTreeView").Font.Size);
                    Assert.Equal(120, MbeApp.settings.AutoPlayInterval);
                    string saved = File.ReadAllText(MbeSettings.SettingsDir + MbeSettings.SettingsFile);
                    Assert.Contains("<SearchSubstrings>" + !substrings + "</SearchSubstrings>", saved);
                    Assert.Contains("<TreeFontSize>11</TreeFontSize>", saved);
                }
                finally
                {
                    settings.Close();
                    MbeApp.settings.SearchAlwaysInSubstrings = substrings;
                    MbeApp.settings.TreeFntSize = 8f;
                    MbeApp.settings.AutoPlayInterval = 10;
                }
            });
        }

        [Fact]
        public void TheUserDictionariesWindowCreatesAnActiveDictionaryAndAddsAndEditsItsKeywords()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                UserDictionariesToolWindow window = new UserDictionariesToolWindow();
                window.Show(main);
                string name = "Window" + Guid.NewGuid().ToString("N").Substring(0, 8);
                try
                {
                    World.Field<TextBox>(window, "userDictionariesNameTxtBox").Text = name;
                    World.Call(window, "userDictionariesCreateBtn_Click", window, EventArgs.Empty);
                    Book book = World.Book(MbeSettings.UserDictionariesDir + name + MbeSettings.MbuFileExtension);
                    Assert.Equal(name, MbeApp.userDictionaries.SelectedUserDictionary.Name);

                    World.OnDialog<NewUserKeywordToolWindow>(delegate(NewUserKeywordToolWindow add)
                    {
                        World.Field<TextBox>(add, "newUserKeywordKeywordTxtBox").Text = "ahoj";
                        World.Field<TextBox>(add, "newUserKeywordTranslationTxtBox").Text = "hello";
                        World.Call(add, "newUserKeywordAddBtn_Click", add, EventArgs.Empty);
                        add.Close();
                    }, delegate { World.Call(window, "userDictionariesAddBtn_Click", window, EventArgs.Empty); });
                    ListBox keywords = World.Field<ListBox>(window, "userDictionariesKeywordsLstBox");
                    Assert.Equal(new object[] { "ahoj" }, new object[] { keywords.Items[0] });

                    keywords.SelectedIndex = 0;
                    World.OnDialog<EditUserKeywordToolWindow>(delegate(EditUserKeywordToolWindow edit)
                    {
                        World.Field<TextBox>(edit, "editUserKeywordKeywordTxtBox").Text = "nazdar";
                        World.Call(edit, "editUserKeywordEditBtn_Click", edit, EventArgs.Empty);
                    }, delegate { World.Call(window, "userDictionariesEditBtn_Click", window, EventArgs.Empty); });
                    Assert.Equal("nazdar", keywords.Items[0]);

                    UserKeyword found = (UserKeyword)MbeApp.appSearcher.Search("nazdar", null).users[0];
                    Assert.Equal("hello", found.Translation);
                    MbeApp.bookcase.ActiveBooks.Remove(book);
                }
                finally
                {
                    window.Close();
                }
            });
        }

        [Fact]
        public void RestoringDefaultsCopiesTheSettingsFolderAndResetsTheTreeFont()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                MbeApp.settings.TreeFntSize = 12f;

                World.Call(main, "restoreDefaultsToolStripMenuItem_Click", main, EventArgs.Empty);

                Assert.True(File.Exists(MbeSettings.SettingsDir + MbeSettings.CustomTemplateFile));
                Assert.True(File.Exists(MbeSettings.SettingsDir + MbeSettings.CustomMiniTemplateFile));
                Assert.Equal(8f, World.Field<TreeView>(main, "searchTreeView").Font.Size);
            });
        }

        [Fact]
        public void TypingOutsideTheSearchBoxStartsANewSearchText()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                ComboBox box = World.Field<ComboBox>(main, "searchSearchComboBox");
                box.Text = "old";

                World.Call(main, "tordaRaMainFrm_KeyPress", main, new KeyPressEventArgs('x'));
                Assert.Equal("x", box.Text);

                World.Field<TreeView>(main, "searchTreeView").Focus();
                World.Call(main, "dataDisplayWebBrowser_PreviewKeyDown", main, new PreviewKeyDownEventArgs(Keys.B));
                Assert.Equal("b", box.Text);
            });
        }

        [Fact]
        public void ClosingWritesTheSettingsThatTheNextStartReadsInItsLanguage()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                MbeApp.settings.MiniTopmost = true;
                MbeApp.settings.DisplayMediaBlock = false;
                MbeApp.settings.SelectedLanguage = "cs";
                try
                {
                    World.Call(main, "tordaRaMainFrm_FormClosing", main, new FormClosingEventArgs(CloseReason.UserClosing, false));

                    MbeSettings next = (MbeSettings)Activator.CreateInstance(typeof(MbeSettings), true);
                    Assert.True(next.MiniTopmost);
                    Assert.False(next.DisplayMediaBlock);
                    Assert.Equal("cs", Thread.CurrentThread.CurrentUICulture.Name);
                    Bookcase books = (Bookcase)Activator.CreateInstance(typeof(Bookcase), true);
                    Assert.Equal(MbeApp.bookcase.ActiveBooks.Count, books.ActiveBooks.Count);
                    Assert.Empty(Directory.GetFiles(MbeSettings.TemporaryDir));
                }
                finally
                {
                    Thread.CurrentThread.CurrentUICulture = culture;
                    MbeApp.settings.MiniTopmost = false;
                    MbeApp.settings.DisplayMediaBlock = true;
                    MbeApp.settings.SelectedLanguage = "en";
                    MbeApp.settings.SaveSettings();
                }
            });
        }
    }
}
