/*
 * A fixed-size dialog with a label, a text box and two buttons. OK writes the trimmed text into
 * the shared settings and closes with OK. Cancel, also reached with Escape, closes through the
 * button's DialogResult and leaves the settings unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TordaRa.Presentation
{
    /// <summary>
    /// Licence dialog that the main window's Load opens while no valid serial is stored. OK stores
    /// the typed serial in MbeApp.settings.UserSerial, and Load then checks it; Cancel answers
    /// Cancel.
    /// </summary>
    internal class SerialWindow : Form
    {
        private Label serialAttemptsLbl;
        private TextBox serialTxtBox;
        private Button serialOkBtn;
        private Button serialCancelBtn;

        /// <summary>
        /// Initializes the dialog showing how many attempts are left.
        /// </summary>
        internal SerialWindow(int attemptsLeft)
        {
            InitializeComponent();
            this.serialAttemptsLbl.Text = String.Format(CultureInfo.CurrentCulture,
                "Enter your serial number ({0} attempts left):", attemptsLeft);
        }

        private void serialOkBtn_Click(object sender, EventArgs e)
        {
            // Trim drops spaces around a pasted serial; an empty box still stores an empty string
            // and closes with OK.
            MbeApp.settings.UserSerial = this.serialTxtBox.Text.Trim();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.serialAttemptsLbl = new Label();
            this.serialTxtBox = new TextBox();
            this.serialOkBtn = new Button();
            this.serialCancelBtn = new Button();
            this.SuspendLayout();
            this.serialAttemptsLbl.Location = new Point(12, 12);
            this.serialAttemptsLbl.Size = new Size(300, 20);
            this.serialTxtBox.Location = new Point(12, 36);
            this.serialTxtBox.Size = new Size(300, 20);
            this.serialOkBtn.Location = new Point(156, 66);
            this.serialOkBtn.Size = new Size(75, 23);
            this.serialOkBtn.Text = "OK";
            this.serialOkBtn.Click += new EventHandler(this.serialOkBtn_Click);
            this.serialCancelBtn.DialogResult = DialogResult.Cancel;
            this.serialCancelBtn.Location = new Point(237, 66);
            this.serialCancelBtn.Size = new Size(75, 23);
            this.serialCancelBtn.Text = "Cancel";
            this.AcceptButton = this.serialOkBtn;
            this.CancelButton = this.serialCancelBtn;
            this.ClientSize = new Size(324, 100);
            this.Controls.Add(this.serialAttemptsLbl);
            this.Controls.Add(this.serialTxtBox);
            this.Controls.Add(this.serialOkBtn);
            this.Controls.Add(this.serialCancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SerialWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
