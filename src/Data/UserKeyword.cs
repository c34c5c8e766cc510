/*
 * Represents a user keyword with its index text, translation and associated Book, all freely
 * settable; sorting compares only the index, ignoring case under the current culture.
 */
using System;

namespace TordaRa.Data
    {
    internal class UserKeyword : IComparable
        {
        string index;

        string translation;

        Book keywordBook;

        internal string Index
            {
            get
                {
                return index;
                }

                set
                {
                index = value;
                }
            }

        internal string Translation
            {
            get
                {
                return translation;
                }

                set
                {
                translation = value;
                }
            }

        internal Book KeywordBook
            {
            get
                {
                return keywordBook;
                }

                set
                {
                keywordBook = value;
                }
            }

        /// <summary>
        /// Translation and book play no part: "apple" and "APPLE" return 0, and "apple" against
        /// "Banana" returns a negative number because case is ignored.
        /// </summary>
        public int CompareTo(object obj)
            {
            UserKeyword o = obj as UserKeyword;

            return String.Compare(this.index, o.Index, true,
                System.Globalization.CultureInfo.CurrentCulture);
            }
        }
    }
