/*
 * Exercises the windows reached from the main window (settings, user dictionaries, bookcase,
 * themes, about and image thumbnails), together with closing, restoring defaults, keyboard
 * handling, history and tree selection. Each test works on a window from World.WithMainWindow. It
 * fills private controls by field name, calls their handlers, and then checks the shared objects
 * on MbeApp and the files written under the settings, dictionaries, themes and temporary folders.
 * Searches here call MbeApp.appSearcher.Search with the window as target and are read as soon as
 * the call returns, without WaitForSearch. The finally blocks close the windows they open and set
 * back the settings they change.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using TordaRa.Properties;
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
                // The substrings setting is flipped from whatever it holds, so its old value is
                // kept for the assert and for restoring.
                bool substrings = MbeApp.settings.SearchAlwaysInSubstrings;
                // Starting from off makes ticking the box below a real change, and that change is
                // what shows the entry again.
                MbeApp.settings.PlayPronunciationAutomatically = false;
                World.Call(main, "applicationSettingsToolStripMenuItem_Click", main, EventArgs.Empty);
                // The menu handler opens exactly one settings window as a form owned by the main
                // window.
                Form settings = Assert.Single(main.OwnedForms, form => form is SettingsToolWindow);
                try
                {
                    // A current entry is needed, and its pronunciation list is emptied first, so a
                    // single pronunciation afterwards can only come from the entry being shown
                    // again.
                    MbeApp.appSearcher.Search("dog", main);
                    MbeApp.appHtmlParser.Pronunciations.Clear();
                    // Each control applies its value through its own change handler; no OK or
                    // Apply is pressed before the asserts.
                    World.Field<CheckBox>(settings, "settingsSubstringsChkBox").Checked = !substrings;
                    World.Field<CheckBox>(settings, "settingsPronunciationChkBox").Checked = true;
                    World.Field<NumericUpDown>(settings, "settingsTreeFontNumUpDown").Value = 11;
                    World.Field<NumericUpDown>(settings, "settingsIntervalNumUpDown").Value = 120;

                    Assert.Equal(!substrings, MbeApp.settings.SearchAlwaysInSubstrings);
                    Assert.True(MbeApp.settings.PlayPronunciationAutomatically);
                    // Switching automatic pronunciation on shows the current entry again.
                    Assert.Single(MbeApp.appHtmlParser.Pronunciations);
                    Assert.Equal(11f, World.Field<TreeView>(main, "searchTreeView").Font.Size);
                    Assert.Equal(120, MbeApp.settings.AutoPlayInterval);
                    // The file is read right after the changes with no save called, which shows
                    // that each change is written at once.
                    string saved = File.ReadAllText(MbeSettings.SettingsDir + MbeSettings.SettingsFile);
                    Assert.Contains("<SearchSubstrings>" + !substrings + "</SearchSubstrings>", saved);
                    Assert.Contains("<PlayPronunciationAutomatically>True</PlayPronunciationAutomatically>", saved);
                    Assert.Contains("<TreeFontSize>11</TreeFontSize>", saved);
                    Assert.Contains("<AutoPlayInterval>120</AutoPlayInterval>", saved);
                }
                finally
                {
                    settings.Close();
                    // The changed values are set back and saved, so a later read of the settings
                    // file doesn't pick up this test's choices.
                    MbeApp.settings.SearchAlwaysInSubstrings = substrings;
                    MbeApp.settings.PlayPronunciationAutomatically = false;
                    MbeApp.settings.TreeFntSize = 8f;
                    MbeApp.settings.AutoPlayInterval = 10;
                    MbeApp.settings.SaveSettings();
                }
            });
        }

        [Fact]
        public void TheUserDictionariesWindowCreatesAnActiveDictionaryAndAddsAndEditsItsKeywords()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // The window is built and shown directly, owned by the main window, instead of
                // through a menu handler.
                UserDictionariesToolWindow window = new UserDictionariesToolWindow();
                window.Show(main);
                // The random suffix keeps the name from matching a dictionary already in the user
                // dictionaries folder.
                string name = "Window" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string notes = MbeSettings.UserDictionariesDir + "notes.txt";
                try
                {
                    World.Field<TextBox>(window, "userDictionariesNameTxtBox").Text = name;
                    World.Call(window, "userDictionariesCreateBtn_Click", window, EventArgs.Empty);
                    // Creating the dictionary also makes it active: World.Book throws unless the
                    // new .mbu file is among the active books.
                    Book book = World.Book(MbeSettings.UserDictionariesDir + name + MbeSettings.MbuFileExtension);
                    Assert.Equal(name, MbeApp.userDictionaries.SelectedUserDictionary.Name);
                    // Reading the dictionaries passes by a file that isn't one.
                    File.WriteAllText(notes, "notes");
                    // The non-public constructor builds a second UserDictionaries that reads the
                    // folder again, separate from the one on MbeApp.
                    UserDictionaries read = (UserDictionaries)Activator.CreateInstance(typeof(UserDictionaries), true);
                    Assert.Contains(read.Dictionaries.Cast<UserDict>(), d => d.Name == name);

                    string status = null;
                    // The timer answers the add dialog once the add button's handler shows it; the
                    // status text is read before the dialog is closed.
                    World.OnDialog<NewUserKeywordToolWindow>(delegate(NewUserKeywordToolWindow add)
                    {
                        World.Field<TextBox>(add, "newUserKeywordKeywordTxtBox").Text = "ahoj";
                        World.Field<TextBox>(add, "newUserKeywordTranslationTxtBox").Text = "hello";
                        World.Call(add, "newUserKeywordAddBtn_Click", add, EventArgs.Empty);
                        status = World.Field<ToolStripStatusLabel>(add, "newUserKeywordToolStripStatusLbl").Text;
                        add.Close();
                    }, delegate { World.Call(window, "userDictionariesAddBtn_Click", window, EventArgs.Empty); });
                    // The status repeats the keyword and, in angle brackets, its translation.
                    Assert.Equal("ahoj < hello > successfully added to dictionary", status);
                    ListBox keywords = World.Field<ListBox>(window, "userDictionariesKeywordsLstBox");
                    Assert.Equal(new object[] { "ahoj" }, new object[] { keywords.Items[0] });

                    // The edit button works on the keyword selected in this list.
                    keywords.SelectedIndex = 0;
                    World.OnDialog<EditUserKeywordToolWindow>(delegate(EditUserKeywordToolWindow edit)
                    {
                        // Only the keyword text changes, so the translation stays "hello" through
                        // the edit.
                        World.Field<TextBox>(edit, "editUserKeywordKeywordTxtBox").Text = "nazdar";
                        World.Call(edit, "editUserKeywordEditBtn_Click", edit, EventArgs.Empty);
                        status = World.Field<ToolStripStatusLabel>(edit, "editUserKeywordToolStripStatusLbl").Text;
                    }, delegate { World.Call(window, "userDictionariesEditBtn_Click", window, EventArgs.Empty); });
                    Assert.Equal("nazdar < hello > successfully edited", status);
                    Assert.Equal("nazdar", keywords.Items[0]);

                    // Search with a null target still returns user keywords, and the edited
                    // keyword is the first of them, its translation unchanged.
                    UserKeyword found = (UserKeyword)MbeApp.appSearcher.Search("nazdar", null).users[0];
                    Assert.Equal("hello", found.Translation);

                    // A name that is taken is refused and nothing is added.
                    int dictionaries = MbeApp.userDictionaries.Dictionaries.Count;
                    int active = MbeApp.bookcase.ActiveBooks.Count;
                    World.Field<TextBox>(window, "userDictionariesNameTxtBox").Text = name;
                    // CloseMessageBox gives the box's caption, here the already-exists message.
                    Assert.Equal(Messages.mAlreadyExists, World.CloseMessageBox(delegate { World.Call(window, "userDictionariesCreateBtn_Click", window, EventArgs.Empty); }));
                    Assert.Equal(dictionaries, MbeApp.userDictionaries.Dictionaries.Count);
                    Assert.Equal(active, MbeApp.bookcase.ActiveBooks.Count);
                    // The new dictionary is taken off the active books so that later tests don't
                    // search it.
                    MbeApp.bookcase.ActiveBooks.Remove(book);

                    // Escape passed to the key-press handler closes and disposes the window.
                    World.Call(window, "UserDictionariesToolWindow_KeyPress", window, new KeyPressEventArgs((char)Keys.Escape));
                    Assert.True(window.IsDisposed);
                }
                finally
                {
                    window.Close();
                    // The non-dictionary file is removed so it doesn't stay in the user
                    // dictionaries folder.
                    File.Delete(notes);
                }
            });
        }

        [Fact]
        public void RestoringDefaultsCopiesTheSettingsFolderAndResetsTheTreeFont()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // A size other than 8 makes the reset show up in the tree's font.
                MbeApp.settings.TreeFntSize = 12f;

                // Restoring defaults puts both template files in the settings folder and sets the
                // tree font back to 8.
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

                // A printable key pressed on the form replaces the search box text instead of
                // being added to it.
                World.Call(main, "tordaRaMainFrm_KeyPress", main, new KeyPressEventArgs('x'));
                Assert.Equal("x", box.Text);

                World.Field<TreeView>(main, "searchTreeView").Focus();
                // Even with the tree focused, a key reaching the browser's preview handler starts
                // new search text, as its lower-case letter.
                World.Call(main, "dataDisplayWebBrowser_PreviewKeyDown", main, new PreviewKeyDownEventArgs(Keys.B));
                Assert.Equal("b", box.Text);
            });
        }

        [Fact]
        public void ClosingWritesTheSettingsThatTheNextStartReadsInItsLanguage()
        {
            // The UI culture is kept here because reading settings with cs chosen switches the
            // thread's culture.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                MbeApp.settings.MiniTopmost = true;
                MbeApp.settings.DisplayMediaBlock = false;
                MbeApp.settings.SelectedLanguage = "cs";
                try
                {
                    // Calling the closing handler directly writes the settings and the bookcase
                    // without closing the window, which WithMainWindow still disposes.
                    World.Call(main, "tordaRaMainFrm_FormClosing", main, new FormClosingEventArgs(CloseReason.UserClosing, false));

                    // A new MbeSettings built through its non-public constructor reads the saved
                    // file as the next start would, including switching the thread's UI culture to
                    // the saved language.
                    MbeSettings next = (MbeSettings)Activator.CreateInstance(typeof(MbeSettings), true);
                    Assert.True(next.MiniTopmost);
                    Assert.False(next.DisplayMediaBlock);
                    Assert.Equal("cs", Thread.CurrentThread.CurrentUICulture.Name);
                    // A bookcase read back from Books.xml has as many active books as the live
                    // one.
                    Bookcase books = (Bookcase)Activator.CreateInstance(typeof(Bookcase), true);
                    Assert.Equal(MbeApp.bookcase.ActiveBooks.Count, books.ActiveBooks.Count);
                    // Closing also leaves the temporary folder empty.
                    Assert.Empty(Directory.GetFiles(MbeSettings.TemporaryDir));

                    // A file that names no language, or whose number doesn't parse (after a
                    // warning), still starts in the fallback language.
                    string file = MbeSettings.SettingsDir + MbeSettings.SettingsFile;
                    // The font size is read even though it sits inside another element and the
                    // file names no language.
                    File.WriteAllText(file, "<Settings><TordaRa><TreeFontSize>9</TreeFontSize></TordaRa></Settings>");
                    Assert.Equal(9f, ((MbeSettings)Activator.CreateInstance(typeof(MbeSettings), true)).TreeFntSize);
                    File.WriteAllText(file, "<Settings><SelectedLanguage>en</SelectedLanguage><AutoPlayInterval>ten</AutoPlayInterval></Settings>");
                    // The unparsable interval brings up the invalid-file message, which is closed
                    // here; the assignment inside the action is what gives next its value.
                    Assert.Equal(Messages.mInvalidFile, World.CloseMessageBox(delegate { next = (MbeSettings)Activator.CreateInstance(typeof(MbeSettings), true); }));
                    // The en written in the invalid file is not used, and next's language is cs.
                    Assert.Equal("cs", next.SelectedLanguage);

                    // A file that can't be written gives its own error.
                    File.Delete(file);
                    // A folder at the file's path makes the write fail, and SaveSettings lets the
                    // access error through.
                    Directory.CreateDirectory(file);
                    Assert.Throws<UnauthorizedAccessException>(() => MbeApp.settings.SaveSettings());
                    // The folder is removed so that the save in finally can write the file again.
                    Directory.Delete(file);
                }
                finally
                {
                    // The culture and the changed settings go back and are saved, so the file
                    // holds en again.
                    Thread.CurrentThread.CurrentUICulture = culture;
                    MbeApp.settings.MiniTopmost = false;
                    MbeApp.settings.DisplayMediaBlock = true;
                    MbeApp.settings.SelectedLanguage = "en";
                    MbeApp.settings.SaveSettings();
                }
            });
        }
    
        [Fact]
        public void HistoryAndTheBrowseArrowsStepThroughEntries()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // Nothing shown yet: nothing to go back or forward to.
                ToolStripSplitButton back = World.Field<ToolStripSplitButton>(main, "historyBackToolStripSplitBtn");
                ToolStripSplitButton forward = World.Field<ToolStripSplitButton>(main, "historyForwardToolStripSplitBtn");
                Assert.False(back.Enabled || forward.Enabled);

                // The browse arrows step through neighbouring headwords in book order: forward
                // from "dog" reaches "dog house", and two steps back reach "cat".
                MbeApp.appSearcher.Search("dog", main);
                World.Call(main, "searchForwardToolStripBtn_Click", main, EventArgs.Empty);
                Assert.Equal("dog house", MbeApp.appSearcher.CurrentKeyword.Title);
                World.Call(main, "searchBackwardToolStripBtn_Click", main, EventArgs.Empty);
                World.Call(main, "searchBackwardToolStripBtn_Click", main, EventArgs.Empty);
                Assert.Equal("cat", MbeApp.appSearcher.CurrentKeyword.Title);

                // History back returns to "dog", and "cat", the entry just left, heads the forward
                // list.
                World.Call(main, "historyBackToolStripSplitBtn_ButtonClick", main, EventArgs.Empty);
                Assert.Equal("dog", MbeApp.appSearcher.CurrentKeyword.Title);
                Assert.Equal(new string[] { "cat" }, new string[] { forward.DropDownItems[0].Text });
                World.Call(main, "historyForwardToolStripSplitBtn_ButtonClick", main, EventArgs.Empty);
                Assert.Equal("cat", MbeApp.appSearcher.CurrentKeyword.Title);

                // The handler takes the clicked item from the sender. Choosing the second back
                // item jumps to "dog house" and moves the two newer entries, "dog" then "cat", to
                // the forward list.
                World.Call(main, "oneHistoryItem_Click", back.DropDownItems[1], EventArgs.Empty);
                Assert.Equal("dog house", MbeApp.appSearcher.CurrentKeyword.Title);
                Assert.Equal(new string[] { "dog", "cat" }, new string[] { forward.DropDownItems[0].Text, forward.DropDownItems[1].Text });

                // Back from a user keyword to a headword leaves the headword alone current, so
                // next shows only the headword after it.
                string name = "history" + Guid.NewGuid().ToString("N");
                // A fresh user dictionary is active only for this part and comes off the active
                // books again in finally.
                Book book = MbeApp.userDictionaries.CreateDictionary(name, "en");
                MbeApp.bookcase.ActiveBooks.Add(book);
                try
                {
                    MbeApp.userDictionaries.Dictionaries.Cast<UserDict>().Single(d => d.Name == name).AddKeyword("mole", "krtek");
                    // "little" and then "mole" make a user keyword current. Back returns to
                    // "little", and the forward arrow goes to "river", the next headword. That
                    // leaves no user keyword current and puts "river" before "little" in the
                    // history.
                    MbeApp.appSearcher.Search("little", main);
                    MbeApp.appSearcher.Search("mole", main);
                    World.Call(main, "historyBackToolStripSplitBtn_ButtonClick", main, EventArgs.Empty);
                    World.Call(main, "searchForwardToolStripBtn_Click", main, EventArgs.Empty);
                    Assert.Null(MbeApp.appSearcher.CurrentUserKeyword);
                    Assert.Equal("river", ((Keyword)MbeApp.history.HistoryBackList[0]).Title);
                    Assert.Equal("little", ((Keyword)MbeApp.history.HistoryBackList[1]).Title);
                }
                finally
                {
                    MbeApp.bookcase.ActiveBooks.Remove(book);
                }
            });
        }

        [Fact]
        public void SelectingATreeNodeShowsItsEntryOrTheBookInfo()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // "dog days" is a phrase, so it is listed under the English-Czech book's Phrase
                // group.
                MbeApp.appSearcher.Search("dog days", main);
                TreeView tree = World.Field<TreeView>(main, "searchTreeView");
                TreeNode phrase = tree.Nodes[World.EnCs01].Nodes[MbeSettings.KeywordsType.Phrase.ToString()].Nodes[0];
                // Selecting the phrase node makes it current and puts it first in the back
                // history.
                tree.SelectedNode = phrase;
                Assert.Equal("dog days", MbeApp.appSearcher.CurrentKeyword.Title);
                Assert.Same(MbeApp.appSearcher.CurrentKeyword, MbeApp.history.HistoryBackList[0]);

                // A book node shows the book's info page through its stylesheet, widened for it
                // and then set back.
                tree.SelectedNode = tree.Nodes[World.EnCs01];
                // AfterSelect is also called by hand for the book node, with ByMouse as the
                // action.
                World.Call(main, "searchTreeView_AfterSelect", main, new TreeViewEventArgs(tree.SelectedNode, TreeViewAction.ByMouse));
                // The book's stylesheet, copied into the settings folder, carries the 68% width;
                // the copy is deleted so later tests don't find it.
                Assert.Contains("width:68%", File.ReadAllText(MbeSettings.SettingsDir + "EnCs01.xsl"));
                File.Delete(MbeSettings.SettingsDir + "EnCs01.xsl");
            });
        }

        [Fact]
        public void TheBookcaseWindowReordersAndMovesBooks()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // The English-Czech Book object is kept so that, after it leaves and rejoins the
                // active list, the final assert can check it is the same instance.
                Book english = World.Book(World.EnCs01);
                BookcaseToolWindow bookcase = new BookcaseToolWindow();
                bookcase.Show(main);
                try
                {
                    ListBox active = World.Field<ListBox>(bookcase, "bookcaseActiveBooksLstBox");
                    active.SelectedIndex = 1;
                    // Moving the second active book up puts Czech-English first, and results
                    // follow that order: the first primary for "ban" comes from that book.
                    World.Call(bookcase, "bookcaseUpBtn_Click", bookcase, EventArgs.Empty);
                    Assert.Equal("Czech-English", ((Book)MbeApp.bookcase.ActiveBooks[0]).Name);
                    Assert.Equal("Czech-English", ((Keyword)MbeApp.appSearcher.Search("ban", null).primaries[0]).KeywordBook.Name);

                    active.SelectedIndex = 1;
                    // Moving English-Czech to the available books stops it being searched, so
                    // "cat" finds no primary.
                    World.Call(bookcase, "bookcaseToAvailableBooksBtn_Click", bookcase, EventArgs.Empty);
                    Assert.False(MbeApp.bookcase.ActiveBooks.Contains(english));
                    Assert.Empty(MbeApp.appSearcher.Search("cat", null).primaries);

                    World.Field<ListBox>(bookcase, "bookcaseAvailableBooksLstBox").SelectedIndex = 0;
                    // The book rejoins at index 1, the index moved up next, and one more Up puts
                    // the same instance back in first place.
                    World.Call(bookcase, "bookcaseToActiveBooksBtn_Click", bookcase, EventArgs.Empty);
                    active.SelectedIndex = 1;
                    World.Call(bookcase, "bookcaseUpBtn_Click", bookcase, EventArgs.Empty);
                    Assert.Same(english, MbeApp.bookcase.ActiveBooks[0]);
                }
                finally
                {
                    bookcase.Close();
                }
            });
        }

        [Fact]
        public void TheThemesWindowKeepsThemesOfKeywordsAndPlaysThem()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                ThemesToolWindow themes = new ThemesToolWindow();
                themes.Show(main);
                // The random suffix keeps the theme name apart from any theme file already in the
                // folder.
                string name = "Animals" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string notes = MbeSettings.ThemesDir + "notes.txt";
                try
                {
                    // The timer answers the create dialog once the create button's handler shows
                    // it, and the dialog's own button makes the theme.
                    World.OnDialog<NewThemeToolWindow>(delegate(NewThemeToolWindow create)
                    {
                        World.Field<TextBox>(create, "newUserThemeTxtBox").Text = name;
                        World.Call(create, "newUserThemeCreateBtn_Click", create, EventArgs.Empty);
                    }, delegate { World.Call(themes, "themesCreateBtn_Click", themes, EventArgs.Empty); });
                    ListBox themeList = World.Field<ListBox>(themes, "themesThemesListBox");
                    // Selecting the name makes it the theme the buttons below work on.
                    themeList.SelectedItem = name;
                    // Reading the themes passes by a file that isn't one.
                    File.WriteAllText(notes, "notes");
                    UserThemes read = (UserThemes)Activator.CreateInstance(typeof(UserThemes), true);
                    Assert.Contains(read.Themes.Cast<Theme>(), t => t.Name == name);

                    MbeApp.appSearcher.Search("dog", main);
                    // The add button takes the current keyword, "dog". "pes" comes in instead by
                    // dropping its Czech-English tree node on the keyword list, as a drag from the
                    // tree would.
                    World.Call(themes, "themesAddSelectedKeywordBtn_Click", themes, EventArgs.Empty);
                    MbeApp.appSearcher.Search("pes", main);
                    TreeNode pes = World.Field<TreeView>(main, "searchTreeView").Nodes[World.CsEn01].Nodes[MbeSettings.KeywordsType.Primary.ToString()].Nodes[0];
                    World.Call(themes, "themesKeywordsListBox_DragDrop", themes,
                        new DragEventArgs(new DataObject(pes), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    ListBox keywords = World.Field<ListBox>(themes, "themesKeywordsListBox");
                    Assert.Equal(new object[] { "dog", "pes" }, new object[] { keywords.Items[0], keywords.Items[1] });

                    keywords.SelectedIndex = 0;
                    // Selecting a keyword in the theme shows it, and one autoplay tick moves on to
                    // the next, "pes".
                    Assert.Equal("dog", MbeApp.appSearcher.CurrentKeyword.Title);
                    World.Call(themes, "themesAutoPlayTimer_Tick", themes, EventArgs.Empty);
                    Assert.Equal("pes", MbeApp.appSearcher.CurrentKeyword.Title);

                    // Mixed (here pes, dog), a keyword added and removed again leaves the
                    // stored order, which Order shows.
                    World.Call(themes, "themesMixBtn_Click", themes, EventArgs.Empty);
                    MbeApp.userThemes.SelectedTheme.LoadKeywords();
                    MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Reverse();
                    MbeApp.appSearcher.Search("cat", main);
                    World.Call(themes, "themesAddSelectedKeywordBtn_Click", themes, EventArgs.Empty);
                    keywords.SelectedIndex = 2;
                    // The Yes answer confirms removing "cat", the third keyword, selected just
                    // above.
                    World.AnswerMessageBox("Yes", delegate { World.Call(themes, "themesRemoveKeywordBtn_Click", themes, EventArgs.Empty); });
                    World.Call(themes, "themesMixBtn_Click", themes, EventArgs.Empty);
                    Assert.Equal(new object[] { "dog", "pes" }, keywords.Items.Cast<object>().ToArray());

                    keywords.SelectedIndex = 0;
                    // Removing the first keyword leaves only one in the list.
                    World.AnswerMessageBox("Yes", delegate { World.Call(themes, "themesRemoveKeywordBtn_Click", themes, EventArgs.Empty); });
                    Assert.Single(keywords.Items);

                    // The timer answers the rename dialog, which saves the theme under the name
                    // with "2" added.
                    World.OnDialog<RenameThemeToolWindow>(delegate(RenameThemeToolWindow rename)
                    {
                        World.Field<TextBox>(rename, "renameUserThemeTxtBox").Text = name + "2";
                        World.Call(rename, "renameUserThemeSaveBtn_Click", rename, EventArgs.Empty);
                    }, delegate { World.Call(themes, "themesRenameBtn_Click", themes, EventArgs.Empty); });
                    Assert.Contains(name + "2", themeList.Items.Cast<object>());
                    // The renamed theme is still the chosen one, and Remove takes it.
                    World.AnswerMessageBox("Yes", delegate { World.Call(themes, "themesRemoveBtn_Click", themes, EventArgs.Empty); });
                    // Removing the renamed theme also deletes its theme file.
                    Assert.False(File.Exists(MbeSettings.ThemesDir + name + "2" + MbeSettings.MbtFileExtension));
                    Assert.DoesNotContain(name + "2", themeList.Items.Cast<object>());
                }
                finally
                {
                    themes.Close();
                    File.Delete(notes);
                }
            });
        }

        [Fact]
        public void TheAboutWindowShowsTheRegistration()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // The timer reads the serial label and closes the about dialog while the menu
                // handler's call is still running.
                World.OnDialog<AboutFrm>(delegate(AboutFrm about)
                {
                    Assert.Equal(MbeApp.settings.UserSerial, World.Field<Label>(about, "userSerialLbl").Text);
                    about.Close();
                }, delegate { World.Call(main, "aboutToolStripMenuItem_Click", main, EventArgs.Empty); });
            });
        }
    
        [Fact]
        public void AShownEntryPlaysItsPronunciationWhenSetAndCtrlIOpensItsImages()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // Any dog.mp3 already there is deleted first, so finding the file afterwards shows
                // this run wrote it.
                File.Delete(MbeSettings.TemporaryDir + "dog.mp3");
                MbeApp.settings.PlayPronunciationAutomatically = true;
                MbeApp.settings.IsRefreshOnly = false;
                try
                {
                    MbeApp.appSearcher.Search("dog", main);
                    // The browser's completed event is called with null arguments, and with
                    // automatic pronunciation on, showing "dog" writes dog.mp3 into the temporary
                    // folder.
                    World.Call(main, "dataDisplayWebBrowser_DocumentCompleted", main, null);
                    Assert.True(File.Exists(MbeSettings.TemporaryDir + "dog.mp3"));

                    World.Call(main, "dataDisplayWebBrowser_PreviewKeyDown", main, new PreviewKeyDownEventArgs(Keys.Control | Keys.I));
                    Form thumbnails = Assert.Single(main.OwnedForms, form => form is ImagesThumbnailsToolWindow);
                    Assert.Equal(2, thumbnails.Controls.OfType<PictureBox>().Count());
                }
                finally
                {
                    MbeApp.settings.PlayPronunciationAutomatically = false;
                }
            });
        }
    }
}
