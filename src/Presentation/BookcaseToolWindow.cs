/*
 * Tool window for moving books between the active and available lists of the shared bookcase and
 * for reordering the active ones. Each list box mirrors one collection index for index, so
 * handlers read SelectedIndex straight into ActiveBooks or AvailableBooks. After every move both
 * list boxes are rebuilt and each Book's Priority is renumbered to its new position. Handlers set
 * MbeApp.bookcase.SelectedBook before calling ChangePriority or the move methods, which take no
 * book argument, and closing raises the static ToolWindowFormClosing event.
 */
using System;
using System.IO;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



using TordaRa.Data;
using TordaRa.Logic;


namespace TordaRa.Presentation
{
  /// <summary>
  /// Summary description for BookcaseToolWindow.
  /// </summary>
  internal class BookcaseToolWindow : Form
  {
    private ListBox bookcaseActiveBooksLstBox;
    private System.ComponentModel.IContainer components;
    private ToolTip mbeToolTip;
    private Label bookcaseActiveBooksLbl;
    private Button bookcaseUpBtn;
    private Button bookcaseDownBtn;
    private ListBox bookcaseAvailableBooksLstBox;
    private Button bookcaseToActiveBooksBtn;
    private Button bookcaseToAvailableBooksBtn;
    private Label bookcaseAvailableBooksLbl;

    /// <summary>
    /// Static, so one subscription hears the closing of every instance; it is raised with null
    /// EventArgs.
    /// </summary>
    internal static event EventHandler ToolWindowFormClosing;

    protected virtual void OnBookcaseClosing() {
      if (ToolWindowFormClosing != null) ToolWindowFormClosing(this, null);
    }

    internal BookcaseToolWindow() {
      InitializeComponent();
    }

    private void bookcaseActiveBooksLstBox_SelectedIndexChanged(object sender, EventArgs e) {
      // Relies on list box order equalling ActiveBooks order; selecting any active book re-enables
      // the up and down buttons that the extension check may have disabled.
      MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.ActiveBooks[this.bookcaseActiveBooksLstBox.SelectedIndex];
      this.bookcaseUpBtn.Enabled = true;
      this.bookcaseDownBtn.Enabled = true;
    }

    private void bookcaseUpBtn_Click(object sender, EventArgs e) {
      MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.ActiveBooks[this.bookcaseActiveBooksLstBox.SelectedIndex];
      FileInfo fi = new FileInfo(MbeApp.bookcase.SelectedBook.FileName);
      // Books whose file has the MbuFileExtension extension are not reordered; choosing one only
      // disables the arrows until another active book is selected.
      if (fi.Extension == MbeSettings.MbuFileExtension) {
        this.bookcaseUpBtn.Enabled = false;
        this.bookcaseDownBtn.Enabled = false;
      } else {
        MbeApp.bookcase.ChangePriority(true);
        this.bookcaseActiveBooksLstBox.Items.Clear();
        foreach (Book bookItem in MbeApp.bookcase.ActiveBooks) this.bookcaseActiveBooksLstBox.Items.Add(bookItem.Name);
        // Reselects by using SelectedBook.Priority as a list index, so the priority must equal the
        // book's new position after ChangePriority.
        this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[MbeApp.bookcase.SelectedBook.Priority];
      }
    }

    /// <summary>
    /// Same as bookcaseUpBtn_Click but passes false to ChangePriority.
    /// </summary>
    private void bookcaseDownBtn_Click(object sender, EventArgs e) {
      MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.ActiveBooks[this.bookcaseActiveBooksLstBox.SelectedIndex];
      FileInfo fi = new FileInfo(MbeApp.bookcase.SelectedBook.FileName);
      if (fi.Extension == MbeSettings.MbuFileExtension) {
        this.bookcaseUpBtn.Enabled = false;
        this.bookcaseDownBtn.Enabled = false;
      } else {
        MbeApp.bookcase.ChangePriority(false);
        this.bookcaseActiveBooksLstBox.Items.Clear();
        foreach (Book bookItem in MbeApp.bookcase.ActiveBooks) this.bookcaseActiveBooksLstBox.Items.Add(bookItem.Name);
        this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[MbeApp.bookcase.SelectedBook.Priority];
      }
    }

    private void bookcaseAvailableBooksLstBox_SelectedIndexChanged(object sender, EventArgs e) {
      MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.AvailableBooks[this.bookcaseAvailableBooksLstBox.SelectedIndex];
    }

