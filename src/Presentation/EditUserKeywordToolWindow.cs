/*
 * Shows a small tool window where the user changes a keyword and its translation. The constructor
 * keeps the original texts, and the Load handler places the window near the owner's top-right
 * corner and copies those texts into the two text boxes. Edit sends the box contents to the
 * selected user dictionary and closes the window, while Cancel only restores the original texts.
 * Typing in either box clears the status line, Escape closes the window, and a right double-click
 * repositions it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TordaRa.Presentation
    {
    internal class EditUserKeywordToolWindow : Form
        {
        /// <summary>
        /// Original keyword as passed in; Load and Cancel copy it back into the keyword box.
        /// </summary>
        string keywordText;

        string translationText;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label editUserKeywordKeywordLbl;

        private System.Windows.Forms.Label editUserKeywordTranslationLbl;

        private System.Windows.Forms.TextBox editUserKeywordKeywordTxtBox;

        private System.Windows.Forms.TextBox editUserKeywordTranslationTxtBox;

        private System.Windows.Forms.Button editUserKeywordCancelBtn;

        private System.Windows.Forms.Button editUserKeywordEditBtn;

        private System.Windows.Forms.ToolTip mbeToolTip;

        private System.Windows.Forms.StatusStrip editUserKeywordStatusStrip;

        private System.Windows.Forms.ToolStripStatusLabel editUserKeywordToolStripStatusLbl;

        /// <summary>
        /// Load reads Owner, so the window has to be shown with an owner set.
        /// </summary>
        internal EditUserKeywordToolWindow(string keywordText, string translationText)
            {
            this.keywordText = keywordText;

            this.translationText = translationText;

            InitializeComponent();
            }

        /// <summary>
        /// Any status message is cleared as soon as the user edits either box.
        /// </summary>
        private void editUserKeywordKeywordTxtBox_TextChanged(object sender, EventArgs e)
            {
            if (editUserKeywordToolStripStatusLbl.Text.Length > 0)
                {
                editUserKeywordToolStripStatusLbl.Text = string.Empty;
                }
            }

        private void editUserKeywordTranslationTxtBox_TextChanged(object sender, EventArgs e)
            {
            if (editUserKeywordToolStripStatusLbl.Text.Length > 0)
                {
                editUserKeywordToolStripStatusLbl.Text = string.Empty;
                }
            }

        private void editUserKeywordCancelBtn_Click(object sender, EventArgs e)
            {
            // Cancel leaves the window open; a box whose text actually changes raises TextChanged,
            // which also clears the status.
            editUserKeywordKeywordTxtBox.Text = keywordText;

            editUserKeywordTranslationTxtBox.Text = translationText;
            }

        private void editUserKeywordEditBtn_Click(object sender, EventArgs e)
            {
            // A keyword made only of spaces, such as "  ", trims to empty and gets the message
            // box; otherwise the untrimmed texts are passed on.
            if (!string.IsNullOrEmpty(editUserKeywordKeywordTxtBox.Text.Trim()))
                {
                MbeApp.userDictionaries.SelectedUserDictionary.EditKeyword(
                    editUserKeywordKeywordTxtBox.Text, editUserKeywordTranslationTxtBox.Text);
                    
                editUserKeywordToolStripStatusLbl.Text = string.Format(CultureInfo.CurrentCulture,
                    Properties.DynamicTexts.dtKeywordSuccessfullyEdited, editUserKeywordKeywordTxtBox.Text, editUserKeywordTranslationTxtBox.Text);
                    
                Close();
                }
            else
                {
                MessageBox.Show(
                    String.Format(CultureInfo.CurrentCulture,
                    Properties.Messages.mEmptyTitleDictionaryLong),
                    Properties.Messages.mEmptyTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                }
            }

        private void EditUserKeywordToolWindow_Load(object sender, EventArgs e)
            {
            int x, y;

            // With the owner at X 100 and 800 wide and this window 300 wide, x is 595, putting the
            // right edge 5 pixels inside the owner's; y sits 80 below the owner's top.
            x = Owner.Location.X + Owner.Size.Width - this.Width - 5;

            y = Owner.Location.Y + 80;

            Location = new System.Drawing.Point(x, y);

            editUserKeywordKeywordTxtBox.Text = keywordText;

            editUserKeywordTranslationTxtBox.Text = translationText;
            }

        private void EditUserKeywordToolWindow_KeyPress(object sender, KeyPressEventArgs e)
            {
            // KeyPreview is on, so Escape closes the window even while a text box has focus.
            if (e.KeyChar == (char)Keys.Escape)
                {
                Close();
                }
            }

        private void EditUserKeywordToolWindow_MouseDoubleClick(
            object sender, MouseEventArgs e)
            {
            // Only the right button counts; the window moves back to the spot Load chose.
            if (e.Button == MouseButtons.Right)
                {
                int x, y;

                x = Owner.Location.X + Owner.Size.Width - this.Width - 5;

                y = Owner.Location.Y + 80;

                Location = new System.Drawing.Point(x, y);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditUserKeywordToolWindow));
            this.editUserKeywordKeywordLbl = new System.Windows.Forms.Label();
            this.editUserKeywordTranslationLbl = new System.Windows.Forms.Label();
            this.editUserKeywordKeywordTxtBox = new System.Windows.Forms.TextBox();
            this.editUserKeywordTranslationTxtBox = new System.Windows.Forms.TextBox();
            this.editUserKeywordCancelBtn = new System.Windows.Forms.Button();
            this.editUserKeywordEditBtn = new System.Windows.Forms.Button();
            this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.editUserKeywordStatusStrip = new System.Windows.Forms.StatusStrip();
            this.editUserKeywordToolStripStatusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.editUserKeywordStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // editUserKeywordKeywordLbl
            // 
            this.editUserKeywordKeywordLbl.AccessibleDescription = null;
            this.editUserKeywordKeywordLbl.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordKeywordLbl, "editUserKeywordKeywordLbl");
            this.editUserKeywordKeywordLbl.Font = null;
            this.editUserKeywordKeywordLbl.Name = "editUserKeywordKeywordLbl";
            this.mbeToolTip.SetToolTip(this.editUserKeywordKeywordLbl, resources.GetString("editUserKeywordKeywordLbl.ToolTip"));
            // 
            // editUserKeywordTranslationLbl
            // 
            this.editUserKeywordTranslationLbl.AccessibleDescription = null;
            this.editUserKeywordTranslationLbl.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordTranslationLbl, "editUserKeywordTranslationLbl");
            this.editUserKeywordTranslationLbl.Font = null;
            this.editUserKeywordTranslationLbl.Name = "editUserKeywordTranslationLbl";
            this.mbeToolTip.SetToolTip(this.editUserKeywordTranslationLbl, resources.GetString("editUserKeywordTranslationLbl.ToolTip"));
            // 
            // editUserKeywordKeywordTxtBox
            // 
            this.editUserKeywordKeywordTxtBox.AccessibleDescription = null;
            this.editUserKeywordKeywordTxtBox.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordKeywordTxtBox, "editUserKeywordKeywordTxtBox");
            this.editUserKeywordKeywordTxtBox.BackgroundImage = null;
            this.editUserKeywordKeywordTxtBox.Font = null;
            this.editUserKeywordKeywordTxtBox.Name = "editUserKeywordKeywordTxtBox";
            this.mbeToolTip.SetToolTip(this.editUserKeywordKeywordTxtBox, resources.GetString("editUserKeywordKeywordTxtBox.ToolTip"));
            this.editUserKeywordKeywordTxtBox.TextChanged += new System.EventHandler(this.editUserKeywordKeywordTxtBox_TextChanged);
            // 
            // editUserKeywordTranslationTxtBox
            // 
            this.editUserKeywordTranslationTxtBox.AccessibleDescription = null;
            this.editUserKeywordTranslationTxtBox.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordTranslationTxtBox, "editUserKeywordTranslationTxtBox");
            this.editUserKeywordTranslationTxtBox.BackgroundImage = null;
            this.editUserKeywordTranslationTxtBox.Font = null;
            this.editUserKeywordTranslationTxtBox.Name = "editUserKeywordTranslationTxtBox";
            this.mbeToolTip.SetToolTip(this.editUserKeywordTranslationTxtBox, resources.GetString("editUserKeywordTranslationTxtBox.ToolTip"));
            this.editUserKeywordTranslationTxtBox.TextChanged += new System.EventHandler(this.editUserKeywordTranslationTxtBox_TextChanged);
            // 
            // editUserKeywordCancelBtn
            // 
            this.editUserKeywordCancelBtn.AccessibleDescription = null;
            this.editUserKeywordCancelBtn.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordCancelBtn, "editUserKeywordCancelBtn");
            this.editUserKeywordCancelBtn.BackgroundImage = null;
            this.editUserKeywordCancelBtn.Font = null;
            this.editUserKeywordCancelBtn.Name = "editUserKeywordCancelBtn";
            this.mbeToolTip.SetToolTip(this.editUserKeywordCancelBtn, resources.GetString("editUserKeywordCancelBtn.ToolTip"));
            this.editUserKeywordCancelBtn.UseVisualStyleBackColor = true;
            this.editUserKeywordCancelBtn.Click += new System.EventHandler(this.editUserKeywordCancelBtn_Click);
            // 
            // editUserKeywordEditBtn
            // 
            this.editUserKeywordEditBtn.AccessibleDescription = null;
            this.editUserKeywordEditBtn.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordEditBtn, "editUserKeywordEditBtn");
            this.editUserKeywordEditBtn.BackgroundImage = null;
            this.editUserKeywordEditBtn.Font = null;
            this.editUserKeywordEditBtn.Name = "editUserKeywordEditBtn";
            this.mbeToolTip.SetToolTip(this.editUserKeywordEditBtn, resources.GetString("editUserKeywordEditBtn.ToolTip"));
            this.editUserKeywordEditBtn.UseVisualStyleBackColor = true;
            this.editUserKeywordEditBtn.Click += new System.EventHandler(this.editUserKeywordEditBtn_Click);
            // 
            // editUserKeywordStatusStrip
            // 
            this.editUserKeywordStatusStrip.AccessibleDescription = null;
            this.editUserKeywordStatusStrip.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordStatusStrip, "editUserKeywordStatusStrip");
            this.editUserKeywordStatusStrip.BackgroundImage = null;
            this.editUserKeywordStatusStrip.Font = null;
            this.editUserKeywordStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editUserKeywordToolStripStatusLbl});
            this.editUserKeywordStatusStrip.Name = "editUserKeywordStatusStrip";
            this.editUserKeywordStatusStrip.SizingGrip = false;
            this.editUserKeywordStatusStrip.Stretch = false;
            this.mbeToolTip.SetToolTip(this.editUserKeywordStatusStrip, resources.GetString("editUserKeywordStatusStrip.ToolTip"));
            // 
            // editUserKeywordToolStripStatusLbl
            // 
            this.editUserKeywordToolStripStatusLbl.AccessibleDescription = null;
            this.editUserKeywordToolStripStatusLbl.AccessibleName = null;
            resources.ApplyResources(this.editUserKeywordToolStripStatusLbl, "editUserKeywordToolStripStatusLbl");
            this.editUserKeywordToolStripStatusLbl.BackgroundImage = null;
            this.editUserKeywordToolStripStatusLbl.Name = "editUserKeywordToolStripStatusLbl";
            // 
            // EditUserKeywordToolWindow
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.editUserKeywordStatusStrip);
            this.Controls.Add(this.editUserKeywordKeywordLbl);
            this.Controls.Add(this.editUserKeywordEditBtn);
            this.Controls.Add(this.editUserKeywordTranslationLbl);
            this.Controls.Add(this.editUserKeywordCancelBtn);
            this.Controls.Add(this.editUserKeywordKeywordTxtBox);
            this.Controls.Add(this.editUserKeywordTranslationTxtBox);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditUserKeywordToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.mbeToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EditUserKeywordToolWindow_MouseDoubleClick);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditUserKeywordToolWindow_KeyPress);
            this.Load += new System.EventHandler(this.EditUserKeywordToolWindow_Load);
            this.editUserKeywordStatusStrip.ResumeLayout(false);
            this.editUserKeywordStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        }
    }
