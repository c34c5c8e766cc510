/*
 * A borderless, topmost splash window that shows the splash resource as its background and stays
 * out of the taskbar. It has no behavior beyond disposing its components.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TordaRa.Presentation
{
    class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components = null;

        internal SplashScreen()
        {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.SuspendLayout();
            // 
            // SplashScreen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.splash;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