    private void bookcaseToActiveBooksBtn_Click(object sender, EventArgs e) {
      if (MbeApp.bookcase.AvailableBooks.Count > 0) {
        MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.AvailableBooks[this.bookcaseAvailableBooksLstBox.SelectedIndex];
        // Captured before the move; the renumbering below keeps each available book's Priority
        // equal to its index, so this is the slot the book leaves.
        byte oldPriority = MbeApp.bookcase.SelectedBook.Priority;
        MbeApp.bookcase.MoveToActiveBooks();
        this.bookcaseAvailableBooksLstBox.Items.Clear();
        int i = 0;
        foreach (Book bookItem in MbeApp.bookcase.AvailableBooks) {
          // Priority is a byte, so positions above 255 wrap around.
          bookItem.Priority = (byte) i++;
          this.bookcaseAvailableBooksLstBox.Items.Add(bookItem.Name);
        }
        this.bookcaseActiveBooksLstBox.Items.Clear();
        i = 0;
        foreach (Book bookItem in MbeApp.bookcase.ActiveBooks) {
          bookItem.Priority = (byte) i++;
          this.bookcaseActiveBooksLstBox.Items.Add(bookItem.Name);
        }
        // IndexOf finds the first item with that name, so with duplicate names the first one is
        // selected.
        this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[this.bookcaseActiveBooksLstBox.Items.IndexOf(MbeApp.bookcase.SelectedBook.Name)];
        // oldPriority - 1 is int arithmetic, so oldPriority 0 gives -1, not 255. oldPriority 3
        // selects index 2; oldPriority 0 selects the item now at 0; an empty list disables the
        // button instead.
        if (oldPriority - 1 >= 0) this.bookcaseAvailableBooksLstBox.SelectedItem = this.bookcaseAvailableBooksLstBox.Items[oldPriority - 1];
        else if (oldPriority < this.bookcaseAvailableBooksLstBox.Items.Count) this.bookcaseAvailableBooksLstBox.SelectedItem = this.bookcaseAvailableBooksLstBox.Items[oldPriority];
        else this.bookcaseToActiveBooksBtn.Enabled = false;
        // The active list now holds at least the moved book, so moving back and reordering become
        // possible again.
        this.bookcaseToAvailableBooksBtn.Enabled = true;
        this.bookcaseUpBtn.Enabled = true;
        this.bookcaseDownBtn.Enabled = true;
      }
    }

    private void bookcaseToAvailableBooksBtn_Click(object sender, EventArgs e) {
      if (MbeApp.bookcase.ActiveBooks.Count > 0) {
        MbeApp.bookcase.SelectedBook = (Book) MbeApp.bookcase.ActiveBooks[this.bookcaseActiveBooksLstBox.SelectedIndex];
        byte oldPriority = MbeApp.bookcase.SelectedBook.Priority;
        MbeApp.bookcase.MoveToAvailableBooks();
        this.bookcaseActiveBooksLstBox.Items.Clear();
        int i = 0;
        foreach (Book bookItem in MbeApp.bookcase.ActiveBooks) {
          bookItem.Priority = (byte) i++;
          this.bookcaseActiveBooksLstBox.Items.Add(bookItem.Name);
        }
        this.bookcaseAvailableBooksLstBox.Items.Clear();
        i = 0;
        foreach (Book bookItem in MbeApp.bookcase.AvailableBooks) {
          bookItem.Priority = (byte) i++;
          this.bookcaseAvailableBooksLstBox.Items.Add(bookItem.Name);
        }
        // Same neighbour rule as in bookcaseToActiveBooksBtn_Click; when the active list ends up
        // empty, every button that needs an active book is disabled.
        if (oldPriority - 1 >= 0) this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[oldPriority - 1];
        else if (oldPriority < this.bookcaseActiveBooksLstBox.Items.Count) this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[oldPriority];
        else {
          this.bookcaseToAvailableBooksBtn.Enabled = false;
          this.bookcaseUpBtn.Enabled = false;
          this.bookcaseDownBtn.Enabled = false;
        }
        // The last available item gets the selection, and the button that moves books to the
        // active list is enabled.
        this.bookcaseAvailableBooksLstBox.SelectedItem = this.bookcaseAvailableBooksLstBox.Items[this.bookcaseAvailableBooksLstBox.Items.Count - 1];
        this.bookcaseToActiveBooksBtn.Enabled = true;
      }
    }

