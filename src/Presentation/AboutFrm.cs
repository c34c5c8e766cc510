/*
 * About dialog that places itself near the top-right corner of its owner form and fills the
 * registered user name, company and serial from the shared settings on Load; its two link labels
 * open their text through the shell, the second as a mailto address with a fixed subject.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;



namespace TordaRa.Presentation
{
	internal class AboutFrm : System.Windows.Forms.Form
	{
    private System.ComponentModel.IContainer components;
    private PictureBox pictureBox1;
    private Label titleLbl;
    private Label companyLbl;
    private Label versionLbl;
    private Label rightsLbl;
    private Label snTitleLbl;
    private LinkLabel pelmetecLink;
    private Label userSerialLbl;
    private LinkLabel helpdeskLink;
    private Button okBtn;
    private Label registeredLbl;
    private Label userNameLbl;
    private Label userCompanyLbl;
    private Label subversionLbl;

    internal AboutFrm() {
      InitializeComponent();
    }


    private void okBtn_Click(object sender, EventArgs e) {
      this.Close();
    }


    private void AboutFrm_Load(object sender, EventArgs e) {
      int xPosition, yPosition;
      // Owner must be set before Load, or this throws. Example: an owner at X=100 with width 800
      // and a dialog 300 wide gives x = 100 + 800 - 300 - 5 = 595, a 5 px margin from the owner's
      // right edge.
      xPosition = this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5;
      yPosition = this.Owner.Location.Y + 80;
      this.Location = new Point(xPosition, yPosition);
      
      this.userNameLbl.Text = MbeApp.settings.UserName;
      this.userCompanyLbl.Text = MbeApp.settings.UserCompany;
      this.userSerialLbl.Text = MbeApp.settings.UserSerial;
    }


    private void pelmetecLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      // Process.Start hands the label text to the shell, which opens it with its default handler.
      Process.Start(this.pelmetecLink.Text);
    }

    private void helpdeskLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      Process.Start("mailto:" + helpdeskLink.Text + "?subject=" + Data.MbeSettings.SupportMailSubject);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutFrm));
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.titleLbl = new System.Windows.Forms.Label();
      this.companyLbl = new System.Windows.Forms.Label();
      this.versionLbl = new System.Windows.Forms.Label();
      this.rightsLbl = new System.Windows.Forms.Label();
      this.snTitleLbl = new System.Windows.Forms.Label();
      this.pelmetecLink = new System.Windows.Forms.LinkLabel();
      this.userSerialLbl = new System.Windows.Forms.Label();
      this.helpdeskLink = new System.Windows.Forms.LinkLabel();
      this.okBtn = new System.Windows.Forms.Button();
      this.registeredLbl = new System.Windows.Forms.Label();
      this.userNameLbl = new System.Windows.Forms.Label();
      this.userCompanyLbl = new System.Windows.Forms.Label();
      this.subversionLbl = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackgroundImage = global::TordaRa.Properties.Resources.mbe;
      this.pictureBox1.InitialImage = global::TordaRa.Properties.Resources.mbe;
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // titleLbl
      // 
      resources.ApplyResources(this.titleLbl, "titleLbl");
      this.titleLbl.Name = "titleLbl";
      // 
      // companyLbl
      // 
      resources.ApplyResources(this.companyLbl, "companyLbl");
      this.companyLbl.Name = "companyLbl";
      // 
      // versionLbl
      // 
      resources.ApplyResources(this.versionLbl, "versionLbl");
      this.versionLbl.Name = "versionLbl";
      // 
      // rightsLbl
      // 
      resources.ApplyResources(this.rightsLbl, "rightsLbl");
      this.rightsLbl.Name = "rightsLbl";
      // 
      // snTitleLbl
      // 
      resources.ApplyResources(this.snTitleLbl, "snTitleLbl");
      this.snTitleLbl.Name = "snTitleLbl";
      // 
      // pelmetecLink
      // 
      resources.ApplyResources(this.pelmetecLink, "pelmetecLink");
      this.pelmetecLink.Name = "pelmetecLink";
      this.pelmetecLink.TabStop = true;
      this.pelmetecLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pelmetecLink_LinkClicked);
      // 
      // userSerialLbl
      // 
      resources.ApplyResources(this.userSerialLbl, "userSerialLbl");
      this.userSerialLbl.Name = "userSerialLbl";
      // 
      // helpdeskLink
      // 
      resources.ApplyResources(this.helpdeskLink, "helpdeskLink");
      this.helpdeskLink.Name = "helpdeskLink";
      this.helpdeskLink.TabStop = true;
      this.helpdeskLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpdeskLink_LinkClicked);
      // 
      // okBtn
      // 
      resources.ApplyResources(this.okBtn, "okBtn");
      this.okBtn.Name = "okBtn";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
      // 
      // registeredLbl
      // 
      resources.ApplyResources(this.registeredLbl, "registeredLbl");
      this.registeredLbl.Name = "registeredLbl";
      // 
      // userNameLbl
      // 
      resources.ApplyResources(this.userNameLbl, "userNameLbl");
      this.userNameLbl.Name = "userNameLbl";
      // 
      // userCompanyLbl
      // 
      resources.ApplyResources(this.userCompanyLbl, "userCompanyLbl");
      this.userCompanyLbl.Name = "userCompanyLbl";
      // 
      // subversionLbl
      // 
      resources.ApplyResources(this.subversionLbl, "subversionLbl");
      this.subversionLbl.Name = "subversionLbl";
      // 
      // AboutFrm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.subversionLbl);
      this.Controls.Add(this.userCompanyLbl);
      this.Controls.Add(this.userNameLbl);
      this.Controls.Add(this.registeredLbl);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.helpdeskLink);
      this.Controls.Add(this.userSerialLbl);
      this.Controls.Add(this.pelmetecLink);
      this.Controls.Add(this.snTitleLbl);
      this.Controls.Add(this.rightsLbl);
      this.Controls.Add(this.versionLbl);
      this.Controls.Add(this.companyLbl);
      this.Controls.Add(this.titleLbl);
      this.Controls.Add(this.pictureBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AboutFrm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.AboutFrm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
