/*
 * A small window that joins the Windows clipboard viewer chain. Each time the clipboard changes to
 * text, it runs the mini searcher on that text. The results are kept in a list, and their titles
 * or indexes are shown in a combo box in the same order, so one index picks an entry from both.
 * When the searcher raises its visualize events, the chosen dictionary or user entry is drawn as
 * HTML in a WebBrowser. Clicks and mouse moves in that page are passed to MiniHtmlParser. The
 * return button leaves the chain, hands the selected entry to the main searcher and shows the main
 * form. Position, size and the topmost state are saved in the application settings.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections;
using System.Drawing;

using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Properties;

namespace TordaRa.Presentation
{
    /// <summary>
    /// Mini module
    /// </summary>
    /// <remarks>
    /// MBE mini module is a part of user interface layer which is able to search from clipboard.
    /// </remarks>
    internal class AlsaLinMiniFrm : Form
    {
        /// <summary>
        /// The document whose MouseDown and MouseMove are currently hooked. It is replaced each
        /// time a new page finishes loading.
        /// </summary>
        HtmlDocument htmlDoc;

        /// <summary>
        /// Shown again when the user returns from this window, and closed when this window closes.
        /// </summary>
        TordaRaMainFrm mainFrm;
        /// <summary>
        /// Holds Keyword and UserKeyword objects. Position n matches combo item n, because
        /// AddResultsToComboBox adds one item per result of either type.
        /// </summary>
        ArrayList results = new ArrayList();

        /// <summary>
        /// Windows sends WM_DRAWCLIPBOARD to a viewer as soon as it joins the chain. This flag, set
        /// in Load just before registering, makes that first message skip the search, so text
        /// already on the clipboard is not searched when the window opens.
        /// </summary>
        bool skipNextClipboardDraw;
        /// <summary>
        /// The first LocationChanged and SizeChanged events are not written to settings. Only moves
        /// and resizes after them are stored.
        /// </summary>
        bool locationFirstTimeChanged;
        bool sizeFirstTimeChanged;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The next window in the clipboard viewer chain, as returned by SetClipboardViewer. Chain
        /// messages are passed on to it, and it is given back when this window leaves the chain.
        /// </summary>
        private IntPtr _ClipboardViewerNext;
        private ToolStrip alsalinMiniToolStrip;
        private ToolStripButton alsalinMiniBeforeToolStripBtn;
        private ToolStripButton alsalinMiniNextToolStripBtn;
        private ToolStripButton alsalinReturnToolStripBtn;
        private ComboBox resultsComboBox;
        private StatusStrip alsalinMiniStatusStrip;
        private WebBrowser dataDisplayWebBrowser;
        private ToolStripButton topMostBtn;
        private ToolStripButton bookcaseToolStripBtn;

        internal AlsaLinMiniFrm(TordaRaMainFrm mainFrm)
        {
            this.mainFrm = mainFrm;
            InitializeComponent();
            // This window draws whatever entry the shared mini searcher announces. That includes
            // entries reached through FindNext and FindBefore, not only those picked here.
            MbeApp.miniSearcher.MiniDataToVisualize += DataToVisualize;
            MbeApp.miniSearcher.UserMiniDataToVisualize += UserDataToVisualize;
            // Loading about:blank and opening a new document gives a Document object to hook mouse
            // events on before any entry is shown. Without an HTML engine there is no Document,
            // and the pages are still handed to the control.
            dataDisplayWebBrowser.Navigate (new Uri ("about:blank"), false);
            htmlDoc = dataDisplayWebBrowser.Document;
            if (htmlDoc != null)
            {
                htmlDoc.OpenNew (true);
                htmlDoc.MouseDown += htmlDoc_MouseDown;
                htmlDoc.MouseMove += htmlDoc_MouseMove;
            }
        }

        /// <summary>
        /// Leaves the clipboard chain before hiding, so copies made while the main form is in use
        /// are not searched here. If there are results but none is selected, the first one is used.
        /// </summary>
        private void alsalinReturnToolStripBtn_Click(object sender, EventArgs e)
        {
            UnregisterClipboardViewer();
            this.Hide();
            if (resultsComboBox.Items.Count > 0)
            {
                if (resultsComboBox.SelectedIndex == -1)
                {
                    resultsComboBox.SelectedIndex = 0;
                }
                if (this.results[resultsComboBox.SelectedIndex] is Keyword)
                {
                    MbeApp.miniSearcher.CurrentKeyword = (Keyword) this.results[resultsComboBox.SelectedIndex];
                    // The main searcher is given the entry's title. For a user entry, the search
                    // below uses its index instead.
                    MbeApp.appSearcher.Search(MbeApp.miniSearcher.CurrentKeyword.Title, this);
                }
                if (this.results[resultsComboBox.SelectedIndex] is UserKeyword)
                {
                    MbeApp.miniSearcher.CurrentUserKeyword = (UserKeyword)this.results[resultsComboBox.SelectedIndex];
                    MbeApp.appSearcher.Search(MbeApp.miniSearcher.CurrentUserKeyword.Index, this);
                }
            }
            // The main form is shown even when there were no results to hand over.
            mainFrm.Show();

        }

        private void alsaLinMiniFrm_Load(object sender, EventArgs e)
        {
            skipNextClipboardDraw = true;
            RegisterClipboardViewer();
            // The saved location and size are applied here. Through LocationChanged and
            // SizeChanged they can be written back to the same settings.
            Location = new System.Drawing.Point(MbeApp.settings.AlsaLinMiniLocationX, MbeApp.settings.AlsaLinMiniLocationY);
            Size = new System.Drawing.Size(MbeApp.settings.AlsaLinMiniSizeWidth, MbeApp.settings.AlsaLinMiniSizeHeight);
            TopMost = MbeApp.settings.MiniTopmost;
            if (TopMost)
            {
                // The button text names the action the next click will take, so a topmost window
                // shows the text for turning that off.
                topMostBtn.Text = Properties.DynamicTexts.dtInactiveHide;
            }
            else
            {
                topMostBtn.Text = Properties.DynamicTexts.dtTopMost;
            }
        }

        private void alsaLinMiniFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Leaves the clipboard chain first, so the chain still reaches the next viewer after
            // this handle is gone. Then the main form is closed too.
            UnregisterClipboardViewer();
            mainFrm.Close();
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Clipboard chain messages are always passed on to the next viewer after being
            // handled, or the windows further down the chain would stop hearing of changes.
            switch ((Msg) m.Msg)
            {
                case Msg.WM_DRAWCLIPBOARD:
                    if (!skipNextClipboardDraw)
                    {
                        GetClipboardData();
                    }
                    else
                    {
                        skipNextClipboardDraw = false;
                    }
                    NativeMethods.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    break;
                case Msg.WM_CHANGECBCHAIN:
                    // When the window being removed is our direct successor, its own successor in
                    // LParam becomes our next window. Otherwise the notice is passed down the
                    // chain.
                    if (m.WParam == _ClipboardViewerNext)
                        _ClipboardViewerNext = m.LParam;
                    else
                        NativeMethods.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    break;
                // Wheel messages sent to the form are dropped rather than given to the base
                // handler.
                case Msg.WM_MOUSEWHEEL:
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Slouží k nahrání<br />
        /// dat ze schránky<br />
        /// do aplikace
        /// </summary>
        private void GetClipboardData()
        {
            // Clipboard.GetDataObject throws ExternalException when the clipboard cannot be read,
            // for example while another program holds it open. That change is then ignored.
            IDataObject iData;
            try
            {
                iData = Clipboard.GetDataObject();
            }
            catch (ExternalException)
            {
                // If the Clipboard could not provide valid data, just return
                return;
            }
            if (iData.GetDataPresent(DataFormats.Text))
            {
                // The results list is replaced before the combo box is refilled, so that when the
                // new items appear their indexes already point into the new list. Non-text
                // clipboard content leaves the old results in place.
                this.results = MbeApp.miniSearcher.Search((string) iData.GetData(DataFormats.Text));
                AddResultsToComboBox();
            }
        }

        #region Clipboard Viewer
        /// <summary>
        /// SetClipboardViewer returns the previous first viewer, which becomes the window this one
        /// forwards to.
        /// </summary>
        private void RegisterClipboardViewer()
        {
            _ClipboardViewerNext = NativeMethods.SetClipboardViewer(Handle);
        }

        private void UnregisterClipboardViewer()
        {
            NativeMethods.ChangeClipboardChain(Handle, _ClipboardViewerNext);
        }
        #endregion

        /// <summary>
        /// Raised by the mini searcher when it has a dictionary entry to show.
        /// </summary>
        private void DataToVisualize(object sender, DataToVisualizeEventArgs e)
        {
            DataVisualization(e.VisualizedKeyword);
        }

        /// <summary>
        /// Raised by the mini searcher when it has a user dictionary entry to show.
        /// </summary>
        private void UserDataToVisualize(object sender, UserDataToVisualizeEventArgs e)
        {
            UserDataVisualization(e.VisualizedKeyword);
        }

        /// <summary>
        /// Slouží k vizualizaci a zobrazení výsledků hledání
        /// </summary>
        /// <param name="keyword">Heslo obsahující jednotlivé slovníky</param>
        /// <remarks>
        /// Započítává jednotlivé odchylky pro html, 
        /// ukládá název knihy do horní nástrojové lišty - alsalinMiniStatusStrip,
        /// volá metodu PageLoad
        /// </remarks>
        private void DataVisualization(Keyword keyword)
        {
            alsalinMiniStatusStrip.Items.Clear();
            // The status strip holds only the name of the current entry's book.
            alsalinMiniStatusStrip.Items.Add(keyword.KeywordBook.Name);
            string html = MiniDataFormater.MiniDataToXml(keyword);
            // When the formatter returns null or an empty string, the page already shown stays in
            // place. The status strip still changes to the new book name.
            if (!string.IsNullOrEmpty(html))
            {
                // zobrazení...
                this.PageLoad(html);
            }
            this.Refresh();
        }

        /// <summary>
        /// Slouží k vizualizaci a zobrazení výsledků hledání nadefinovaných hesel
        /// </summary>
        /// <param name="keyword">Heslo ukládající pole uživ. hesel a uživ. knihu</param>
        /// <remarks>
        /// Započitává jednotlivé odchylky pro html
        /// ukládá název uživ. slovníku do horní nástrojové lišty
        /// volá metodu PageLoad
        /// </remarks>
        private void UserDataVisualization(UserKeyword keyword)
        {
            alsalinMiniStatusStrip.Items.Clear();
            alsalinMiniStatusStrip.Items.Add(keyword.KeywordBook.Name);
            string html = MiniDataFormater.UserMiniDataToXml(keyword);
            if (!string.IsNullOrEmpty(html))
            {
                // zobrazení...
                this.PageLoad(html);
            }
            this.Refresh();
        }

        /// <summary>
        /// Metoda slouzi specificky pro Mini modul 
        /// pro zobrazení v prohlizeci 
        /// dynamicky vytvořeného obsahu
        /// </summary>
        /// <param name="html">
        /// Jednořetězcový řetězec obsahující html zdrojový
        /// kód daného hesla
        /// </param>
        private void PageLoad(string html)
        {
            // Setting DocumentText loads a new page asynchronously. The mouse handlers are moved
            // to it in DocumentCompleted.
            dataDisplayWebBrowser.DocumentText = html;
        }

        /// <summary>
        /// Each page set through DocumentText is a new document, so the mouse handlers move to it
        /// (taken off first, in case the document is the same one).
        /// </summary>
        private void dataDisplayWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            htmlDoc = dataDisplayWebBrowser.Document;
            htmlDoc.MouseDown -= htmlDoc_MouseDown;
            htmlDoc.MouseDown += htmlDoc_MouseDown;
            htmlDoc.MouseMove -= htmlDoc_MouseMove;
            htmlDoc.MouseMove += htmlDoc_MouseMove;
        }

        /// <summary>
        /// Event od myší u browseru
        /// </summary>
        private void htmlDoc_MouseDown(object sender, HtmlElementEventArgs e)
        {
            // The element under the pointer is looked up in the control's current document, in
            // client coordinates.
            HtmlElement element = dataDisplayWebBrowser.Document.GetElementFromPoint(e.ClientMousePosition);
            MiniHtmlParser.ElementSelectReaction(element);
        }

        private void htmlDoc_MouseMove(object sender, HtmlElementEventArgs e)
        {
            HtmlElement element = dataDisplayWebBrowser.Document.GetElementFromPoint(e.ClientMousePosition);
            MiniHtmlParser.ElementOverReaction(element);
        }

    #region toolstrip events
        /// <summary>
        /// Each current entry that is set, dictionary or user, is moved with FindNext and then
        /// redrawn. The two checks are independent.
        /// </summary>
        private void alsalinMiniNextToolStripBtn_Click(object sender, EventArgs e)
        {
            if (MbeApp.miniSearcher.CurrentKeyword != null)
            {
                MbeApp.miniSearcher.FindNext();
                DataVisualization(MbeApp.miniSearcher.CurrentKeyword);
            }
            if (MbeApp.miniSearcher.CurrentUserKeyword != null)
            {
                MbeApp.miniSearcher.FindNext();
                UserDataVisualization(MbeApp.miniSearcher.CurrentUserKeyword);

            }
        }

        /// <summary>
        /// Same as the next button, but moving with FindBefore.
        /// </summary>
        private void alsalinMiniBeforeToolStripBtn_Click(object sender, EventArgs e)
        {
            if (MbeApp.miniSearcher.CurrentKeyword != null)
            {
                MbeApp.miniSearcher.FindBefore();
                DataVisualization(MbeApp.miniSearcher.CurrentKeyword);
            }
            if (MbeApp.miniSearcher.CurrentUserKeyword != null)
            {
                MbeApp.miniSearcher.FindBefore();
                UserDataVisualization(MbeApp.miniSearcher.CurrentUserKeyword);
            }
        }

        /// <summary>
        /// Metoda převádí prvky v hodnotě parametru <see cref="results"/> do cboBox
        /// </summary>
        private void AddResultsToComboBox()
        {
            // Clearing the items leaves no selection. That raises SelectedIndexChanged with -1,
            // which the handler ignores.
            resultsComboBox.Items.Clear();
            foreach (object result in this.results)
            {
                Keyword keyword = result as Keyword;
                if (keyword != null)
                {
                    // Dictionary entries are listed by title and user entries by index. These are
                    // the same strings the return button passes to the main searcher.
                    resultsComboBox.Items.Add(keyword.Title);
                }
                UserKeyword userKeyword = result as UserKeyword;
                if (userKeyword != null)
                {
                    resultsComboBox.Items.Add(userKeyword.Index);
                }
            }
        }

        private void topMostBtn_Click(object sender, EventArgs e)
        {
            // The button text is the only record of the current state. A click compares it with
            // the topmost text to decide which way to switch, and saves the new state in settings.
            if (topMostBtn.Text == Properties.DynamicTexts.dtTopMost)
            {
                this.TopMost = true;
                MbeApp.settings.MiniTopmost = true;
                topMostBtn.Text = Properties.DynamicTexts.dtInactiveHide;
            }
            else
            {
                this.TopMost = false;
                MbeApp.settings.MiniTopmost = false;
                topMostBtn.Text = Properties.DynamicTexts.dtTopMost;
            }
        }

        private void alsaLinMiniFrm_SizeChanged(object sender, System.EventArgs e)
        {
            if (sizeFirstTimeChanged)
            {
                // Width and height are saved on every resize after the first one.
                MbeApp.settings.AlsaLinMiniSizeWidth = this.Size.Width;
                MbeApp.settings.AlsaLinMiniSizeHeight = this.Size.Height;
            }
            sizeFirstTimeChanged = true;
        }

        private void alsaLinMiniFrm_LocationChanged(object sender, System.EventArgs e)
        {
            if (locationFirstTimeChanged)
            {
                MbeApp.settings.AlsaLinMiniLocationX = this.Location.X;
                MbeApp.settings.AlsaLinMiniLocationY = this.Location.Y;
            }
            locationFirstTimeChanged = true;
        }

        /// <summary>
        /// Selecting an item makes it the mini searcher's current entry of its type, then draws it.
        /// </summary>
        private void resultsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the items for new results leaves no selection, and nothing to show.
            if (resultsComboBox.SelectedIndex == -1)
            {
                return;
            }
            if (this.results[resultsComboBox.SelectedIndex] is Keyword)
            {
                MbeApp.miniSearcher.CurrentKeyword = (Keyword)this.results[resultsComboBox.SelectedIndex];
                DataVisualization(MbeApp.miniSearcher.CurrentKeyword);
            }
            if (this.results[resultsComboBox.SelectedIndex] is UserKeyword)
            {
                MbeApp.miniSearcher.CurrentUserKeyword = (UserKeyword)this.results[resultsComboBox.SelectedIndex];
                UserDataVisualization(MbeApp.miniSearcher.CurrentUserKeyword);
            }
        }

        private void bookcaseToolStripBtn_Click(object sender, EventArgs e)
        {
            // Opened as a modal dialog owned by this window.
            BookcaseToolWindow btw = new BookcaseToolWindow ();
            btw.ShowDialog (this);
        }
    #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and takes their layout and texts from the form's resources. It wires
        /// every event handler above, including Load, FormClosed, SizeChanged, LocationChanged and
        /// DocumentCompleted.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlsaLinMiniFrm));
            this.alsalinMiniToolStrip = new System.Windows.Forms.ToolStrip();
            this.alsalinMiniBeforeToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.alsalinMiniNextToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.alsalinReturnToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.topMostBtn = new System.Windows.Forms.ToolStripButton();
            this.bookcaseToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.alsalinMiniStatusStrip = new System.Windows.Forms.StatusStrip();
            this.dataDisplayWebBrowser = new System.Windows.Forms.WebBrowser();
            this.resultsComboBox = new System.Windows.Forms.ComboBox();
            this.alsalinMiniToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // alsalinMiniToolStrip
            // 
            this.alsalinMiniToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alsalinMiniBeforeToolStripBtn,
            this.alsalinMiniNextToolStripBtn,
            this.alsalinReturnToolStripBtn,
            this.topMostBtn,
            this.bookcaseToolStripBtn});
            resources.ApplyResources(this.alsalinMiniToolStrip, "alsalinMiniToolStrip");
            this.alsalinMiniToolStrip.Name = "alsalinMiniToolStrip";
            // 
            // alsalinMiniBeforeToolStripBtn
            // 
            this.alsalinMiniBeforeToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alsalinMiniBeforeToolStripBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_nahoru;
            resources.ApplyResources(this.alsalinMiniBeforeToolStripBtn, "alsalinMiniBeforeToolStripBtn");
            this.alsalinMiniBeforeToolStripBtn.Name = "alsalinMiniBeforeToolStripBtn";
            this.alsalinMiniBeforeToolStripBtn.Click += new System.EventHandler(this.alsalinMiniBeforeToolStripBtn_Click);
            // 
            // alsalinMiniNextToolStripBtn
            // 
            this.alsalinMiniNextToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alsalinMiniNextToolStripBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_dolu;
            resources.ApplyResources(this.alsalinMiniNextToolStripBtn, "alsalinMiniNextToolStripBtn");
            this.alsalinMiniNextToolStripBtn.Name = "alsalinMiniNextToolStripBtn";
            this.alsalinMiniNextToolStripBtn.Click += new System.EventHandler(this.alsalinMiniNextToolStripBtn_Click);
            // 
            // alsalinReturnToolStripBtn
            // 
            this.alsalinReturnToolStripBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.alsalinReturnToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alsalinReturnToolStripBtn.Image = global::TordaRa.Properties.Resources.zpet_z_mini;
            resources.ApplyResources(this.alsalinReturnToolStripBtn, "alsalinReturnToolStripBtn");
            this.alsalinReturnToolStripBtn.Name = "alsalinReturnToolStripBtn";
            this.alsalinReturnToolStripBtn.Click += new System.EventHandler(this.alsalinReturnToolStripBtn_Click);
            // 
            // topMostBtn
            // 
            this.topMostBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.topMostBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.topMostBtn, "topMostBtn");
            this.topMostBtn.Name = "topMostBtn";
            this.topMostBtn.Click += new System.EventHandler(this.topMostBtn_Click);
            // 
            // bookcaseToolStripBtn
            // 
            this.bookcaseToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bookcaseToolStripBtn.Image = global::TordaRa.Properties.Resources.knihovna;
            resources.ApplyResources(this.bookcaseToolStripBtn, "bookcaseToolStripBtn");
            this.bookcaseToolStripBtn.Name = "bookcaseToolStripBtn";
            this.bookcaseToolStripBtn.Click += new System.EventHandler(this.bookcaseToolStripBtn_Click);
            // 
            // alsalinMiniStatusStrip
            // 
            resources.ApplyResources(this.alsalinMiniStatusStrip, "alsalinMiniStatusStrip");
            this.alsalinMiniStatusStrip.Name = "alsalinMiniStatusStrip";
            this.alsalinMiniStatusStrip.SizingGrip = false;
            // 
            // dataDisplayWebBrowser
            // 
            resources.ApplyResources(this.dataDisplayWebBrowser, "dataDisplayWebBrowser");
            this.dataDisplayWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.dataDisplayWebBrowser.Name = "dataDisplayWebBrowser";
            this.dataDisplayWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.dataDisplayWebBrowser_DocumentCompleted);
            // 
            // resultsComboBox
            // 
            resources.ApplyResources(this.resultsComboBox, "resultsComboBox");
            this.resultsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultsComboBox.FormattingEnabled = true;
            this.resultsComboBox.Name = "resultsComboBox";
            this.resultsComboBox.SelectedIndexChanged += new System.EventHandler(this.resultsComboBox_SelectedIndexChanged);
            // 
            // AlsaLinMiniFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataDisplayWebBrowser);
            this.Controls.Add(this.alsalinMiniStatusStrip);
            this.Controls.Add(this.resultsComboBox);
            this.Controls.Add(this.alsalinMiniToolStrip);
            this.Name = "alsaLinMiniFrm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.alsaLinMiniFrm_FormClosed);
            this.SizeChanged += new System.EventHandler(this.alsaLinMiniFrm_SizeChanged);
            this.LocationChanged += new System.EventHandler(this.alsaLinMiniFrm_LocationChanged);
            this.Load += new System.EventHandler(this.alsaLinMiniFrm_Load);
            this.alsalinMiniToolStrip.ResumeLayout(false);
            this.alsalinMiniToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