    /// <summary>
    /// Docks 5 px inside the owner's right edge and 80 px below its top, then sets the height: an
    /// owner 700 tall gives 700 - 85 = 615, and any owner of 570 or less gets a fixed 485, which is
    /// what 570 itself would give.
    /// </summary>
    private void BookcaseToolWindow_Load(object sender, EventArgs e) {
      int xPosition, yPosition;
      xPosition = this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5;
      yPosition = this.Owner.Location.Y + 80;
      this.Location = new Point(xPosition, yPosition);
      if (this.Owner.Height > 570) this.Size = new Size(this.Width, this.Owner.Height - 85);
      else this.Size = new Size(this.Width, 485);

      // Selecting each added item fires the SelectedIndexChanged handler, so the last book of each
      // list ends up selected, and because the available loop runs second, SelectedBook finishes
      // as the last available book when there is one.
      foreach (Book bookItem in MbeApp.bookcase.ActiveBooks) {
        this.bookcaseActiveBooksLstBox.Items.Add(bookItem.Name);
        MbeApp.bookcase.SelectedBook = bookItem;
        this.bookcaseActiveBooksLstBox.SelectedItem = this.bookcaseActiveBooksLstBox.Items[this.bookcaseActiveBooksLstBox.Items.Count - 1];
      }
      foreach (Book bookItem in MbeApp.bookcase.AvailableBooks) {
        this.bookcaseAvailableBooksLstBox.Items.Add(bookItem.Name);
        this.bookcaseAvailableBooksLstBox.SelectedItem = this.bookcaseAvailableBooksLstBox.Items[this.bookcaseAvailableBooksLstBox.Items.Count - 1];
      }
    }

    private void BookcaseToolWindow_KeyPress(object sender, KeyPressEventArgs e) {
      // KeyPreview is on, so Escape closes the window even when a list box has focus.
      if (e.KeyChar == (char) Keys.Escape) this.Close();
    }

    private void BookcaseToolWindow_MouseDoubleClick(object sender, MouseEventArgs e) {
      // A right-button double click re-docks and resizes the window by the same rule as Load.
      if (e.Button == MouseButtons.Right) {
        int xPosition, yPosition;
        xPosition = this.Owner.Location.X + this.Owner.Size.Width - this.Width - 5;
        yPosition = this.Owner.Location.Y + 80;
        this.Location = new Point(xPosition, yPosition);
        if (this.Owner.Height > 570) this.Size = new Size(this.Width, this.Owner.Height - 85);
        else this.Size = new Size(this.Width, 485);
      }
    }

