using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using TordaRa.Properties;

namespace TordaRa.Data
{
    /// <summary>
    /// Singleton that holds the active books, searched in priority order, and the available ones.
    /// The lists are read from Books.xml when the instance is first created; books found in the
    /// Dictionaries folder that the file does not list are offered as NewBooks.
    /// </summary>
    internal sealed class Bookcase
    {
        private static Bookcase instance;
        private static readonly object padlock = new object();

        private ArrayList activeBooks = new ArrayList();
        private ArrayList availableBooks = new ArrayList();
        private ArrayList newBooks = new ArrayList();
        private Book selectedBook;

        private Bookcase()
        {
            LoadBooks();
            FindNewBooks();
        }

        internal static Bookcase Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new Bookcase();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Books that are searched, in priority order; each Priority is its index here.
        /// </summary>
        internal ArrayList ActiveBooks
        {
            get { return activeBooks; }
        }

        internal ArrayList AvailableBooks
        {
            get { return availableBooks; }
        }

        /// <summary>
        /// Books found in the Dictionaries folder and not listed in Books.xml yet.
        /// </summary>
        internal ArrayList NewBooks
        {
            get { return newBooks; }
        }

        internal Book SelectedBook
        {
            get { return selectedBook; }
            set { selectedBook = value; }
        }

        /// <summary>
        /// Moves the selected active book one place up (searched earlier) or down, and renumbers
        /// the priorities.
        /// </summary>
        internal void ChangePriority(bool up)
        {
            int position = activeBooks.IndexOf(selectedBook);
            int target = up ? position - 1 : position + 1;
            if (position >= 0 && target >= 0 && target < activeBooks.Count)
            {
                activeBooks.RemoveAt(position);
                activeBooks.Insert(target, selectedBook);
            }
            for (int i = 0; i < activeBooks.Count; i++)
            {
                ((Book)activeBooks[i]).Priority = (byte)i;
            }
        }

        internal void MoveToActiveBooks()
        {
            availableBooks.Remove(selectedBook);
            activeBooks.Add(selectedBook);
        }

        internal void MoveToAvailableBooks()
        {
            activeBooks.Remove(selectedBook);
            availableBooks.Add(selectedBook);
        }

        /// <summary>
        /// Finds the book whose name is the given book's opposite book name, active books first.
        /// </summary>
        internal Book FindOppositeBook(Book book)
        {
            foreach (ArrayList books in new ArrayList[] { activeBooks, availableBooks })
            {
                foreach (Book oppositeBook in books)
                {
                    if (!string.IsNullOrEmpty(book.OppositeBookName) && oppositeBook.Name == book.OppositeBookName)
                    {
                        return oppositeBook;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes both lists to Books.xml in the user settings folder.
        /// </summary>
        internal void SaveBooks()
        {
            Directory.CreateDirectory(MbeSettings.SettingsDir);
            XmlTextWriter xtw = new XmlTextWriter(MbeSettings.SettingsDir + MbeSettings.BooksFile, Encoding.UTF8);
            xtw.Formatting = Formatting.Indented;
            xtw.WriteStartDocument();
            xtw.WriteStartElement(MbeSettings.BookcaseXmlTitle);
            WriteBooks(xtw, MbeSettings.ActiveBooksXmlTitle, activeBooks);
            WriteBooks(xtw, MbeSettings.AvailableBooksXmlTitle, availableBooks);
            xtw.WriteEndElement();
            xtw.Close();
        }

        private static void WriteBooks(XmlTextWriter xtw, string listTitle, ArrayList books)
        {
            xtw.WriteStartElement(listTitle);
            foreach (Book book in books)
            {
                xtw.WriteStartElement(MbeSettings.BookXmlTitle);
                xtw.WriteElementString(MbeSettings.FilePathXmlTitle, book.FileName);
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();
        }

        /// <summary>
        /// Reads Books.xml from the user settings folder, else from the Settings folder. Listed
        /// books whose files are gone are left out.
        /// </summary>
        private void LoadBooks()
        {
            string filePath = MbeSettings.SettingsDir + MbeSettings.BooksFile;
            if (!File.Exists(filePath))
            {
                filePath = MbeSettings.SettingsDefaultDir + MbeSettings.BooksFile;
            }
            if (File.Exists(filePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(filePath);
                    ReadBooks(doc, MbeSettings.ActiveBooksXmlTitle, activeBooks);
                    ReadBooks(doc, MbeSettings.AvailableBooksXmlTitle, availableBooks);
                }
                catch (XmlException eX)
                {
                    activeBooks.Clear();
                    availableBooks.Clear();
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileDictionarySettingsLong + " {0}", eX.Message), Messages.mInvalidFile, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private static void ReadBooks(XmlDocument doc, string listTitle, ArrayList books)
        {
            foreach (XmlNode list in doc.GetElementsByTagName(listTitle))
            {
                foreach (XmlNode bookNode in list.ChildNodes)
                {
                    XmlNode filePathNode = bookNode[MbeSettings.FilePathXmlTitle];
                    Book book = filePathNode == null ? null : ReadBook(filePathNode.InnerText.Trim());
                    if (book != null)
                    {
                        book.Priority = (byte)books.Count;
                        books.Add(book);
                    }
                }
            }
        }

        /// <summary>
        /// Offers every book file of the Dictionaries folder that neither list holds.
        /// </summary>
        private void FindNewBooks()
        {
            DirectoryInfo di = new DirectoryInfo(MbeSettings.DictionariesDir);
            if (di.Exists)
            {
                FileInfo[] files = di.GetFiles("*.mbk");
                Array.Sort(files, delegate(FileInfo a, FileInfo b) { return string.CompareOrdinal(a.Name, b.Name); });
                foreach (FileInfo file in files)
                {
                    string filePath = MbeSettings.DictionariesDir + file.Name;
                    bool listed = false;
                    foreach (Book book in activeBooks)
                    {
                        listed |= book.FileName == filePath;
                    }
                    foreach (Book book in availableBooks)
                    {
                        listed |= book.FileName == filePath;
                    }
                    Book newBook = listed ? null : ReadBook(filePath);
                    if (newBook != null)
                    {
                        newBooks.Add(newBook);
                    }
                }
            }
        }

        /// <summary>
        /// Makes a book from its file: a user dictionary is named after its file, a book file
        /// gives its name, opposite book name and display flags in its header.
        /// </summary>
        private static Book ReadBook(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            Book book = new Book();
            book.FileName = filePath;
            if (Path.GetExtension(filePath) == MbeSettings.MbuFileExtension)
            {
                book.Name = Path.GetFileNameWithoutExtension(filePath);
                return book;
            }
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader reader = new BinaryReader(fileStream, Encoding.UTF8);
                reader.ReadInt32();
                book.Name = reader.ReadString();
                book.OppositeBookName = reader.ReadString();
                book.DisplayBlocks = reader.ReadBoolean();
                book.DisplayTopBlock = reader.ReadBoolean();
            }
            catch (IOException)
            {
                book = null;
            }
            finally
            {
                fileStream.Close();
            }
            return book;
        }
    }
}
