/*
 * A small tool window that reads a new name for the selected user theme and passes it to the
 * shared user themes object. The Save button and the Enter key take the same path: if the trimmed
 * text is empty, an error box appears and the window stays open; otherwise the rename is requested
 * and the window closes. On load, and again on a right-button double click, the window snaps to
 * the top right of its owner, so it must be shown with an owner set.
 */
namespace TordaRa.Presentation
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using TordaRa.Properties;

    internal partial class RenameThemeToolWindow : Form
    {
        #region Constructors

        internal RenameThemeToolWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region UI Events Methods

        private void renameUserThemeCancelBtn_Click(Object sender, EventArgs e)
        {
            Close();
        }

        private void renameUserThemeSaveBtn_Click(Object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(renameUserThemeTxtBox.Text.Trim()))
            {
                // The untrimmed text is passed on, so leading or trailing spaces become part of
                // the file name.
                MbeApp.userThemes.RenameTheme(renameUserThemeTxtBox.Text);
                Close();
            }
            else
            {
                MessageBox.Show(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mEmptyTitleThemeLong),
                    Messages.mEmptyTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        private void RenameThemeToolWindow_Load(Object sender, EventArgs e)
        {
            Int32 x, y;
            // The window's right edge sits 5 pixels inside the owner's right edge: an owner at x
            // 100 with width 800 and a window 200 wide gives x = 100 + 800 - 200 - 5 = 695.
            x = Owner.Location.X + Owner.Size.Width - this.Width - 5;
            y = Owner.Location.Y + 80;
            this.Location = new Point(x, y);
        }

        private void RenameThemeToolWindow_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape and Enter even while the text box has
            // focus.
            if (e.KeyChar == (Char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == (Char)Keys.Enter)
            {
                if (!String.IsNullOrEmpty(renameUserThemeTxtBox.Text.Trim()))
                {
                    MbeApp.userThemes.RenameTheme(renameUserThemeTxtBox.Text);
                    Close();
                }
                else
                {
                    MessageBox.Show(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mEmptyTitleThemeLong),
                        Messages.mEmptyTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void RenameThemeToolWindow_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            // Lets the user put a moved window back in its starting place.
            if (e.Button == MouseButtons.Right)
            {
                Int32 x, y;
                x = Owner.Location.X + Owner.Size.Width - this.Width - 5;
                y = Owner.Location.Y + 80;
                this.Location = new Point(x, y);
            }
        }

        #endregion


    }
}
