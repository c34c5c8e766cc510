using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using TordaRa.Properties;

namespace TordaRa.Data
{
    /// <summary>
    /// Represents a theme: a named list of keywords kept in a file (UserTheme root, one Keyword
    /// element with Index and BookFileName per keyword) in the themes folder.
    /// </summary>
    internal class Theme
    {
        /// <summary>
        /// Initializes the theme and writes its empty file if there is none yet, so the theme
        /// exists on disk from its creation on.
        /// </summary>
        internal Theme(string name)
        {
            this.name = name;
            this.filePath = MbeSettings.ThemesDir + name + MbeSettings.MbtFileExtension;
            if (!File.Exists(filePath))
            {
                SaveKeywords();
            }
        }

        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        internal string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// The keywords loaded by LoadKeywords, in their stored order until the Mix button
        /// reorders them; the file keeps the stored order.
        /// </summary>
        internal ArrayList UserThemeKeywords
        {
            get { return userThemeKeywords; }
        }

        /// <summary>
        /// Reads the keywords from the theme file.
        /// </summary>
        internal void LoadKeywords()
        {
            userThemeKeywords.Clear();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
                foreach (XmlNode node in doc.GetElementsByTagName(MbeSettings.KeywordXmlTitle))
                {
                    if (node[MbeSettings.IndexXmlTitle] != null && node[MbeSettings.BookFileNameXmlTitle] != null)
                    {
                        UserThemeKeyword keyword = new UserThemeKeyword();
                        keyword.Index = node[MbeSettings.IndexXmlTitle].InnerText;
                        keyword.BookFileName = node[MbeSettings.BookFileNameXmlTitle].InnerText;
                        userThemeKeywords.Add(keyword);
                    }
                }
            }
            catch (XmlException)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileThemeLong + " {0}", filePath), Messages.mInvalidFile,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            storedKeywords = new ArrayList(userThemeKeywords);
        }

        internal void AddCurrentKeyword(Keyword keyword)
        {
            AddKeyword(keyword.Title, keyword.KeywordBook.FileName);
        }

        internal void AddCurrentKeyword(UserKeyword keyword)
        {
            AddKeyword(keyword.Index, keyword.KeywordBook.FileName);
        }

        internal void RemoveKeyword(int index)
        {
            storedKeywords.Remove(userThemeKeywords[index]);
            userThemeKeywords.RemoveAt(index);
            SaveKeywords();
        }

        /// <summary>
        /// Adds a keyword that the theme does not hold yet and saves the theme, the new keyword
        /// after the stored ones.
        /// </summary>
        private void AddKeyword(string index, string bookFileName)
        {
            foreach (UserThemeKeyword keyword in userThemeKeywords)
            {
                if (keyword.Index == index && keyword.BookFileName == bookFileName)
                {
                    MessageBox.Show(Messages.mThemeKeywordAlreadyExists, Messages.mAlreadyExists,
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            UserThemeKeyword newKeyword = new UserThemeKeyword();
            newKeyword.Index = index;
            newKeyword.BookFileName = bookFileName;
            userThemeKeywords.Add(newKeyword);
            storedKeywords.Add(newKeyword);
            SaveKeywords();
        }

        private void SaveKeywords()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement(MbeSettings.UserThemeXmlTitle);
            foreach (UserThemeKeyword keyword in storedKeywords)
            {
                XmlElement node = doc.CreateElement(MbeSettings.KeywordXmlTitle);
                node.AppendChild(doc.CreateElement(MbeSettings.IndexXmlTitle)).InnerText = keyword.Index;
                node.AppendChild(doc.CreateElement(MbeSettings.BookFileNameXmlTitle)).InnerText = keyword.BookFileName;
                root.AppendChild(node);
            }
            doc.AppendChild(root);
            doc.Save(filePath);
        }

        private string name;
        private string filePath;
        private ArrayList userThemeKeywords = new ArrayList();
        private ArrayList storedKeywords = new ArrayList();
    }
}
