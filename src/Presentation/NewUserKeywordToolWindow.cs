/*
 * A small tool window for adding a keyword and its translation to the selected user dictionary.
 * Add stores both texts, clears the boxes and reports success on the status strip, and editing
 * either box clears that message. Cancel and Escape close the window; Escape is caught because the
 * form has KeyPreview set. On load, and on a right-button double-click, the window places itself
 * near its owner's top right corner, so it must be shown with an owner.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using System.Drawing;
using TordaRa.Properties;

namespace TordaRa.Presentation
    {
    /// <summary>
    /// The NewUserKeywordToolWindow class.
    /// </summary>
    internal partial class NewUserKeywordToolWindow : Form
        {
        internal NewUserKeywordToolWindow()
            {
            InitializeComponent();
            }

        private void newUserKeywordKeywordTxtBox_TextChanged(object sender, EventArgs e)
            {
            if (newUserKeywordToolStripStatusLbl.Text.Length > 0)
                {
                // Any edit clears the last status message.
                newUserKeywordToolStripStatusLbl.Text = string.Empty;
                }
            }

        /// <summary>
        /// Works like the keyword box: typing a translation clears a success message left from the
        /// last add.
        /// </summary>
        private void newUserKeywordTranslationTxtBox_TextChanged(object sender, EventArgs e)
            {
            if (newUserKeywordToolStripStatusLbl.Text.Length > 0)
                {
                newUserKeywordToolStripStatusLbl.Text = string.Empty;
                }
            }

        private void newUserKeywordCancelBtn_Click(object sender, EventArgs e)
            {
            this.Close();
            }

        private void newUserKeywordAddBtn_Click(object sender, EventArgs e)
            {
            // Trim is used only for this check, so a keyword made only of spaces is refused, but
            // the untrimmed text is stored. The translation may be empty.
            if (!string.IsNullOrEmpty(newUserKeywordKeywordTxtBox.Text.Trim()))
                {
                string keyword = newUserKeywordKeywordTxtBox.Text;
                string translation = newUserKeywordTranslationTxtBox.Text;
                // This form does not check for duplicates before adding.
                MbeApp.userDictionaries.SelectedUserDictionary.AddKeyword(keyword, translation);
                newUserKeywordKeywordTxtBox.Clear();
                newUserKeywordTranslationTxtBox.Clear();
                // Set after the clearing, whose TextChanged empties the status line.
                newUserKeywordToolStripStatusLbl.Text = string.Format(CultureInfo.CurrentCulture,
                    TordaRa.Properties.DynamicTexts.dtKeywordSuccessfullyAdded, keyword, translation);
                }
            else
                {
                // With an empty keyword both boxes keep their contents and only the error box is
                // shown.
                MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture
                    , Messages.mEmptyTitleDictionaryLong)
                    , Messages.mEmptyTitle
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Error
                    , MessageBoxDefaultButton.Button1);
                }
            newUserKeywordKeywordTxtBox.Focus();
            }
        private void NewUserKeywordToolWindow_KeyPress(object sender, KeyPressEventArgs e)
            {
            if (e.KeyChar == (char)Keys.Escape)
                {
                this.Close();
                }
            }

        /// <summary>
        /// Repeats the Load placement, so a right-button double-click moves the window back to its
        /// docked spot.
        /// </summary>
        private void NewUserKeywordToolWindow_MouseDoubleClick(object sender, MouseEventArgs e)
            {
            // Easter egg
            if (e.Button == MouseButtons.Right)
                {
                Point ownerLocation = this.Owner.Location;
                int locationX
                    = ownerLocation.X + this.Owner.Size.Width - this.Width - 5;
                int locationY
                    = this.Owner.Location.Y + 80;

                this.Location = new Point(locationX, locationY);
                }
            }
        /// <summary>
        /// Docks the window at the owner's right edge.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NewUserKeywordToolWindow_Load(object sender, EventArgs e)
            {
            Point ownerLocation = this.Owner.Location;
            // Example: an owner at X 100 and 800 wide, with this window 250 wide, gives X 645.
            // This puts the right edge 5 px inside the owner's right edge, and Y is 80 px below
            // the owner's top.
            int locationX
                = ownerLocation.X + this.Owner.Size.Width - this.Width - 5;
            int locationY
                = this.Owner.Location.Y + 80;

            this.Location = new Point(locationX, locationY);
            }
        }
    }
