/*
 * Drives the main window, the mini window and the licence dialog through their private handlers,
 * against the sample books and the settings folder that World prepares once. Each test sets
 * controls it finds by field name and calls the handler an event would call. It then reads the
 * search tree, the shared history and the searcher state held on MbeApp. Searches started from the
 * search box or from a sent message return before the tree is filled, so WaitForSearch must come
 * before any assert on the tree.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using Xunit;

namespace TordaRa.Tests
{
    public class StartTests
    {
        /// <summary>
        /// This must run before a test touches any MbeApp member, because World's setup sets the
        /// config folder and the current directory that the program's singletons read from.
        /// </summary>
        public StartTests()
        {
            World.Ensure();
        }

        /// <summary>
        /// The result is the Primary-kind group under the root node keyed by the book's file name,
        /// or null when the tree has no node for that book; the tests read its first child as the
        /// top match.
        /// </summary>
        private static TreeNode Primary(TordaRaMainFrm main, string book)
        {
            TreeNode bookNode = World.Field<TreeView>(main, "searchTreeView").Nodes[book];
            return bookNode == null ? null : bookNode.Nodes[MbeSettings.KeywordsType.Primary.ToString()];
        }

        [Fact]
        public void TheMainWindowFillsItsTreeAndHistoryFromASearch()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                TreeView tree = World.Field<TreeView>(main, "searchTreeView");
                // Both books listed in Books.xml appear as root nodes, shown by their names, in
                // the order they are listed there.
                Assert.Equal(new string[] { "English-Czech", "Czech-English" },
                    new string[] { tree.Nodes[0].Text, tree.Nodes[1].Text });

                World.Field<ComboBox>(main, "searchSearchComboBox").Text = "dog";
                // The click handler returns before the tree is filled, so WaitForSearch has to let
                // the window handle what the search hands it before anything is read.
                World.Call(main, "searchSearchBtn_Click", main, EventArgs.Empty);
                World.WaitForSearch(main);

                // One search leaves its match in three places: first among the English-Czech
                // primaries, first in the shared back history, and first in the search box's
                // drop-down list.
                Assert.Equal("dog", Primary(main, World.EnCs01).Nodes[0].Text);
                Assert.Equal("dog", ((Keyword)MbeApp.history.HistoryBackList[0]).Title);
                Assert.Equal("dog", World.Field<ComboBox>(main, "searchSearchComboBox").Items[0]);

                // The window trims the dot off "geogr.", and both books' amendments are still
                // listed under the title as the book has it; a pick shows its entry.
                World.Field<ComboBox>(main, "searchSearchComboBox").Text = "geogr.";
                World.Call(main, "searchSearchBtn_Click", main, EventArgs.Empty);
                World.WaitForSearch(main);
                string amendment = MbeSettings.KeywordsType.Amendment.ToString();
                Assert.Equal("geogr.", tree.Nodes[World.EnCs01].Nodes[amendment].Nodes[0].Text);
                // Setting SelectedNode is all it takes to make the Czech-English amendment current
                // and put it at the front of the history; no handler is called by hand.
                tree.SelectedNode = tree.Nodes[World.CsEn01].Nodes[amendment].Nodes[0];
                Assert.Equal(World.CsEn01, MbeApp.appSearcher.CurrentKeyword.KeywordBook.FileName);
                Assert.Same(MbeApp.appSearcher.CurrentKeyword, MbeApp.history.HistoryBackList[0]);
            });
        }

        [Fact]
        public void TextSentByAnotherLaunchIsSearched()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                // The block another launch would send holds the text as an unmanaged UTF-16
                // string, and the structure pointing to it is copied to unmanaged memory so that
                // lParam can carry its address.
                MessageReceive.COPYDATASTRUCT data = new MessageReceive.COPYDATASTRUCT();
                data.lpData = Marshal.StringToHGlobalUni(" tea ");
                // cbData counts bytes, terminator included: the five characters of " tea " take 10
                // bytes in UTF-16, and the 2-byte null makes 12.
                data.cbData = 12;
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
                Marshal.StructureToPtr(data, lParam, false);

                // WndProc is called directly with the window's own handle, so no message passes
                // between processes.
                World.Call(main, "WndProc", Message.Create(main.Handle, 0x004A, IntPtr.Zero, lParam));
                World.WaitForSearch(main);

                // The spaces around the sent text are gone by the time it reaches the tree.
                Assert.Equal("tea", Primary(main, World.EnCs01).Nodes[0].Text);
                // Memory from StringToHGlobalUni and AllocHGlobal isn't collected, so both blocks
                // are freed by hand once the search is done.
                Marshal.FreeHGlobal(data.lpData);
                Marshal.FreeHGlobal(lParam);
            });
        }

        [Fact]
        public void TheMiniWindowSearchesTheCopiedTextAndHandsTheChoiceBack()
        {
            World.WithMainWindow(delegate(TordaRaMainFrm main)
            {
                World.Call(main, "alsalinMiniToolStripBtn_Click", main, EventArgs.Empty);
                // The toolbar handler hides the main window and opens the mini window, which is
                // then the last of the open forms.
                AlsaLinMiniFrm mini = (AlsaLinMiniFrm)Application.OpenForms[Application.OpenForms.Count - 1];
                Assert.False(main.Visible);
                try
                {
                    Clipboard.SetText("copied before");
                    // The first WM_DRAWCLIPBOARD comes with joining the viewer chain and is passed by.
                    World.Call(mini, "WndProc", Message.Create(mini.Handle, (int)Msg.WM_DRAWCLIPBOARD, IntPtr.Zero, IntPtr.Zero));
                    // The second notification is the one that reads the clipboard and searches
                    // "cat" with the mini searcher, which fills the results box.
                    Clipboard.SetText("cat");
                    World.Call(mini, "WndProc", Message.Create(mini.Handle, (int)Msg.WM_DRAWCLIPBOARD, IntPtr.Zero, IntPtr.Zero));

                    ComboBox results = World.Field<ComboBox>(mini, "resultsComboBox");
                    Assert.Equal("cat", results.Items[0]);
                    Assert.Equal("cat", MbeApp.miniSearcher.CurrentKeyword.Title);

                    // A result chosen, clearing the list for the next copied text leaves no
                    // selection, which shows nothing else.
                    results.SelectedIndex = 0;
                    results.SelectedIndex = -1;
                    Assert.Equal("cat", MbeApp.miniSearcher.CurrentKeyword.Title);

                    // The main window shown again is a first showing here, so its licence check runs.
                    World.AnswerSerialDialogs(null, delegate
                    {
                        // Returning hands the choice back to the main window, so that "cat" comes
                        // first among its English-Czech primaries.
                        World.Call(mini, "alsalinReturnToolStripBtn_Click", mini, EventArgs.Empty);
                    });
                    Assert.Equal("cat", Primary(main, World.EnCs01).Nodes[0].Text);
                }
                finally
                {
                    // The mini window's handlers come off the shared mini searcher before it is
                    // disposed, so later searches on that searcher don't reach the disposed
                    // window.
                    World.Unhook(MbeApp.miniSearcher, "MiniDataToVisualize", mini, "DataToVisualize");
                    World.Unhook(MbeApp.miniSearcher, "UserMiniDataToVisualize", mini, "UserDataToVisualize");
                    mini.Dispose();
                }
            });
        }

        [Fact]
        public void TheLicenceDialogKeepsAWrongSerialOut()
        {
            // Neither null nor this serial passes the validator, so the loop below is typing a
            // wrong serial.
            Assert.False(Utility.CisloValidator(null));
            Assert.False(Utility.CisloValidator("MBE2-AAAA-AAAA-AAAA"));

            // The main window's Load opens the serial dialog; Cancel, or three wrong serials, close it.
            foreach (string typed in new string[] { null, "MBE2-0000-0000-0000" })
            {
                // With null, the one dialog gets Cancel; with a serial, each dialog gets OK, and
                // the count shows the window stops asking after three.
                int dialogs = World.AnswerSerialDialogs(typed, delegate
                {
                    World.WithMainWindow(delegate(TordaRaMainFrm main)
                    {
                        // Unlike the window WithMainWindow gives, this one is shown, so its Load
                        // and licence check run; DoEvents lets the timer answer them, after which
                        // the window is no longer visible.
                        main.Show();
                        Application.DoEvents();
                        Assert.False(main.Visible);
                    });
                });
                Assert.Equal(typed == null ? 1 : 3, dialogs);
                // Whatever ends up stored as the user's serial still fails validation.
                Assert.False(Utility.CisloValidator(MbeApp.settings.UserSerial));
            }
        }
    }
}
