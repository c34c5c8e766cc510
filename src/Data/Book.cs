using System;
using System.Xml.Serialization;

namespace TordaRa.Data
{
    /// <summary>
    /// Represents a book.
    /// </summary>
    internal class Book
    {
        /// <summary>
        /// Initializes the book.
        /// </summary>
        public Book()
        { }

        /// <summary>
        /// Sets or retrieves book name.
        /// </summary>
        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Sets or retrieves book file name.
        /// </summary>
        internal string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }


        /// <summary>
        /// Gets book style sheet path and name.
        /// </summary>
        internal string GetStyleSheetFileName()
        {
            // Index 1 is the part after the first backslash or dot, so "Books\EnDe.mbk" gives
            // "EnDe.xsl". A FileName with neither a backslash nor a dot throws
            // IndexOutOfRangeException.
            string styleSheetFileName = fileName.Split(System.IO.Path.DirectorySeparatorChar, '.')[1];
                styleSheetFileName += ".xsl";
            return styleSheetFileName;
        }

        /// <summary>
        /// Gets book mini style sheet path and name.
        /// </summary>
        internal string GetMiniStyleSheetFileName()
        {
            string styleSheetFileName = fileName.Split(System.IO.Path.DirectorySeparatorChar, '.')[1];
            // Same split rule as above, so "Books\EnDe.mbk" gives "EnDeMini.xsl".
            styleSheetFileName += "Mini.xsl";
            return styleSheetFileName;
        }
       
        /// <summary>
        /// Sets or retrieves book priority in searching. Smaller priority is handled first.
        /// </summary>
        internal byte Priority
        {
            // Stored as a byte, so priorities range from 0 to 255.
            get { return priority; }
            set { priority = value; }
        }

        /// <summary>
        /// Sets or retrieves book oppposite book name (if exists) and used for oppolists.
        /// </summary>
        internal string OppositeBookName
        {
            get { return oppositeBookName; }
            set { oppositeBookName = value; }
        }

        /// <summary>
        /// Sets or retrieves a boolean value indicating if to display blocks.
        /// </summary>
        internal bool DisplayBlocks
        {
            get { return displayBlocks; }
            set { displayBlocks = value; }
        }

        public bool DisplayTopBlock
        {
            get { return displayTopBlock; }
            set { displayTopBlock = value; }
        }

        private string name;
        private string fileName;
        private byte priority;
        private string oppositeBookName;
        private bool displayBlocks;
        private bool displayTopBlock;
    }
}
