namespace TordaRa.Presentation
    {
    partial class ImagesThumbnailsToolWindow
        {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip mbeToolTip;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagesThumbnailsToolWindow));
            this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ImagesThumbnailsToolWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImagesThumbnailsToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.VisibleChanged += new System.EventHandler(this.ImagesThumbnailsToolWindow_VisibleChanged);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ImagesThumbnailsToolWindow_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImagesThumbnailsToolWindow_FormClosing);
            this.Load += new System.EventHandler(this.ImagesThumbnailsToolWindow_Load);
            this.ResumeLayout(false);
            }
        #endregion
        }
    }
