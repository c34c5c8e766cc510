/*
 * Shows one loaded image in a fixed-border, topmost window whose client size follows the image,
 * with a toolbar for full screen, zoom in and out, 1:1, initial size, rotation and mirroring. The
 * constructor loads the image through MbeApp.multimediaDataLoader and scales it to default
 * maximums that the static constructor computes from the primary screen.
 * WindowAccordingImageResize then sizes the client area to the image plus white stripe, toolbar
 * and borders. Zoom and edge dragging change the window size while keeping the image proportion,
 * and the SizeChanged handler then rescales the picture unless isOneToOne or maximizeImage steer
 * it. Edge resizing is split across handlers: form MouseDown picks a border flag, the mouse hook's
 * MouseMove applies the deltas, and form MouseUp clears the flags.
 */
namespace TordaRa.Presentation
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;

    internal class IllustrationFrm : Form
    {
        private System.ComponentModel.IContainer components;

        private ToolStrip menuToolStrip;

        private PictureBox pictureBox;

        private ToolStripContainer toolStripContainer;

        private ToolStripButton fullScreenToolStripBtn;

        private ToolStripButton zoomInToolStripBtn;

        private ToolStripButton zoomOutToolStripBtn;

        private MouseHookComponent mouseHook;

        private Timer timer;

        private ToolStripButton oneToOneToolStripBtn;

        private ToolStripButton initialSizeToolStripBtn;

        private Button rightCloseBtn;

        private Button maximizeBtn;

        private ToolStripButton rotateToolStripBtn;

        private ToolStripButton flipHorizontalToolStripBtn;

        private Button leftCloseBtn;

        /// <summary>
        /// Result of the loader, not the constructor argument. Null when loading fails, and then
        /// every image handler does nothing. ImageData is the source bitmap that every rescale
        /// reads from, and rotate and flip change it in place.
        /// </summary>
        private Data.DisplayedImage displayedImage;

        /// <summary>
        /// Margin in pixels on each side of the image when the client size is computed. It matches
        /// the toolStripContainer offset of (15,15) set in InitializeComponent.
        /// </summary>
        private static Int32 BorderWidth = 15;

        /// <summary>
        /// Set once in the static constructor to half the working-area width minus 37, e.g. 1920
        /// wide gives 960 - 37 = 923.
        /// </summary>
        private static Int32 DefaultMaxImageWidth;

        /// <summary>
        /// Set once in the static constructor to the working-area height minus 37 and a further 75,
        /// e.g. 1040 high gives 928.
        /// </summary>
        private static Int32 DefaultMaxImageHeight;

        /// <summary>
        /// Pixel step of one zoom click, applied to one axis with the other axis following the
        /// image proportion.
        /// </summary>
        private static Int32 ZoomStep = 40;

        /// <summary>
        /// Chooses which branch the next full-screen click takes. Zoom, 1:1, initial size and
        /// maximizing reset it to false.
        /// </summary>
        private Boolean fullscreenMode;

        /// <summary>
        /// One-shot flag set by the full-screen click before it changes Size, so the SizeChanged
        /// that follows stretches the picture to the content panel and then clears the flag.
        /// </summary>
        private Boolean maximizeImage;

        /// <summary>
        /// True between pictureBox MouseDown and MouseUp, while a drag moves the picture or the
        /// window.
        /// </summary>
        private Boolean pictureMoving;

        /// <summary>
        /// Screen anchor of the press, used with pictureBoxLocation to drag the picture inside a
        /// maximized window.
        /// </summary>
        private Point pictureBoxMousePosition;

        /// <summary>
        /// Anchor of the press used with windowLocation to drag the whole window when not
        /// maximized.
        /// </summary>
        private Point windowMousePosition;

        private Point pictureBoxLocation;

        private Point windowLocation;

        /// <summary>
        /// Client size recorded after each resize made by code or by the user.
        /// </summary>
        private Size previousWindowSize;

        /// <summary>
        /// Toolbar width added to the window when the toolbar docks left or right, and zero
        /// otherwise.
        /// </summary>
        private Int32 widthAdd;

        /// <summary>
        /// Toolbar height added to the window when the toolbar docks top or bottom, and zero
        /// otherwise.
        /// </summary>
        private Int32 heightAdd;

        /// <summary>
        /// True from a form MouseDown in an edge zone until MouseUp. While set, hook moves resize
        /// the window and the form skips cursor updates.
        /// </summary>
        private Boolean resizing;

        /// <summary>
        /// One of five border flags. MouseDown sets one and clears the other four, so at most one
        /// is true during a resize.
        /// </summary>
        private Boolean leftBorder;

        private Boolean rightBorder;

        private Boolean bottomBorder;

        private Boolean leftBottomBorder;

        private Boolean rightBottomBorder;

        /// <summary>
        /// True when the picture shows native pixels. It is set through the ref argument of
        /// InitialSize or by the 1:1 button, and the next normal-state SizeChanged skips rescaling
        /// once and clears it.
        /// </summary>
        private Boolean isOneToOne;
        
        /// <summary>
        /// Screen position from the previous hook event or from MouseDown. Each hook event measures
        /// its delta against it and then overwrites it.
        /// </summary>
        private Point lastMouseScreenPosition;

        private Size sizeBtnDown;

        /// <summary>
        /// Picture size saved when entering full screen and restored when leaving it.
        /// </summary>
        private Size imageBeforeFullScreenSize;

        /// <summary>
        /// The components container holds the timer and is also passed to the mouse hook. Disposing
        /// it here releases them together with the form.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a toolbar in the top panel of a toolStripContainer offset 15 pixels into the
        /// form, with close buttons anchored bottom-left and bottom-right and a maximize button
        /// anchored bottom. KeyPreview lets Escape close the form from any child. The pictureBox
        /// mouse events drive dragging, the form mouse events detect edge zones, and the hook's
        /// MouseMove performs the edge resizing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (IllustrationFrm));
            this.menuToolStrip           = new ToolStrip();
            this.fullScreenToolStripBtn  = new ToolStripButton();
            this.zoomInToolStripBtn      = new ToolStripButton();
            this.zoomOutToolStripBtn     = new ToolStripButton();
            this.oneToOneToolStripBtn    = new ToolStripButton();
            this.initialSizeToolStripBtn = new ToolStripButton();
            this.rotateToolStripBtn      = new ToolStripButton();
            this.flipHorizontalToolStripBtn      = new ToolStripButton();
            this.toolStripContainer      = new ToolStripContainer();
            this.leftCloseBtn            = new Button();
            this.maximizeBtn             = new Button();
            this.rightCloseBtn           = new Button();
            this.pictureBox              = new PictureBox();
            this.mouseHook               = new MouseHookComponent(this.components);
            this.timer                   = new Timer(this.components);
            this.menuToolStrip.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBox)).BeginInit();
            base.SuspendLayout();
            this.menuToolStrip.Dock = DockStyle.None;
            this.menuToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.menuToolStrip.Items.AddRange(new ToolStripItem[]
                {
                    this.fullScreenToolStripBtn,
                    this.zoomInToolStripBtn,
                    this.zoomOutToolStripBtn,
                    this.oneToOneToolStripBtn,
                    this.initialSizeToolStripBtn,
                    this.rotateToolStripBtn,
                    this.flipHorizontalToolStripBtn
                });
            this.menuToolStrip.Location = new Point(0, 0);
            this.menuToolStrip.Name = "menuToolStrip";
            this.menuToolStrip.RenderMode = ToolStripRenderMode.System;
            this.menuToolStrip.Size = new Size(263, 25);
            this.menuToolStrip.Stretch = true;
            this.menuToolStrip.TabIndex = 0;
            this.menuToolStrip.Text = "menuToolStrip";
            this.menuToolStrip.LocationChanged += this.menuToolStrip_LocationChanged;
            this.fullScreenToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
            this.fullScreenToolStripBtn.ImageTransparentColor = Color.Magenta;
            this.fullScreenToolStripBtn.Name = "fullScreenToolStripBtn";
            this.fullScreenToolStripBtn.Size = new Size(23, 22);
            this.fullScreenToolStripBtn.Text = "fullScreenToolStripBtn";
            this.fullScreenToolStripBtn.Click += this.fullScreenToolStripBtn_Click;
            this.zoomInToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.zoomInToolStripBtn.Image = global::TordaRa.Properties.Resources.zoom_in;
            this.zoomInToolStripBtn.ImageTransparentColor = Color.Magenta;
            this.zoomInToolStripBtn.Name = "zoomInToolStripBtn";
            this.zoomInToolStripBtn.Size = new Size(23, 22);
            this.zoomInToolStripBtn.Text = "zoomInToolStripBtn";
            this.zoomInToolStripBtn.Click += this.zoomInToolStripBtn_Click;
            this.zoomOutToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.zoomOutToolStripBtn.Image = global::TordaRa.Properties.Resources.zoom_out;
            this.zoomOutToolStripBtn.ImageTransparentColor = Color.Magenta;
            this.zoomOutToolStripBtn.Name = "zoomOutToolStripBtn";
            this.zoomOutToolStripBtn.Size = new Size(23, 22);
            this.zoomOutToolStripBtn.Text = "zoomOutToolStripBtn";
            this.zoomOutToolStripBtn.Click += this.zoomOutToolStripBtn_Click;
            this.oneToOneToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.oneToOneToolStripBtn.Image = ((Image) (resources.GetObject("oneToOneToolStripBtn.Image")));
            this.oneToOneToolStripBtn.ImageTransparentColor = Color.Magenta;
            this.oneToOneToolStripBtn.Name = "oneToOneToolStripBtn";
            this.oneToOneToolStripBtn.Size = new Size(26, 22);
            this.oneToOneToolStripBtn.Text = "1:1";
            this.oneToOneToolStripBtn.Click += this.oneToOneToolStripBtn_Click;
            this.initialSizeToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.initialSizeToolStripBtn.Image = ((Image) (resources.GetObject("initialSizeToolStripBtn.Image")));
            this.initialSizeToolStripBtn.ImageTransparentColor = Color.Magenta;
            this.initialSizeToolStripBtn.Name = "initialSizeToolStripBtn";
            this.initialSizeToolStripBtn.Size = new Size(36, 22);
            this.initialSizeToolStripBtn.Text = "50 %";
            this.initialSizeToolStripBtn.ToolTipText = "50%";
            this.initialSizeToolStripBtn.Click += this.initialSizeToolStripBtn_Click;
            this.rotateToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.rotateToolStripBtn.Image = (global::TordaRa.Properties.Resources._180_CW);
            this.rotateToolStripBtn.ImageTransparentColor = Color.Transparent;
            this.rotateToolStripBtn.Name = "rotateToolStripBtn";
            this.rotateToolStripBtn.Size = new Size(23, 22);
            this.rotateToolStripBtn.Text = "Otočit o 180st.";
            this.rotateToolStripBtn.Click += this.rotateToolStripBtn_Click;
            this.flipHorizontalToolStripBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.flipHorizontalToolStripBtn.Image = (global::TordaRa.Properties.Resources.FlipVertical);
            this.flipHorizontalToolStripBtn.ImageTransparentColor = Color.Transparent;
            this.flipHorizontalToolStripBtn.Name = "flipHorizontalToolStripBtn";
            this.flipHorizontalToolStripBtn.Size = new Size(23, 22);
            this.flipHorizontalToolStripBtn.Text = "Zrcadlit horizontálně";
            this.flipHorizontalToolStripBtn.Click += this.flipHorizontalToolStripBtn_Click;
            this.toolStripContainer.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            this.toolStripContainer.ContentPanel.BackColor = SystemColors.Window;
            this.toolStripContainer.ContentPanel.Controls.Add(this.leftCloseBtn);
            this.toolStripContainer.ContentPanel.Controls.Add(this.maximizeBtn);
            this.toolStripContainer.ContentPanel.Controls.Add(this.rightCloseBtn);
            this.toolStripContainer.ContentPanel.Controls.Add(this.pictureBox);
            this.toolStripContainer.ContentPanel.Size = new Size(263, 281);
            this.toolStripContainer.Location = new Point(15, 15);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new Size(263, 306);
            this.toolStripContainer.TabIndex = 2;
            this.toolStripContainer.Text = "toolStripContainer";
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuToolStrip);
            this.leftCloseBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.leftCloseBtn.BackgroundImage = ((Image) (global::TordaRa.Properties.Resources.window_close));
            this.leftCloseBtn.BackgroundImageLayout = ImageLayout.Zoom;
            this.leftCloseBtn.Location = new Point(0, 256);
            this.leftCloseBtn.Margin = new Padding(0);
            this.leftCloseBtn.Name = "leftCloseBtn";
            this.leftCloseBtn.Size = new Size(25, 25);
            this.leftCloseBtn.TabIndex = 6;
            this.leftCloseBtn.Click += this.leftCloseBtn_Click;
            this.maximizeBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom)));
            this.maximizeBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.maximizeBtn.BackgroundImage = ((Image) (global::TordaRa.Properties.Resources.maximize));
            this.maximizeBtn.Location = new Point(119, 256);
            this.maximizeBtn.Name = "maximizeBtn";
            this.maximizeBtn.Size = new Size(25, 25);
            this.maximizeBtn.TabIndex = 5;
            this.maximizeBtn.UseVisualStyleBackColor = true;
            this.maximizeBtn.Click += new EventHandler(this.maximizeBtn_Click);
            this.rightCloseBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.rightCloseBtn.BackgroundImage = ((Image) (global::TordaRa.Properties.Resources.window_close));
            this.rightCloseBtn.BackgroundImageLayout = ImageLayout.Zoom;
            this.rightCloseBtn.Location = new Point(238, 256);
            this.rightCloseBtn.Margin = new Padding(0);
            this.rightCloseBtn.Name = "rightCloseBtn";
            this.rightCloseBtn.Size = new Size(25, 25);
            this.rightCloseBtn.TabIndex = 4;
            this.rightCloseBtn.Click += this.rightCloseBtn_Click;
            this.pictureBox.BackColor = SystemColors.Window;
            this.pictureBox.Location = new Point(11, 15);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(234, 190);
            this.pictureBox.TabIndex = 1;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseMove += this.pictureBox_MouseMove;
            this.pictureBox.MouseDown += this.pictureBox_MouseDown;
            this.pictureBox.MouseUp += this.pictureBox_MouseUp;
            this.mouseHook.MouseMove += this.mouseHook_MouseMove;
            this.timer.Enabled = true;
            this.timer.Interval = 30;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(292, 336);
            base.Controls.Add(this.toolStripContainer);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon) (resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new Size(100, 100);
            this.Name = "IllustrationFrm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResizeBegin += this.IllustrationFrm_ResizeBegin;
            this.MouseUp     += this.IllustrationFrm_MouseUp;
            this.SizeChanged += this.IllustrationFrm_SizeChanged;
            this.MouseDown   += this.IllustrationFrm_MouseDown;
            this.KeyPress    += this.IllustrationFrm_KeyPress;
            this.MouseMove   += IllustrationFrm_MouseMove;
            this.ResizeEnd   += this.IllustrationFrm_ResizeEnd;
            this.menuToolStrip.ResumeLayout(false);
            this.menuToolStrip.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBox)).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The title comes from the argument. The argument's file name, id and title are passed to
        /// the loader, and the field holds what the loader returns. If that is null, the window
        /// keeps its designer size and the toolbar buttons do nothing.
        /// </summary>
        public IllustrationFrm(Data.DisplayedImage displayedImage)
        {
            this.InitializeComponent();
            Text = displayedImage.ImageTitle;
            this.displayedImage      = MbeApp.multimediaDataLoader.LoadImage(displayedImage.FileName, displayedImage.Id, displayedImage.ImageTitle, DefaultMaxImageWidth, DefaultMaxImageHeight, false);
            if(this.displayedImage != null)
            {
                // Scales the source down to the default maximums. isOneToOne is passed by ref so
                // the loader can mark an image shown at native size.
                this.pictureBox.Image    = Logic.MultimediaDataLoader.InitialSize(this.displayedImage.ImageData, this.displayedImage.FileName, DefaultMaxImageWidth, DefaultMaxImageHeight, ref this.isOneToOne);
                this.WindowAccordingImageResize();
            }

        }

        /// <summary>
        /// Sets the client size from the current picture. For example, with a 600x400 picture,
        /// stripe S and a 25-pixel toolbar on top, the width is 600 + 0 + 30 = 630 and the height
        /// is 400 + S + 25 + 30. Because the new ClientSize raises SizeChanged, the picture is then
        /// rescaled to the content panel unless isOneToOne is set.
        /// </summary>
        private void WindowAccordingImageResize()
        {
            // Whether image was loaded?
            if (this.displayedImage != null)
            {
                this.widthAdd  = 0;
                this.heightAdd = 0;
                // The toolbar parent is one panel at a time. Left or right docking widens the
                // window by the toolbar width, and top or bottom docking heightens it by the
                // toolbar height.
                if (this.menuToolStrip.Parent == this.toolStripContainer.RightToolStripPanel)
                {
                    this.widthAdd = this.menuToolStrip.Width;
                }

                if (this.menuToolStrip.Parent == this.toolStripContainer.LeftToolStripPanel)
                {
                    this.widthAdd = this.menuToolStrip.Width;
                }

                if (this.menuToolStrip.Parent == this.toolStripContainer.TopToolStripPanel)
                {
                    this.heightAdd = this.menuToolStrip.Height;
                }

                if (this.menuToolStrip.Parent == this.toolStripContainer.BottomToolStripPanel)
                {
                    this.heightAdd = this.menuToolStrip.Height;
                }

                // The picture box height includes the white stripe below the image.
                if (this.pictureBox.Image != null)
                {
                    this.pictureBox.Width  = this.pictureBox.Image.Width;
                    this.pictureBox.Height = this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe;
                }
                else
                {
                    // With no picture yet, the unscaled source is installed and used for sizing.
                    this.pictureBox.Width  = displayedImage.ImageData.Width;
                    this.pictureBox.Height = this.displayedImage.ImageData.Height + Data.MbeSettings.ImageWhiteStripe;
                    this.pictureBox.Image  = this.displayedImage.ImageData;
                }

                Int32 width  = this.pictureBox.Image.Width + this.widthAdd + IllustrationFrm.BorderWidth * 2;
                Int32 height = this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe + this.heightAdd + IllustrationFrm.BorderWidth * 2;

                base.ClientSize = new Size(width, height);
            }

            // Recorded even when no image is loaded.
            this.previousWindowSize = base.ClientSize;
        }

        /// <summary>
        /// The first click stores the picture size, moves the form to the screen origin and sizes
        /// it to fill the primary working area along one axis while keeping the image proportion.
        /// The second click rescales back to the stored size and refits the window.
        /// </summary>
        private void fullScreenToolStripBtn_Click(object sender, EventArgs e)
        {
            if (this.displayedImage != null)
            {
                // IllustrationFrm is not full screen
                if (!this.fullscreenMode)
                {
                    this.imageBeforeFullScreenSize = this.pictureBox.Image.Size;
                    Screen primaryScreen = Screen.PrimaryScreen;
                    Location       = new Point(0, 0);
                    // Set before Size changes so the resulting SizeChanged stretches the picture
                    // to the enlarged content panel.
                    this.maximizeImage = true;
                    WindowState        = FormWindowState.Normal;
                    Double proportion  = (Double) this.pictureBox.Image.Width / (this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe);
                    // Integer divisions compare how many times the window fits across and down.
                    // With a 1920x1040 area and a 630x500 window, 1913/630 = 3 and 1040/500 = 2,
                    // so the height branch fills the full height and derives the width.
                    if ((primaryScreen.WorkingArea.Width - 7) / this.Size.Width >= primaryScreen.WorkingArea.Height / this.Size.Height)
                    {
                        // The width is the working height minus the toolbar and 7 pixels, times
                        // the proportion.
                        Size = new Size((Int32) ((primaryScreen.WorkingArea.Height - this.heightAdd - 7)* proportion), primaryScreen.WorkingArea.Height);
                    }
                    else
                    {
                        // The height is the width-derived image height plus the form height that
                        // lies outside the content panel.
                        Size = new Size(primaryScreen.WorkingArea.Width, (Int32) ((primaryScreen.WorkingArea.Width - 7) / proportion + (this.Size.Height - this.toolStripContainer.ContentPanel.Height)));
                    }

                    this.pictureBox.Left = 0;
                    this.pictureBox.Top  = 0;
                    this.fullscreenMode  = true;
                    this.fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.normalscreen;
                }
                else
                {
                    // Resampled from the source ImageData to the saved size. The window then
                    // follows the picture.
                    this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, this.imageBeforeFullScreenSize.Width, this.imageBeforeFullScreenSize.Height);
                    this.WindowAccordingImageResize();
                    this.fullscreenMode = false;
                    this.fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
                }
            }
        }

        /// <summary>
        /// When maximized, this grows the picture box around its centre and leaves the window
        /// unchanged. Otherwise it grows the client size, and SizeChanged rescales the picture.
        /// </summary>
        private void zoomInToolStripBtn_Click(object sender, EventArgs e)
        {
            // Whether image was loaded?
            if (this.displayedImage != null)
            {
                // IllustrationFrm is maximized
                if (WindowState == FormWindowState.Maximized)
                {
                    // Location of center of picturebox
                    Int32 centerX = pictureBox.Location.X + (Int32) (this.pictureBox.Width / 2.0);
                    // The centre is kept so that the enlarged box can be placed around the same
                    // point.
                    Int32 centerY = pictureBox.Location.Y + (Int32) (this.pictureBox.Height / 2.0);

                    // Proportions
                    Size size                     = pictureBox.Size;
                    Int32 heightStep;
                    Int32 widthStep;

                    // The longer side grows by ZoomStep and the other by a proportional step. For
                    // example, an 800-wide picture whose height plus stripe is 500 gets heightStep
                    // = 500*40/800 = 25, so the box grows by 40x25.
                    if (this.pictureBox.Image.Width > this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe)
                    {
                        heightStep = (Int32)(((this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe) * ZoomStep) / (Double)this.pictureBox.Image.Width);
                        size       = new Size(this.pictureBox.Size.Width + IllustrationFrm.ZoomStep, this.pictureBox.Size.Height + heightStep);
                    }
                    else
                    {
                        widthStep = (Int32)((this.pictureBox.Image.Width * IllustrationFrm.ZoomStep) / (Double)(this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe));
                        size      = new Size(this.pictureBox.Size.Width + widthStep, this.pictureBox.Size.Height + ZoomStep);
                    }

                    // Shifts the box left and up by half the new size so its centre stays fixed.
                    pictureBox.Location = new Point(centerX - (Int32) (size.Width / 2.0), centerY - (Int32) (size.Height / 2.0));
                    // Resampled from the source ImageData, not from the bitmap currently shown.
                    pictureBox.Image    = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, size.Width, size.Height);
                    pictureBox.Size     = size;
                }
                else
                {
                    // Proportion of image on x and y axis.
                    Double imageProportions = (Double)this.pictureBox.Image.Width / (this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe);

                    Int32 windowHeight = pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe;
                    Int32 windowWidth  = pictureBox.Image.Width;

                    if (imageProportions >= 1)
                    {
                        windowHeight += ZoomStep;
                        windowWidth = (Int32) (windowHeight * imageProportions);
                    }
                    else
                    {
                        windowWidth += ZoomStep;
                        windowHeight = (Int32) (windowWidth / imageProportions);
                    }

                    // Adds a fixed 24 pixels on each axis plus the toolbar height. The new size
                    // raises SizeChanged, which rescales the picture.
                    this.ClientSize = new Size(windowWidth + 24, windowHeight + this.heightAdd + 24);
                    this.Refresh();
                    // Refresh forces the repaint first, so previousWindowSize records the size
                    // after SizeChanged has run.
                    this.previousWindowSize = this.ClientSize;
                }
                // Any zoom leaves full-screen mode and restores the full-screen icon.
                this.fullscreenMode = false;
                fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
            }
        }

        /// <summary>
        /// Mirrors zoom in with subtraction. In the maximized branch, the proportional step comes
        /// from OriginalImageWidth and OriginalImageHeight, not from the bitmap shown.
        /// </summary>
        private void zoomOutToolStripBtn_Click(object sender, EventArgs e)
        {
            // Whether image was loaded?
            if (this.displayedImage != null)
            {
                // IllustrationFrm is maximized
                if (WindowState == FormWindowState.Maximized)
                {
                    // Position of center of picturebox.
                    Int32 centerX = pictureBox.Location.X + (Int32) (this.pictureBox.Width / 2.0);
                    Int32 centerY = pictureBox.Location.Y + (Int32) (this.pictureBox.Height / 2.0);

                    // Proportions.
                    Size size                     = pictureBox.Size;
                    Int32 heightStep;
                    Int32 widthStep;

                    // For example, an original 1000 wide with height plus stripe 600 gives
                    // heightStep = 600*40/1000 = 24, so the box shrinks by 40x24.
                    if (this.displayedImage.OriginalImageWidth > this.displayedImage.OriginalImageHeight + Data.MbeSettings.ImageWhiteStripe)
                    {
                        heightStep =
                            (Int32)
                            (((this.displayedImage.OriginalImageHeight + Data.MbeSettings.ImageWhiteStripe)*IllustrationFrm.ZoomStep) /
                             (Double) this.displayedImage.OriginalImageWidth);
                        size = new Size(this.pictureBox.Size.Width - IllustrationFrm.ZoomStep, this.pictureBox.Size.Height - heightStep);
                    }
                    else
                    {
                        widthStep =
                            (Int32)
                            ((this.displayedImage.OriginalImageWidth*IllustrationFrm.ZoomStep) /
                             (Double) (this.displayedImage.OriginalImageHeight + Data.MbeSettings.ImageWhiteStripe));
                        size = new Size(this.pictureBox.Size.Width - widthStep, this.pictureBox.Size.Height - IllustrationFrm.ZoomStep);
                    }
                    // Re-centres the smaller box on the old centre point.
                    pictureBox.Location = new Point(centerX - (Int32) (size.Width / 2.0), centerY - (Int32) (size.Height / 2.0));
                    pictureBox.Image    = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, size.Width, size.Height);
                    pictureBox.Size     = size;
                }
                else
                {
                    // Whether image is still sufficiently big to zoom out.
                    if ((base.ClientSize.Width - IllustrationFrm.ZoomStep > 100) || (base.ClientSize.Height - IllustrationFrm.ZoomStep > 100))
                    {
                        // Proportion of image on x and y axis.
                        Double imageProportions = (Double)this.pictureBox.Image.Width / (this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe);

                        Int32 windowHeight = this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe;
                        Int32 windowWidth  = this.pictureBox.Image.Width;

                        // Wide images lose ZoomStep in height and tall images lose it in width,
                        // and the other axis follows the proportion.
                        if (imageProportions >= 1)
                        {
                            windowHeight -= IllustrationFrm.ZoomStep;
                            windowWidth = (Int32) (windowHeight * imageProportions);
                        }
                        else
                        {
                            windowWidth -= IllustrationFrm.ZoomStep;
                            windowHeight = (Int32) (windowWidth / imageProportions);
                        }
                        base.ClientSize = new Size(windowWidth + 24, windowHeight + this.heightAdd + 24);
                        Refresh();
                        previousWindowSize = base.ClientSize;
                    }
                }
                fullscreenMode = false;
                fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
            }
        }

        /// <summary>
        /// Stores the press in screen coordinates. The form's PointToScreen is applied to
        /// pictureBox-relative coordinates, which gives the cursor position minus a fixed offset.
        /// MouseMove uses the same conversion, so the offset cancels out and only the movement
        /// counts.
        /// </summary>
        private void pictureBox_MouseDown(Object sender, MouseEventArgs e)
        {
            this.pictureMoving           =  true;
            this.pictureBoxMousePosition =  this.pictureBox.PointToScreen(e.Location);
            this.windowMousePosition     =  PointToScreen(e.Location);
            this.pictureBoxLocation      =  this.pictureBox.Location;
            this.windowLocation          =  Location;
        }

        private void pictureBox_MouseUp(Object sender, MouseEventArgs e)
        {
            this.pictureMoving        = false;
            // Ending a drag records the current client size.
            this.previousWindowSize = base.ClientSize;
        }

        /// <summary>
        /// In a maximized window, dragging moves the picture inside the window. Otherwise it moves
        /// the whole window. For example, pressing with the box at Left 10 and moving the cursor 30
        /// pixels right sets Left to 40.
        /// </summary>
        private void pictureBox_MouseMove(Object sender, MouseEventArgs e)
        {
            // Whether IllustrationFrm may move.
            if (this.pictureMoving)
            {
                // IllustrationFrm is maximized.
                if (WindowState == FormWindowState.Maximized)
                {
                    var point = this.pictureBox.PointToScreen(e.Location);

                    this.pictureBox.Left = this.pictureBoxLocation.X + point.X - this.pictureBoxMousePosition.X;
                    this.pictureBox.Top  = this.pictureBoxLocation.Y + point.Y - this.pictureBoxMousePosition.Y;
                }
                else
                {
                    Point point = PointToScreen(e.Location);

                    Left = this.windowLocation.X + point.X - this.windowMousePosition.X;
                    Top  = this.windowLocation.Y + point.Y - this.windowMousePosition.Y;
                }
            }
        }

        /// <summary>
        /// Recomputes the toolbar thickness after the toolbar is moved or re-docked. Top or bottom
        /// docking counts its height, and any other parent counts its width. The thickness is added
        /// to the content panel's current size on each call.
        /// </summary>
        private void menuToolStrip_LocationChanged(Object sender, EventArgs e)
        {
            if((this.menuToolStrip.Parent    == this.toolStripContainer.TopToolStripPanel) || (this.menuToolStrip.Parent == this.toolStripContainer.BottomToolStripPanel))
            {
                this.widthAdd  = 0;
                this.heightAdd = this.menuToolStrip.Height;
                this.toolStripContainer.ContentPanel.Size = new Size(this.toolStripContainer.ContentPanel.Size.Width, this.toolStripContainer.ContentPanel.Size.Height + this.menuToolStrip.Height);
            }
            else
            {
                this.widthAdd  =  this.menuToolStrip.Width;
                this.heightAdd = 0;
                this.toolStripContainer.ContentPanel.Size = new Size(this.toolStripContainer.ContentPanel.Size.Width + this.menuToolStrip.Width, this.toolStripContainer.ContentPanel.Size.Height);
            }
        }

        /// <summary>
        /// Records the client size once the user finishes a frame resize.
        /// </summary>
        private void IllustrationFrm_ResizeEnd(Object sender, EventArgs e)
        {
            this.previousWindowSize = base.ClientSize;
        }

        private void IllustrationFrm_ResizeBegin(Object sender, EventArgs e)
        {
            Rectangle rectangle = ClientRectangle;

            rectangle.Inflate(rectangle.Width, ClientRectangle.Height);
        }

        /// <summary>
        /// Rescales the picture after any size change. When maximized, the window drops TopMost,
        /// leaves full-screen mode, shows the restore icon and centres the box. When minimized,
        /// nothing happens.
        /// </summary>
        private void IllustrationFrm_SizeChanged(Object sender, EventArgs e)
        {
            // Whether image was loaded.
            if (this.displayedImage != null)
            {
                // IllustrationFrm is maximized
                if (this.WindowState == FormWindowState.Maximized)
                {
                    TopMost = false;
                    this.fullscreenMode = false;
                    this.fullScreenToolStripBtn.Image = TordaRa.Properties.Resources.fullscreen;
                    this.maximizeBtn.BackgroundImage = TordaRa.Properties.Resources.normal;
                    // The box is centred from the form's screen Location plus half the client size
                    // minus half the box size, less BorderWidth horizontally and heightAdd
                    // vertically.
                    this.pictureBox.Location = new Point(this.Location.X + (this.ClientSize.Width / 2 - this.pictureBox.Width / 2) - IllustrationFrm.BorderWidth, this.Location.Y + (this.ClientSize.Height / 2 - this.pictureBox.Height / 2) - this.heightAdd);
                }
                else if (WindowState != FormWindowState.Minimized)
                {
                    // In the normal state the window is topmost again and the button shows the
                    // maximize icon.
                    this.maximizeBtn.BackgroundImage = global::TordaRa.Properties.Resources.maximize;
                    TopMost = true;
                    if (this.maximizeImage)
                    {
                        // This is the full-screen path: the box takes the exact content panel
                        // size, and the source is resampled to it.
                        this.pictureBox.Size  = this.toolStripContainer.ContentPanel.Size;
                        this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, this.pictureBox.Size.Width, this.pictureBox.Size.Height);
                        this.maximizeImage    = false;
                    }
                    else 
                    {
                        // After 1:1, the first resize keeps native pixels. Later resizes resample
                        // the source to the content panel, and the box then takes whatever size
                        // the returned bitmap has.
                        if (!this.isOneToOne)
                        {
                            Size size = this.toolStripContainer.ContentPanel.Size;
                            this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, size.Width, size.Height);
                            this.pictureBox.Size  = this.pictureBox.Image.Size;
                        }

                        this.isOneToOne = false;
                        this.pictureBox.Left = 0;
                        this.pictureBox.Top  = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a resize cursor while the pointer is in one of five zones: the left edge, right
        /// edge, bottom edge, bottom-right corner or bottom-left corner. Each zone reaches 5 pixels
        /// outside the client area and 20 pixels inside it. The zones do not overlap, so at most
        /// one applies. For example, with a 630x500 client, (3,250) is the left edge and (620,490)
        /// is the bottom-right corner.
        /// </summary>
        private void IllustrationFrm_MouseMove(Object sender, MouseEventArgs e)
        {
            // IllustrationFrm is not currently being resized
            if (!this.resizing)
            {
                if (((e.Location.X > -5) && (e.Location.X < 20)) && ((e.Location.Y > 20) && (e.Location.Y < this.ClientSize.Height - 20)))
                {
                    Cursor.Current = Cursors.SizeWE;
                }

                if (((e.Location.X > this.ClientSize.Width - 20) && (e.Location.X < this.ClientSize.Width + 5)) && ((e.Location.Y > 20) && (e.Location.Y < this.ClientSize.Height - 20)))
                {
                    Cursor.Current = Cursors.SizeWE;
                }

                if (((e.Location.X > 20) && (e.Location.X < this.ClientSize.Width - 20)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
                {
                    Cursor.Current = Cursors.SizeNS;
                }

                if (((e.Location.X > this.ClientSize.Width - 20) && (e.Location.X < this.ClientSize.Width + 5)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
                {
                    Cursor.Current = Cursors.SizeNWSE;
                }

                if (((e.Location.X > -5) && (e.Location.X < 20)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
                {
                    Cursor.Current = Cursors.SizeNESW;
                }
            }
        }

        private void IllustrationFrm_MouseDown(object sender, MouseEventArgs e)
        {
            // The baseline is in screen coordinates, so hook positions are compared against it as
            // screen points.
            this.lastMouseScreenPosition = Control.MousePosition;
            this.sizeBtnDown             = this.Size;

            // Uses the same zones as MouseMove. Because they are disjoint, at most one branch sets
            // resizing and its border flag.
            if (((e.Location.X > -5) && (e.Location.X < 20)) && ((e.Location.Y > 20) && (e.Location.Y < this.ClientSize.Height - 20)))
            {
                resizing = true;
                leftBorder = true;
                rightBorder = false;
                bottomBorder = false;
                leftBottomBorder = false;
                rightBottomBorder = false;
            }

            if (((e.Location.X > this.ClientSize.Width - 20) && (e.Location.X < this.ClientSize.Width + 5)) && ((e.Location.Y > 20) && (e.Location.Y < this.ClientSize.Height - 20)))
            {
                resizing = true;
                leftBorder = false;
                rightBorder = true;
                bottomBorder = false;
                leftBottomBorder = false;
                rightBottomBorder = false;
            }

            if (((e.Location.X > 20) && (e.Location.X < this.ClientSize.Width - 20)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
            {
                resizing = true;
                leftBorder = false;
                rightBorder = false;
                bottomBorder = true;
                leftBottomBorder = false;
                rightBottomBorder = false;
            }

            if (((e.Location.X > this.ClientSize.Width - 20) && (e.Location.X < this.ClientSize.Width + 5)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
            {
                resizing = true;
                leftBorder = false;
                rightBorder = false;
                bottomBorder = false;
                leftBottomBorder = false;
                rightBottomBorder = true;
            }

            if (((e.Location.X > -5) && (e.Location.X < 20)) && ((e.Location.Y > this.ClientSize.Height - 20) && (e.Location.Y < this.ClientSize.Height + 5)))
            {
                resizing = true;
                leftBorder = false;
                rightBorder = false;
                bottomBorder = false;
                leftBottomBorder = true;
                rightBottomBorder = false;
            }
        }

        /// <summary>
        /// Any release ends the edge resize and clears every border flag.
        /// </summary>
        private void IllustrationFrm_MouseUp(Object sender, MouseEventArgs e)
        {
            resizing = false;
            leftBorder = false;
            rightBorder = false;
            bottomBorder = false;
            leftBottomBorder = false;
            rightBottomBorder = false;
        }

        /// <summary>
        /// Changes the client size by resizeAmount along one image axis, and the other axis follows
        /// the displayed picture's proportion. keepRightEdge moves the window so its right edge
        /// stays still, which is what left-side drags need.
        /// </summary>
        private void ProportionalResize(Boolean keepRightEdge, Int32 resizeAmount)
        {
            // Whether image was loaded
            if (this.displayedImage != null)
            {
                // Whether window shrinks or still fits the working area
                if (resizeAmount < 0 || Size.Width <= Screen.PrimaryScreen.WorkingArea.Width && Size.Height <= Screen.PrimaryScreen.WorkingArea.Height)
                {
                    // Proportion of image on x and y axis.
                    Double imageProportion = (Double) this.pictureBox.Image.Width / (this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe);

                    // Store original right value of IllustrationFrm.
                    Int32 originalRight = Bounds.Right;

                    // Store original top value of IllustrationFrm.
                    Int32 originalTop = Bounds.Top;

                    Int32 windowHeight = this.pictureBox.Image.Height + Data.MbeSettings.ImageWhiteStripe;
                    Int32 windowWidth  = this.pictureBox.Image.Width;

                    // For example, a picture 600 wide with height plus stripe 400 has a proportion
                    // of 1.5. An amount of 10 gives a height of 410, a width of 615 and a client
                    // size of 645 by 440 plus heightAdd.
                    if (imageProportion >= 1)
                    {
                        windowHeight += resizeAmount;
                        windowWidth  =  (Int32) (windowHeight * imageProportion);
                    }
                    else
                    {
                        windowWidth  += resizeAmount;
                        windowHeight =  (Int32) (windowWidth / imageProportion);
                    }

                    // Setting ClientSize runs SizeChanged, which rescales the picture before the
                    // next call reads its proportion.
                    ClientSize = new Size(windowWidth + IllustrationFrm.BorderWidth * 2, windowHeight + this.heightAdd + IllustrationFrm.BorderWidth * 2);

                    if (keepRightEdge)
                    {
                        // The new left is the stored right edge minus the new width, and the top
                        // is kept.
                        Location = new Point(originalRight - Bounds.Width, originalTop);
                    }

                    Refresh();
                    this.previousWindowSize = base.ClientSize;
                }
            }
        }

        /// <summary>
        /// Turns each hook move during an edge resize into a signed delta for ProportionalResize.
        /// Left-side zones keep the right edge fixed.
        /// </summary>
        private void mouseHook_MouseMove(object sender, MouseHookEventArgs e)
        {
            Point point = new Point(e.X, e.Y);

            // IllustrationFrm is currently resizing
            if (this.resizing)
            {
                // Mouse is in move.
                if (this.lastMouseScreenPosition.X != point.X || this.lastMouseScreenPosition.Y != point.Y)
                {
                    // IllustrationFrm is currently resizing by left border.
                    if (this.leftBorder)
                    {
                        // Either branch passes last.X - point.X, so moving left by 5 pixels grows
                        // the window by 5.
                        if (point.X < this.lastMouseScreenPosition.X)
                        {
                            this.ProportionalResize(true, this.lastMouseScreenPosition.X - point.X);
                        }
                        else
                        {
                            this.ProportionalResize(true, this.lastMouseScreenPosition.X - point.X);
                        }
                    }

                    // IllustrationFrm is currently resizing by right border.
                    if (this.rightBorder)
                    {
                        // Either branch passes point.X - last.X. For example, a move from 800 to
                        // 790 passes -10 and shrinks the window.
                        if (point.X > this.lastMouseScreenPosition.X)
                        {
                            this.ProportionalResize(false, point.X - this.lastMouseScreenPosition.X);
                        }
                        else
                        {
                            this.ProportionalResize(false, -(this.lastMouseScreenPosition.X - point.X));
                        }
                    }

                    // IllustrationFrm is currently resizing by bottom border.
                    if (this.bottomBorder)
                    {
                        // The bottom and both bottom corners use the vertical delta, so moving
                        // down grows the window.
                        if (point.Y > this.lastMouseScreenPosition.Y)
                        {
                            this.ProportionalResize(false, point.Y - this.lastMouseScreenPosition.Y);
                        }
                        else
                        {
                            this.ProportionalResize(false, -(this.lastMouseScreenPosition.Y - point.Y));
                        }
                    }

                    // IllustrationFrm is currently resizing by right bottom border.
                    if (this.rightBottomBorder)
                    {
                        if (point.Y > this.lastMouseScreenPosition.Y)
                        {
                            this.ProportionalResize(false, point.Y - this.lastMouseScreenPosition.Y);
                        }
                        else
                        {
                            this.ProportionalResize(false, -(this.lastMouseScreenPosition.Y - point.Y));
                        }
                    }

                    // IllustrationFrm is currently resizing by left bottom border.
                    if (this.leftBottomBorder)
                    {
                        if (point.Y > this.lastMouseScreenPosition.Y)
                        {
                            this.ProportionalResize(true, point.Y - this.lastMouseScreenPosition.Y);
                        }
                        else
                        {
                            this.ProportionalResize(true, -(this.lastMouseScreenPosition.Y - point.Y));
                        }
                    }
                }
            }

            // Updated on every event, even when not resizing, so each delta covers one event
            // rather than the whole drag.
            this.lastMouseScreenPosition = point;
        }

        private void oneToOneToolStripBtn_Click(object sender, EventArgs e)
        {
            if (this.displayedImage != null)
            {
                // Shows the unscaled source. isOneToOne makes the SizeChanged raised by the refit
                // keep it unscaled.
                this.pictureBox.Image = this.displayedImage.ImageData;
                this.isOneToOne       = true;
                this.WindowAccordingImageResize();
                this.fullscreenMode   = false;
                this.fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
            }
        }

        private void initialSizeToolStripBtn_Click(object sender, EventArgs e)
        {
            if (this.displayedImage != null)
            {
                // Resamples the source to the default maximums. isOneToOne stays false, so the
                // SizeChanged raised by the refit rescales the picture to the content panel.
                this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, DefaultMaxImageWidth, DefaultMaxImageHeight);
                this.WindowAccordingImageResize();
                fullscreenMode = false;
                this.fullScreenToolStripBtn.Image = global::TordaRa.Properties.Resources.fullscreen;
            }
        }

        private void leftCloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rightCloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void IllustrationFrm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview makes the form receive Escape before the focused child control.
            if (e.KeyChar == (Char)Keys.Escape)
                this.Close();
        }

        private void maximizeBtn_Click(object sender, EventArgs e)
        {
            // SizeChanged then switches the button icon and TopMost to match the new state.
            if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;
            else
                this.WindowState = FormWindowState.Maximized;
        }

        private void rotateToolStripBtn_Click(object sender, EventArgs e)
        {
            if (this.displayedImage != null)
            {
                // Rotates the source in place, so later rescales keep the new orientation. A
                // 180-degree turn keeps the dimensions, so the box size still fits.
                this.displayedImage.ImageData.RotateFlip(RotateFlipType.Rotate180FlipNone);
                this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, pictureBox.Size.Width, pictureBox.Size.Height);
            }
        }

        private void flipHorizontalToolStripBtn_Click(object sender, EventArgs e)
        {
            if (this.displayedImage != null)
            {
                // Mirrors the source left to right in place and redraws it at the current box
                // size.
                this.displayedImage.ImageData.RotateFlip(RotateFlipType.RotateNoneFlipX);
                this.pictureBox.Image = Logic.MultimediaDataLoader.ResizeImageAccordingDemand(this.displayedImage.ImageData, pictureBox.Size.Width, pictureBox.Size.Height);
            }
        }

        /// <summary>
        /// Runs once before the first window is created, so the defaults follow the primary screen
        /// at that moment.
        /// </summary>
        static IllustrationFrm()
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            // 2*BorderWidth + 7 = 37 pixels are reserved, so the width is half the working area
            // minus 37.
            IllustrationFrm.DefaultMaxImageWidth = (workingArea.Width / 2) - (2 * BorderWidth + 7);
            IllustrationFrm.DefaultMaxImageHeight = Screen.PrimaryScreen.WorkingArea.Height - (2 * BorderWidth + 7) - 75;
        }
    }
}
