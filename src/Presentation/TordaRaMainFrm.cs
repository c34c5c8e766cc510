/*
 * Runs the main window: a search box and result tree on the left and a web browser on the right
 * that shows entries rendered to HTML. A search runs through MbeApp.appSearcher on a pool thread,
 * and the searcher's and HTML parser's events come back here to fill the tree, render pages and
 * open or close image windows. Selecting a tree node sets the searcher's current keyword from the
 * index lists kept in MbeApp.appDataFormater.InputData and renders it. Two flags carry intent into
 * the render path: newKeyword decides whether a render is written to history, and
 * MbeApp.settings.IsRefreshOnly decides whether DocumentCompleted plays pronunciations. The panel
 * menu items rewrite block widths in the shown book's stylesheet, save it and re-render.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Resources;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Drawing.Drawing2D;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using TordaRa.Properties;

namespace TordaRa.Presentation
{
	/// <summary>
	/// Class defining the main Alsalin Explorer form.
	/// </summary>
	internal class TordaRaMainFrm : Form
	{
		#region Private fields

		//private users of library classes and datatypes
		//private users of elements and controls
		internal delegate void SearchInformer(string text);
		/// <summary>
		/// Document of the browser whose Click and MouseMove are hooked. DocumentCompleted replaces
		/// it after every page. The Copy commands run on it. It stays null if the control gives no
		/// Document.
		/// </summary>
		private HtmlDocument htmlDoc;
		//private parameters
		private bool locationFirstTimeChanged = false;
		/// <summary>
		/// The first SizeChanged is not stored. Only later changes made in the normal window state
		/// are written to the settings. LocationChanged uses the sibling flag the same way.
		/// </summary>
		private bool sizeFirstTimeChanged = false;
		/// <summary>
		/// False while DisplayOnStart selects a node. During that time AfterSelect renders a book's
		/// info page even though the selection came from code (Action Unknown). Otherwise it
		/// renders only after a user selection.
		/// </summary>
		private bool dictionaryInfoFirstTimeDisplayed = false;
		/// <summary>
		/// Set by a wheel turn over the combo box and cleared by the next SelectedIndexChanged.
		/// Because of this, scrolling through earlier searches starts no search.
		/// </summary>
		private bool wheelInSearchComboBox = false;

		/// <summary>
		/// Handle of the last search started by SearchRun. DocumentCompleted waits on it before
		/// playing pronunciations. It stays null until the first SearchRun, because the
		/// command-line search in Load runs directly.
		/// </summary>
		private IAsyncResult searchCallResult;
		private Keyword draggedKeyword;
		private UserKeyword draggedUserKeyword;
		/// <summary>
		/// True means the next DataVisualization call writes its entry to history. History
		/// navigation and RefreshPage set it false for one render, and DataVisualization sets it
		/// back to true.
		/// </summary>
		private bool newKeyword = true;

		//private components
		private System.ComponentModel.IContainer components;
		//private form components
		SplashScreen splashScreen = new SplashScreen();
		/// <summary>
		/// Command-line arguments given to the constructor. Load searches only args[0] when it
		/// exists.
		/// </summary>
		string[] args = new string[0];
		#endregion
		#region Public fields

		//public users of library classes and datatypes
		//public users of elements and controls
		//public parameters
		//public components
		internal Keyword DraggedKeyword
		{
			get { return this.draggedKeyword; }
			set { this.draggedKeyword = value; }
		}
		internal UserKeyword DraggedUserKeyword
		{
			get { return this.draggedUserKeyword; }
			set { this.draggedUserKeyword = value; }
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor for a new instance.
		/// </summary>
		internal TordaRaMainFrm(string[] args)
		{
            // The order matters. The splash shows first, InitializeComponent then creates the
            // controls, and InitializeData may show dialogs about new dictionaries. The language
            // menu is filled only after the menu item exists.
            this.args = args;
            this.DoSplash();
			this.InitializeComponent();
			InitializeData();
			this.InitializeSettings();

			//events subscribing
			MbeApp.appSearcher.DataToDisplay += new EventHandler<DataToDisplayEventArgs>(DisplayData);
			MbeApp.appSearcher.DataToVisualize += new EventHandler<DataToVisualizeEventArgs>(DataToVisualize);
			MbeApp.appSearcher.UserDataToVisualize += new EventHandler<UserDataToVisualizeEventArgs>(UserDataToVisualize);
			MbeApp.appHtmlParser.ImagesTWToDisplay += new EventHandler(ImagesTWToDisplay);
			MbeApp.appHtmlParser.ImageTWToClose += new EventHandler(ImageTWToClose);
			MbeApp.appHtmlParser.VideosTWToDisplay += new EventHandler(VideosTWToDisplay);
			MbeApp.appHtmlParser.MediaPlayerTWToClose += new EventHandler(MediaPlayerTWToClose);
			MbeApp.appHtmlParser.DataToVisualize += new EventHandler<DataToVisualizeEventArgs>(DataToVisualize);
			// The tool windows raise static closing events, and one handler clears the matching
			// menu check mark by testing the sender's type.
			BookcaseToolWindow.ToolWindowFormClosing += new EventHandler(ChildToolWindowFormClosing);
			SettingsToolWindow.ToolWindowFormClosing += new EventHandler(ChildToolWindowFormClosing);
			ThemesToolWindow.ToolWindowFormClosing += new EventHandler(ChildToolWindowFormClosing);
			UserDictionariesToolWindow.ToolWindowFormClosing += new EventHandler(ChildToolWindowFormClosing);
			SettingsToolWindow.TreeToRefresh += new EventHandler(TreeToRefresh);

			// Opens an empty page so the Document object exists and the click and mouse-move
			// handlers can be attached to it. Without an HTML engine there is no Document, and
			// the pages are still handed to the control.
			this.dataDisplayWebBrowser.Navigate(new Uri("about:blank"), false);
			htmlDoc = dataDisplayWebBrowser.Document;
			if (htmlDoc != null)
			{
				htmlDoc.OpenNew(true);
				htmlDoc.Click += new HtmlElementEventHandler(htmlDoc_Click);
				htmlDoc.MouseMove += new HtmlElementEventHandler(htmlDoc_MouseMove);
			}

			// Runs last, after the browser hooks are in place. The info page it selects is then
			// rendered by AfterSelect into a ready browser.
			DisplayOnStart();
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// Only this message number is handled. Its text is extracted by MessageReceive, and
			// every other message goes straight to the base handler.
			if (m.Msg == 0x004A)
			{
				//Sent always when program is launched and already one instance is active
				string text = MessageReceive.GetTextFromMessage(m);
				// Characters listed by GetNotNeededChars are cut from both ends. Text that is
				// blank after trimming leaves the window untouched.
				text = text.Trim(MbeSettings.GetNotNeededChars());
				if (!String.IsNullOrEmpty(text))
				{
					// Before searching, any open media windows are closed and the old results are
					// cleared, and the window is brought to the front. The search then runs on a
					// pool thread.
					CloseMedia();
					searchTreeView.Nodes.Clear();
					NativeMethods.SetForegroundWindow(Handle);
					Activate();
					SearchRun(text);
				}
			}

			// Runs for every message, the handled one included, so normal window processing is
			// kept.
			base.WndProc(ref m);
		}
		#endregion
		#region Private Methods

		#region Common Methods



		private void DoSplash()
		{
			// The splash stays visible through construction and Load, and Load closes it once the
			// layout and tree font are applied.
			this.splashScreen.Show();
		}

		/// <summary>
		/// Offers newly found dictionaries for activation and warns when no dictionary is active.
		/// </summary>
		private static void InitializeData()
		{
			DialogResult result;
			// Each book in NewBooks is offered once. Yes adds it to the active books and No adds
			// it to the available ones.
			foreach (Book newBook in MbeApp.bookcase.NewBooks)
			{
				result = MessageBox.Show(
					String.Format(CultureInfo.CurrentCulture, Messages.mNewDictionaryFoundLong, newBook.Name),
					Messages.mNewDictionaryFound,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					// Priority is the list count taken before Add, so the book goes to the end of
					// the list. For example, with 2 active books the accepted book gets priority 2
					// and becomes the third. SelectedBook ends on the last book accepted.
					newBook.Priority = (byte)MbeApp.bookcase.ActiveBooks.Count;
					MbeApp.bookcase.ActiveBooks.Add(newBook);
					MbeApp.bookcase.SelectedBook = newBook;
				}
				else
				{
					newBook.Priority = (byte)MbeApp.bookcase.AvailableBooks.Count;
					MbeApp.bookcase.AvailableBooks.Add(newBook);
				}
			}
			// Checked after all prompts, so the warning appears only if the user declined every
			// new book and none were active before.
			if (MbeApp.bookcase.ActiveBooks.Count == 0)
			{
				MessageBox.Show(
					String.Format(CultureInfo.CurrentCulture, Messages.mNoActiveBookLong),
					Messages.mNoActiveBook,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Fills the language menu with the available languages.
		/// </summary>
		private void InitializeSettings()
		{
			MbeApp.settings.LoadAvailableLanguages();
			ToolStripButton languageButton;
			foreach (Language language in MbeApp.settings.AvailableLanguages)
			{
				languageButton = new ToolStripButton();
				// The button name holds the language id, which oneLanguageToolStripMenuItem_Click
				// reads back to switch language. The current language is shown in bold.
				languageButton.Name = language.languageId;
				languageButton.Text = language.languageName;
				languageButton.Click += new System.EventHandler(oneLanguageToolStripMenuItem_Click);
				if (language.languageId == MbeApp.settings.SelectedLanguage)
				{
					languageButton.Font = new Font(FontFamily.GenericSansSerif, 8.75f, FontStyle.Bold);
				}
				languageToolStripMenuItem.DropDownItems.Add(languageButton);
			}
		}



		#region Application Behaviour

		private void tordaRaMainFrm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Temporary media data is cleared, then the books and the settings are saved. This
			// also runs when Load closes the form after the serial dialog.
			MbeApp.multimediaDataLoader.ClearTemporaryData();
			MbeApp.bookcase.SaveBooks();
			MbeApp.settings.SaveSettings();
		}

		#endregion
		#region Application Activation

		private void searchForwardBtn_MouseEnter(object sender, EventArgs e)
		{
			// The MouseEnter handlers here and below activate the main form as the pointer reaches
			// a button, taking focus from any owned tool window.
			Activate();
		}

		private void searchBackwardBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		/// <summary>
		/// Actions done after form size changed
		/// </summary>
		private void tordaRaMainFrm_SizeChanged(object sender, EventArgs e)
		{
			// Saves the size only after the first event and only in the normal state. Maximized or
			// minimized sizes never replace the stored normal size.
			if (sizeFirstTimeChanged == true)
			{
				if (WindowState == FormWindowState.Normal)
				{
					MbeApp.settings.TordaRaSizeWidth = Size.Width;
					MbeApp.settings.TordaRaSizeHeight = Size.Height;
				}
			}
			sizeFirstTimeChanged = true;

			//Minimize and maximize all owned forms
			if (WindowState == FormWindowState.Minimized)
			{
				// Owned tool windows follow the main window into the minimized and normal states.
				// Maximizing leaves them as they are.
				foreach (Form frm in OwnedForms)
				{
					frm.WindowState = FormWindowState.Minimized;
				}
			}
			if (WindowState == FormWindowState.Normal)
			{
				foreach (Form frm in OwnedForms)
				{
					frm.WindowState = FormWindowState.Normal;
				}
			}
		}

		private void tordaRaMainFrm_LocationChanged(object sender, EventArgs e)
		{
			// Same rule as the size: the first change is skipped, and only positions taken in the
			// normal state are stored.
			if (locationFirstTimeChanged == true)
			{
				if (WindowState == FormWindowState.Normal)
				{
					MbeApp.settings.TordaRaLocationX = Location.X;
					MbeApp.settings.TordaRaLocationY = Location.Y;
				}
			}
			locationFirstTimeChanged = true;
		}

		private void tordaRaMainFrm_Load(object sender, EventArgs e)
		{
			#region serialnumber

			bool flagExit = false;
			int sanceCount = 3;
			bool isCorrect = false;
			// Loops while the stored serial fails validation and no exit was chosen. The condition
			// re-checks MbeApp.settings.UserSerial on every pass, so any change made during the
			// pass is picked up.
			while (!(isCorrect = Utility.CisloValidator(MbeApp.settings.UserSerial)) && !flagExit)
			{
				if (isCorrect == false)
				{
					// A valid serial read from file is copied into UserSerial first, which makes
					// the next loop check pass without showing the dialog.
					isCorrect = Utility.CisloValidator(MbeApp.settings.UserSerialFromFile);
					if (isCorrect == true)
					{
						MbeApp.settings.UserSerial = MbeApp.settings.UserSerialFromFile;
					}
					else
					{
						// The dialog receives the chances left. Each OK uses one chance and Cancel
						// ends at once. Starting from 3, three OK answers that leave the serial
						// invalid bring the count to 0 and end the loop.
						Form frm = new SerialWindow(sanceCount);
						if (frm.ShowDialog(this) == DialogResult.OK)
						{
							sanceCount--;
						}
						else
						{
							flagExit = true;
						}
						if (sanceCount <= 0)
						{
							flagExit = true;
						}
					}
				}
			}
			if (flagExit)
			{
				// Close only starts closing the form, and the rest of Load still runs. FormClosing
				// then saves books and settings.
				this.Close();
			}
			#endregion
			// A maximized start ignores the stored size and location. Otherwise both are restored
			// from the settings.
			if (MbeApp.settings.MainWindowIsMaximized == true)
			{
				WindowState = FormWindowState.Maximized;
			}
			else
			{
				Size = new Size(
					MbeApp.settings.TordaRaSizeWidth,
					MbeApp.settings.TordaRaSizeHeight);
				Location = new Point(
					MbeApp.settings.TordaRaLocationX,
					MbeApp.settings.TordaRaLocationY);
			}

			// The tree font keeps its family and takes the size from the settings. TreeToRefresh
			// applies the same rule later.
			Font treeFont = new Font(searchTreeView.Font.FontFamily, MbeApp.settings.TreeFntSize);
			mainSplitContainer.SplitterDistance = MbeApp.settings.MainSplitContainerSplitterDistance;
			
			searchTreeView.Font = treeFont;
			searchTreeView.Refresh();
			// The splash closes only after window state, size, splitter and font are applied.
			this.splashScreen.Close();
			if (args.Length > 0)
			{
				// The first command-line argument is searched synchronously on the UI thread, not
				// through SearchRun, so searchCallResult stays unset.
				MbeApp.appSearcher.Search(args[0], this);
			}
		}

		private void historyBackToolStripSplitBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void historyForwardToolStripSplitBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void bookcaseToolStripButton_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void userDictionariesToolStripButton_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void themesToolStripButton_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void alsalinMiniToolStripBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void tordaRaMainFrm_Activated(object sender, EventArgs e)
		{
			// When the loader reports that an image was already loaded, activation is passed on to
			// the last window in ImagesToolWindows and the flag is reset. The list must not be
			// empty while the flag is set.
			if (MbeApp.multimediaDataLoader.ImageAlreadyLoadedActivating)
			{
				((IllustrationFrm)MbeApp.multimediaDataLoader
					.ImagesToolWindows[MbeApp.multimediaDataLoader
						.ImagesToolWindows.Count - 1]).Activate();
				MbeApp.multimediaDataLoader.ImageAlreadyLoadedActivating = false;
			}
		}

		#endregion
		#region Form Behaviour

		private void mainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Stored each time the splitter moves, and Load applies it on the next start.
			MbeApp.settings.MainSplitContainerSplitterDistance = mainSplitContainer.SplitterDistance;
		}

		private void tordaRaMainFrm_Resize(object sender, EventArgs e)
		{
			// Resize keeps only the maximized flag, and Load reads it to decide between maximizing
			// and restoring size and location.
			if (WindowState == FormWindowState.Maximized)
			{
				MbeApp.settings.MainWindowIsMaximized = true;
			}
			else
			{
				MbeApp.settings.MainWindowIsMaximized = false;
			}
		}

		#endregion
		#region Data Displaying

		/// <summary>
		/// Action of DataToDisplay event.
		/// It writes all searched result indexes to <c>SearchTreeView</c>
		/// </summary>
		/// <param name="sender">sender of event</param>
		/// <param name="e">Class contains searched indexes</param>
		private void DisplayData(object sender, DataToDisplayEventArgs e)
		{
			// InputData must stay in place while the tree is shown, because AfterSelect turns a
			// level-2 node's name back into an index into these same lists. The groups are added
			// in a fixed order: primary, phrase, amendment, translation, then user entries.
			MbeApp.appDataFormater.InputData = e.SearchedIndexes;
			searchTreeView.Nodes.Clear();
			this.DisplayKeyword(MbeApp.appDataFormater.InputData.primaries,
			                    MbeSettings.KeywordsType.Primary.ToString());
			this.DisplayKeyword(MbeApp.appDataFormater.InputData.phrases,
			                    MbeSettings.KeywordsType.Phrase.ToString());
			this.DisplayKeyword(MbeApp.appDataFormater.InputData.amendments,
			                    MbeSettings.KeywordsType.Amendment.ToString());
			this.DisplayKeyword(MbeApp.appDataFormater.InputData.translations,
			                    MbeSettings.KeywordsType.Translation.ToString());
			this.DisplayUserKeyword(MbeApp.appDataFormater.InputData.users);
		}

		/// <summary>
		/// Adds a node for each active book and selects the first one whose info file exists, so its
		/// info page shows at start. Called from the constructor, because selection events can fire
		/// before Load.
		/// </summary>
		private void DisplayOnStart()
		{
			// Keeps the flag false while selecting, so the AfterSelect raised by the selection
			// renders the info page.
			dictionaryInfoFirstTimeDisplayed = false;

			TreeNodeCollection treeNodeCollection;
			treeNodeCollection = searchTreeView.Nodes;
			TreeNode treeNode;
			foreach (Book actBook in MbeApp.bookcase.ActiveBooks)
			{
				//Node 0
				treeNode = new TreeNode();
				// Each active book gets a level-0 node named by its FileName. The keyword and
				// BeforeExpand code matches on that name.
				treeNode.Name = actBook.FileName;
				treeNode.Text = actBook.Name;
				treeNode.ImageIndex = 0;
				treeNodeCollection.Add(treeNode);
			}
			foreach (TreeNode tn in treeNodeCollection)
			{
				// Only names exactly 23 characters long carry an id. The six characters from index
				// 13 are used in the info file name. For example, an id X with language "en" gives
				// ViewerData/Xen.xml.
				if (tn.Name.Length == 23)
				{
					string strId = tn.Name.Substring(13, 6);
					string fileName = "ViewerData" + Path.DirectorySeparatorChar + strId + MbeApp.settings.SelectedLanguage + ".xml";
					FileInfo fileInfo = new FileInfo(fileName);
					if (fileInfo.Exists)
					{
						// Setting SelectedNode raises AfterSelect with Action Unknown, and the
						// flag lets it render this book's info page. The loop stops at the first
						// book whose file exists.
						searchTreeView.SelectedNode = tn;
						break;
					}
				}
			}

			// From here on, only book selections made by the user render an info page.
			dictionaryInfoFirstTimeDisplayed = true;
		}

		/// <summary>
		/// Builds a three-level tree: book node (level 0, named by book FileName), group node
		/// (level 1, keyed by type) and entry nodes (level 2). Each entry node is keyed by i, its
		/// position in resultData, so AfterSelect can look the keyword up again.
		/// </summary>
		private void DisplayKeyword(ArrayList resultData, string type)
		{
			int i = 0;
			// c counts how many titles in a row repeat inside the current group and drives the
			// numbered suffixes.
			int c = 0;
			bool expand = false;
			try
			{
				foreach (Keyword actKeyword in resultData)
				{
					// A node group is expanded only for the keyword whose title equals the
					// searcher's current keyword.
					if (MbeApp.appSearcher.CurrentKeyword != null)
					{
						if (actKeyword.Title.Equals(MbeApp.appSearcher.CurrentKeyword.Title))
						{
							expand = true;
						}
					}
					TreeNodeCollection treeNodeCollection;
					treeNodeCollection = searchTreeView.Nodes;
					TreeNode treeNodeFirst = new TreeNode();
					TreeNode treeNodeSecond = new TreeNode();
					// Looks for this keyword's book node. If the book node exists, its group for
					// this type is reused or created with the localized label and the
					// closed-folder image index 2.
					foreach (TreeNode actTreeNode in treeNodeCollection)
					{
						if (actTreeNode.Name == actKeyword.KeywordBook.FileName)
						{
							treeNodeFirst = actTreeNode;
							TreeNode[] groupNodes = treeNodeFirst.Nodes.Find(type, false);
							if (groupNodes.Length > 0)
							{
								treeNodeSecond = groupNodes[0];
							}
							else
							{
								if (type == MbeSettings.KeywordsType.Primary.ToString())
								{
									treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewPrimaryResults);
								}
								if (type == MbeSettings.KeywordsType.Phrase.ToString())
								{
									treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewPhraseResults);
								}
								if (type == MbeSettings.KeywordsType.Amendment.ToString())
								{
									treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewAmendmentResults);
								}
								if (type == MbeSettings.KeywordsType.Translation.ToString())
								{
									treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewTranslationResults);
								}
								treeNodeSecond.ImageIndex = 2;
							}
						}
					}
					// With no node for the book yet, the new book node is given the group and
					// appended after the existing books. The repeat counter restarts.
					if ((treeNodeCollection.Count == 0) || (treeNodeCollection.IndexOfKey(actKeyword.KeywordBook.FileName) == -1))
					{
						treeNodeFirst.Name = actKeyword.KeywordBook.FileName;
						treeNodeFirst.Text = actKeyword.KeywordBook.Name;
						treeNodeFirst.ImageIndex = 0;
						if (type == MbeSettings.KeywordsType.Primary.ToString())
						{
							treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewPrimaryResults);
						}
						if (type == MbeSettings.KeywordsType.Phrase.ToString())
						{
							treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewPhraseResults);
						}
						if (type == MbeSettings.KeywordsType.Amendment.ToString())
						{
							treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewAmendmentResults);
						}
						if (type == MbeSettings.KeywordsType.Translation.ToString())
						{
							treeNodeSecond = treeNodeFirst.Nodes.Add(type, DynamicTexts.dtTreeViewTranslationResults);
						}
						treeNodeSecond.ImageIndex = 2;
						treeNodeCollection.Add(treeNodeFirst);
						c = 0;
					}
					if (treeNodeSecond.Nodes.Count > 0)
					{
						// Repeated titles are numbered. For "run" three times in a row: the first
						// is added as "run". The second renames it "run (1)" and adds "run (2)"
						// with c=1. The third matches "run (2)" and adds "run (3)" with c=2.
						if (((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actKeyword.Title)) == 0) ||
							((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actKeyword.Title + " (" + (c + 1) + ")")) == 0))
						{
							if ((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actKeyword.Title)) == 0)
							{
								treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text = treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text + " (" + (c + 1) + ")";
							}
							treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actKeyword.Title + " (" + (c + 2) + ")");
							c++;
						}
						else
						{
							// A different title restarts numbering. Only consecutive repeats are
							// joined.
							treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actKeyword.Title);
							c = 0;
						}
					}
					else
					{
						treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actKeyword.Title);
						c = 0;
					}
					i++;
					// Expands both the group and the book for the matching keyword, then clears
					// the mark for the next item.
					if (expand)
					{
						treeNodeSecond.Expand();
						treeNodeFirst.Expand();
					}
					expand = false;
				}
			}
			catch (InvalidOperationException)
			{
				//do nothing
			}
		}

		private void DisplayUserKeyword(ArrayList resultData)
		{
			int i = 0;
			int c = 0;
			TreeNodeCollection treeNodeCollection;
			treeNodeCollection = searchTreeView.Nodes;
			// User entries go under one root node keyed "User". Its child nodes are named by the
			// user dictionary's FileName, and the entries below them are keyed by their position
			// in resultData.
			TreeNode[] userRootNodes = treeNodeCollection.Find(MbeSettings.KeywordsType.User.ToString(), false);
			TreeNode treeNodeFirst;
			// With no user results, nothing is added, not even the root node.
			if (resultData.Count > 0)
			{
				if (userRootNodes.Length == 0)
				{
					treeNodeCollection.Add(MbeSettings.KeywordsType.User.ToString(), DynamicTexts.dtTreeViewUserDictionaries);
					userRootNodes = treeNodeCollection.Find(MbeSettings.KeywordsType.User.ToString(), false);
				}
				treeNodeFirst = userRootNodes[0];
				treeNodeFirst.ImageIndex = 2;
				foreach (UserKeyword actUserKeyword in resultData)
				{
					TreeNodeCollection bookTreeNodeCollection;
					bookTreeNodeCollection = treeNodeFirst.Nodes;
					TreeNode treeNodeSecond = new TreeNode();
					foreach (TreeNode actTreeNode in bookTreeNodeCollection)
					{
						if (actTreeNode.Name == actUserKeyword.KeywordBook.FileName)
						{
							treeNodeSecond = actTreeNode;
						}
					}
					if ((bookTreeNodeCollection.Count == 0) || (bookTreeNodeCollection.IndexOfKey(actUserKeyword.KeywordBook.FileName) == -1))
					{
						treeNodeSecond.Name = actUserKeyword.KeywordBook.FileName;
						treeNodeSecond.Text = actUserKeyword.KeywordBook.Name;
						treeNodeSecond.ImageIndex = 0;
						bookTreeNodeCollection.Add(treeNodeSecond);
						c = 0;
					}
					if (treeNodeSecond.Nodes.Count > 0)
					{
						// Same consecutive-repeat numbering as DisplayKeyword, compared on the
						// entry's Index text instead of a title.
						if (((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actUserKeyword.Index)) == 0) ||
							((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actUserKeyword.Index + " (" + (c + 1) + ")")) == 0))
						{
							if ((String.Compare(treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text, actUserKeyword.Index)) == 0)
							{
								treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text = treeNodeSecond.Nodes[treeNodeSecond.Nodes.Count - 1].Text + " (" + (c + 1) + ")";
							}
							treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actUserKeyword.Index + " (" + (c + 2) + ")");
							c++;
						}
						else
						{
							treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actUserKeyword.Index);
							c = 0;
						}
					}
					else
					{
						treeNodeSecond.Nodes.Add(i.ToString(CultureInfo.CurrentCulture), actUserKeyword.Index);
						c = 0;
					}
					i++;
					// expand the path if the user dictionaries are the only results
					if (treeNodeCollection.Count == 1)
					{
						if (bookTreeNodeCollection.Count == 1)
						{
							bookTreeNodeCollection[0].Expand();
						}
						treeNodeCollection[0].Expand();
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Call of search in new thread
		/// </summary>
		/// <param name="text">Text to search</param>
		private void SearchRun(string text)
		{
			// BeginInvoke runs AsyncSearch on a pool thread and returns at once. The handle is
			// kept so DocumentCompleted can wait for the search to finish.
			this.searchCallResult = new SearchInformer(this.AsyncSearch).BeginInvoke(text, null, null);
		}

		/// <summary>
		/// Method to search in new thread
		/// </summary>
		/// <param name="text">Text to search</param>
		private void AsyncSearch(string text)
		{
			// The form is passed to the searcher, which reports results back through the events
			// subscribed in the constructor.
			MbeApp.appSearcher.Search(text, this);
		}

		/// <summary>
		/// KeyPress in SearchComboBox perform new search after enter hit
		/// </summary>
		private void searchSearchComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
				// Enter starts a search only when the text is non-blank after trimming. The
				// trimmed text is what gets searched and remembered.
				if (!String.IsNullOrEmpty(searchSearchComboBox.Text.Trim(MbeSettings.GetNotNeededChars())))
				{
					string text = searchSearchComboBox.Text.Trim(MbeSettings.GetNotNeededChars());
					if (!searchSearchComboBox.Items.Contains(text))
					{
						// New texts go to the top of the drop-down list, and a text already in the
						// list is not added twice.
						searchSearchComboBox.Items.Insert(0, text);
					}
					// Marking the key handled keeps Enter from reaching the combo box.
					e.Handled = true;
					searchSearchComboBox.Select();
					CloseMedia();
					searchTreeView.Nodes.Clear();
					this.SearchRun(text);
					// Selecting all the text lets the next typed text replace the finished query.
					searchSearchComboBox.SelectAll();
				}
			}
		}

		/// <summary>
		/// Click on SearchButton perform new search
		/// </summary>
		private void searchSearchBtn_Click(object sender, EventArgs e)
		{
			// Same as Enter in the combo box, without handling a key or selecting the text
			// afterward.
			if (!String.IsNullOrEmpty(searchSearchComboBox.Text.Trim(MbeSettings.GetNotNeededChars())))
			{
				string text = searchSearchComboBox.Text.Trim(MbeSettings.GetNotNeededChars());
				if (!searchSearchComboBox.Items.Contains(text))
				{
					searchSearchComboBox.Items.Insert(0, text);
				}
				searchSearchComboBox.Select();
				CloseMedia();
				searchTreeView.Nodes.Clear();
				this.SearchRun(text);
			}
		}

		private void searchSearchComboBox_MouseWheel(object sender, MouseEventArgs e)
		{
			wheelInSearchComboBox = true;
		}

		private void searchSearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// a change made by the mouse wheel starts no search
			if (wheelInSearchComboBox == false)
			{
				// Picking an earlier search from the list searches its text as it stands, without
				// trimming.
				if (!String.IsNullOrEmpty(searchSearchComboBox.Text))
				{
					CloseMedia();
					searchTreeView.Nodes.Clear();
					this.SearchRun(searchSearchComboBox.Text);
				}
			}
			else
			{
				wheelInSearchComboBox = false;
			}
		}

		#endregion
		#region SearchTreeView Behaviour

		/// <summary>
		/// Change node image when node is to expand. 
		/// </summary>
		private void searchTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// A node counts as a book node when its name equals an active book's FileName. Book
			// nodes switch image index 0 to 1, and all other nodes switch from 2 to 3.
			// BeforeCollapse reverses this.
			bool isBookNode = false;
			foreach (Book actBook in MbeApp.bookcase.ActiveBooks)
			{
				if (e.Node.Name.Equals(actBook.FileName))
				{
					e.Node.ImageIndex = 1;
					isBookNode = true;
				}
			}
			if (!isBookNode)
			{
				e.Node.ImageIndex = 3;
			}
		}

		/// <summary>
		/// Change node image when node is to collapse.
		/// </summary>
		private void searchTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			bool isBookNode = false;
			foreach (Book actBook in MbeApp.bookcase.ActiveBooks)
			{
				if (e.Node.Name.Equals(actBook.FileName))
				{
					e.Node.ImageIndex = 0;
					isBookNode = true;
				}
			}
			if (!isBookNode)
			{
				e.Node.ImageIndex = 2;
			}
		}

		private void searchTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			CloseMedia();
			TreeNode actNode = searchTreeView.SelectedNode;
			// Image index 5 marks the selected node.
			actNode.SelectedImageIndex = 5;
			// For level-2 entries, the parent group's name tells which InputData list the node
			// name indexes into. The found keyword becomes the searcher's current one, and the
			// other kind of current keyword is cleared.
			if (actNode.Level == 2)
			{
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Primary.ToString())
				{
					MbeApp.appSearcher.CurrentUserKeyword = null;
					int actNodeId = Convert.ToInt32(actNode.Name, CultureInfo.CurrentCulture);
					MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.appDataFormater.InputData.primaries[actNodeId];
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Phrase.ToString())
				{
					// Phrase and amendment entries set IsRefreshOnly, so DocumentCompleted plays
					// no pronunciation for them.
					MbeApp.settings.IsRefreshOnly = true;
					MbeApp.appSearcher.CurrentUserKeyword = null;
					int actNodeId = Convert.ToInt32(actNode.Name, CultureInfo.CurrentCulture);
					MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.appDataFormater.InputData.phrases[actNodeId];
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Amendment.ToString())
				{
					MbeApp.settings.IsRefreshOnly = true;
					MbeApp.appSearcher.CurrentUserKeyword = null;
					int actNodeId = Convert.ToInt32(actNode.Name, CultureInfo.CurrentCulture);
					MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.appDataFormater.InputData.amendments[actNodeId];
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Translation.ToString())
				{
					MbeApp.appSearcher.CurrentUserKeyword = null;
					int actNodeId = Convert.ToInt32(actNode.Name, CultureInfo.CurrentCulture);
					MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.appDataFormater.InputData.translations[actNodeId];
				}
				// For user entries, the parent is the dictionary node and the grandparent is the
				// "User" root. For keyword entries the grandparent is a book node, so this test
				// does not match them.
				if (actNode.Parent.Parent.Name == MbeSettings.KeywordsType.User.ToString())
				{
					MbeApp.appSearcher.CurrentKeyword = null;
					int actNodeId = Convert.ToInt32(actNode.Name, CultureInfo.CurrentCulture);
					MbeApp.appSearcher.CurrentUserKeyword = (UserKeyword)MbeApp.appDataFormater.InputData.users[actNodeId];
				}
			}
			// change layout if new activated node is a book
			if (actNode.Level == 0)
			{
				// A book node renders its info page only when the user selected it, or during
				// DisplayOnStart. Selections made by code, such as DragOver, leave the page as it
				// is.
				if ((e.Action != TreeViewAction.Unknown) || (dictionaryInfoFirstTimeDisplayed == false))
				{
					if (actNode.Name.Length == 23)
					{
						string strId = actNode.Name.Substring(13, 6);
						// The book's stylesheet is loaded first so its left block width can be
						// read and then changed.
						MbeApp.xslStylesheet.LoadXslStylesheet(strId + ".xsl");

						// layout
						string file;
						FileInfo fileInfo;
						FileStream fileStream;
						StreamReader streamReader;
						StringBuilder stringBuilder;
						string line;
						string html;
						string csHtml;
						FileStream csFileStream;
						StreamReader csStreamReader;
						StringBuilder csStringBuilder;
						string csLine;

						// layout without a right table
						panelsToolStripMenuItem.Enabled = false;
						// memorize switch of a right table
						if (MbeApp.xslStylesheet.ExplorerLeftBlockWidth == 100)
						{
							MbeApp.settings.DisplayRightBlock = false;
						}
						else
						{
							MbeApp.settings.DisplayRightBlock = true;
						}
						byte exLeftBlockWidth = MbeApp.xslStylesheet.ExplorerLeftBlockWidth;
						bool savedDisplayRightBlock = MbeApp.settings.DisplayRightBlock;
						// The info page is rendered with the left block forced to 100 and saved
						// into the stylesheet file, because ConvertToHtml reads the stylesheet
						// from disk.
						MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle =
							XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, 100.ToString(CultureInfo.CurrentCulture));
						MbeApp.xslStylesheet.SaveStylesheets(strId + ".xsl");
						MbeApp.settings.DisplayRightBlock = false;
						// The info file is chosen by id and selected language. If it does not
						// exist, the file with the fixed "cs" suffix is tried instead.
						file = "ViewerData" + Path.DirectorySeparatorChar + strId + MbeApp.settings.SelectedLanguage + ".xml";
						fileInfo = new FileInfo(file);
						if (fileInfo.Exists)
						{
							fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
							streamReader = new StreamReader(fileStream);
							stringBuilder = new StringBuilder();
							line = "";
							// Lines are joined without line breaks before the XSL transform.
							while ((line = streamReader.ReadLine()) != null)
							{
								stringBuilder.Append(line);
							}
							streamReader.Close();
							fileStream.Close();
							fileInfo = new FileInfo(MbeSettings.SettingsDir + strId + ".xsl");
							html = null;
							// Stylesheet order: the copy in the user settings directory, then the
							// book's default copy, then the general BookLikeXslTemplateFile. The
							// next one is used when a file is missing or the user copy yields
							// empty HTML.
							if (fileInfo.Exists)
							{
								html = DataFormater.ConvertToHtml(stringBuilder.ToString(), MbeSettings.SettingsDir + strId + ".xsl");
							}
							if ((!fileInfo.Exists) || String.IsNullOrEmpty(html))
							{
								fileInfo = new FileInfo(MbeSettings.SettingsDefaultDir + strId + ".xsl");
								if (fileInfo.Exists)
								{
									html = DataFormater.ConvertToHtml(stringBuilder.ToString(), MbeSettings.SettingsDefaultDir + strId + ".xsl");
								}
								else
								{
									html = DataFormater.ConvertToHtml(stringBuilder.ToString(), MbeSettings.SettingsDefaultDir + MbeSettings.BookLikeXslTemplateFile);
								}
							}
							// The HTML already exists as a string at this point, so restoring the
							// width and DisplayRightBlock below does not change this page.
							PageLoad(html);
						}
						else
						{
							file = "ViewerData" + Path.DirectorySeparatorChar + strId + "cs.xml";
							fileInfo = new FileInfo(file);
							if (fileInfo.Exists)
							{
								csFileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
								csStreamReader = new StreamReader(csFileStream);
								csStringBuilder = new StringBuilder();
								csLine = "";
								while ((csLine = csStreamReader.ReadLine()) != null)
								{
									csStringBuilder.Append(csLine);
								}
								csStreamReader.Close();
								csFileStream.Close();
								fileInfo = new FileInfo(MbeSettings.SettingsDir + strId + ".xsl");
								csHtml = null;
								if (fileInfo.Exists)
								{
									csHtml = DataFormater.ConvertToHtml(csStringBuilder.ToString(), MbeSettings.SettingsDir + strId + ".xsl");
								}
								if ((!fileInfo.Exists) || String.IsNullOrEmpty(csHtml))
								{
									fileInfo = new FileInfo(MbeSettings.SettingsDefaultDir + strId + ".xsl");
									if (fileInfo.Exists)
									{
										csHtml = DataFormater.ConvertToHtml(csStringBuilder.ToString(), MbeSettings.SettingsDefaultDir + strId + ".xsl");
									}
									else
									{
										csHtml = DataFormater.ConvertToHtml(csStringBuilder.ToString(), MbeSettings.SettingsDefaultDir + MbeSettings.BookLikeXslTemplateFile);
									}
								}
								PageLoad(csHtml);
							}

						}
						// adjust the right table to original (before refreshing) state
						MbeApp.settings.DisplayRightBlock = savedDisplayRightBlock;
						panelsToolStripMenuItem.Enabled = true;

						// return layout to original (before refreshing) state, but keep a translations table and media table setting
						MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle =
							XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, exLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
						MbeApp.xslStylesheet.SaveStylesheets(strId + ".xsl");
					}
				}
			}
			if ((actNode.Level == 2))
			{
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Primary.ToString())
				{
					DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Phrase.ToString())
				{
					// Each group passes its own marking tag, together with the node text, to the
					// formatter. Primary entries pass none.
					DataVisualization(MbeApp.appSearcher.CurrentKeyword, "F", actNode.Text);
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Amendment.ToString())
				{
					DataVisualization(MbeApp.appSearcher.CurrentKeyword, "TI", actNode.Text);
				}
				if (actNode.Parent.Name == MbeSettings.KeywordsType.Translation.ToString())
				{
					// A translation entry whose text equals the primary keyword on display is
					// marked with "P", and any other with "TI".
					if (MbeApp.appSearcher.DisplayedKeywordPrimary == actNode.Text)
					{
						DataVisualization(MbeApp.appSearcher.CurrentKeyword, "P", actNode.Text);
					}
					else
					{
						DataVisualization(MbeApp.appSearcher.CurrentKeyword, "TI", actNode.Text);
					}
				}
				if (actNode.Parent.Parent.Name == MbeSettings.KeywordsType.User.ToString())
				{
					DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
				}
			}
		}

		private void searchTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				TreeNode treeNode = (TreeNode)e.Item;
				// Only level-2 entry nodes can be dragged. The TreeNode itself is the drag data,
				// with a Copy effect.
				if (treeNode.Level == 2)
				{
					DoDragDrop(treeNode, DragDropEffects.Copy);
				}
			}
		}

		private void searchTreeView_DragEnter(object sender, DragEventArgs e)
		{
			// Accepts whatever effect the drag source allows.
			e.Effect = e.AllowedEffect;
		}
		private void searchTreeView_DragOver(object sender, DragEventArgs e)
		{
			// The drop point comes in screen coordinates and is converted to tree coordinates. The
			// node under the cursor is selected, which raises AfterSelect from code.
			Point point = searchTreeView.PointToClient(new Point(e.X, e.Y));
			searchTreeView.SelectedNode = searchTreeView.GetNodeAt(point);
		}

		private void TreeToRefresh(object sender, EventArgs e)
		{
			// Keeps the font family and applies the size from the settings. The settings window
			// raises this after a change, and restoring defaults calls it directly.
			searchTreeView.Font = new Font(searchTreeView.Font.FontFamily, MbeApp.settings.TreeFntSize);
			searchTreeView.Refresh();
		}
		#endregion
		#region DataVisualization
		private void tordaRaMainFrm_KeyPress(object sender, KeyPressEventArgs e)
		{
			// to add new search string
			if ((searchSearchComboBox.Focused == false) && (Control.ModifierKeys != Keys.Control))
			{
				if (e.KeyChar != (char)Keys.Escape)//escape
				{
					if (e.KeyChar != (char)Keys.Back)//backspace
					{
						if (e.KeyChar != (char)Keys.Enter)//enter
						{
							// The key is consumed, and the combo box takes focus, replaces its
							// text with the typed character and puts the caret at the end.
							e.Handled = true;
							searchSearchComboBox.Focus();
							searchSearchComboBox.ResetText();
							searchSearchComboBox.Text += e.KeyChar.ToString();
							searchSearchComboBox.SelectionStart = searchSearchComboBox.Text.Length;
						}
					}
				}
			}
		}
		private void DataToVisualize(object sender, DataToVisualizeEventArgs e)
		{
			// Raised by the searcher, the HTML parser and the settings window. Media windows of
			// the old entry close before the new one renders.
			CloseMedia();
			DataVisualization(e.VisualizedKeyword, e.MarkedTextTag, e.MarkedText);
		}

		private void UserDataToVisualize(object sender, UserDataToVisualizeEventArgs e)
		{
			CloseMedia();
			DataVisualization(e.VisualizedKeyword);
		}

		private void DataVisualization(Keyword keyword, string markedTextTag, string markedText)
		{
			// A new entry goes to history. When newKeyword is false this one render is skipped and
			// the flag goes back to true.
			if (newKeyword)
			{
				WriteKeywordToHistory(keyword);
			}
			else
			{
				newKeyword = true;
			}
			string html = AppDataFormater.DataToXml(keyword, markedTextTag, markedText);
			// An empty result leaves the current page in the browser.
			if (!String.IsNullOrEmpty(html))
			{
				PageLoad(html);
			}
		}

		private void DataVisualization(UserKeyword keyword)
		{
			if (newKeyword)
			{
				WriteKeywordToHistory(keyword);
			}
			else
			{
				newKeyword = true;
			}
			string html = AppDataFormater.UserDataToXml(keyword);
			if (!String.IsNullOrEmpty(html))
			{
				PageLoad(html);
			}
		}
		#endregion

		#region History actions
		private void WriteKeywordToHistory(Keyword keyword)
		{
			// Both history buttons are disabled first, and the drop-down builders below turn them
			// on again when they have items.
			historyBackToolStripSplitBtn.Enabled = false;
			historyForwardToolStripSplitBtn.Enabled = false;
			// backwardlist
			if (MbeApp.history.HistoryBackList.Count == MbeSettings.HistoryMax)
			{
				// When the back list already holds HistoryMax entries, the oldest one at the end
				// is dropped before the new one goes in at index 0. Index 0 is always the entry on
				// screen.
				MbeApp.history.HistoryBackList.RemoveAt(MbeApp.history.HistoryBackList.Count - 1);
			}
			MbeApp.history.HistoryBackList.Insert(0, keyword);
			// forwardlist
			MbeApp.history.HistoryForwardList.Clear();

			// make items in the history dropdown buttons
			ListItemsToBackDropDown();
			ListItemsToForwardDropDown();
		}

		private void WriteKeywordToHistory(UserKeyword keyword)
		{
			// Same steps as the Keyword overload. Both kinds share one pair of lists, and the
			// drop-down builders test each item's type.
			historyBackToolStripSplitBtn.Enabled = false;
			historyForwardToolStripSplitBtn.Enabled = false;
			// backwardlist
			if (MbeApp.history.HistoryBackList.Count == MbeSettings.HistoryMax)
			{
				MbeApp.history.HistoryBackList.RemoveAt(MbeApp.history.HistoryBackList.Count - 1);
			}
			MbeApp.history.HistoryBackList.Insert(0, keyword);
			// forwardlist
			MbeApp.history.HistoryForwardList.Clear();

			// make items in the history dropdown buttons
			ListItemsToBackDropDown();
			ListItemsToForwardDropDown();
		}

		/// <summary>
		/// Make items in the History dropdown button
		/// </summary>
		private void ListItemsToBackDropDown()
		{
			int i = 0;
			historyBackToolStripSplitBtn.DropDownItems.Clear();
			foreach (object item in MbeApp.history.HistoryBackList)
			{
				Keyword kw = item as Keyword;
				if (kw != null)
				{
					// Index 0 is the entry on screen and gets no item, so back drop-down item k
					// stands for back list entry k+1.
					if (i != 0)
					{
						ToolStripButton tsb = new ToolStripButton();
						// Appending the position keeps button names unique when the same title
						// appears more than once.
						tsb.Name = kw.Title + i;
						tsb.Text = kw.Title;
						tsb.Click += new System.EventHandler(oneHistoryItem_Click);
						historyBackToolStripSplitBtn.DropDownItems.Add(tsb);
					}
				}
				UserKeyword ukw = item as UserKeyword;
				if (ukw != null)
				{
					if (i != 0)
					{
						ToolStripButton tsb = new ToolStripButton();
						tsb.Name = ukw.Index + i;
						tsb.Text = ukw.Index;
						tsb.Click += new System.EventHandler(oneHistoryItem_Click);
						historyBackToolStripSplitBtn.DropDownItems.Add(tsb);
					}
				}
				i++;
			}
			// The back button is enabled only when the back list holds at least two entries.
			if (historyBackToolStripSplitBtn.DropDownItems.Count > 0)
			{
				historyBackToolStripSplitBtn.Enabled = true;
			}
			else
			{
				historyBackToolStripSplitBtn.Enabled = false;
			}
		}

		/// <summary>
		/// Make items in the History dropdown button
		/// </summary>
		private void ListItemsToForwardDropDown()
		{
			int i = 0;
			historyForwardToolStripSplitBtn.DropDownItems.Clear();
			foreach (object item in MbeApp.history.HistoryForwardList)
			{
				Keyword kw = item as Keyword;
				if (kw != null)
				{
					// Every forward entry gets an item, so forward drop-down item k stands for
					// forward list entry k.
					ToolStripButton tsb = new ToolStripButton();
					tsb.Name = kw.Title + i;
					tsb.Text = kw.Title;
					tsb.Click += new System.EventHandler(oneHistoryItem_Click);
					historyForwardToolStripSplitBtn.DropDownItems.Add(tsb);
				}
				UserKeyword ukw = item as UserKeyword;
				if (ukw != null)
				{
					ToolStripButton tsb = new ToolStripButton();
					tsb.Name = ukw.Index + i;
					tsb.Text = ukw.Index;
					tsb.Click += new System.EventHandler(oneHistoryItem_Click);
					historyForwardToolStripSplitBtn.DropDownItems.Add(tsb);
				}
				i++;
			}
			if (historyForwardToolStripSplitBtn.DropDownItems.Count > 0)
			{
				historyForwardToolStripSplitBtn.Enabled = true;
			}
			else
			{
				historyForwardToolStripSplitBtn.Enabled = false;
			}
		}

		#endregion
		#region Page display

		private void PageLoad(string html)
		{
			// Setting DocumentText loads a new document in the background, and DocumentCompleted
			// runs when it is ready.
			dataDisplayWebBrowser.DocumentText = html;
		}

		/// <summary>
		/// Refresh current entry with actual settings
		/// </summary>
		private void RefreshPage()
		{
			// The re-render keeps the history unchanged and plays no pronunciation. If both
			// current keyword kinds are set, both are rendered in turn.
			MbeApp.settings.IsRefreshOnly = true;
			if (MbeApp.appSearcher.CurrentKeyword != null)
			{
				newKeyword = false;
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.appSearcher.CurrentUserKeyword != null)
			{
				newKeyword = false;
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		#endregion

		#region Reactions on displayed html document click and mouse over
		private void htmlDoc_Click(object sender, HtmlElementEventArgs e)
		{
			// The element under the mouse goes to the parser. The parser may raise the events
			// subscribed in the constructor, such as DataToVisualize or ImagesTWToDisplay.
			HtmlElement elem = dataDisplayWebBrowser.Document.GetElementFromPoint(e.ClientMousePosition);
			MbeApp.appHtmlParser.ElementSelectReaction(elem, this);
		}

		private void htmlDoc_MouseMove(object sender, HtmlElementEventArgs e)
		{
			HtmlElement elem = dataDisplayWebBrowser.Document.GetElementFromPoint(e.ClientMousePosition);
			AppHtmlParser.ElementOverReaction(elem);
		}
		#endregion
		#region Actions on toolwindows
		private void bookcaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool windowOpen = false;
			// Only one bookcase window is allowed. An owned one is activated instead of opening
			// another, and the new window is shown with this form as owner so the scan finds it
			// next time.
			foreach (Form frm in OwnedForms)
			{
				if (frm is BookcaseToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				BookcaseToolWindow frm = new BookcaseToolWindow();
				frm.Show(this);
			}
			// The check mark is cleared again by ChildToolWindowFormClosing when the window
			// closes.
			bookcaseToolStripMenuItem.Checked = true;
		}

		private void bookcaseToolStripButton_Click(object sender, EventArgs e)
		{
			// Same single-window rule as the menu item.
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is BookcaseToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				BookcaseToolWindow frm = new BookcaseToolWindow();
				frm.Show(this);
			}
			bookcaseToolStripMenuItem.Checked = true;
		}

		private void userDictionariesToolStripMenuItem_Click(object sender, EventArgs e)
		{

			// Same single-window pattern for user dictionaries.
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is UserDictionariesToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				UserDictionariesToolWindow frm = new UserDictionariesToolWindow();
				frm.Show(this);
			}
			userDictionariesToolStripMenuItem.Checked = true;
		}

		private void userDictionariesToolStripButton_Click(object sender, EventArgs e)
		{
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is UserDictionariesToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				UserDictionariesToolWindow frm = new UserDictionariesToolWindow();
				frm.Show(this);
			}
			userDictionariesToolStripMenuItem.Checked = true;
		}

		private void applicationSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is SettingsToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				// The settings window gets the X position of the browser's container. Its render
				// events are subscribed per instance, because each opening creates a new window.
				SettingsToolWindow frm = new SettingsToolWindow(dataDisplayWebBrowser.Parent.Location.X);
				frm.Show(this);
				frm.DataToVisualize += new EventHandler<DataToVisualizeEventArgs>(DataToVisualize);
				frm.UserDataToVisualize += new EventHandler<UserDataToVisualizeEventArgs>(UserDataToVisualize);
			}
		}

		/// <summary>
		/// Open Themes tool window, only one instance allowed
		/// </summary>
		private void themesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is ThemesToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				ThemesToolWindow frm = new ThemesToolWindow();
				frm.Show(this);
			}
			themesToolStripMenuItem.Checked = true;
		}

		/// <summary>
		/// Open Themes tool window, only one instance allowed
		/// </summary>
		private void themesToolStripButton_Click(object sender, EventArgs e)
		{
			bool windowOpen = false;
			foreach (Form frm in OwnedForms)
			{
				if (frm is ThemesToolWindow)
				{
					frm.Activate();
					windowOpen = true;
				}
			}
			if (!windowOpen)
			{
				ThemesToolWindow frm = new ThemesToolWindow();
				frm.Show(this);
			}
			themesToolStripMenuItem.Checked = true;
		}

		private void oneLanguageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The button name holds the language id. Settings are saved before Application.Restart
			// closes this form and starts a new instance in that language.
			MbeApp.settings.SelectedLanguage = ((ToolStripButton)(sender)).Name;
			MbeApp.settings.SaveSettings();
			Application.Restart();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
		private void restoreDefaultsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Creates the user settings directory if it is missing, then copies every default file
			// into it, overwriting existing files.
			DirectoryInfo di = new DirectoryInfo(MbeSettings.SettingsDir);//user settings directory
			if (!di.Exists)
			{
				di.Create();
			}
			// take the default files from the program's Settings folder
			di = new DirectoryInfo(MbeSettings.SettingsDefaultDir);
			foreach (FileInfo fi in di.GetFiles())
			{
				if (fi.Name.Equals(MbeSettings.BookLikeXslTemplateFile))
				{
					// The two template files are copied under their custom names, and all other
					// files keep their names.
					fi.CopyTo(MbeSettings.SettingsDir + MbeSettings.CustomTemplateFile, true);
				}
				else if (fi.Name.Equals(MbeSettings.BookLikeXslMiniTemplateFile))
				{
					fi.CopyTo(MbeSettings.SettingsDir + MbeSettings.CustomMiniTemplateFile, true);
				}
				else
				{
					fi.CopyTo(MbeSettings.SettingsDir + fi.Name, true);
				}
			}

			//resetting of present view
			RefreshPage();

			//resetting of treeview
			MbeApp.settings.TreeFntSize = 8.0f;
			TreeToRefresh(this, null);
		}

		#region Toolwindows behaviour + reaction on Toolwindow closing
		/// <summary>
		/// Processing of closing all toolwindows
		/// </summary>
		private void ChildToolWindowFormClosing(object sender, EventArgs e)
		{
			// Bookcase toolwindow
			if (sender is BookcaseToolWindow)
			{
				bookcaseToolStripMenuItem.Checked = false;
			}
			// Settings toolwindow
			if (sender is SettingsToolWindow)
			{
				settingsToolStripMenuItem.Checked = false;
			}
			// Themes toolwindow
			if (sender is ThemesToolWindow)
			{
				themesToolStripMenuItem.Checked = false;
			}
			// UserDictionaries toolwindow
			if (sender is UserDictionariesToolWindow)
			{
				userDictionariesToolStripMenuItem.Checked = false;
			}

		}

		#endregion

		#region Menu actions

		private void mainMenuStrip_MouseDown(object sender, MouseEventArgs e)
		{
			Activate();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form frm = new AboutFrm();
			frm.ShowDialog(this);
		}

		private void applicationHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The help file name uses the two-letter language of the current culture, relative to
			// the working directory. A Win32Exception from Process.Start, as when the file is
			// missing, leaves things as they were.
			string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
			try
			{
				Process.Start("Help" + Path.DirectorySeparatorChar + "help_" + lang + ".chm");
			}
			catch (Win32Exception)
			{
			}
		}

		#endregion
		#region Media related

		private void searchForwardToolStripBtn_Click(object sender, EventArgs e)
		{
			// for both Keyword and UserKeyword
			if (MbeApp.appSearcher.CurrentKeyword != null)
			{
				MbeApp.appSearcher.FindNext();
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.appSearcher.CurrentUserKeyword != null)
			{
				MbeApp.appSearcher.FindNext();
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		private void searchBackwardToolStripBtn_Click(object sender, EventArgs e)
		{
			// for both Keyword and UserKeyword
			if (MbeApp.appSearcher.CurrentKeyword != null)
			{
				MbeApp.appSearcher.FindBefore();
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.appSearcher.CurrentUserKeyword != null)
			{
				MbeApp.appSearcher.FindBefore();
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		private void ImagesTWToDisplay(object sender, EventArgs e)
		{
			// The loaded images are copied into a list of the window's own before the loader's
			// list is cleared for reuse.
			ArrayList sharedImages = new ArrayList();
			sharedImages.AddRange(MbeApp.multimediaDataLoader.LoadedImagesList);
			MbeApp.multimediaDataLoader.LoadedImagesList.Clear();
			ImagesThumbnailsToolWindow frm = new ImagesThumbnailsToolWindow(sharedImages);
			frm.Show(this);
		}

		private void VideosTWToDisplay(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Closes toolwindow when link is clicked
		/// </summary>
		private void ImageTWToClose(object sender, EventArgs e)
		{
			CloseImageToolWindow();
		}

		private void MediaPlayerTWToClose(object sender, EventArgs e)
		{
			CloseMediaPlayerToolWindow();
		}

		private void CloseMedia()
		{
			CloseImageToolWindow();
			CloseMediaPlayerToolWindow();
		}

		/// <summary>
		/// Closes toolwindow when another entry is displayed
		/// </summary>
		private void CloseImageToolWindow()
		{
			// close only IllustrationFrm.cs windows
			foreach (Form frm in OwnedForms)
			{
				if (frm is IllustrationFrm)
				{
					frm.Close();
				}
			}
			MbeApp.multimediaDataLoader.ImagesToolWindows.Clear();
		}

		private void CloseMediaPlayerToolWindow()
		{

		}

		private void imagesCloseAllToolStripBtn_Click(object sender, EventArgs e)
		{
			// Closes the windows the loader tracks, rather than scanning the owned forms.
			foreach (IllustrationFrm frm in MbeApp.multimediaDataLoader.ImagesToolWindows)
			{
				frm.Close();
			}
			MbeApp.multimediaDataLoader.ImagesToolWindows.Clear();
		}

		private void imagesArrangeToGridToolStripBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}

		private void imagesCloseAllToolStripBtn_MouseEnter(object sender, EventArgs e)
		{
			Activate();
		}
		#endregion
		private void alsalinMiniToolStripBtn_Click(object sender, System.EventArgs e)
		{
			// All owned tool windows are closed and the main window is hidden. The small form gets
			// a reference to this form.
			foreach (Form frm in OwnedForms)
			{
				frm.Close();
			}
			this.Hide();
			AlsaLinMiniFrm miniFrm = new AlsaLinMiniFrm(this);
			miniFrm.Show();
		}

		#region History toolstrip

		private void oneHistoryItem_Click(object sender, EventArgs e)
		{
			// close all media dependent windows
			CloseMedia();

			// the entry shown is taken from the history, so it is not written to it again
			newKeyword = false;

			ToolStripButton tsb = (ToolStripButton)sender;

			if (tsb.Owner == historyBackToolStripSplitBtn.DropDown)
			{
				// Back drop-down item k is back list item k+1, so items 0 to k move to the front
				// of the forward list. The target is then left at back list index 0. For example,
				// back [C,B,A] with B clicked (item 0) gives back [B,A] and forward [C].
				for (int i = 0; i < (historyBackToolStripSplitBtn.DropDownItems.IndexOf(tsb) + 1); i++)
				{
					MbeApp.history.HistoryForwardList.Insert(0, MbeApp.history.HistoryBackList[i]);
				}
				MbeApp.history.HistoryBackList.RemoveRange(0, (historyBackToolStripSplitBtn.DropDownItems.IndexOf(tsb) + 1));
			}
			else if (tsb.Owner == historyForwardToolStripSplitBtn.DropDown)
			{
				// Forward drop-down item k is forward entry k. Entries 0 to k move one by one to
				// the front of the back list, leaving the target at index 0. For example, forward
				// [D,E] with E clicked gives back [E,D,...] and forward [].
				for (int i = 0; i <= (historyForwardToolStripSplitBtn.DropDownItems.IndexOf(tsb)); i++)
				{
					MbeApp.history.HistoryBackList.Insert(0, MbeApp.history.HistoryForwardList[i]);
				}
				MbeApp.history.HistoryForwardList.RemoveRange(0, (historyForwardToolStripSplitBtn.DropDownItems.IndexOf(tsb) + 1));
			}
			ListItemsToBackDropDown();
			ListItemsToForwardDropDown();

			// Back list index 0 is the entry to show. Only the matching current-keyword kind is
			// set.
			if (MbeApp.history.HistoryBackList[0] is Keyword)
			{
				MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.history.HistoryBackList[0] is UserKeyword)
			{
				MbeApp.appSearcher.CurrentUserKeyword = (UserKeyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		private void historyBackToolStripSplitBtn_ButtonClick(object sender, EventArgs e)
		{
			// close all media dependent windows
			CloseMedia();

			// the entry shown is taken from the history, so it is not written to it again
			newKeyword = false;

			// The last back entry is never moved, so index 0 below always exists. For example,
			// back [C,B,A] with forward [] becomes back [B,A] and forward [C].
			if (MbeApp.history.HistoryBackList.Count > 1)
			{
				MbeApp.history.HistoryForwardList.Insert(0, MbeApp.history.HistoryBackList[0]);
				MbeApp.history.HistoryBackList.RemoveAt(0);
			}
			// make items in the history dropdown buttons
			ListItemsToBackDropDown();
			ListItemsToForwardDropDown();

			if (MbeApp.history.HistoryBackList[0] is Keyword)
			{
				MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.history.HistoryBackList[0] is UserKeyword)
			{
				MbeApp.appSearcher.CurrentUserKeyword = (UserKeyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		private void historyForwardToolStripSplitBtn_ButtonClick(object sender, EventArgs e)
		{
			// close all media dependent windows
			CloseMedia();

			// the entry shown is taken from the history, so it is not written to it again
			newKeyword = false;

			// Moves the first forward entry to the front of the back list, where it becomes the
			// shown entry.
			if (MbeApp.history.HistoryForwardList.Count > 0)
			{
				MbeApp.history.HistoryBackList.Insert(0, MbeApp.history.HistoryForwardList[0]);
				MbeApp.history.HistoryForwardList.RemoveAt(0);
			}
			// make items in the history dropdown buttons
			ListItemsToBackDropDown();
			ListItemsToForwardDropDown();

			if (MbeApp.history.HistoryBackList[0] is Keyword)
			{
				MbeApp.appSearcher.CurrentKeyword = (Keyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentKeyword, null, null);
			}
			if (MbeApp.history.HistoryBackList[0] is UserKeyword)
			{
				MbeApp.appSearcher.CurrentUserKeyword = (UserKeyword)MbeApp.history.HistoryBackList[0];
				DataVisualization(MbeApp.appSearcher.CurrentUserKeyword);
			}
		}

		#endregion
		#region Web browser control

		/// <summary>
		/// Prevents windows sound of using up arrow outside webbrowser window and adds characters to searchbox
		/// </summary>
		private void dataDisplayWebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// The browser receives keys itself, so here a key typed outside the combo box is
			// turned into a character for the current keyboard layout and starts new search text.
			if (searchSearchComboBox.Focused == false)
			{
				// to add new search string and to get an uppercase and lowercase correctly
				if ((e.Control == false) && (e.Alt == false) && (e.KeyCode != Keys.Escape))
				{
					IntPtr keyboardLayout = InputLanguage.CurrentInputLanguage.Handle;
					char[] keyChars = new char[1];
					keyChars[0] = (char)NativeMethods.MapVirtualKeyEx(e.KeyValue, 2, keyboardLayout);
					// Caps Lock counts as on when GetKeyState returns any nonzero value.
					bool capsLockOn = NativeMethods.GetKeyState((int)Keys.CapsLock) != 0;
					// A key with no character, such as an arrow, gives 0 and adds nothing.
					if (keyChars[0] != 0)
					{
						string keyText = new string(keyChars);
						// Case handling: Caps Lock on with no Shift gives upper case. Caps Lock on
						// with Shift, or off without Shift, gives lower case. Caps Lock off with
						// Shift keeps the character as Windows returned it.
						if (capsLockOn == true)
						{
							keyText = keyText.ToUpper(CultureInfo.CurrentCulture);
						}
						if (((e.Modifiers == Keys.Shift) && (capsLockOn == true)) || ((e.Modifiers != Keys.Shift) && (capsLockOn == false)))
						{
							keyText = keyText.ToLower(CultureInfo.CurrentCulture);
						}
						searchSearchComboBox.Focus();
						searchSearchComboBox.ResetText();
						searchSearchComboBox.Text += keyText;
						searchSearchComboBox.SelectionStart = searchSearchComboBox.Text.Length;
					}
				}
			}
			// copy to clip if ctrl+c
			if ((e.Control == true) && (e.KeyCode == Keys.C))
			{
				// The browser's own shortcuts are turned off, so Ctrl+C is sent to the document as
				// a Copy command.
				htmlDoc.ExecCommand("Copy", false, null);
			}
			// action if ctrl and left/right/up/down arrow
			if (e.Control)
			{
				// Ctrl+Left and Ctrl+Right move through history only while the button is enabled.
				// Ctrl+Up and Ctrl+Down step backward and forward through the searcher.
				if ((e.KeyCode == Keys.Left) && (historyBackToolStripSplitBtn.Enabled))
				{
					historyBackToolStripSplitBtn_ButtonClick(this, new EventArgs());
				}
				if ((e.KeyCode == Keys.Right) && (historyForwardToolStripSplitBtn.Enabled))
				{
					historyForwardToolStripSplitBtn_ButtonClick(this, new EventArgs());
				}
				if ((e.KeyCode == Keys.Up))
				{
					searchBackwardToolStripBtn_Click(this, new EventArgs());
				}
				if ((e.KeyCode == Keys.Down))
				{
					searchForwardToolStripBtn_Click(this, new EventArgs());
				}
				if ((e.KeyCode == Keys.I) && (MbeApp.appHtmlParser.ContainsImage == true))
				{
					MbeApp.multimediaDataLoader.LoadAllImagesInList();
					ImagesTWToDisplay(this, new EventArgs());
				}
			}
			// close the application on alt+F4
			if (e.Alt && (e.KeyCode == Keys.F4))
			{
				// Alt+F4 pressed inside the browser closes the main form here.
				Close();
			}
		}
		#endregion
		#region Web browser context menu

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			htmlDoc.ExecCommand("Copy", false, null);
		}

		private void hideAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Needs a current keyword, because the stylesheet belongs to its book. The Opening
			// handler offers the panel menu only when one is set.
			MbeApp.xslStylesheet.LoadXslStylesheet(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			// Hide all sets the left block to 100, the media, translations and phrases blocks to
			// 0, and the menu labels to their "show" texts.
			MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 100;
			MbeApp.settings.DisplayRightBlock = false;
			hideAllToolStripMenuItem.Enabled = false;
			showAllToolStripMenuItem.Enabled = true;
			MbeApp.xslStylesheet.ExplorerMediaBlockWidth = 0;
			MbeApp.settings.DisplayMediaBlock = false;
			hideMediaToolStripMenuItem.Text = DynamicTexts.dtShowMedia;
			MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth = 0;
			MbeApp.settings.DisplayTranslationsBlock = false;
			hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtShowTranslations;
			MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth = 0;
			MbeApp.settings.DisplayPhrasesBlock = false;
			hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtShowPhrases;
			// The widths are written into the package styles through ReplaceOrAddWidth and saved
			// to the stylesheet file before RefreshPage renders with it.
			MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, MbeApp.xslStylesheet.ExplorerLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle, MbeApp.xslStylesheet.ExplorerMediaBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle, MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle, MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.SaveStylesheets(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			RefreshPage();
		}

		private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MbeApp.xslStylesheet.LoadXslStylesheet(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			// Show all sets the left block to 68 and each right-side block to 100.
			MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 68;
			MbeApp.settings.DisplayRightBlock = true;
			hideAllToolStripMenuItem.Enabled = true;
			showAllToolStripMenuItem.Enabled = false;
			MbeApp.xslStylesheet.ExplorerMediaBlockWidth = 100;
			MbeApp.settings.DisplayMediaBlock = true;
			hideMediaToolStripMenuItem.Text = DynamicTexts.dtHideMedia;
			MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth = 100;
			MbeApp.settings.DisplayTranslationsBlock = true;
			hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtHideTranslations;
			MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth = 100;
			MbeApp.settings.DisplayPhrasesBlock = true;
			hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtHidePhrases;
			MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, MbeApp.xslStylesheet.ExplorerLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle, MbeApp.xslStylesheet.ExplorerMediaBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle, MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle, MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.SaveStylesheets(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			RefreshPage();
		}

		private void hideMediaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MbeApp.xslStylesheet.LoadXslStylesheet(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			// Toggles the media block. Showing it sets the left block to 68 and turns the right
			// block on. For example, with all three blocks hidden, showing media gives left 68 and
			// media 100, and Show All stays enabled.
			if (MbeApp.settings.DisplayMediaBlock == false)
			{
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 68;
				MbeApp.settings.DisplayRightBlock = true;
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerMediaBlockWidth = 100;
				MbeApp.settings.DisplayMediaBlock = true;
				hideMediaToolStripMenuItem.Text = DynamicTexts.dtHideMedia;
			}
			else
			{
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerMediaBlockWidth = 0;
				MbeApp.settings.DisplayMediaBlock = false;
				hideMediaToolStripMenuItem.Text = DynamicTexts.dtShowMedia;
			}
			// in case of showall
			if ((MbeApp.settings.DisplayMediaBlock == true) && (MbeApp.settings.DisplayTranslationsBlock == true) && (MbeApp.settings.DisplayPhrasesBlock == true))
			{
				showAllToolStripMenuItem.Enabled = false;
				hideAllToolStripMenuItem.Enabled = true;
			}
			// in case of hideall
			if ((MbeApp.settings.DisplayMediaBlock == false) && (MbeApp.settings.DisplayTranslationsBlock == false) && (MbeApp.settings.DisplayPhrasesBlock == false))
			{
				showAllToolStripMenuItem.Enabled = true;
				hideAllToolStripMenuItem.Enabled = false;
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 100;
				MbeApp.settings.DisplayRightBlock = false;
			}
			MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, MbeApp.xslStylesheet.ExplorerLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle, MbeApp.xslStylesheet.ExplorerMediaBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle, MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle, MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.SaveStylesheets(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			RefreshPage();
		}

		private void hideTranslationsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MbeApp.xslStylesheet.LoadXslStylesheet(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			// Same toggle as the media item, for the translations block.
			if (MbeApp.settings.DisplayTranslationsBlock == false)
			{
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 68;
				MbeApp.settings.DisplayRightBlock = true;
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth = 100;
				MbeApp.settings.DisplayTranslationsBlock = true;
				hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtHideTranslations;
			}
			else
			{
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth = 0;
				MbeApp.settings.DisplayTranslationsBlock = false;
				hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtShowTranslations;
			}
			// in case of showall
			if ((MbeApp.settings.DisplayMediaBlock == true) && (MbeApp.settings.DisplayTranslationsBlock == true) && (MbeApp.settings.DisplayPhrasesBlock == true))
			{
				showAllToolStripMenuItem.Enabled = false;
				hideAllToolStripMenuItem.Enabled = true;
			}
			// in case of hideall
			if ((MbeApp.settings.DisplayMediaBlock == false) && (MbeApp.settings.DisplayTranslationsBlock == false) && (MbeApp.settings.DisplayPhrasesBlock == false))
			{
				showAllToolStripMenuItem.Enabled = true;
				hideAllToolStripMenuItem.Enabled = false;
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 100;
				MbeApp.settings.DisplayRightBlock = false;
			}
			MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, MbeApp.xslStylesheet.ExplorerLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle, MbeApp.xslStylesheet.ExplorerMediaBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle, MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle, MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.SaveStylesheets(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			RefreshPage();
		}

		private void hidePhrasesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MbeApp.xslStylesheet.LoadXslStylesheet(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			// Same toggle as the media item, for the phrases block.
			if (MbeApp.settings.DisplayPhrasesBlock == false)
			{
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 68;
				MbeApp.settings.DisplayRightBlock = true;
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth = 100;
				MbeApp.settings.DisplayPhrasesBlock = true;
				hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtHidePhrases;
			}
			else
			{
				hideAllToolStripMenuItem.Enabled = true;
				showAllToolStripMenuItem.Enabled = true;
				MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth = 0;
				MbeApp.settings.DisplayPhrasesBlock = false;
				hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtShowPhrases;
			}
			// in case of showall
			if ((MbeApp.settings.DisplayMediaBlock == true) && (MbeApp.settings.DisplayTranslationsBlock == true) && (MbeApp.settings.DisplayPhrasesBlock == true))
			{
				showAllToolStripMenuItem.Enabled = false;
				hideAllToolStripMenuItem.Enabled = true;
			}
			// in case of hideall
			if ((MbeApp.settings.DisplayMediaBlock == false) && (MbeApp.settings.DisplayTranslationsBlock == false) && (MbeApp.settings.DisplayPhrasesBlock == false))
			{
				showAllToolStripMenuItem.Enabled = true;
				hideAllToolStripMenuItem.Enabled = false;
				MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 100;
				MbeApp.settings.DisplayRightBlock = false;
			}
			MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerLeftBlockPackageStyle, MbeApp.xslStylesheet.ExplorerLeftBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerMediaBlockPackageStyle, MbeApp.xslStylesheet.ExplorerMediaBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerTranslationsBlockPackageStyle, MbeApp.xslStylesheet.ExplorerTranslationsBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle = XSLStylesheet.ReplaceOrAddWidth(MbeApp.xslStylesheet.ExplorerPhrasesBlockPackageStyle, MbeApp.xslStylesheet.ExplorerPhrasesBlockWidth.ToString(CultureInfo.CurrentCulture));
			MbeApp.xslStylesheet.SaveStylesheets(MbeApp.appSearcher.CurrentKeyword.KeywordBook.GetStyleSheetFileName());
			RefreshPage();
		}

		private void dataDisplayWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Each page set through DocumentText is a new document, so the click and mouse-move
			// handlers move to it (taken off first, in case the document is the same one).
			htmlDoc = dataDisplayWebBrowser.Document;
			if (htmlDoc != null)
			{
				htmlDoc.Click -= new HtmlElementEventHandler(htmlDoc_Click);
				htmlDoc.Click += new HtmlElementEventHandler(htmlDoc_Click);
				htmlDoc.MouseMove -= new HtmlElementEventHandler(htmlDoc_MouseMove);
				htmlDoc.MouseMove += new HtmlElementEventHandler(htmlDoc_MouseMove);
			}
			// The form is redrawn after each loaded page.
			this.Refresh();
			if (MbeApp.settings.IsRefreshOnly == false)
			{
				// For a new page, the UI thread waits until the last search delegate has finished
				// before pronunciations play. Refresh-only renders skip both steps.
				if (this.searchCallResult != null)
				{
					this.searchCallResult.AsyncWaitHandle.WaitOne();
				}
				MultimediaDataLoader.PronunciationsPlay();
			}
			// The refresh flag covers one page only and is cleared after every load.
			MbeApp.settings.IsRefreshOnly = false;
		}

		/// <summary>
		/// The panels are set in the stylesheet of the shown book entry's book, so they are offered
		/// only while a book entry is shown.
		/// </summary>
		private void dataDisplayWebBrowserConMnuStrip_Opening(object sender, CancelEventArgs e)
		{
			panelsToolStripMenuItem.Enabled = MbeApp.appSearcher.CurrentKeyword != null;
		}

		private void panelsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// Sets the panel item labels and the Hide All and Show All states from the current
			// settings before the submenu opens.
			if (MbeApp.settings.DisplayRightBlock == true)
			{
				hideAllToolStripMenuItem.Enabled = true;
				if ((MbeApp.settings.DisplayMediaBlock == true) && (MbeApp.settings.DisplayTranslationsBlock == true) && (MbeApp.settings.DisplayPhrasesBlock == true))
				{
					showAllToolStripMenuItem.Enabled = false;
					hideMediaToolStripMenuItem.Text = DynamicTexts.dtHideMedia;
					hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtHideTranslations;
					hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtHidePhrases;
				}
				else
				{
					showAllToolStripMenuItem.Enabled = true;
					if (MbeApp.settings.DisplayMediaBlock == false)
					{
						hideMediaToolStripMenuItem.Text = DynamicTexts.dtShowMedia;
					}
					if (MbeApp.settings.DisplayTranslationsBlock == false)
					{
						hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtShowTranslations;
					}
					if (MbeApp.settings.DisplayPhrasesBlock == false)
					{
						hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtShowPhrases;
					}
				}
			}
			else
			{
				hideAllToolStripMenuItem.Enabled = false;
				showAllToolStripMenuItem.Enabled = true;
				hideMediaToolStripMenuItem.Text = DynamicTexts.dtShowMedia;
				hideTranslationsToolStripMenuItem.Text = DynamicTexts.dtShowTranslations;
				hidePhrasesToolStripMenuItem.Text = DynamicTexts.dtShowPhrases;
			}
		}

		#endregion
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container holds the components created with it, such as the image list, context
			// menu and tooltip.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TordaRaMainFrm));
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.searchSearchComboBox = new System.Windows.Forms.ComboBox();
			this.searchTreeView = new System.Windows.Forms.TreeView();
			this.searchTreeViewIconsImageList = new System.Windows.Forms.ImageList(this.components);
			this.searchSearchBtn = new System.Windows.Forms.Button();
			this.dataDisplayWebBrowser = new System.Windows.Forms.WebBrowser();
			this.dataDisplayWebBrowserConMnuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hideAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hideMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hideTranslationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hidePhrasesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panelsToolStrip = new System.Windows.Forms.ToolStrip();
			this.historyBackToolStripSplitBtn = new System.Windows.Forms.ToolStripSplitButton();
			this.historyForwardToolStripSplitBtn = new System.Windows.Forms.ToolStripSplitButton();
			this.searchBackwardToolStripBtn = new System.Windows.Forms.ToolStripButton();
			this.searchForwardToolStripBtn = new System.Windows.Forms.ToolStripButton();
			this.bookcaseToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.userDictionariesToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.themesToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.alsalinMiniToolStripBtn = new System.Windows.Forms.ToolStripButton();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bookcaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.userDictionariesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.themesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.applicationSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.applicationHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.dataDisplayWebBrowserConMnuStrip.SuspendLayout();
			this.panelsToolStrip.SuspendLayout();
			this.mainMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainSplitContainer
			// 
			resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.mainSplitContainer_SplitterMoved);
			this.mainSplitContainer.Panel1.Controls.Add(this.searchSearchComboBox);
			this.mainSplitContainer.Panel1.Controls.Add(this.searchTreeView);
			this.mainSplitContainer.Panel1.Controls.Add(this.searchSearchBtn);
			this.mainSplitContainer.Panel2.Controls.Add(this.dataDisplayWebBrowser);
			// 
			// searchSearchComboBox
			// 
			resources.ApplyResources(this.searchSearchComboBox, "searchSearchComboBox");
			this.searchSearchComboBox.Name = "searchSearchComboBox";
			this.mbeToolTip.SetToolTip(this.searchSearchComboBox, resources.GetString("searchSearchComboBox.ToolTip"));
			this.searchSearchComboBox.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.searchSearchComboBox_MouseWheel);
			this.searchSearchComboBox.SelectedIndexChanged += new System.EventHandler(this.searchSearchComboBox_SelectedIndexChanged);
			this.searchSearchComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchSearchComboBox_KeyPress);
			// 
			// searchTreeView
			// 
			resources.ApplyResources(this.searchTreeView, "searchTreeView");
			this.searchTreeView.HideSelection = false;
			this.searchTreeView.HotTracking = true;
			this.searchTreeView.ImageList = this.searchTreeViewIconsImageList;
			this.searchTreeView.Name = "searchTreeView";
			this.mbeToolTip.SetToolTip(this.searchTreeView, resources.GetString("searchTreeView.ToolTip"));
			this.searchTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.searchTreeView_BeforeExpand);
			this.searchTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.searchTreeView_BeforeCollapse);
			this.searchTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.searchTreeView_AfterSelect);
			this.searchTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.searchTreeView_DragEnter);
			this.searchTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.searchTreeView_ItemDrag);
			this.searchTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.searchTreeView_DragOver);
			// 
			// searchTreeViewIconsImageList
			// 
			this.searchTreeViewIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("searchTreeViewIconsImageList.ImageStream")));
			this.searchTreeViewIconsImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.searchTreeViewIconsImageList.Images.SetKeyName(0, "kniha-zavrena.bmp");
			this.searchTreeViewIconsImageList.Images.SetKeyName(1, "kniha-otevrena.bmp");
			this.searchTreeViewIconsImageList.Images.SetKeyName(2, "slozka-zavrena.bmp");
			this.searchTreeViewIconsImageList.Images.SetKeyName(3, "slozka-otevrena.bmp");
			this.searchTreeViewIconsImageList.Images.SetKeyName(4, "text.bmp");
			this.searchTreeViewIconsImageList.Images.SetKeyName(5, "sipka-panel-doprava.bmp");
			// 
			// searchSearchBtn
			// 
			resources.ApplyResources(this.searchSearchBtn, "searchSearchBtn");
			this.searchSearchBtn.Name = "searchSearchBtn";
			this.mbeToolTip.SetToolTip(this.searchSearchBtn, resources.GetString("searchSearchBtn.ToolTip"));
			this.searchSearchBtn.Click += new System.EventHandler(this.searchSearchBtn_Click);
			// 
			// dataDisplayWebBrowser
			// 
			this.dataDisplayWebBrowser.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.dataDisplayWebBrowser, "dataDisplayWebBrowser");
			this.dataDisplayWebBrowser.ContextMenuStrip = this.dataDisplayWebBrowserConMnuStrip;
			this.dataDisplayWebBrowser.IsWebBrowserContextMenuEnabled = false;
			this.dataDisplayWebBrowser.Name = "dataDisplayWebBrowser";
			this.dataDisplayWebBrowser.ScriptErrorsSuppressed = true;
			this.dataDisplayWebBrowser.TabStop = false;
			this.mbeToolTip.SetToolTip(this.dataDisplayWebBrowser, resources.GetString("dataDisplayWebBrowser.ToolTip"));
			this.dataDisplayWebBrowser.WebBrowserShortcutsEnabled = false;
			this.dataDisplayWebBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dataDisplayWebBrowser_PreviewKeyDown);
			this.dataDisplayWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.dataDisplayWebBrowser_DocumentCompleted);
			// 
			// dataDisplayWebBrowserConMnuStrip
			// 
			this.dataDisplayWebBrowserConMnuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyToolStripMenuItem,
				this.panelsToolStripMenuItem});
			this.dataDisplayWebBrowserConMnuStrip.Name = "dataDisplayWebBrowserConMnuStrip";
			this.dataDisplayWebBrowserConMnuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.dataDisplayWebBrowserConMnuStrip_Opening);
			resources.ApplyResources(this.dataDisplayWebBrowserConMnuStrip, "dataDisplayWebBrowserConMnuStrip");
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// panelsToolStripMenuItem
			// 
			this.panelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.hideAllToolStripMenuItem,
				this.showAllToolStripMenuItem,
				this.hideMediaToolStripMenuItem,
				this.hideTranslationsToolStripMenuItem,
				this.hidePhrasesToolStripMenuItem});
			this.panelsToolStripMenuItem.Name = "panelsToolStripMenuItem";
			resources.ApplyResources(this.panelsToolStripMenuItem, "panelsToolStripMenuItem");
			this.panelsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.panelsToolStripMenuItem_DropDownOpening);
			// 
			// hideAllToolStripMenuItem
			// 
			this.hideAllToolStripMenuItem.Name = "hideAllToolStripMenuItem";
			resources.ApplyResources(this.hideAllToolStripMenuItem, "hideAllToolStripMenuItem");
			this.hideAllToolStripMenuItem.Click += new System.EventHandler(this.hideAllToolStripMenuItem_Click);
			// 
			// showAllToolStripMenuItem
			// 
			this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
			resources.ApplyResources(this.showAllToolStripMenuItem, "showAllToolStripMenuItem");
			this.showAllToolStripMenuItem.Click += new System.EventHandler(this.showAllToolStripMenuItem_Click);
			// 
			// hideMediaToolStripMenuItem
			// 
			this.hideMediaToolStripMenuItem.Name = "hideMediaToolStripMenuItem";
			resources.ApplyResources(this.hideMediaToolStripMenuItem, "hideMediaToolStripMenuItem");
			this.hideMediaToolStripMenuItem.Click += new System.EventHandler(this.hideMediaToolStripMenuItem_Click);
			// 
			// hideTranslationsToolStripMenuItem
			// 
			this.hideTranslationsToolStripMenuItem.Name = "hideTranslationsToolStripMenuItem";
			resources.ApplyResources(this.hideTranslationsToolStripMenuItem, "hideTranslationsToolStripMenuItem");
			this.hideTranslationsToolStripMenuItem.Click += new System.EventHandler(this.hideTranslationsToolStripMenuItem_Click);
			// 
			// hidePhrasesToolStripMenuItem
			// 
			this.hidePhrasesToolStripMenuItem.Name = "hidePhrasesToolStripMenuItem";
			resources.ApplyResources(this.hidePhrasesToolStripMenuItem, "hidePhrasesToolStripMenuItem");
			this.hidePhrasesToolStripMenuItem.Click += new System.EventHandler(this.hidePhrasesToolStripMenuItem_Click);
			// 
			// panelsToolStrip
			// 
			this.panelsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.historyBackToolStripSplitBtn,
				this.historyForwardToolStripSplitBtn,
				this.searchBackwardToolStripBtn,
				this.searchForwardToolStripBtn,
				this.bookcaseToolStripButton,
				this.userDictionariesToolStripButton,
				this.themesToolStripButton,
				this.alsalinMiniToolStripBtn});
			resources.ApplyResources(this.panelsToolStrip, "panelsToolStrip");
			this.panelsToolStrip.Name = "panelsToolStrip";
			// 
			// historyBackToolStripSplitBtn
			// 
			this.historyBackToolStripSplitBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.historyBackToolStripSplitBtn, "historyBackToolStripSplitBtn");
			this.historyBackToolStripSplitBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_doleva;
			this.historyBackToolStripSplitBtn.Name = "historyBackToolStripSplitBtn";
			this.historyBackToolStripSplitBtn.ButtonClick += new System.EventHandler(this.historyBackToolStripSplitBtn_ButtonClick);
			// 
			// historyForwardToolStripSplitBtn
			// 
			this.historyForwardToolStripSplitBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.historyForwardToolStripSplitBtn, "historyForwardToolStripSplitBtn");
			this.historyForwardToolStripSplitBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_doprava;
			this.historyForwardToolStripSplitBtn.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
			this.historyForwardToolStripSplitBtn.Name = "historyForwardToolStripSplitBtn";
			this.historyForwardToolStripSplitBtn.ButtonClick += new System.EventHandler(this.historyForwardToolStripSplitBtn_ButtonClick);
			// 
			// searchBackwardToolStripBtn
			// 
			this.searchBackwardToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.searchBackwardToolStripBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_nahoru;
			resources.ApplyResources(this.searchBackwardToolStripBtn, "searchBackwardToolStripBtn");
			this.searchBackwardToolStripBtn.Name = "searchBackwardToolStripBtn";
			this.searchBackwardToolStripBtn.Click += new System.EventHandler(this.searchBackwardToolStripBtn_Click);
			// 
			// searchForwardToolStripBtn
			// 
			this.searchForwardToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.searchForwardToolStripBtn.Image = global::TordaRa.Properties.Resources.sipka_panel_dolu;
			resources.ApplyResources(this.searchForwardToolStripBtn, "searchForwardToolStripBtn");
			this.searchForwardToolStripBtn.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
			this.searchForwardToolStripBtn.Name = "searchForwardToolStripBtn";
			this.searchForwardToolStripBtn.Click += new System.EventHandler(this.searchForwardToolStripBtn_Click);
			// 
			// bookcaseToolStripButton
			// 
			this.bookcaseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bookcaseToolStripButton.Image = global::TordaRa.Properties.Resources.knihovna;
			resources.ApplyResources(this.bookcaseToolStripButton, "bookcaseToolStripButton");
			this.bookcaseToolStripButton.Name = "bookcaseToolStripButton";
			this.bookcaseToolStripButton.Click += new System.EventHandler(this.bookcaseToolStripButton_Click);
			// 
			// userDictionariesToolStripButton
			// 
			this.userDictionariesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.userDictionariesToolStripButton.Image = global::TordaRa.Properties.Resources.user2_20x20;
			resources.ApplyResources(this.userDictionariesToolStripButton, "userDictionariesToolStripButton");
			this.userDictionariesToolStripButton.Name = "userDictionariesToolStripButton";
			this.userDictionariesToolStripButton.Click += new System.EventHandler(this.userDictionariesToolStripButton_Click);
			// 
			// themesToolStripButton
			// 
			this.themesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.themesToolStripButton.Image = global::TordaRa.Properties.Resources.theme1b_20x20;
			resources.ApplyResources(this.themesToolStripButton, "themesToolStripButton");
			this.themesToolStripButton.Name = "themesToolStripButton";
			this.themesToolStripButton.Click += new System.EventHandler(this.themesToolStripButton_Click);
			// 
			// alsalinMiniToolStripBtn
			// 
			this.alsalinMiniToolStripBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.alsalinMiniToolStripBtn.Image = global::TordaRa.Properties.Resources.mini4_20x20;
			resources.ApplyResources(this.alsalinMiniToolStripBtn, "alsalinMiniToolStripBtn");
			this.alsalinMiniToolStripBtn.Name = "alsalinMiniToolStripBtn";
			this.alsalinMiniToolStripBtn.Click += new System.EventHandler(this.alsalinMiniToolStripBtn_Click);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.settingsToolStripMenuItem,
				this.helpToolStripMenuItem});
			resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
			this.mainMenuStrip.Name = "mainMenuStrip";
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.bookcaseToolStripMenuItem,
				this.userDictionariesToolStripMenuItem,
				this.themesToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
			// 
			// bookcaseToolStripMenuItem
			// 
			this.bookcaseToolStripMenuItem.Name = "bookcaseToolStripMenuItem";
			resources.ApplyResources(this.bookcaseToolStripMenuItem, "bookcaseToolStripMenuItem");
			this.bookcaseToolStripMenuItem.Click += new System.EventHandler(this.bookcaseToolStripMenuItem_Click);
			// 
			// userDictionariesToolStripMenuItem
			// 
			this.userDictionariesToolStripMenuItem.Name = "userDictionariesToolStripMenuItem";
			resources.ApplyResources(this.userDictionariesToolStripMenuItem, "userDictionariesToolStripMenuItem");
			this.userDictionariesToolStripMenuItem.Click += new System.EventHandler(this.userDictionariesToolStripMenuItem_Click);
			// 
			// themesToolStripMenuItem
			// 
			this.themesToolStripMenuItem.Name = "themesToolStripMenuItem";
			resources.ApplyResources(this.themesToolStripMenuItem, "themesToolStripMenuItem");
			this.themesToolStripMenuItem.Click += new System.EventHandler(this.themesToolStripMenuItem_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.applicationSettingsToolStripMenuItem,
				this.languageToolStripMenuItem,
				this.restoreDefaultsToolStripMenuItem});
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
			// 
			// applicationSettingsToolStripMenuItem
			// 
			this.applicationSettingsToolStripMenuItem.Name = "applicationSettingsToolStripMenuItem";
			resources.ApplyResources(this.applicationSettingsToolStripMenuItem, "applicationSettingsToolStripMenuItem");
			this.applicationSettingsToolStripMenuItem.Click += new System.EventHandler(this.applicationSettingsToolStripMenuItem_Click);
			// 
			// languageToolStripMenuItem
			// 
			this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
			resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
			// 
			// restoreDefaultsToolStripMenuItem
			// 
			this.restoreDefaultsToolStripMenuItem.Name = "restoreDefaultsToolStripMenuItem";
			resources.ApplyResources(this.restoreDefaultsToolStripMenuItem, "restoreDefaultsToolStripMenuItem");
			this.restoreDefaultsToolStripMenuItem.Click += new System.EventHandler(this.restoreDefaultsToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.aboutToolStripMenuItem,
				this.applicationHelpToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// applicationHelpToolStripMenuItem
			// 
			this.applicationHelpToolStripMenuItem.Name = "applicationHelpToolStripMenuItem";
			resources.ApplyResources(this.applicationHelpToolStripMenuItem, "applicationHelpToolStripMenuItem");
			this.applicationHelpToolStripMenuItem.Click += new System.EventHandler(this.applicationHelpToolStripMenuItem_Click);
			// 
			// TordaRaMainFrm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.panelsToolStrip);
			this.Controls.Add(this.mainMenuStrip);
			this.KeyPreview = true;
			this.MainMenuStrip = this.mainMenuStrip;
			this.Name = "TordaRaMainFrm";
			this.Load += new System.EventHandler(this.tordaRaMainFrm_Load);
			this.SizeChanged += new System.EventHandler(this.tordaRaMainFrm_SizeChanged);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tordaRaMainFrm_KeyPress);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.tordaRaMainFrm_FormClosing);
			this.Resize += new System.EventHandler(this.tordaRaMainFrm_Resize);
			this.LocationChanged += new System.EventHandler(this.tordaRaMainFrm_LocationChanged);
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.dataDisplayWebBrowserConMnuStrip.ResumeLayout(false);
			this.panelsToolStrip.ResumeLayout(false);
			this.panelsToolStrip.PerformLayout();
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private MenuStrip mainMenuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStrip panelsToolStrip;
		/// <summary>
		/// The browser's shortcuts and built-in context menu are turned off, so copying, key
		/// handling and the context menu are all handled in this class.
		/// </summary>
		private WebBrowser dataDisplayWebBrowser;
		private Button searchSearchBtn;
		/// <summary>
		/// Nodes have three levels: book or "User" root at 0, group or user dictionary at 1, entry
		/// at 2. The entry's name is an index into an InputData list.
		/// </summary>
		private TreeView searchTreeView;
		private ToolStripButton bookcaseToolStripButton;
		private ToolStripButton userDictionariesToolStripButton;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ComboBox searchSearchComboBox;
		private System.Windows.Forms.ImageList searchTreeViewIconsImageList;
		private ToolStripButton alsalinMiniToolStripBtn;
		private ToolStripMenuItem settingsToolStripMenuItem;
		private ToolStripMenuItem applicationSettingsToolStripMenuItem;
		private ToolStripMenuItem languageToolStripMenuItem;
		private ToolStripMenuItem restoreDefaultsToolStripMenuItem;
		private ToolStripMenuItem applicationHelpToolStripMenuItem;
		private ToolTip mbeToolTip;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem bookcaseToolStripMenuItem;
		private ToolStripMenuItem userDictionariesToolStripMenuItem;
		private ToolStripMenuItem themesToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripButton themesToolStripButton;
		private SplitContainer mainSplitContainer;
		/// <summary>
		/// The back button's drop-down lists history entries older than the one on screen, and the
		/// forward button's lists entries left after going back.
		/// </summary>
		private ToolStripSplitButton historyBackToolStripSplitBtn;
		private ToolStripSplitButton historyForwardToolStripSplitBtn;
		private ContextMenuStrip dataDisplayWebBrowserConMnuStrip;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem panelsToolStripMenuItem;
		private ToolStripMenuItem hideAllToolStripMenuItem;
		private ToolStripMenuItem hideMediaToolStripMenuItem;
		private ToolStripMenuItem hideTranslationsToolStripMenuItem;
		private ToolStripMenuItem hidePhrasesToolStripMenuItem;
		private ToolStripMenuItem showAllToolStripMenuItem;
		private ToolStripButton searchForwardToolStripBtn;
		private ToolStripButton searchBackwardToolStripBtn;
		#endregion
	}
}
