namespace TordaRa.Data
{
    /// <summary>
    /// Represents one record of a book index: a headword, phrase, translation, amendment or media
    /// file name, and the place of its data in the book file.
    /// </summary>
    internal class Keyword
    {
        /// <summary>
        /// Sets or retrieves the title the record is listed under.
        /// </summary>
        internal string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Sets or retrieves the book the record belongs to.
        /// </summary>
        internal Book KeywordBook
        {
            get { return keywordBook; }
            set { keywordBook = value; }
        }

        /// <summary>
        /// Sets or retrieves the byte position of the record's data in the book file.
        /// </summary>
        internal long DataPos
        {
            get { return dataPos; }
            set { dataPos = value; }
        }

        /// <summary>
        /// Sets or retrieves the length of the record's data in bytes.
        /// </summary>
        internal long DataLen
        {
            get { return dataLen; }
            set { dataLen = value; }
        }

        private string title;
        private Book keywordBook;
        private long dataPos;
        private long dataLen;
    }
}
