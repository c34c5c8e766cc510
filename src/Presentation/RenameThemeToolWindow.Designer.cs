namespace TordaRa.Presentation
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    partial class RenameThemeToolWindow : Form
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button renameUserThemeCancelBtn;
        private System.Windows.Forms.Button renameUserThemeSaveBtn;
        private System.Windows.Forms.TextBox renameUserThemeTxtBox;
        private System.Windows.Forms.Label renameUserThemeTitleLbl;
        private System.Windows.Forms.ToolTip mbeToolTip;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be Disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameThemeToolWindow));
            this.renameUserThemeCancelBtn = new System.Windows.Forms.Button();
            this.renameUserThemeSaveBtn = new System.Windows.Forms.Button();
            this.renameUserThemeTxtBox = new System.Windows.Forms.TextBox();
            this.renameUserThemeTitleLbl = new System.Windows.Forms.Label();
            this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // renameUserThemeCancelBtn
            // 
            this.renameUserThemeCancelBtn.AccessibleDescription = null;
            this.renameUserThemeCancelBtn.AccessibleName = null;
            resources.ApplyResources(this.renameUserThemeCancelBtn, "renameUserThemeCancelBtn");
            this.renameUserThemeCancelBtn.BackgroundImage = null;
            this.renameUserThemeCancelBtn.Font = null;
            this.renameUserThemeCancelBtn.Name = "renameUserThemeCancelBtn";
            this.mbeToolTip.SetToolTip(this.renameUserThemeCancelBtn, resources.GetString("renameUserThemeCancelBtn.ToolTip"));
            this.renameUserThemeCancelBtn.UseVisualStyleBackColor = true;
            this.renameUserThemeCancelBtn.Click += new System.EventHandler(this.renameUserThemeCancelBtn_Click);
            // 
            // renameUserThemeSaveBtn
            // 
            this.renameUserThemeSaveBtn.AccessibleDescription = null;
            this.renameUserThemeSaveBtn.AccessibleName = null;
            resources.ApplyResources(this.renameUserThemeSaveBtn, "renameUserThemeSaveBtn");
            this.renameUserThemeSaveBtn.BackgroundImage = null;
            this.renameUserThemeSaveBtn.Font = null;
            this.renameUserThemeSaveBtn.Name = "renameUserThemeSaveBtn";
            this.mbeToolTip.SetToolTip(this.renameUserThemeSaveBtn, resources.GetString("renameUserThemeSaveBtn.ToolTip"));
            this.renameUserThemeSaveBtn.UseVisualStyleBackColor = true;
            this.renameUserThemeSaveBtn.Click += new System.EventHandler(this.renameUserThemeSaveBtn_Click);
            // 
            // renameUserThemeTxtBox
            // 
            this.renameUserThemeTxtBox.AccessibleDescription = null;
            this.renameUserThemeTxtBox.AccessibleName = null;
            resources.ApplyResources(this.renameUserThemeTxtBox, "renameUserThemeTxtBox");
            this.renameUserThemeTxtBox.BackgroundImage = null;
            this.renameUserThemeTxtBox.Font = null;
            this.renameUserThemeTxtBox.Name = "renameUserThemeTxtBox";
            this.mbeToolTip.SetToolTip(this.renameUserThemeTxtBox, resources.GetString("renameUserThemeTxtBox.ToolTip"));
            // 
            // renameUserThemeTitleLbl
            // 
            this.renameUserThemeTitleLbl.AccessibleDescription = null;
            this.renameUserThemeTitleLbl.AccessibleName = null;
            resources.ApplyResources(this.renameUserThemeTitleLbl, "renameUserThemeTitleLbl");
            this.renameUserThemeTitleLbl.Font = null;
            this.renameUserThemeTitleLbl.Name = "renameUserThemeTitleLbl";
            this.mbeToolTip.SetToolTip(this.renameUserThemeTitleLbl, resources.GetString("renameUserThemeTitleLbl.ToolTip"));
            // 
            // $this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.renameUserThemeTitleLbl);
            this.Controls.Add(this.renameUserThemeTxtBox);
            this.Controls.Add(this.renameUserThemeCancelBtn);
            this.Controls.Add(this.renameUserThemeSaveBtn);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameThemeToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.mbeToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.RenameThemeToolWindow_MouseDoubleClick);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RenameThemeToolWindow_KeyPress);
            this.Load += new System.EventHandler(this.RenameThemeToolWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
