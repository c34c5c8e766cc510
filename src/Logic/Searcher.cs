using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TordaRa.Data;

namespace TordaRa.Logic
{
    /// <summary>
    /// Base of the main and mini window searchers. It looks the searched text up in the indexes of
    /// the active books, in priority order, and in the active user dictionaries (.mbu).
    /// </summary>
    /// <remarks>
    /// A book file starts with its index directory position; the directory lists each index (type,
    /// language, first block, block count); an index block of 16384 bytes holds a record count and
    /// records (title, data position, data length) sorted by <see cref="SortKey"/>. The layout is
    /// written out in full at the top of stubs/BookMaker/BookMaker.cs.
    /// </remarks>
    internal class Searcher
    {
        /// <summary>
        /// Size of one index block in bytes.
        /// </summary>
        private const int BlockSize = 16384;

        protected string searchedKeyword;
        protected string wholeSearchedKeyword;
        protected bool removeDiacritics;
        protected bool searchInSubstrings;
        protected Keyword currentKeyword;
        protected UserKeyword currentUserKeyword;
        protected Form mainFrm;
        protected FileStream fs;
        protected ArrayList indexesTypeData = new ArrayList();
        protected IndexTypeData currentIndexTypeData;
        private string displayedKeywordPrimary = "";

        internal event EventHandler<DataToDisplayEventArgs> DataToDisplay;
        internal event EventHandler<DataToVisualizeEventArgs> DataToVisualize;
        internal event EventHandler<UserDataToVisualizeEventArgs> UserDataToVisualize;
        internal event EventHandler<DataToVisualizeEventArgs> MiniDataToVisualize;
        internal event EventHandler<UserDataToVisualizeEventArgs> UserMiniDataToVisualize;

