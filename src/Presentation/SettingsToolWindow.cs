/*
 * Shows the current shared settings in check boxes and numeric boxes, then writes each change back
 * and saves it immediately. Changes that affect other windows are passed on through events rather
 * than direct calls. A new tree font size raises TreeToRefresh. Switching automatic pronunciation
 * on asks for the current entry to be shown again. Closing the window raises
 * ToolWindowFormClosing. An owner must be set before the window is shown, because Load uses it for
 * placement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TordaRa.Presentation
{
    /// <summary>
    /// Tool window for the application settings: search in substrings, play pronunciation
    /// automatically, the themes' auto-play interval and the tree font size. Each change is
    /// applied at once and saved.
    /// </summary>
    internal class SettingsToolWindow : Form
    {
        private CheckBox settingsSubstringsChkBox;
        private CheckBox settingsPronunciationChkBox;
        private Label settingsIntervalLbl;
        private NumericUpDown settingsIntervalNumUpDown;
        private Label settingsTreeFontLbl;
        private NumericUpDown settingsTreeFontNumUpDown;
        private Button settingsCloseBtn;

        /// <summary>
        /// Static, so subscribers hear any instance closing; the event args are null.
        /// </summary>
        internal static event EventHandler ToolWindowFormClosing;

        /// <summary>
        /// Raised when the tree font size has changed.
        /// </summary>
        internal static event EventHandler TreeToRefresh;

        /// <summary>
        /// Raised to show the current entry again when playing pronunciations automatically is
        /// switched on, so that it plays at once.
        /// </summary>
        internal event EventHandler<DataToVisualizeEventArgs> DataToVisualize;
        internal event EventHandler<UserDataToVisualizeEventArgs> UserDataToVisualize;

        /// <summary>
        /// Distance of the entry view from the main window's left edge; the window is placed there.
        /// </summary>
        private int browserLocationX;

        /// <summary>
        /// The stored values are copied into the controls before the change handlers are
        /// subscribed, so filling the window neither saves nor raises events.
        /// </summary>
        internal SettingsToolWindow(int browserLocationX)
        {
            this.browserLocationX = browserLocationX;
            InitializeComponent();
            this.settingsSubstringsChkBox.Checked = MbeApp.settings.SearchAlwaysInSubstrings;
            this.settingsPronunciationChkBox.Checked = MbeApp.settings.PlayPronunciationAutomatically;
            // The stored interval must lie in 2 to 300 and the font size in 6 to 24, the ranges
            // set in InitializeComponent; the Value setter rejects values outside those ranges.
            this.settingsIntervalNumUpDown.Value = MbeApp.settings.AutoPlayInterval;
            this.settingsTreeFontNumUpDown.Value = (decimal)MbeApp.settings.TreeFntSize;
            this.settingsSubstringsChkBox.CheckedChanged += new EventHandler(this.settingsSubstringsChkBox_CheckedChanged);
            this.settingsPronunciationChkBox.CheckedChanged += new EventHandler(this.settingsPronunciationChkBox_CheckedChanged);
            this.settingsIntervalNumUpDown.ValueChanged += new EventHandler(this.settingsIntervalNumUpDown_ValueChanged);
            this.settingsTreeFontNumUpDown.ValueChanged += new EventHandler(this.settingsTreeFontNumUpDown_ValueChanged);
        }

        private void settingsSubstringsChkBox_CheckedChanged(object sender, EventArgs e)
        {
            MbeApp.settings.SearchAlwaysInSubstrings = this.settingsSubstringsChkBox.Checked;
            MbeApp.settings.SaveSettings();
        }

        private void settingsPronunciationChkBox_CheckedChanged(object sender, EventArgs e)
        {
            MbeApp.settings.PlayPronunciationAutomatically = this.settingsPronunciationChkBox.Checked;
            MbeApp.settings.SaveSettings();
            if (MbeApp.settings.PlayPronunciationAutomatically)
            {
                // The dictionary keyword takes precedence; the user keyword is shown only when
                // there is no dictionary keyword or no DataToVisualize subscriber. When neither is
                // available, nothing is shown again.
                if (MbeApp.appSearcher.CurrentKeyword != null && DataToVisualize != null)
                {
                    DataToVisualize(this, new DataToVisualizeEventArgs(MbeApp.appSearcher.CurrentKeyword, null, null));
                }
                else if (MbeApp.appSearcher.CurrentUserKeyword != null && UserDataToVisualize != null)
                {
                    UserDataToVisualize(this, new UserDataToVisualizeEventArgs(MbeApp.appSearcher.CurrentUserKeyword));
                }
            }
        }

        private void settingsIntervalNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            // DecimalPlaces is left at zero here, so the cast to int keeps whole seconds.
            MbeApp.settings.AutoPlayInterval = (int)this.settingsIntervalNumUpDown.Value;
            MbeApp.settings.SaveSettings();
        }

        private void settingsTreeFontNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            // This box allows one decimal in steps of 0.5, so sizes such as 10.5 pass through to
            // the float.
            MbeApp.settings.TreeFntSize = (float)this.settingsTreeFontNumUpDown.Value;
            MbeApp.settings.SaveSettings();
            if (TreeToRefresh != null)
            {
                // The event args are null, so subscribers must not read them.
                TreeToRefresh(this, null);
            }
        }

        private void settingsCloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Owner must be set: the window opens over the entry view, 80 px below the owner's top.
        /// </summary>
        private void SettingsToolWindow_Load(object sender, EventArgs e)
        {
            // For example, an owner at (100, 50) and a browserLocationX of 300 place the window at
            // (400, 130).
            this.Location = new Point(this.Owner.Location.X + this.browserLocationX, this.Owner.Location.Y + 80);
        }

        private void SettingsToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ToolWindowFormClosing != null)
            {
                // This also runs when Escape closes the window, because Escape presses the Close
                // button, which is the CancelButton.
                ToolWindowFormClosing(this, null);
            }
        }

        /// <summary>
        /// Manual start position makes Load's computed Location take effect. Load and FormClosing
        /// are wired here, but the value handlers are wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsSubstringsChkBox = new CheckBox();
            this.settingsPronunciationChkBox = new CheckBox();
            this.settingsIntervalLbl = new Label();
            this.settingsIntervalNumUpDown = new NumericUpDown();
            this.settingsTreeFontLbl = new Label();
            this.settingsTreeFontNumUpDown = new NumericUpDown();
            this.settingsCloseBtn = new Button();
            ((System.ComponentModel.ISupportInitialize)this.settingsIntervalNumUpDown).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.settingsTreeFontNumUpDown).BeginInit();
            this.SuspendLayout();
            this.settingsSubstringsChkBox.Location = new Point(12, 12);
            this.settingsSubstringsChkBox.Size = new Size(260, 20);
            this.settingsSubstringsChkBox.Text = "Search in substrings";
            this.settingsPronunciationChkBox.Location = new Point(12, 38);
            this.settingsPronunciationChkBox.Size = new Size(260, 20);
            this.settingsPronunciationChkBox.Text = "Play pronunciation automatically";
            this.settingsIntervalLbl.Location = new Point(12, 68);
            this.settingsIntervalLbl.Size = new Size(180, 20);
            this.settingsIntervalLbl.Text = "Themes auto-play interval (s)";
            this.settingsIntervalNumUpDown.Location = new Point(200, 66);
            this.settingsIntervalNumUpDown.Size = new Size(72, 20);
            this.settingsIntervalNumUpDown.Minimum = 2;
            this.settingsIntervalNumUpDown.Maximum = 300;
            this.settingsTreeFontLbl.Location = new Point(12, 98);
            this.settingsTreeFontLbl.Size = new Size(180, 20);
            this.settingsTreeFontLbl.Text = "Tree font size";
            this.settingsTreeFontNumUpDown.Location = new Point(200, 96);
            this.settingsTreeFontNumUpDown.Size = new Size(72, 20);
            this.settingsTreeFontNumUpDown.DecimalPlaces = 1;
            this.settingsTreeFontNumUpDown.Increment = 0.5m;
            this.settingsTreeFontNumUpDown.Minimum = 6;
            this.settingsTreeFontNumUpDown.Maximum = 24;
            this.settingsCloseBtn.Location = new Point(197, 130);
            this.settingsCloseBtn.Size = new Size(75, 23);
            this.settingsCloseBtn.Text = "Close";
            this.settingsCloseBtn.Click += new EventHandler(this.settingsCloseBtn_Click);
            this.CancelButton = this.settingsCloseBtn;
            this.ClientSize = new Size(284, 165);
            this.Controls.Add(this.settingsSubstringsChkBox);
            this.Controls.Add(this.settingsPronunciationChkBox);
            this.Controls.Add(this.settingsIntervalLbl);
            this.Controls.Add(this.settingsIntervalNumUpDown);
            this.Controls.Add(this.settingsTreeFontLbl);
            this.Controls.Add(this.settingsTreeFontNumUpDown);
            this.Controls.Add(this.settingsCloseBtn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "SettingsToolWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Application settings";
            this.Load += new EventHandler(this.SettingsToolWindow_Load);
            this.FormClosing += new FormClosingEventHandler(this.SettingsToolWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)this.settingsIntervalNumUpDown).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.settingsTreeFontNumUpDown).EndInit();
            this.ResumeLayout(false);
        }
    }
}
