/*
 * Keeps one shared list of user dictionaries, built once from the files in the user dictionaries
 * folder. For each file it reads the dictionary's language and takes the name from the file name.
 * New dictionaries are added to the same list, and a Book is handed back for the caller to use. A
 * separate static helper loads every index/translation pair from the file of a keyword's book. Any
 * failure is either shown to the user in a message box and reported as null, or the file is
 * skipped.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using TordaRa.Data;
using TordaRa.Properties;

namespace TordaRa.Logic
{
    /// <summary>
    /// Trida reprezentujici seznam uzivatelskych slovniku
    /// </summary>
    /// <remarks>
    /// Singleton, pri vytvoreni nacte slovniky. 
    /// Instance se ziskava pres <c>Instance</c>.
    /// </remarks>
    internal sealed class UserDictionaries
    {
        /// <summary>
        /// Lock object that lets only one thread at a time build the instance inside Instance.
        /// </summary>
        private static readonly Object padlock = new Object();

        /// <summary>
        /// Holds UserDict objects, both those loaded at start-up and those added by
        /// CreateDictionary.
        /// </summary>
        private ArrayList dictionaries;
        private UserDict selectedUserDictionary;
        /// <summary>
        /// Created lazily on the first read of Instance and kept for the life of the process.
        /// </summary>
        private static UserDictionaries instance;

        internal ArrayList Dictionaries
        {
            get { return this.dictionaries; }
        }

        /// <value>Vrací právě vybraný uživatelský slovník</value>
        internal UserDict SelectedUserDictionary
        {
            get { return selectedUserDictionary; }
            set { this.selectedUserDictionary = value; }
        }

        /// <summary>
        /// Privátní konstruktor volaný z metody <code>Instance</code>
        /// </summary>
        private UserDictionaries()
        {
            this.dictionaries = new ArrayList();
            this.LoadDictionaries();
        }

        /// <value>Poskytuje instanci objektu</value>
        internal static UserDictionaries Instance
        {
            // Double-checked locking: the outer null test skips the lock once the instance exists.
            // The inner test stops a second thread that was waiting on the lock from building
            // another one.
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new UserDictionaries();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Metoda slouží k vytvoření nové knihy uživ. slovníků
        /// </summary>
        /// <param name="name">Název knihy</param>
        /// <param name="language">Jazyk</param>
        /// <returns>Book</returns>
        internal Book CreateDictionary(String name, String language)
        {
            // The folder is created on demand, so the first dictionary can be made even when the
            // folder does not exist yet.
            DirectoryInfo di = new DirectoryInfo(MbeSettings.UserDictionariesDir);
            if (!di.Exists)
            {
                di.Create();
            }
            try
            {
                // The dictionary name plus the extension is used as the search pattern. Exactly
                // one file of that name means the dictionary already exists. For example, with
                // name "abc", an existing "abc" file with the extension leads to the message and
                // null.
                FileInfo[] fi = di.GetFiles(name + MbeSettings.MbuFileExtension);
                if (fi.Length == 0)
                {
                    UserDict dictionary = new UserDict(name, language);
                    // The new dictionary joins the shared list straight away, so later readers of
                    // Dictionaries see it without a reload.
                    this.dictionaries.Add(dictionary);

                    Book book = new Book();
                    book.Name = name;
                    // The Book's FileName comes from the UserDict, so it points to the same path
                    // that the dictionary object uses.
                    book.FileName = dictionary.FilePath;

                    return book;
                }
                else
                {
                    // The message is the long localized text, a space, then the name the user
                    // entered.
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Messages.mAlreadyExistsDictionaryLong + " {0}", name), Messages.mAlreadyExists,
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return null;
                }
            }
            catch (ArgumentException)
            {
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileNameLong + " {0}", name), 
                    Messages.mInvalidFileName, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return null;
            }
        }

        /// <summary>
        /// Metoda slouží k načítání jednotlivých slovníků do seznamu
        /// </summary>
        private void LoadDictionaries()
        {
            XmlTextReader reader;
            String language;

            DirectoryInfo di = new DirectoryInfo(MbeSettings.UserDictionariesDir);
            if (di.Exists)
            {
                // ukldaní slovníků do pole uživatelských slovníků
                FileInfo[] fi = di.GetFiles();
                foreach (FileInfo nextFile in fi)
                {
                    // načtení názvu slovníku
                    language = null;
                    // A file that can't be opened or parsed is passed by, and its stream is closed.
                    FileStream fStream = null;
                    try
                    {
                        fStream = new FileStream(nextFile.FullName, FileMode.Open, FileAccess.Read);
                        reader = new XmlTextReader(fStream);
                        reader.XmlResolver = null;

                        if (reader.IsStartElement(MbeSettings.UserDictionaryXmlTitle))
                        {
                            // Reading stops at the first language element, so later elements of
                            // the file are never parsed. If there is no language element, the
                            // whole file is read and language stays null.
                            while (reader.Read())
                            {
                                if (reader.MoveToContent() == XmlNodeType.Element && reader.Name == MbeSettings.LanguageXmlTitle)
                                {
                                    language = reader.ReadElementString();
                                    break;
                                }
                            }

                            // The extension is cut off the file name, so for "abc" plus an
                            // extension the dictionary is named "abc".
                            String name = nextFile.Name.Remove(nextFile.Name.Length - nextFile.Extension.Length);
                            if (!String.IsNullOrEmpty(language))
                            {
                                UserDict dictionary = new UserDict(name, language);
                                this.dictionaries.Add(dictionary);
                            }
                        }
                        reader.Close();
                        fStream.Close();
                    }
                    catch (XmlException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    finally
                    {
                        if (fStream != null)
                        {
                            fStream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Přiřadí pole uživatelských hesel ve slovníku typu ArrayList
        /// </summary>
        /// <param name="currentUserKeyword">Uživatelské heslo</param>
        /// <returns>Pole uživatelských hesel typu ArrayList</returns>
        internal static ArrayList UserKeywordListLoad(UserKeyword currentUserKeyword)
        {
            ArrayList userKeywords = new ArrayList();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                if (currentUserKeyword != null)
                {
                    // The whole file of the given keyword's book is loaded. The keyword itself
                    // only decides which book file is read.
                    doc.Load(currentUserKeyword.KeywordBook.FileName);

                    // načtení jednotlivých slov do pole
                    XmlNodeList keywords = doc.GetElementsByTagName(MbeSettings.KeywordXmlTitle);

                    foreach (XmlNode nextKeyword in keywords)
                    {
                        UserKeyword uk = new UserKeyword();
                        XmlNodeList childsKeyword = nextKeyword.ChildNodes;
                        foreach (XmlNode parameter in childsKeyword)
                        {
                            if (parameter.NodeType == XmlNodeType.Element && parameter.Name.Equals(MbeSettings.IndexXmlTitle))
                            {
                                // The index is set on the same object that a Translation child
                                // adds to the list. So an Index element found after the
                                // Translation still ends up on the listed entry.
                                uk.Index = parameter.InnerText;
                            }
                            if (parameter.NodeType == XmlNodeType.Element && parameter.Name.Equals(MbeSettings.TranslationXmlTitle))
                            {
                                uk.Translation = parameter.InnerText;
                                uk.KeywordBook = currentUserKeyword.KeywordBook;
                                // Adding happens on Translation, so a keyword element with an
                                // Index but no Translation gives no entry.
                                userKeywords.Add(uk);
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
                // The message names the book file that failed to parse. A null result, not an
                // empty list, tells the caller the file could not be read.
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileUserDictionaryLong + " {0}", currentUserKeyword.KeywordBook.FileName), Messages.mInvalidFile,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return null;
            }
            return userKeywords;
        }
    }
}