    private void BookcaseToolWindow_FormClosing(object sender, FormClosingEventArgs e) {
      // Runs on every close, including Escape and the title bar button.
      OnBookcaseClosing();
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookcaseToolWindow));
      this.bookcaseActiveBooksLstBox = new System.Windows.Forms.ListBox();
      this.bookcaseActiveBooksLbl = new System.Windows.Forms.Label();
      this.bookcaseUpBtn = new System.Windows.Forms.Button();
      this.bookcaseDownBtn = new System.Windows.Forms.Button();
      this.bookcaseAvailableBooksLstBox = new System.Windows.Forms.ListBox();
      this.bookcaseToActiveBooksBtn = new System.Windows.Forms.Button();
      this.bookcaseToAvailableBooksBtn = new System.Windows.Forms.Button();
      this.bookcaseAvailableBooksLbl = new System.Windows.Forms.Label();
      this.mbeToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // bookcaseActiveBooksLstBox
      // 
      this.bookcaseActiveBooksLstBox.FormattingEnabled = true;
      resources.ApplyResources(this.bookcaseActiveBooksLstBox, "bookcaseActiveBooksLstBox");
      this.bookcaseActiveBooksLstBox.Name = "bookcaseActiveBooksLstBox";
      this.mbeToolTip.SetToolTip(this.bookcaseActiveBooksLstBox, resources.GetString("bookcaseActiveBooksLstBox.ToolTip"));
      this.bookcaseActiveBooksLstBox.SelectedIndexChanged += new System.EventHandler(this.bookcaseActiveBooksLstBox_SelectedIndexChanged);
      // 
      // bookcaseActiveBooksLbl
      // 
      resources.ApplyResources(this.bookcaseActiveBooksLbl, "bookcaseActiveBooksLbl");
      this.bookcaseActiveBooksLbl.Name = "bookcaseActiveBooksLbl";
      // 
      // bookcaseUpBtn
      // 
      this.bookcaseUpBtn.BackColor = System.Drawing.Color.White;
      this.bookcaseUpBtn.BackgroundImage = global::TordaRa.Properties.Resources.sipka_panel_nahoru;
      resources.ApplyResources(this.bookcaseUpBtn, "bookcaseUpBtn");
      this.bookcaseUpBtn.Name = "bookcaseUpBtn";
      this.mbeToolTip.SetToolTip(this.bookcaseUpBtn, resources.GetString("bookcaseUpBtn.ToolTip"));
      this.bookcaseUpBtn.UseVisualStyleBackColor = false;
      this.bookcaseUpBtn.Click += new System.EventHandler(this.bookcaseUpBtn_Click);
      // 
      // bookcaseDownBtn
      // 
      this.bookcaseDownBtn.BackColor = System.Drawing.Color.White;
      this.bookcaseDownBtn.BackgroundImage = global::TordaRa.Properties.Resources.sipka_panel_dolu;
      resources.ApplyResources(this.bookcaseDownBtn, "bookcaseDownBtn");
      this.bookcaseDownBtn.Name = "bookcaseDownBtn";
      this.mbeToolTip.SetToolTip(this.bookcaseDownBtn, resources.GetString("bookcaseDownBtn.ToolTip"));
      this.bookcaseDownBtn.UseVisualStyleBackColor = false;
      this.bookcaseDownBtn.Click += new System.EventHandler(this.bookcaseDownBtn_Click);
      // 
      // bookcaseAvailableBooksLstBox
      // 
      resources.ApplyResources(this.bookcaseAvailableBooksLstBox, "bookcaseAvailableBooksLstBox");
      this.bookcaseAvailableBooksLstBox.FormattingEnabled = true;
      this.bookcaseAvailableBooksLstBox.Name = "bookcaseAvailableBooksLstBox";
      this.mbeToolTip.SetToolTip(this.bookcaseAvailableBooksLstBox, resources.GetString("bookcaseAvailableBooksLstBox.ToolTip"));
      this.bookcaseAvailableBooksLstBox.SelectedIndexChanged += new System.EventHandler(this.bookcaseAvailableBooksLstBox_SelectedIndexChanged);
      // 
      // bookcaseToActiveBooksBtn
      // 
      this.bookcaseToActiveBooksBtn.BackColor = System.Drawing.Color.White;
      this.bookcaseToActiveBooksBtn.BackgroundImage = global::TordaRa.Properties.Resources.sipka_panel_nahoru;
      resources.ApplyResources(this.bookcaseToActiveBooksBtn, "bookcaseToActiveBooksBtn");
      this.bookcaseToActiveBooksBtn.Name = "bookcaseToActiveBooksBtn";
      this.mbeToolTip.SetToolTip(this.bookcaseToActiveBooksBtn, resources.GetString("bookcaseToActiveBooksBtn.ToolTip"));
      this.bookcaseToActiveBooksBtn.UseVisualStyleBackColor = false;
      this.bookcaseToActiveBooksBtn.Click += new System.EventHandler(this.bookcaseToActiveBooksBtn_Click);
      // 
      // bookcaseToAvailableBooksBtn
      // 
      this.bookcaseToAvailableBooksBtn.BackColor = System.Drawing.Color.White;
      this.bookcaseToAvailableBooksBtn.BackgroundImage = global::TordaRa.Properties.Resources.sipka_panel_dolu;
      resources.ApplyResources(this.bookcaseToAvailableBooksBtn, "bookcaseToAvailableBooksBtn");
      this.bookcaseToAvailableBooksBtn.Name = "bookcaseToAvailableBooksBtn";
      this.mbeToolTip.SetToolTip(this.bookcaseToAvailableBooksBtn, resources.GetString("bookcaseToAvailableBooksBtn.ToolTip"));
      this.bookcaseToAvailableBooksBtn.UseVisualStyleBackColor = false;
      this.bookcaseToAvailableBooksBtn.Click += new System.EventHandler(this.bookcaseToAvailableBooksBtn_Click);
      // 
      // bookcaseAvailableBooksLbl
      // 
      resources.ApplyResources(this.bookcaseAvailableBooksLbl, "bookcaseAvailableBooksLbl");
      this.bookcaseAvailableBooksLbl.Name = "bookcaseAvailableBooksLbl";
      // 
      // BookcaseToolWindow
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.bookcaseAvailableBooksLbl);
      this.Controls.Add(this.bookcaseActiveBooksLbl);
      this.Controls.Add(this.bookcaseToAvailableBooksBtn);
      this.Controls.Add(this.bookcaseActiveBooksLstBox);
      this.Controls.Add(this.bookcaseToActiveBooksBtn);
      this.Controls.Add(this.bookcaseUpBtn);
      this.Controls.Add(this.bookcaseAvailableBooksLstBox);
      this.Controls.Add(this.bookcaseDownBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BookcaseToolWindow";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.mbeToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.BookcaseToolWindow_MouseDoubleClick);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BookcaseToolWindow_KeyPress);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BookcaseToolWindow_FormClosing);
      this.Load += new System.EventHandler(this.BookcaseToolWindow_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
