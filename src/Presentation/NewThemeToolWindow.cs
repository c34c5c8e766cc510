/*
 * A small tool window that asks for a new theme title and creates it through the application's
 * user themes, by the Create button or Enter; Cancel or Esc closes it. It places itself near its
 * owner's top-right corner on load and again on a right-button double-click.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TordaRa.Presentation
{
    class NewThemeToolWindow : Form
    {
        /// <summary>
        /// Owns the tooltip, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button newUserThemeCancelBtn;
        private Button newUserThemeCreateBtn;
        private TextBox newUserThemeTxtBox;
        private Label newUserThemeTitleLbl;
        private ToolTip mbeToolTip;

        internal NewThemeToolWindow()
        {
            InitializeComponent();
        }

        private void newUserThemeCancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void newUserThemeCreateBtn_Click(object sender, EventArgs e)
        {
            // Only the emptiness check trims: a title made only of spaces is rejected, but a valid
            // title is passed as typed, surrounding spaces included.
            if (!String.IsNullOrEmpty(this.newUserThemeTxtBox.Text.Trim()))
            {
                MbeApp.userThemes.CreateTheme(this.newUserThemeTxtBox.Text);
                this.Close();
            }
            else
            {
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Messages.mEmptyTitleThemeLong), Properties.Messages.mEmptyTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        private void NewThemeToolWindow_Load(object sender, EventArgs e)
        {
            int xPoint, yPoint;
            // Sets the right edge 5 pixels inside the owner's and the top 80 pixels below the
            // owner's. An owner at (100, 50), 800 wide, with this window 300 wide, gives (595,
            // 130). Owner must be set, so the window has to be shown with an owner.
            xPoint = this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5;
            yPoint = this.Owner.Location.Y + 80;
            this.Location = new Point(xPoint, yPoint);
        }

        private void NewThemeToolWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
            //close by ESC
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
            //create by ENTER
            if (e.KeyChar == (char)Keys.Return)
            {
                // Repeats the Create button's check. KeyPreview lets these keys reach the form
                // while the text box has focus.
                if (!String.IsNullOrEmpty(this.newUserThemeTxtBox.Text.Trim()))
                {
                    MbeApp.userThemes.CreateTheme(this.newUserThemeTxtBox.Text);
                    this.Close();
                }
                else
                {
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Messages.mEmptyTitleThemeLong), Properties.Messages.mEmptyTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void NewThemeToolWindow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the same position as on load.
            if (e.Button == MouseButtons.Right)
            {
                int xPoint, yPoint;
                xPoint = this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5;
                yPoint = this.Owner.Location.Y + 80;
                this.Location = new Point(xPoint, yPoint);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewThemeToolWindow));
            this.newUserThemeCancelBtn = new Button();
            this.newUserThemeCreateBtn = new Button();
            this.newUserThemeTxtBox = new TextBox();
            this.newUserThemeTitleLbl = new Label();
            this.mbeToolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // newUserThemeCancelBtn
            // 
            resources.ApplyResources(this.newUserThemeCancelBtn, "newUserThemeCancelBtn");
            this.newUserThemeCancelBtn.Name = "newUserThemeCancelBtn";
            this.mbeToolTip.SetToolTip(this.newUserThemeCancelBtn, resources.GetString("newUserThemeCancelBtn.ToolTip"));
            this.newUserThemeCancelBtn.UseVisualStyleBackColor = true;
            this.newUserThemeCancelBtn.Click += new EventHandler(this.newUserThemeCancelBtn_Click);
            // 
            // newUserThemeCreateBtn
            // 
            resources.ApplyResources(this.newUserThemeCreateBtn, "newUserThemeCreateBtn");
            this.newUserThemeCreateBtn.Name = "newUserThemeCreateBtn";
            this.mbeToolTip.SetToolTip(this.newUserThemeCreateBtn, resources.GetString("newUserThemeCreateBtn.ToolTip"));
            this.newUserThemeCreateBtn.UseVisualStyleBackColor = true;
            this.newUserThemeCreateBtn.Click += new EventHandler(this.newUserThemeCreateBtn_Click);
            // 
            // newUserThemeTxtBox
            // 
            resources.ApplyResources(this.newUserThemeTxtBox, "newUserThemeTxtBox");
            this.newUserThemeTxtBox.Name = "newUserThemeTxtBox";
            // 
            // newUserThemeTitleLbl
            // 
            resources.ApplyResources(this.newUserThemeTitleLbl, "newUserThemeTitleLbl");
            this.newUserThemeTitleLbl.Name = "newUserThemeTitleLbl";
            // 
            // NewThemeToolWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.newUserThemeTitleLbl);
            this.Controls.Add(this.newUserThemeTxtBox);
            this.Controls.Add(this.newUserThemeCancelBtn);
            this.Controls.Add(this.newUserThemeCreateBtn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewThemeToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.MouseDoubleClick += new MouseEventHandler(this.NewThemeToolWindow_MouseDoubleClick);
            this.KeyPress += new KeyPressEventHandler(this.NewThemeToolWindow_KeyPress);
            this.Load += new EventHandler(this.NewThemeToolWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