        /// <summary>
        /// Sets or retrieves the displayed dictionary keyword; setting one clears the displayed
        /// user dictionary keyword.
        /// </summary>
        internal Keyword CurrentKeyword
        {
            get { return currentKeyword; }
            set
            {
                currentKeyword = value;
                if (value != null)
                {
                    currentUserKeyword = null;
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the displayed user dictionary keyword; setting one clears the
        /// displayed dictionary keyword.
        /// </summary>
        internal UserKeyword CurrentUserKeyword
        {
            get { return currentUserKeyword; }
            set
            {
                currentUserKeyword = value;
                if (value != null)
                {
                    currentKeyword = null;
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the headword of the displayed entry, which replaces '~' in its texts.
        /// </summary>
        internal string DisplayedKeywordPrimary
        {
            get { return displayedKeywordPrimary; }
            set { displayedKeywordPrimary = value; }
        }

        /// <summary>
        /// Gives the key the index records are sorted by: the text without diacritics, lower case.
        /// </summary>
        internal static string SortKey(string text)
        {
            StringBuilder key = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    key.Append(c);
                }
            }
            return key.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Reads the index directory of the book opened in fs into indexesTypeData.
        /// </summary>
        protected void IndexesStartPosition()
        {
            BinaryReader reader = new BinaryReader(fs, Encoding.UTF8);
            fs.Seek(0, SeekOrigin.Begin);
            fs.Seek(reader.ReadInt32(), SeekOrigin.Begin);
            indexesTypeData = new ArrayList();
            for (int count = reader.ReadInt32(); count > 0; count--)
            {
                IndexTypeData itd = new IndexTypeData();
                itd.indexType = reader.ReadString();
                itd.indexLanguage = reader.ReadString();
                itd.indexCurrentBlock = reader.ReadInt32();
                itd.indexBlocksCount = reader.ReadInt32();
                indexesTypeData.Add(itd);
            }
        }

        /// <summary>
        /// Binary-searches the blocks of an index by their first key and gives the last block whose
        /// first key sorts before the searched keyword (the first block if there is none), where
        /// the records equal to it begin.
        /// </summary>
        protected int FindBlock(int firstBlock, int blockCount)
        {
            BinaryReader reader = new BinaryReader(fs, Encoding.UTF8);
            string key = SortKey(searchedKeyword);
            int found = firstBlock;
            int low = firstBlock;
            int high = firstBlock + blockCount - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                fs.Seek((long)middle * BlockSize, SeekOrigin.Begin);
                if (reader.ReadInt32() > 0 && string.CompareOrdinal(SortKey(reader.ReadString()), key) < 0)
                {
                    found = middle;
                    low = middle + 1;
                }
                else
                {
                    high = middle - 1;
                }
            }
            return found;
        }

        /// <summary>
        /// Reads the records of currentIndexTypeData from the given block on and gives those that
        /// match the searched keyword, up to the first title past those that start with it. A
        /// substring search reads the whole index from its first block.
        /// </summary>
        protected ArrayList FindIndex(Book book, int block, int firstBlock)
        {
            ArrayList found = new ArrayList();
            BinaryReader reader = new BinaryReader(fs, Encoding.UTF8);
            string key = SortKey(searchedKeyword);
            if (searchInSubstrings)
            {
                block = firstBlock;
            }
            for (; block < firstBlock + currentIndexTypeData.indexBlocksCount; block++)
            {
                fs.Seek((long)block * BlockSize, SeekOrigin.Begin);
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    Keyword keyword = ReadRecord(reader, book);
                    string titleKey = SortKey(keyword.Title);
                    if (!searchInSubstrings && string.CompareOrdinal(titleKey, key) > 0 && !titleKey.StartsWith(key, StringComparison.Ordinal))
                    {
                        return found;
                    }
                    if (IsMatch(keyword.Title))
                    {
                        found.Add(keyword);
                    }
                }
            }
            return found;
        }

        internal ArrayList PrimarySearch()
        {
            return IndexSearch(null, MbeSettings.KeywordsType.Primary);
        }

        internal ArrayList PhraseSearch()
        {
            return IndexSearch(null, MbeSettings.KeywordsType.Phrase);
        }

        internal ArrayList TranslationSearch()
        {
            return IndexSearch(null, MbeSettings.KeywordsType.Translation);
        }

        internal ArrayList AmendmentSearch()
        {
            return IndexSearch(null, MbeSettings.KeywordsType.Amendment);
        }

        /// <summary>
        /// Searches the keywords of the active user dictionaries.
        /// </summary>
        internal ArrayList UserDictionariesSearch()
        {
            ArrayList found = new ArrayList();
            foreach (Book book in MbeApp.bookcase.ActiveBooks)
            {
                if (IsUserDictionary(book))
                {
                    found.AddRange(UserDictionarySearch(book));
                }
            }
            return found;
        }

        /// <summary>
        /// Moves the current keyword, or the current user keyword, to the next headword of its book
        /// or user dictionary.
        /// </summary>
        internal void FindNext()
        {
            MoveToNeighbour(1);
        }

        /// <summary>
        /// Moves the current keyword, or the current user keyword, to the previous headword.
        /// </summary>
        internal void FindBefore()
        {
            MoveToNeighbour(-1);
        }

        /// <summary>
        /// Looks the text up in one book (its headwords first, then its other indexes) and shows
        /// the first hit.
        /// </summary>
        /// <returns>True when the text was found.</returns>
        internal bool FindAnyInCurrentBook(Book book, string text)
        {
            string savedSearchedKeyword = this.searchedKeyword;
            bool savedRemoveDiacritics = removeDiacritics;
            this.searchedKeyword = text;
            ArrayList found = new ArrayList();
            for (int pass = 0; pass < 2 && found.Count == 0; pass++)
            {
                removeDiacritics = pass == 1;
                if (IsUserDictionary(book))
                {
                    found = UserDictionarySearch(book);
                }
                else
                {
                    foreach (MbeSettings.KeywordsType type in new MbeSettings.KeywordsType[] {
                        MbeSettings.KeywordsType.Primary, MbeSettings.KeywordsType.Phrase,
                        MbeSettings.KeywordsType.Translation, MbeSettings.KeywordsType.Amendment })
                    {
                        if (found.Count == 0)
                        {
                            found = IndexSearch(book, type);
                        }
                    }
                }
            }
            this.searchedKeyword = savedSearchedKeyword;
            removeDiacritics = savedRemoveDiacritics;
            if (found.Count == 0)
            {
                return false;
            }
            currentKeyword = found[0] as Keyword;
            currentUserKeyword = found[0] as UserKeyword;
            if (currentKeyword != null)
            {
                DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(currentKeyword, null, null);
                if (this is MiniSearcher)
                {
                    OnMiniDataToVisualize(d);
                }
                else
                {
                    OnDataToVisualize(d);
                }
            }
            else
            {
                UserDataToVisualizeEventArgs d = new UserDataToVisualizeEventArgs(currentUserKeyword);
                if (this is MiniSearcher)
                {
                    OnUserMiniDataToVisualize(d);
                }
                else
                {
                    OnUserDataToVisualize(d);
                }
            }
            return true;
        }

        /// <summary>
        /// Raises DataToDisplay on the thread of mainFrm, whose controls it fills.
        /// </summary>
        protected void OnDataToDisplay(DataToDisplayEventArgs e)
        {
            InvokeOnMainFrm(DataToDisplay, e);
        }

        /// <summary>
        /// Raises DataToDisplay on the calling thread.
        /// </summary>
        protected void OnDataToDisplayWithoutInvoke(DataToDisplayEventArgs e)
        {
            if (DataToDisplay != null)
            {
                DataToDisplay(this, e);
            }
        }

        protected void OnDataToVisualize(DataToVisualizeEventArgs e)
        {
            InvokeOnMainFrm(DataToVisualize, e);
        }

        protected void OnUserDataToVisualize(UserDataToVisualizeEventArgs e)
        {
            InvokeOnMainFrm(UserDataToVisualize, e);
        }

        protected void OnMiniDataToVisualize(DataToVisualizeEventArgs e)
        {
            if (MiniDataToVisualize != null)
            {
                MiniDataToVisualize(this, e);
            }
        }

        protected void OnUserMiniDataToVisualize(UserDataToVisualizeEventArgs e)
        {
            if (UserMiniDataToVisualize != null)
            {
                UserMiniDataToVisualize(this, e);
            }
        }

        /// <summary>
        /// Calls the handlers on mainFrm's thread when the search runs on another one.
        /// </summary>
        private void InvokeOnMainFrm<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler == null)
            {
                return;
            }
            if (mainFrm != null && mainFrm.InvokeRequired)
            {
                mainFrm.Invoke(handler, this, e);
            }
            else
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Searches one index type of the given book, or of every active book when book is null.
        /// </summary>
        private ArrayList IndexSearch(Book book, MbeSettings.KeywordsType type)
        {
            ArrayList found = new ArrayList();
            if (string.IsNullOrEmpty(searchedKeyword))
            {
                return found;
            }
            string indexType = type.ToString().ToLowerInvariant();
            foreach (Book activeBook in (book == null ? MbeApp.bookcase.ActiveBooks : new ArrayList(new Book[] { book })))
            {
                if (IsUserDictionary(activeBook) || !File.Exists(activeBook.FileName))
                {
                    continue;
                }
                fs = new FileStream(activeBook.FileName, FileMode.Open, FileAccess.Read);
                try
                {
                    IndexesStartPosition();
                    foreach (IndexTypeData itd in indexesTypeData)
                    {
                        if (itd.indexType == indexType && itd.indexBlocksCount > 0)
                        {
                            currentIndexTypeData = itd;
                            found.AddRange(FindIndex(activeBook, FindBlock(itd.indexCurrentBlock, itd.indexBlocksCount), itd.indexCurrentBlock));
                        }
                    }
                }
                catch (IOException)
                {
                    // A damaged book file adds nothing.
                }
                finally
                {
                    fs.Close();
                }
            }
            return found;
        }

        private ArrayList UserDictionarySearch(Book book)
        {
            ArrayList found = new ArrayList();
            ArrayList keywords = null;
            if (!string.IsNullOrEmpty(searchedKeyword) && File.Exists(book.FileName))
            {
                UserKeyword dictionary = new UserKeyword();
                dictionary.KeywordBook = book;
                keywords = UserDictionaries.UserKeywordListLoad(dictionary);
            }
            if (keywords != null)
            {
                foreach (UserKeyword keyword in keywords)
                {
                    if (IsMatch(keyword.Index))
                    {
                        found.Add(keyword);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Compares a title with the searched keyword, ignoring case, and diacritics when
        /// removeDiacritics is set, with or without the not needed characters at the title's end
        /// (the window trims them from the searched text, so "geogr" finds "geogr."). A substring
        /// search takes the titles that contain the keyword and are not equal to it.
        /// </summary>
        private bool IsMatch(string title)
        {
            string titleKey = SortKey(title);
            string key = SortKey(searchedKeyword);
            if (searchInSubstrings)
            {
                return titleKey != key && (removeDiacritics ? titleKey.Contains(key) :
                    title.ToLowerInvariant().Contains(searchedKeyword.ToLowerInvariant()));
            }
            string trimmed = title.TrimEnd(MbeSettings.GetNotNeededChars());
            return removeDiacritics ? titleKey == key || SortKey(trimmed) == key :
                string.Compare(title, searchedKeyword, true, CultureInfo.InvariantCulture) == 0 ||
                string.Compare(trimmed, searchedKeyword, true, CultureInfo.InvariantCulture) == 0;
        }

        private void MoveToNeighbour(int step)
        {
            ArrayList keywords = null;
            int position = -1;
            if (currentKeyword != null && File.Exists(currentKeyword.KeywordBook.FileName))
            {
                keywords = ReadIndex(currentKeyword.KeywordBook, MbeSettings.KeywordsType.Primary);
                for (int i = keywords.Count - 1; i >= 0; i--)
                {
                    Keyword keyword = (Keyword)keywords[i];
                    if (keyword.DataPos == currentKeyword.DataPos && (position == -1 || keyword.Title == currentKeyword.Title))
                    {
                        position = i;
                    }
                }
            }
            else if (currentUserKeyword != null)
            {
                keywords = UserDictionaries.UserKeywordListLoad(currentUserKeyword);
                if (keywords != null)
                {
                    keywords.Sort();
                    for (int i = keywords.Count - 1; i >= 0; i--)
                    {
                        if (((UserKeyword)keywords[i]).Index == currentUserKeyword.Index)
                        {
                            position = i;
                        }
                    }
                }
            }
            if (position != -1 && position + step >= 0 && position + step < keywords.Count)
            {
                if (currentKeyword != null)
                {
                    currentKeyword = (Keyword)keywords[position + step];
                }
                else
                {
                    currentUserKeyword = (UserKeyword)keywords[position + step];
                }
            }
        }

        /// <summary>
        /// Reads every record of one index type of a book, in index order.
        /// </summary>
        private ArrayList ReadIndex(Book book, MbeSettings.KeywordsType type)
        {
            ArrayList keywords = new ArrayList();
            fs = new FileStream(book.FileName, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader reader = new BinaryReader(fs, Encoding.UTF8);
                IndexesStartPosition();
                foreach (IndexTypeData itd in indexesTypeData)
                {
                    if (itd.indexType == type.ToString().ToLowerInvariant())
                    {
                        for (int block = itd.indexCurrentBlock; block < itd.indexCurrentBlock + itd.indexBlocksCount; block++)
                        {
                            fs.Seek((long)block * BlockSize, SeekOrigin.Begin);
                            for (int count = reader.ReadInt32(); count > 0; count--)
                            {
                                keywords.Add(ReadRecord(reader, book));
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
                // A damaged book file gives the records read so far.
            }
            finally
            {
                fs.Close();
            }
            return keywords;
        }

        private static Keyword ReadRecord(BinaryReader reader, Book book)
        {
            Keyword keyword = new Keyword();
            keyword.Title = reader.ReadString();
            keyword.DataPos = reader.ReadInt64();
            keyword.DataLen = reader.ReadInt64();
            keyword.KeywordBook = book;
            return keyword;
        }

        private static bool IsUserDictionary(Book book)
        {
            return Path.GetExtension(book.FileName) == MbeSettings.MbuFileExtension;
        }
    }
}
