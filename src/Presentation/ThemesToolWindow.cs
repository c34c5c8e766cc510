/*
 * A tool window for managing themes, which are named lists of keywords kept in MbeApp.userThemes.
 * Choosing a theme loads its keywords into the keyword list box. Keywords are added from the
 * searcher's current keyword or by dropping a level-2 tree node. Choosing a keyword finds its book
 * and asks the searcher to show it. Mix reorders the theme's keyword list in memory, and Play Auto
 * runs a timer that steps the keyword selection, which in turn drives the display. Most handlers
 * rely on each list box matching its backing collection index for index, and on SelectedTheme
 * being set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.IO;

using Microsoft.Win32;

using TordaRa;
using TordaRa.Data;
using TordaRa.Properties;

namespace TordaRa.Presentation
{
	/// <summary>
	/// Designer settings make this a fixed tool window that stays out of the taskbar; KeyPreview is
	/// on so the form's KeyPress sees Escape before any child control handles it.
	/// </summary>
	internal class ThemesToolWindow : System.Windows.Forms.Form
	{
		#region Events definitions

		/// <summary>
		/// called when the tool window is closing
		/// </summary>
		static internal event System.EventHandler ToolWindowFormClosing;

		#endregion
		/// <summary>
		/// Owns the tooltip and the auto-play timer, so disposing it in Dispose also releases those
		/// two components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label themesKeywordsLbl;
		private System.Windows.Forms.ListBox themesThemesListBox;
		private System.Windows.Forms.ToolTip mbeToolTip;
		private System.Windows.Forms.Label themesSelectThemesLbl;
		private System.Windows.Forms.Button themesAddSelectedKeywordBtn;
		private System.Windows.Forms.Label themesThemeListLbl;
		private System.Windows.Forms.Button themesCreateBtn;
		private System.Windows.Forms.Button themesRemoveKeywordBtn;
		private System.Windows.Forms.Button themesRemoveBtn;
		private System.Windows.Forms.ListBox themesKeywordsListBox;
		private System.Windows.Forms.Button themesMixBtn;
		private System.Windows.Forms.Button themesDisplayAutoBtn;
		/// <summary>
		/// The designer gives this timer a 5000 ms interval, but the Play Auto click replaces that
		/// with the interval from the settings before each start.
		/// </summary>
		private System.Windows.Forms.Timer themesAutoPlayTimer;
		private System.Windows.Forms.Button themesRenameBtn;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemesToolWindow));
            this.themesKeywordsLbl = new System.Windows.Forms.Label();
            this.themesThemesListBox = new System.Windows.Forms.ListBox();
            this.themesSelectThemesLbl = new System.Windows.Forms.Label();
            this.themesAddSelectedKeywordBtn = new System.Windows.Forms.Button();
            this.themesThemeListLbl = new System.Windows.Forms.Label();
            this.themesCreateBtn = new System.Windows.Forms.Button();
            this.themesRemoveKeywordBtn = new System.Windows.Forms.Button();
            this.themesRemoveBtn = new System.Windows.Forms.Button();
            this.themesKeywordsListBox = new System.Windows.Forms.ListBox();
            this.themesMixBtn = new System.Windows.Forms.Button();
            this.themesDisplayAutoBtn = new System.Windows.Forms.Button();
            this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.themesRenameBtn = new System.Windows.Forms.Button();
            this.themesAutoPlayTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // themesKeywordsLbl
            // 
            resources.ApplyResources(this.themesKeywordsLbl, "themesKeywordsLbl");
            this.themesKeywordsLbl.Name = "themesKeywordsLbl";
            // 
            // themesThemesListBox
            // 
            this.themesThemesListBox.FormattingEnabled = true;
            resources.ApplyResources(this.themesThemesListBox, "themesThemesListBox");
            this.themesThemesListBox.Name = "themesThemesListBox";
            this.mbeToolTip.SetToolTip(this.themesThemesListBox, resources.GetString("themesThemesListBox.ToolTip"));
            this.themesThemesListBox.SelectedIndexChanged += new System.EventHandler(this.themesThemesListBox_SelectedIndexChanged);
            // 
            // themesSelectThemesLbl
            // 
            resources.ApplyResources(this.themesSelectThemesLbl, "themesSelectThemesLbl");
            this.themesSelectThemesLbl.Name = "themesSelectThemesLbl";
            // 
            // themesAddSelectedKeywordBtn
            // 
            resources.ApplyResources(this.themesAddSelectedKeywordBtn, "themesAddSelectedKeywordBtn");
            this.themesAddSelectedKeywordBtn.Name = "themesAddSelectedKeywordBtn";
            this.mbeToolTip.SetToolTip(this.themesAddSelectedKeywordBtn, resources.GetString("themesAddSelectedKeywordBtn.ToolTip"));
            this.themesAddSelectedKeywordBtn.UseVisualStyleBackColor = true;
            this.themesAddSelectedKeywordBtn.Click += new System.EventHandler(this.themesAddSelectedKeywordBtn_Click);
            // 
            // themesThemeListLbl
            // 
            resources.ApplyResources(this.themesThemeListLbl, "themesThemeListLbl");
            this.themesThemeListLbl.Name = "themesThemeListLbl";
            // 
            // themesCreateBtn
            // 
            resources.ApplyResources(this.themesCreateBtn, "themesCreateBtn");
            this.themesCreateBtn.Name = "themesCreateBtn";
            this.mbeToolTip.SetToolTip(this.themesCreateBtn, resources.GetString("themesCreateBtn.ToolTip"));
            this.themesCreateBtn.UseVisualStyleBackColor = true;
            this.themesCreateBtn.Click += new System.EventHandler(this.themesCreateBtn_Click);
            // 
            // themesRemoveKeywordBtn
            // 
            resources.ApplyResources(this.themesRemoveKeywordBtn, "themesRemoveKeywordBtn");
            this.themesRemoveKeywordBtn.Name = "themesRemoveKeywordBtn";
            this.mbeToolTip.SetToolTip(this.themesRemoveKeywordBtn, resources.GetString("themesRemoveKeywordBtn.ToolTip"));
            this.themesRemoveKeywordBtn.UseVisualStyleBackColor = true;
            this.themesRemoveKeywordBtn.Click += new System.EventHandler(this.themesRemoveKeywordBtn_Click);
            // 
            // themesRemoveBtn
            // 
            resources.ApplyResources(this.themesRemoveBtn, "themesRemoveBtn");
            this.themesRemoveBtn.Name = "themesRemoveBtn";
            this.mbeToolTip.SetToolTip(this.themesRemoveBtn, resources.GetString("themesRemoveBtn.ToolTip"));
            this.themesRemoveBtn.UseVisualStyleBackColor = true;
            this.themesRemoveBtn.Click += new System.EventHandler(this.themesRemoveBtn_Click);
            // 
            // themesKeywordsListBox
            // 
            this.themesKeywordsListBox.AllowDrop = true;
            resources.ApplyResources(this.themesKeywordsListBox, "themesKeywordsListBox");
            this.themesKeywordsListBox.FormattingEnabled = true;
            this.themesKeywordsListBox.Name = "themesKeywordsListBox";
            this.mbeToolTip.SetToolTip(this.themesKeywordsListBox, resources.GetString("themesKeywordsListBox.ToolTip"));
            this.themesKeywordsListBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.themesKeywordsListBox_DragEnter);
            this.themesKeywordsListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.themesKeywordsListBox_DragDrop);
            this.themesKeywordsListBox.SelectedIndexChanged += new System.EventHandler(this.themesKeywordsListBox_SelectedIndexChanged);
            // 
            // themesMixBtn
            // 
            resources.ApplyResources(this.themesMixBtn, "themesMixBtn");
            this.themesMixBtn.Name = "themesMixBtn";
            this.mbeToolTip.SetToolTip(this.themesMixBtn, resources.GetString("themesMixBtn.ToolTip"));
            this.themesMixBtn.UseVisualStyleBackColor = true;
            this.themesMixBtn.Click += new System.EventHandler(this.themesMixBtn_Click);
            // 
            // themesDisplayAutoBtn
            // 
            resources.ApplyResources(this.themesDisplayAutoBtn, "themesDisplayAutoBtn");
            this.themesDisplayAutoBtn.Name = "themesDisplayAutoBtn";
            this.mbeToolTip.SetToolTip(this.themesDisplayAutoBtn, resources.GetString("themesDisplayAutoBtn.ToolTip"));
            this.themesDisplayAutoBtn.UseVisualStyleBackColor = true;
            this.themesDisplayAutoBtn.Click += new System.EventHandler(this.themesDisplayAutoBtn_Click);
            // 
            // themesRenameBtn
            // 
            resources.ApplyResources(this.themesRenameBtn, "themesRenameBtn");
            this.themesRenameBtn.Name = "themesRenameBtn";
            this.themesRenameBtn.UseVisualStyleBackColor = true;
            this.themesRenameBtn.Click += new System.EventHandler(this.themesRenameBtn_Click);
            // 
            // themesAutoPlayTimer
            // 
            this.themesAutoPlayTimer.Interval = 5000;
            this.themesAutoPlayTimer.Tick += new System.EventHandler(this.themesAutoPlayTimer_Tick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.themesRenameBtn);
            this.Controls.Add(this.themesDisplayAutoBtn);
            this.Controls.Add(this.themesThemeListLbl);
            this.Controls.Add(this.themesMixBtn);
            this.Controls.Add(this.themesKeywordsLbl);
            this.Controls.Add(this.themesKeywordsListBox);
            this.Controls.Add(this.themesThemesListBox);
            this.Controls.Add(this.themesRemoveBtn);
            this.Controls.Add(this.themesSelectThemesLbl);
            this.Controls.Add(this.themesRemoveKeywordBtn);
            this.Controls.Add(this.themesAddSelectedKeywordBtn);
            this.Controls.Add(this.themesCreateBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThemesToolWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.mbeToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Deactivate += new System.EventHandler(this.ThemesToolWindow_Deactivate);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ThemesToolWindow_MouseDoubleClick);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ThemesToolWindow_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ThemesToolWindow_FormClosing);
            this.Load += new System.EventHandler(this.ThemesToolWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        ///<summary>
		///called when the themes tool window is closing
		///</summary>
		protected virtual void OnThemesClosing()
		{
			// The event is static, so every subscriber hears the closing of any instance; the null
			// check skips raising it when nobody subscribed, and the sender is passed with null
			// event data.
			if(ThemesToolWindow.ToolWindowFormClosing != null)
			{
				ThemesToolWindow.ToolWindowFormClosing(this, null);
			}
		}

		internal ThemesToolWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// selection of themes list item
		/// set the themes buttons
		/// </summary>
		private void themesThemesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(themesThemesListBox.SelectedItem != null)
			{
				if(themesThemesListBox.SelectedIndex >= 0)
				{
					// The keyword list of the theme being left is emptied, so only the chosen
					// theme holds keywords in memory; a theme chosen again is refilled by
					// LoadKeywords.
					if(MbeApp.userThemes.SelectedTheme != null)
                    {
						MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Clear();
                    }

					// The cast by list position works because Load, Create and Rename fill the
					// list box in the same order as Themes.
					MbeApp.userThemes.SelectedTheme = (Theme)(MbeApp.userThemes.Themes[themesThemesListBox.SelectedIndex]);
					MbeApp.userThemes.SelectedTheme.LoadKeywords();
					themesKeywordsListBox.Items.Clear();
					foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
					{
						// Each entry shows the keyword's Index value rather than a name; entry i
						// corresponds to UserThemeKeywords[i], which the keyword selection and
						// removal handlers rely on.
						themesKeywordsListBox.Items.Add(uk.Index);
					}
					themesSelectThemesLbl.Visible = false;
                    themesRemoveBtn.Enabled = true;
                    themesRenameBtn.Enabled = true;
					themesAddSelectedKeywordBtn.Enabled = true;
					// Rebuilding the list clears its selection, so removing a keyword stays off
					// until a keyword is chosen again.
					themesRemoveKeywordBtn.Enabled = false;
                    themesKeywordsListBox.Enabled = true;
					// Mix and Play Auto only have work to do when the theme holds at least one
					// keyword.
					if(MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Count > 0)
                    {
						themesDisplayAutoBtn.Enabled = true;
						themesMixBtn.Enabled = true;
					}
					else
					{
						themesDisplayAutoBtn.Enabled = false;
						themesMixBtn.Enabled = false;
					}
																
				}
			}
		}

		/// <summary>
		/// button Add selected keyword is pressed
		/// </summary>
		private void themesAddSelectedKeywordBtn_Click(object sender, System.EventArgs e)
		{
			if(MbeApp.userThemes.SelectedTheme != null)
            {
				// A master keyword takes precedence over a user keyword; when neither is current,
				// nothing is added but the list is still rebuilt.
				if(MbeApp.appSearcher.CurrentKeyword != null)
				{
					MbeApp.userThemes.SelectedTheme.AddCurrentKeyword(MbeApp.appSearcher.CurrentKeyword);
					{
						themesDisplayAutoBtn.Enabled = true;
						themesMixBtn.Enabled = true;
					}
				} 
				else if(MbeApp.appSearcher.CurrentUserKeyword != null)
				{
					MbeApp.userThemes.SelectedTheme.AddCurrentKeyword(MbeApp.appSearcher.CurrentUserKeyword);
					{
						themesDisplayAutoBtn.Enabled = true;
						themesMixBtn.Enabled = true;
					}
				}
				themesKeywordsListBox.Items.Clear();
				foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
				{
					themesKeywordsListBox.Items.Add(uk.Index);
				}
				themesRemoveKeywordBtn.Enabled = false;
			}
		}

		/// <summary>
		/// button Create is pressed
		/// </summary>
		private void themesCreateBtn_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the dialog closes, and the theme list is then rebuilt from
			// Themes whatever the dialog did; the rebuild drops the list selection while
			// SelectedTheme stays set.
			NewThemeToolWindow newThemeToolWindow = new NewThemeToolWindow();
			newThemeToolWindow.ShowDialog(this);
			themesThemesListBox.Items.Clear();
			foreach(Theme t in MbeApp.userThemes.Themes)
            {
				themesThemesListBox.Items.Add(t.Name);
			}
		}

		/// <summary>
		/// button remove keyword is pressed
		/// </summary>
		private void themesRemoveKeywordBtn_Click(object sender, System.EventArgs e)
		{
			// The prompt names the highlighted keyword and defaults to Yes. The check below runs
			// whether or not the user confirmed, so Mix and Play Auto are turned off whenever the
			// theme is left empty.
			if(MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mConfirmationLong, themesKeywordsListBox.SelectedItem), Messages.mConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				MbeApp.userThemes.SelectedTheme.RemoveKeyword(themesKeywordsListBox.SelectedIndex);
				themesKeywordsListBox.Items.Clear();
				foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
				{
					themesKeywordsListBox.Items.Add(uk.Index);
				}
				themesRemoveKeywordBtn.Enabled = false;
			}
			if(MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Count == 0)
			{
				themesMixBtn.Enabled = false;
				themesDisplayAutoBtn.Enabled = false;
			}
		}

		/// <summary>
		/// button remove is pressed
		/// </summary>
		private void themesRemoveBtn_Click(object sender, System.EventArgs e)
		{
			// Unlike keyword removal, this prompt defaults to No because the theme's file is
			// deleted.
			if(MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mConfirmationLong, MbeApp.userThemes.SelectedTheme.Name), Messages.mConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// Auto play is stopped and both toggle captions are reset before the theme goes
				// away, so a timer tick cannot step through a list that is about to be cleared.
				themesAutoPlayTimer.Stop();
				themesDisplayAutoBtn.Text = DynamicTexts.dtPlayAuto;
				themesMixBtn.Text = DynamicTexts.dtMix;
				// The theme's file is deleted from disk before the theme is dropped from the
				// collection.
				FileInfo fileInfo = new FileInfo(MbeApp.userThemes.SelectedTheme.FilePath);
				fileInfo.Delete();
				// Themes and the list box are cut at the chosen theme's index so the two stay
				// aligned; the list box loses its selection when Create or Rename rebuilds it.
				int index = MbeApp.userThemes.Themes.IndexOf(MbeApp.userThemes.SelectedTheme);
				MbeApp.userThemes.Themes.RemoveAt(index);
				MbeApp.userThemes.SelectedTheme = null;
				themesThemesListBox.Items.RemoveAt(index);
				themesThemesListBox.SelectedIndex = -1;
				themesKeywordsListBox.Items.Clear();
				// With no theme chosen, the window returns to its initial state: the prompt label
				// shows and every theme-dependent control is disabled.
				themesSelectThemesLbl.Visible = true;
				themesRemoveBtn.Enabled = false;
				themesRenameBtn.Enabled = false;
				themesKeywordsListBox.Enabled = false;
				themesAddSelectedKeywordBtn.Enabled = false;
				themesDisplayAutoBtn.Enabled = false;
				themesMixBtn.Enabled = false;
				themesRemoveKeywordBtn.Enabled = false;
			}
		}

		/// <summary>
		/// button rename is pressed
		/// </summary>
		private void themesRenameBtn_Click(object sender, System.EventArgs e)
		{
			// As with Create, the theme list is rebuilt from Themes after the modal dialog closes,
			// so a new name shows up.
			RenameThemeToolWindow renameThemeToolWindow = new RenameThemeToolWindow();
			renameThemeToolWindow.ShowDialog(this);
			themesThemesListBox.Items.Clear();
			foreach(Theme t in MbeApp.userThemes.Themes)
            {
				themesThemesListBox.Items.Add(t.Name);
			}
		}

		/// <summary>
		/// dragging keyword node to list box
		/// </summary>
		private void themesKeywordsListBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only tree nodes at level 2 are accepted; for anything else Effect stays None and the
			// drop is refused.
			TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
			if(node != null && node.Level == 2)
			{
				e.Effect = e.AllowedEffect;
			}
		}
		
		/// <summary>
		/// drop keyword node to list box
		/// </summary>
		private void themesKeywordsListBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Keyword masterKeyword = null;
			UserKeyword userKeyword = null;
			if(e.Data.GetDataPresent(typeof(TreeNode)))
			{
				TreeNode nodeData = (TreeNode)e.Data.GetData(typeof(TreeNode));
				if(nodeData.Level == 2)
				{
					// The parent node's Name is compared with the keyword-type enum names to pick
					// the source list, and the node's own Name is parsed as the index into it; for
					// example, a node named "12" under the Phrase parent resolves to phrases[12].
					if(nodeData.Parent.Name == MbeSettings.KeywordsType.Primary.ToString())
					{
						userKeyword = null;
						int index = Convert.ToInt32(nodeData.Name, CultureInfo.CurrentCulture);
						masterKeyword = (Keyword)(MbeApp.appDataFormater.InputData.primaries[index]);
					}
					if(nodeData.Parent.Name == MbeSettings.KeywordsType.Phrase.ToString())
					{
						userKeyword = null;
						int index = Convert.ToInt32(nodeData.Name, CultureInfo.CurrentCulture);
						masterKeyword = (Keyword)(MbeApp.appDataFormater.InputData.phrases[index]);
					}
					if(nodeData.Parent.Name == MbeSettings.KeywordsType.Translation.ToString())
					{
						userKeyword = null;
						int index = Convert.ToInt32(nodeData.Name, CultureInfo.CurrentCulture);
						masterKeyword = (Keyword)(MbeApp.appDataFormater.InputData.translations[index]);
					}
					// User keywords are recognised by the grandparent's name rather than the
					// parent's, and a match clears any master keyword chosen above.
					if(nodeData.Parent.Parent.Name == MbeSettings.KeywordsType.User.ToString())
					{
						masterKeyword = null;
						int index = Convert.ToInt32(nodeData.Name, CultureInfo.CurrentCulture);
						userKeyword = (UserKeyword)(MbeApp.appDataFormater.InputData.users[index]);
					}
				}
				// This follows the same precedence as the Add button, with a master keyword first,
				// and it also assumes a theme is selected.
				if(masterKeyword != null)
				{
					MbeApp.userThemes.SelectedTheme.AddCurrentKeyword(masterKeyword);
					{
						themesDisplayAutoBtn.Enabled = true;
						themesMixBtn.Enabled = true;
					}
				} 
				else if(userKeyword != null)
				{
					MbeApp.userThemes.SelectedTheme.AddCurrentKeyword(userKeyword);
					{
						themesDisplayAutoBtn.Enabled = true;
						themesMixBtn.Enabled = true;
					}
				}
				
				themesKeywordsListBox.Items.Clear();
				foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
				{
					themesKeywordsListBox.Items.Add(uk.Index);
				}
				themesRemoveKeywordBtn.Enabled = false;
			}
		}

		/// <summary>
		/// selection of theme keywords list item
		/// </summary>
		private void themesKeywordsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(themesKeywordsListBox.SelectedIndex != -1)
			{
				// The list box position is used directly as the index into the theme's keyword
				// collection.
				UserThemeKeyword themeKeyword = (UserThemeKeyword)(MbeApp.userThemes.SelectedTheme.UserThemeKeywords[themesKeywordsListBox.SelectedIndex]);
				Book foundInBook = null;
				// The loop does not stop at the first match, so the last book with a matching file
				// name wins; available books are searched only when no active book matched.
				foreach(Book book in MbeApp.bookcase.ActiveBooks)
                {
					if(book.FileName == themeKeyword.BookFileName)
					{
						foundInBook = book;
					}
				}
				if(foundInBook == null)
				{
					foreach(Book book in MbeApp.bookcase.AvailableBooks)
                    {
						if(book.FileName == themeKeyword.BookFileName)
						{
							foundInBook = book;
						}
					}
				}
				if(foundInBook != null)
				{
					// When no book matches, nothing is shown, but the remove button is still
					// enabled.
					MbeApp.appSearcher.FindAnyInCurrentBook(foundInBook,themeKeyword.Index);
				}
				themesRemoveKeywordBtn.Enabled = true;
			}
		}

		/// <summary>
		/// button Mix is pressed
		/// </summary>
		private void themesMixBtn_Click(object sender, System.EventArgs e)
		{
			// The button caption doubles as the mode flag, so the caption texts must stay
			// distinct.
			if(themesMixBtn.Text.Equals(DynamicTexts.dtMix))
			{
				Random rndm = new Random();
				// Each pass moves a randomly chosen element to the front. For example, with
				// [a,b,c] and j=2 the list becomes [c,a,b]. This changes only the in-memory order.
				for(int i=0;i<MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Count;i++)
                {
					int j = rndm.Next(0,MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Count);
					UserThemeKeyword uk = (UserThemeKeyword)(MbeApp.userThemes.SelectedTheme.UserThemeKeywords[j]);
					MbeApp.userThemes.SelectedTheme.UserThemeKeywords.RemoveAt(j);
					MbeApp.userThemes.SelectedTheme.UserThemeKeywords.Insert(0,uk);
				}
				themesKeywordsListBox.Items.Clear();
				foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
                {
					themesKeywordsListBox.Items.Add(uk.Index);
				}
				themesMixBtn.Text = DynamicTexts.dtOrder;
			}
			else
			{
				// Reloading from the theme restores the stored order that the shuffle replaced.
				MbeApp.userThemes.SelectedTheme.LoadKeywords();
				themesKeywordsListBox.Items.Clear();
				foreach(UserThemeKeyword uk in MbeApp.userThemes.SelectedTheme.UserThemeKeywords)
				{
					themesKeywordsListBox.Items.Add(uk.Index);
				}
				themesMixBtn.Text = DynamicTexts.dtMix;
			}
		}

		/// <summary>
		/// button Play Auto is pressed
		/// </summary>
		private void themesDisplayAutoBtn_Click(object sender, System.EventArgs e)
		{
			// The AutoPlay flag on userThemes records the mode, and the caption is switched to
			// show the opposite action.
			if(MbeApp.userThemes.AutoPlay)
			{
				MbeApp.userThemes.AutoPlay = false;
				themesDisplayAutoBtn.Text = DynamicTexts.dtPlayAuto;
				themesAutoPlayTimer.Stop();
			}
			else
			{
				MbeApp.userThemes.AutoPlay = true;
				themesDisplayAutoBtn.Text = DynamicTexts.dtStopAuto;
				// The setting is in seconds; for example, 7 becomes 7000 ms.
				themesAutoPlayTimer.Interval = MbeApp.settings.AutoPlayInterval*1000;
				themesAutoPlayTimer.Start();
			}
		}

		/// <summary>
		/// Timer to start next keyword in auto play mode
		/// </summary>
		private void themesAutoPlayTimer_Tick(object sender, System.EventArgs e)
		{
			// With an empty list there is nothing to step to, so the timer keeps running but does
			// nothing.
			if(themesKeywordsListBox.Items.Count == 0)
			{
				return;
			}
			// The selection advances one entry per tick and wraps around. With 3 items and item 2
			// selected, 2+1 > 2, so it goes back to 0. Each change raises the keyword
			// SelectedIndexChanged handler, which shows the keyword.
			if(themesKeywordsListBox.SelectedIndex < 0)
				{
					themesKeywordsListBox.SelectedIndex = 0;
					themesKeywordsListBox.SelectedItem = themesKeywordsListBox.Items[0];
				}
				else if(themesKeywordsListBox.SelectedIndex + 1 > (themesKeywordsListBox.Items.Count - 1))
				{
					themesKeywordsListBox.SelectedIndex = 0;
					themesKeywordsListBox.SelectedItem = themesKeywordsListBox.Items[0];
				}
				else
				{
					themesKeywordsListBox.SelectedIndex = themesKeywordsListBox.SelectedIndex + 1;
					themesKeywordsListBox.SelectedItem = themesKeywordsListBox.Items[themesKeywordsListBox.SelectedIndex];
				}
		}

		/// <summary>
		/// toolwindow loaded
		/// </summary>
		private void ThemesToolWindow_Load(object sender, System.EventArgs e)
		{
			int xPos;
			int yPos;
			// An Owner must be set before the window loads. The window sits 5 px inside the
			// owner's right edge, 80 px below its top, and is 85 px shorter than the owner. For
			// example, an owner at (100,50), 800 wide, with this window 200 wide, gives x=695 and
			// y=130.
			Point point = Owner.Location;
            xPos = point.X + Owner.Size.Width - this.Width - 5;
            yPos = (Owner.Location.Y + 80);
			this.Location = new Point(xPos, yPos);
			this.Size = new Size(this.Width, (Owner.Height - 85));
			
			foreach(Theme t in MbeApp.userThemes.Themes)
			{
				themesThemesListBox.Items.Add(t.Name);
			}
		}

		//Stop auto play when the tool window is deactivated
		private void ThemesToolWindow_Deactivate(object sender, System.EventArgs e)
		{
			// Leaving the window always ends auto play, so the timer only steps keywords while
			// this window is active.
			MbeApp.userThemes.AutoPlay = false;
			themesDisplayAutoBtn.Text = DynamicTexts.dtPlayAuto;
			themesAutoPlayTimer.Stop();
		}

		//Escape key close tool window
		private void ThemesToolWindow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// This works because KeyPreview routes key presses to the form first.
			if(e.KeyChar ==  (char)Keys.Escape)
			{
				Close();
			}
		}

		//double click mouse right button in window 
		//return window to default location and default size
        private void ThemesToolWindow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a right-button double-click restores the same placement and height that Load
            // computes.
            if (e.Button == MouseButtons.Right)
            {

                int xPos;
                int yPos;
                Point point = Owner.Location;
                xPos = point.X + Owner.Size.Width - this.Width - 5;
                yPos = (Owner.Location.Y + 80);
                this.Location = new Point(xPos, yPos);
                this.Size = new Size(this.Width, (Owner.Height - 85));
            }
        }

		/// <summary>
		/// window is closing
		/// </summary>
		private void ThemesToolWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing raises the static event for whatever listens for this window's closing.
			this.OnThemesClosing();
		}
	}
}
