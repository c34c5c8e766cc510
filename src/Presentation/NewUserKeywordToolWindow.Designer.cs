namespace TordaRa.Presentation
    {
    partial class NewUserKeywordToolWindow
        {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label newUserKeywordKeywordLbl;
        private System.Windows.Forms.Label newUserKeywordTranslationLbl;
        private System.Windows.Forms.TextBox newUserKeywordKeywordTxtBox;
        private System.Windows.Forms.TextBox newUserKeywordTranslationTxtBox;
        private System.Windows.Forms.Button newUserKeywordCancelBtn;
        private System.Windows.Forms.Button newUserKeywordAddBtn;
        private System.Windows.Forms.StatusStrip newKeywordStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel newUserKeywordToolStripStatusLbl;

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserKeywordToolWindow));
            this.newUserKeywordKeywordLbl = new System.Windows.Forms.Label();
            this.newUserKeywordTranslationLbl = new System.Windows.Forms.Label();
            this.newUserKeywordKeywordTxtBox = new System.Windows.Forms.TextBox();
            this.newUserKeywordTranslationTxtBox = new System.Windows.Forms.TextBox();
            this.newUserKeywordCancelBtn = new System.Windows.Forms.Button();
            this.newUserKeywordAddBtn = new System.Windows.Forms.Button();
            this.newKeywordStatusStrip = new System.Windows.Forms.StatusStrip();
            this.newUserKeywordToolStripStatusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.newKeywordStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // newUserKeywordKeywordLbl
            // 
            resources.ApplyResources(this.newUserKeywordKeywordLbl, "newUserKeywordKeywordLbl");
            this.newUserKeywordKeywordLbl.Name = "newUserKeywordKeywordLbl";
            // 
            // newUserKeywordTranslationLbl
            // 
            resources.ApplyResources(this.newUserKeywordTranslationLbl, "newUserKeywordTranslationLbl");
            this.newUserKeywordTranslationLbl.Name = "newUserKeywordTranslationLbl";
            // 
            // newUserKeywordKeywordTxtBox
            // 
            resources.ApplyResources(this.newUserKeywordKeywordTxtBox, "newUserKeywordKeywordTxtBox");
            this.newUserKeywordKeywordTxtBox.Name = "newUserKeywordKeywordTxtBox";
            this.newUserKeywordKeywordTxtBox.TextChanged += new System.EventHandler(this.newUserKeywordKeywordTxtBox_TextChanged);
            // 
            // newUserKeywordTranslationTxtBox
            // 
            resources.ApplyResources(this.newUserKeywordTranslationTxtBox, "newUserKeywordTranslationTxtBox");
            this.newUserKeywordTranslationTxtBox.Name = "newUserKeywordTranslationTxtBox";
            this.newUserKeywordTranslationTxtBox.TextChanged += new System.EventHandler(this.newUserKeywordTranslationTxtBox_TextChanged);
            // 
            // newUserKeywordCancelBtn
            // 
            resources.ApplyResources(this.newUserKeywordCancelBtn, "newUserKeywordCancelBtn");
            this.newUserKeywordCancelBtn.Name = "newUserKeywordCancelBtn";
            this.newUserKeywordCancelBtn.UseVisualStyleBackColor = true;
            this.newUserKeywordCancelBtn.Click += new System.EventHandler(this.newUserKeywordCancelBtn_Click);
            // 
            // newUserKeywordAddBtn
            // 
            resources.ApplyResources(this.newUserKeywordAddBtn, "newUserKeywordAddBtn");
            this.newUserKeywordAddBtn.Name = "newUserKeywordAddBtn";
            this.newUserKeywordAddBtn.UseVisualStyleBackColor = true;
            this.newUserKeywordAddBtn.Click += new System.EventHandler(this.newUserKeywordAddBtn_Click);
            // 
            // newKeywordStatusStrip
            // 
            this.newKeywordStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newUserKeywordToolStripStatusLbl});
            resources.ApplyResources(this.newKeywordStatusStrip, "newKeywordStatusStrip");
            this.newKeywordStatusStrip.Name = "newKeywordStatusStrip";
            this.newKeywordStatusStrip.SizingGrip = false;
            this.newKeywordStatusStrip.Stretch = false;
            // 
            // newUserKeywordToolStripStatusLbl
            // 
            this.newUserKeywordToolStripStatusLbl.Name = "newUserKeywordToolStripStatusLbl";
            resources.ApplyResources(this.newUserKeywordToolStripStatusLbl, "newUserKeywordToolStripStatusLbl");
            // 
            // NewUserKeywordToolWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.newKeywordStatusStrip);
            this.Controls.Add(this.newUserKeywordKeywordLbl);
            this.Controls.Add(this.newUserKeywordAddBtn);
            this.Controls.Add(this.newUserKeywordTranslationLbl);
            this.Controls.Add(this.newUserKeywordCancelBtn);
            this.Controls.Add(this.newUserKeywordKeywordTxtBox);
            this.Controls.Add(this.newUserKeywordTranslationTxtBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUserKeywordToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NewUserKeywordToolWindow_MouseDoubleClick);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NewUserKeywordToolWindow_KeyPress);
            this.Load += new System.EventHandler(this.NewUserKeywordToolWindow_Load);
            this.newKeywordStatusStrip.ResumeLayout(false);
            this.newKeywordStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion
        }
    }
