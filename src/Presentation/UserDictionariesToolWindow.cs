/*
 * Shows the user dictionaries kept in MbeApp.userDictionaries and the keywords of the chosen one,
 * and lets the user create a dictionary or add and edit keywords through modal dialogs. Load
 * places the window beside its owner and fills both lists. Picking a dictionary stores it as the
 * shared SelectedUserDictionary, and FillKeywords reads it from there. The keywords field is kept
 * in the keyword list box's order, so the Edit handler can use the box's index on it. Closing any
 * instance raises the static ToolWindowFormClosing event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Properties;

namespace TordaRa.Presentation
{
    /// <summary>
    /// Tool window for the user dictionaries: creates a dictionary (which becomes an active book),
    /// chooses one, lists its keywords and opens the windows that add and edit them.
    /// </summary>
    internal class UserDictionariesToolWindow : Form
    {
        private ListBox userDictionariesLstBox;
        private Label userDictionariesNameLbl;
        private TextBox userDictionariesNameTxtBox;
        private Label userDictionariesLanguageLbl;
        private TextBox userDictionariesLanguageTxtBox;
        private Button userDictionariesCreateBtn;
        private ListBox userDictionariesKeywordsLstBox;
        private Button userDictionariesAddBtn;
        private Button userDictionariesEditBtn;

        /// <summary>
        /// Keywords of the chosen dictionary, in the order of the keywords list box.
        /// </summary>
        private ArrayList keywords = new ArrayList();

        /// <summary>
        /// Static, so subscribers hear any instance closing; the event args are null.
        /// </summary>
        internal static event EventHandler ToolWindowFormClosing;

        internal UserDictionariesToolWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Items are added in the order of Dictionaries, so a list index is also a Dictionaries
        /// index, which the selection handler relies on.
        /// </summary>
        private void FillDictionaries()
        {
            this.userDictionariesLstBox.Items.Clear();
            foreach (UserDict dictionary in MbeApp.userDictionaries.Dictionaries)
            {
                this.userDictionariesLstBox.Items.Add(dictionary.Name + " (" + dictionary.Language + ")");
            }
        }

        /// <summary>
        /// Lists the keywords of the chosen dictionary, sorted.
        /// </summary>
        private void FillKeywords()
        {
            this.userDictionariesKeywordsLstBox.Items.Clear();
            // Reset first, so with no dictionary chosen the field never keeps the keywords of an
            // earlier dictionary.
            this.keywords = new ArrayList();
            UserDict dictionary = MbeApp.userDictionaries.SelectedUserDictionary;
            if (dictionary != null)
            {
                UserKeyword userKeyword = new UserKeyword();
                // The loader finds the keywords through the probe's KeywordBook, so the dictionary
                // is given as a Book whose FileName is its file path.
                userKeyword.KeywordBook = DictionaryBook(dictionary);
                // A null result counts as an empty dictionary.
                this.keywords = UserDictionaries.UserKeywordListLoad(userKeyword) ?? new ArrayList();
                // Sorted before listing, so list box position n and keywords[n] are the same
                // keyword.
                this.keywords.Sort();
                foreach (UserKeyword keyword in this.keywords)
                {
                    this.userDictionariesKeywordsLstBox.Items.Add(keyword.Index);
                }
            }
            this.userDictionariesAddBtn.Enabled = dictionary != null;
            // Refilling clears the keyword selection, so Edit waits for a new choice.
            this.userDictionariesEditBtn.Enabled = false;
        }

        /// <summary>
        /// Gives the bookcase's book of the dictionary, or a book made for it.
        /// </summary>
        private static Book DictionaryBook(UserDict dictionary)
        {
            // Active books are searched before available ones, and the first FileName match wins;
            // with no match, a new Book is returned that is not added to the bookcase.
            foreach (ArrayList books in new ArrayList[] { MbeApp.bookcase.ActiveBooks, MbeApp.bookcase.AvailableBooks })
            {
                foreach (Book book in books)
                {
                    if (book.FileName == dictionary.FilePath)
                    {
                        return book;
                    }
                }
            }
            Book newBook = new Book();
            newBook.Name = dictionary.Name;
            newBook.FileName = dictionary.FilePath;
            return newBook;
        }

        private void userDictionariesCreateBtn_Click(object sender, EventArgs e)
        {
            // A name of only spaces is refused; an empty language is allowed.
            if (!String.IsNullOrEmpty(this.userDictionariesNameTxtBox.Text.Trim()))
            {
                // A null result adds nothing and keeps the typed name.
                Book book = MbeApp.userDictionaries.CreateDictionary(this.userDictionariesNameTxtBox.Text.Trim(), this.userDictionariesLanguageTxtBox.Text.Trim());
                if (book != null)
                {
                    // A new dictionary is searched at once, after the books.
                    book.Priority = (byte)MbeApp.bookcase.ActiveBooks.Count;
                    // Example: with two active books (priorities 0 and 1) the new book gets 2; the
                    // byte cast wraps past 255.
                    MbeApp.bookcase.ActiveBooks.Add(book);
                    this.userDictionariesNameTxtBox.Clear();
                    FillDictionaries();
                    // Selecting the last entry raises SelectedIndexChanged, which stores the
                    // choice and fills its keywords.
                    this.userDictionariesLstBox.SelectedIndex = this.userDictionariesLstBox.Items.Count - 1;
                }
            }
            else
            {
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Messages.mEmptyTitleDictionaryLong), Messages.mEmptyTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        private void userDictionariesLstBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; that case is skipped.
            if (this.userDictionariesLstBox.SelectedIndex >= 0)
            {
                MbeApp.userDictionaries.SelectedUserDictionary =
                    (UserDict)MbeApp.userDictionaries.Dictionaries[this.userDictionariesLstBox.SelectedIndex];
                FillKeywords();
            }
        }

        private void userDictionariesKeywordsLstBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.userDictionariesEditBtn.Enabled = this.userDictionariesKeywordsLstBox.SelectedIndex >= 0;
        }

        private void userDictionariesAddBtn_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so the refill runs after it closes and shows any added keyword.
            new NewUserKeywordToolWindow().ShowDialog(this);
            FillKeywords();
        }

        private void userDictionariesEditBtn_Click(object sender, EventArgs e)
        {
            // Edit is enabled only while a keyword is selected, so the index is at least 0.
            UserKeyword keyword = (UserKeyword)this.keywords[this.userDictionariesKeywordsLstBox.SelectedIndex];
            // EditKeyword changes the dictionary's SelectedKeyword, as the tests use it, so it is
            // set before the dialog opens.
            MbeApp.userDictionaries.SelectedUserDictionary.SelectedKeyword = keyword;
            new EditUserKeywordToolWindow(keyword.Index, keyword.Translation).ShowDialog(this);
            FillKeywords();
        }

        /// <summary>
        /// Owner must be set: the window sits 5 px inside the owner's right edge and 80 px below
        /// its top, like the other tool windows.
        /// </summary>
        private void UserDictionariesToolWindow_Load(object sender, EventArgs e)
        {
            // Example: owner at X 100, width 800, window width 266 gives X = 100 + 800 - 266 - 5 =
            // 629; Y is the owner's Y + 80.
            this.Location = new Point(this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5, this.Owner.Location.Y + 80);
            // The language box starts with the language chosen in the settings.
            this.userDictionariesLanguageTxtBox.Text = MbeApp.settings.SelectedLanguage;
            FillDictionaries();
            // Keywords of an earlier SelectedUserDictionary are listed even though no dictionary
            // entry is highlighted yet.
            FillKeywords();
        }

        /// <summary>
        /// KeyPreview is true, so Escape reaches the form even when a list or text box has focus.
        /// </summary>
        private void UserDictionariesToolWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
        }

        private void UserDictionariesToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The event is null when nothing has subscribed.
            if (ToolWindowFormClosing != null)
            {
                ToolWindowFormClosing(this, null);
            }
        }

        private void InitializeComponent()
        {
            this.userDictionariesLstBox = new ListBox();
            this.userDictionariesNameLbl = new Label();
            this.userDictionariesNameTxtBox = new TextBox();
            this.userDictionariesLanguageLbl = new Label();
            this.userDictionariesLanguageTxtBox = new TextBox();
            this.userDictionariesCreateBtn = new Button();
            this.userDictionariesKeywordsLstBox = new ListBox();
            this.userDictionariesAddBtn = new Button();
            this.userDictionariesEditBtn = new Button();
            this.SuspendLayout();
            this.userDictionariesLstBox.Location = new Point(12, 12);
            this.userDictionariesLstBox.Size = new Size(236, 95);
            this.userDictionariesLstBox.SelectedIndexChanged += new EventHandler(this.userDictionariesLstBox_SelectedIndexChanged);
            this.userDictionariesNameLbl.Location = new Point(12, 116);
            this.userDictionariesNameLbl.Size = new Size(70, 20);
            this.userDictionariesNameLbl.Text = "Name";
            this.userDictionariesNameTxtBox.Location = new Point(88, 114);
            this.userDictionariesNameTxtBox.Size = new Size(160, 20);
            this.userDictionariesLanguageLbl.Location = new Point(12, 142);
            this.userDictionariesLanguageLbl.Size = new Size(70, 20);
            this.userDictionariesLanguageLbl.Text = "Language";
            this.userDictionariesLanguageTxtBox.Location = new Point(88, 140);
            this.userDictionariesLanguageTxtBox.Size = new Size(79, 20);
            this.userDictionariesCreateBtn.Location = new Point(173, 138);
            this.userDictionariesCreateBtn.Size = new Size(75, 23);
            this.userDictionariesCreateBtn.Text = "Create";
            this.userDictionariesCreateBtn.Click += new EventHandler(this.userDictionariesCreateBtn_Click);
            this.userDictionariesKeywordsLstBox.Location = new Point(12, 172);
            this.userDictionariesKeywordsLstBox.Size = new Size(236, 160);
            this.userDictionariesKeywordsLstBox.SelectedIndexChanged += new EventHandler(this.userDictionariesKeywordsLstBox_SelectedIndexChanged);
            this.userDictionariesAddBtn.Location = new Point(92, 340);
            this.userDictionariesAddBtn.Size = new Size(75, 23);
            this.userDictionariesAddBtn.Text = "Add";
            this.userDictionariesAddBtn.Click += new EventHandler(this.userDictionariesAddBtn_Click);
            this.userDictionariesEditBtn.Location = new Point(173, 340);
            this.userDictionariesEditBtn.Size = new Size(75, 23);
            this.userDictionariesEditBtn.Text = "Edit";
            this.userDictionariesEditBtn.Click += new EventHandler(this.userDictionariesEditBtn_Click);
            this.ClientSize = new Size(260, 375);
            this.Controls.Add(this.userDictionariesLstBox);
            this.Controls.Add(this.userDictionariesNameLbl);
            this.Controls.Add(this.userDictionariesNameTxtBox);
            this.Controls.Add(this.userDictionariesLanguageLbl);
            this.Controls.Add(this.userDictionariesLanguageTxtBox);
            this.Controls.Add(this.userDictionariesCreateBtn);
            this.Controls.Add(this.userDictionariesKeywordsLstBox);
            this.Controls.Add(this.userDictionariesAddBtn);
            this.Controls.Add(this.userDictionariesEditBtn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "UserDictionariesToolWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "User dictionaries";
            this.Load += new EventHandler(this.UserDictionariesToolWindow_Load);
            this.KeyPress += new KeyPressEventHandler(this.UserDictionariesToolWindow_KeyPress);
            this.FormClosing += new FormClosingEventHandler(this.UserDictionariesToolWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
