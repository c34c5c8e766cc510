using System.IO;
using System.Xml;

namespace TordaRa.Data
{
    /// <summary>
    /// Represents a user dictionary: an XML file (UserDictionary root, Language, Keyword elements
    /// with Index and Translation) in the user dictionaries folder.
    /// </summary>
    internal class UserDict
    {
        /// <summary>
        /// Initializes the dictionary and writes its empty file if there is none yet.
        /// </summary>
        internal UserDict(string name, string language)
        {
            this.name = name;
            this.language = language;
            this.filePath = MbeSettings.UserDictionariesDir + name + MbeSettings.MbuFileExtension;
            if (!File.Exists(filePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = doc.CreateElement(MbeSettings.UserDictionaryXmlTitle);
                root.AppendChild(doc.CreateElement(MbeSettings.LanguageXmlTitle)).InnerText = language;
                root.AppendChild(doc.CreateElement(MbeSettings.KeywordsXmlTitle));
                doc.AppendChild(root);
                doc.Save(filePath);
            }
        }

        internal string Name
        {
            get { return name; }
        }

        internal string Language
        {
            get { return language; }
        }

        internal string FilePath
        {
            get { return filePath; }
        }

        /// <summary>
        /// Sets or retrieves the keyword that EditKeyword changes.
        /// </summary>
        internal UserKeyword SelectedKeyword
        {
            get { return selectedKeyword; }
            set { selectedKeyword = value; }
        }

        /// <summary>
        /// Appends a keyword with its translation to the dictionary file.
        /// </summary>
        internal void AddKeyword(string index, string translation)
        {
            XmlDocument doc = Load();
            XmlNode keywords = doc.GetElementsByTagName(MbeSettings.KeywordsXmlTitle)[0] ?? doc.DocumentElement;
            XmlElement keyword = doc.CreateElement(MbeSettings.KeywordXmlTitle);
            keyword.AppendChild(doc.CreateElement(MbeSettings.IndexXmlTitle)).InnerText = index;
            keyword.AppendChild(doc.CreateElement(MbeSettings.TranslationXmlTitle)).InnerText = translation;
            keywords.AppendChild(keyword);
            doc.Save(filePath);
        }

        /// <summary>
        /// Gives the selected keyword a new index and translation in the dictionary file.
        /// </summary>
        internal void EditKeyword(string index, string translation)
        {
            XmlDocument doc = Load();
            foreach (XmlNode keyword in doc.GetElementsByTagName(MbeSettings.KeywordXmlTitle))
            {
                XmlNode indexNode = keyword[MbeSettings.IndexXmlTitle];
                XmlNode translationNode = keyword[MbeSettings.TranslationXmlTitle];
                if (indexNode != null && translationNode != null && selectedKeyword != null &&
                    indexNode.InnerText == selectedKeyword.Index && translationNode.InnerText == selectedKeyword.Translation)
                {
                    indexNode.InnerText = index;
                    translationNode.InnerText = translation;
                    selectedKeyword.Index = index;
                    selectedKeyword.Translation = translation;
                    doc.Save(filePath);
                    return;
                }
            }
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            return doc;
        }

        private string name;
        private string language;
        private string filePath;
        private UserKeyword selectedKeyword;
    }
}
