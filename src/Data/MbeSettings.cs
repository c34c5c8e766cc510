/*
 * Keeps the program's settings in one shared object and supplies the fixed names the rest of the
 * code uses: file names, folder paths, file extensions and XML element names. The first read of
 * Instance runs the private constructor. It creates the per-user folders, reads Settings.xml into
 * the fields, and then sets the thread's UI culture from the selected language. Other code reads
 * and changes the properties, and SaveSettings writes them back in the nested layout that
 * LoadSettings reads by tag name. The Load*Path methods each look for one media folder of a
 * dictionary in three places: a registry value, the Dictionaries folder under the current
 * directory, and then a scan of the drives. LoadAvailableLanguages fills the language list from
 * the same file in a separate pass.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using Microsoft.Win32;

using TordaRa.Properties;

namespace TordaRa.Data
{
    /// <summary>
    /// Represents a basic MbeSettings class.
    /// </summary>
    internal sealed class MbeSettings
    {
        /// <summary>
        /// The file names have no folder. They are joined to one of the folder fields below, which
        /// all end with a separator; for example, LoadSettings reads SettingsDir + SettingsFile.
        /// </summary>
        internal const string BooksFile = "Books.xml";
        internal const string BookLikeXslTemplateFile = "BookLikeTemplate.xsl";
        internal const string BookLikeXslMiniTemplateFile = "BookLikeMiniTemplate.xsl";
        internal const string CustomTemplateFile = "CustomTemplate.xsl";
        internal const string CustomMiniTemplateFile = "CustomMiniTemplate.xsl";
        internal const string SettingsFile = "Settings.xml";
        /// <summary>
        /// Relative path with no root. When used as it is, it resolves against the process's
        /// current directory, not against ApplicationDataFolder.
        /// </summary>
        internal static readonly string DictionariesDir = "Dictionaries" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Used on its own only as the fallback in LoadSettings and LoadAvailableLanguages. There
        /// it resolves as a relative "Settings" folder under the current directory. Joined to
        /// ApplicationDataFolder it gives SettingsDir.
        /// </summary>
        internal static readonly string SettingsDefaultDir = "Settings" + Path.DirectorySeparatorChar;
        internal static readonly string DefaultThemesDir = "Themes" + Path.DirectorySeparatorChar;
        /// <summary>
        /// All folder names end with the platform's separator, so file names are appended by plain
        /// concatenation. For example, SettingsDir + SettingsFile gives
        /// "...\Settings\Settings.xml" on Windows.
        /// </summary>
        internal static readonly string ApplicationDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Fraus", "alsaLin Explorer")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Static fields initialise in text order, so these depend on ApplicationDataFolder and the
        /// folder names being declared above them. The const names used here are compile-time
        /// values and are safe in any order.
        /// </summary>
        internal static readonly string SettingsDir = ApplicationDataFolder + SettingsDefaultDir;
        /// <summary>
        /// Like SettingsDir, each folder below is made by CreateCommonDirectories when the settings
        /// object is first built.
        /// </summary>
        internal static readonly string ThemesDir = ApplicationDataFolder + DefaultThemesDir;
        /// <summary>
        /// The folder name is written inline and ends with a separator, so file names can be
        /// appended to it directly.
        /// </summary>
        internal static readonly string TemporaryDir = ApplicationDataFolder + "Temporary Multimedia" + Path.DirectorySeparatorChar;
        /// <summary>
        /// UserDictionariesDirName is a const, so it has its value here even though it is declared
        /// further down.
        /// </summary>
        internal static readonly string UserDictionariesDir = ApplicationDataFolder + UserDictionariesDirName + Path.DirectorySeparatorChar;

        /// <summary>
        /// For the Load*Path methods, the .mbb name picks the registry subkey. The .mba, .mbi, .mbp
        /// and .mbv names are the metadata files that prove a folder holds audio, images,
        /// pronunciation or video.
        /// </summary>
        internal const string MbaFileExtension = ".mba";
        internal const string MbbFileExtension = ".mbb";
        internal const string MbiFileExtension = ".mbi";
        internal const string MbpFileExtension = ".mbp";
        internal const string MbtFileExtension = ".mbt";
        internal const string MbuFileExtension = ".mbu";
        internal const string MbvFileExtension = ".mbv";

        /// <summary>
        /// Folder name without a trailing separator; UserDictionariesDir adds one.
        /// </summary>
        internal const string UserDictionariesDirName = "User Dictionaries";

        //DefaultFont Setting
        internal static readonly FontFamily DefaultFont = new FontFamily(FontFamily.GenericSansSerif.Name);


        // Xml Titles
        internal const string BookcaseXmlTitle = "Bookcase";
        /// <summary>
        /// LoadSettings matches these names exactly and with case, through GetElementsByTagName or
        /// Name comparisons. Changing a value used there means files saved before the change lose
        /// that setting on the next load, and it falls back to its default.
        /// </summary>
        internal const string ActiveBooksXmlTitle = "ActiveBooks";
        internal const string AvailableBooksXmlTitle = "AvailableBooks";
        internal const string BookXmlTitle = "Book";
        internal const string FilePathXmlTitle = "FilePath";
        internal const string UserDictionariesXmlTitle = "UserDictionaries";
        internal const string UserDictionaryXmlTitle = "UserDictionary";
        internal const string LanguageXmlTitle = "Language";
        internal const string DictionariesXmlTitle = "Dictionaries";
        internal const string DescriptionXmlTitle = "Description";
        internal const string KeywordsXmlTitle = "Keywords";
        internal const string KeywordXmlTitle = "Keyword";
        internal const string IndexXmlTitle = "Index";
        internal const string TranslationXmlTitle = "Translation";
        internal const string SelectedLanguageXmlTitle = "SelectedLanguage";
        internal const string LanguageIdXmlTitle = "LanguageId";
        /// <summary>
        /// Name of the root element SaveSettings writes. LoadSettings searches by tag name at any
        /// depth, so it does not check the root.
        /// </summary>
        internal const string SettingsXmlTitle = "Settings";
        internal const string UserThemeXmlTitle = "UserTheme";
        internal const string BookFileNameXmlTitle = "BookFileName";
        internal const string LanguagesXmlTitle = "Languages";
        internal const string SearchingXmlTitle = "Searching";
        internal const string SearchSubstringsXmlTitle = "SearchSubstrings";
        internal const string ThemesSettingsXmlTitle = "Themes";
        internal const string AutoPlayIntervalXmlTitle = "AutoPlayInterval";
        internal const string PlayPronunciationAutomaticallyXmlTitle = "PlayPronunciationAutomatically";
        /// <summary>
        /// Name of the element holding the main window's layout, tree font size and splitter
        /// distance. LoadSettings reads only its first occurrence.
        /// </summary>
        internal const string TordaRaXmlTitle = "TordaRa";
        internal const string LayoutXmlTitle = "Layout";
        internal const string LocationXmlTitle = "Location"; 
        internal const string SizeXmlTitle = "Size";
        /// <summary>
        /// Element for the second, smaller window's layout and TopMost flag. Only its first
        /// occurrence is read.
        /// </summary>
        internal const string AlsaLinMiniXmlTitle = "AlsaLinMini";
        internal const string TopmostXmlTitle = "TopMost";
        internal const string TreeFntSizeXmlTitle = "TreeFontSize";
        internal const string SplitterDistanceXmlTitle = "SplitterDistance";
        /// <summary>
        /// Read into UserSerialFromFile and written from UserSerial, so a value saved in one
        /// session becomes UserSerialFromFile in the next.
        /// </summary>
        internal const string SerialXmlTitle = "SerialNumber";
        internal const string MaximizedXmlTitle = "Maximized";
        internal const string DisplayRightBlockXmlTitle = "DisplayRightBlock";
        internal const string DisplayMediaBlockXmlTitle = "DisplayMediaBlock";
        internal const string DisplayTranslationsBlockXmlTitle = "DisplayTranslationsBlock";
        internal const string DisplayPhrasesBlockXmlTitle = "DisplayPhrasesBlock";

        //Form information
        internal const float DefaultFontSize = 12.0f;

        //Image information
        internal const int ImageWhiteStripe = 25;

        //Image information for preview
        internal const int MaxThumbnailsHeight = 570;

        //Image information
        internal const int MaxImageWidth = 100;
        internal const int MaxImageHeight = 100;

        //Video information
        internal const int MaxVideoWidth = 300;
        internal const int MaxVideoHeight = 300;

        internal const int HistoryMax = 10;

        internal const string SupportMailSubject = "mBE2:";

        internal enum KeywordsType
        {
            Primary,
            Phrase,
            Translation,
            User,
            Amendment
        }

        //Last played multimedia
        internal enum LastPlayedType
        {
            Audio,
            Video
        }

        internal const int MaxMultimediaTitleLen = 12;

        /// <summary>
        /// Set once by the Instance getter. It stays null if the constructor throws, so the next
        /// access tries again.
        /// </summary>
        private static MbeSettings instance;
        /// <summary>
        /// Lock object used only by Instance, so at most one thread runs the constructor.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Shared character sets, handed out only through the Get* methods below, which return
        /// copies.
        /// </summary>
        private static char[] notNeededChars = new char[] { ' ', '(', ')', '=', '-', '{', '}', '\\', '*', '+', '.', ';', '?', '/', '<', '>', ',', '!' };
        /// <summary>
        /// The same as markedTrimChars plus the hyphen. notNeededChars also adds brackets, the full
        /// stop, question and exclamation marks, and angle brackets.
        /// </summary>
        private static char[] trimChars = new char[] { ' ', '=', '-', '{', '}', '\\', '*', '+', ';', '/', ',' };
        private static char[] markedTrimChars = new char[] { ' ', '=', '{', '}', '\\', '*', '+', ';', '/', ',' };

        /// <summary>
        /// Read when the instance is constructed, before the constructor body runs.
        /// Registry.GetValue returns the "" default when the value is missing but null when the key
        /// itself is missing, so these three can be null.
        /// </summary>
        private string userName = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Pelmetec\alsaLin Explorer\user", @"Name", "");
        private string userCompany = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Pelmetec\alsaLin Explorer\user", @"Company", "");
        private string userSerial = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Pelmetec\alsaLin Explorer\user", @"Serial", "");
        /// <summary>
        /// Stays empty unless the settings file holds a SerialNumber element.
        /// </summary>
        private string userSerialFromFile = "";
        /// <summary>
        /// Null until LoadSettings runs. After a normal return of LoadSettings it holds either a
        /// two-letter code from the file or the "cs" fallback.
        /// </summary>
        private string selectedLanguage;

        /// <summary>
        /// Holds Language objects. It stays empty until LoadAvailableLanguages runs, because the
        /// constructor does not call it.
        /// </summary>
        private ArrayList availableLanguages = new ArrayList();

        /// <summary>
        /// The initial values from here down are what the program uses when the settings file lacks
        /// the matching element, is missing, or stops parsing before reaching it.
        /// </summary>
        private bool searchAlwaysInSubstrings = true;
        /// <summary>
        /// LoadSettings accepts only values from 2 to 300 for this field, so a file value outside
        /// that range leaves it at 10.
        /// </summary>
        private int autoPlayInterval = 10;
        private bool playPronunciationAutomatically = false;

        private int tordaRaLocationX = 0;
        private int tordaRaLocationY = 0;
        private int tordaRaSizeWidth = 800;
        private int tordaRaSizeHeight = 600;
        private int mainSplitContainerSplitterDistance = 300;
        private int alsaLinMiniLocationX = 0;
        private int alsaLinMiniLocationY = 0;
        private int alsaLinMiniSizeWidth = 800;
        private int alsaLinMiniSizeHeight = 600;
        private bool miniTopmost = false;
        private float treeFntSize = 8.0f;

        /// <summary>
        /// Each of these is null until its Load*Path method runs. It is also null after that call
        /// if no location was found.
        /// </summary>
        private string imagesDir;
        private string audiosDir;
        private string videosDir;
        private string pronunciationDir;

        private bool mainWindowIsMaximized = false;

        private bool displayRightBlock = true;
        private bool displayMediaBlock = true;
        private bool displayTranslationsBlock = true;
        private bool displayPhrasesBlock = true;

        /// <summary>
        /// Only stored and returned here; nothing in this class reads it.
        /// </summary>
        private bool isRefreshOnly = false;

        /// <summary>
        /// Builds the single instance. Any failure it does not catch, such as an I/O error while
        /// reading the file, escapes to the first caller of Instance.
        /// </summary>
        private MbeSettings()
        {
            // Runs before LoadSettings, so the per-user Settings folder exists even on a first
            // start.
            CreateCommonDirectories();

            // May show a message box if the file does not parse. That happens during the first
            // read of Instance.
            LoadSettings();

            // SelectedLanguage is not null here, because every normal return from LoadSettings
            // sets it.
            if (!SelectedLanguage.Equals("default"))
            {
                // Changes only the UI culture of the thread that first read Instance.
                // CurrentCulture, which this class uses for number parsing and formatting, is left
                // as it is.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.SelectedLanguage);
            }
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the object exists, and the
        /// inner test stops a second thread that was waiting on the lock from building another one.
        /// </summary>
        internal static MbeSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new MbeSettings();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// DirectoryInfo.Create also makes any missing parent folders. The first call therefore
        /// creates ApplicationDataFolder as well.
        /// </summary>
        private static void CreateCommonDirectories()
        {
            DirectoryInfo dirInfo;
            dirInfo = new DirectoryInfo(SettingsDir);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            dirInfo = new DirectoryInfo(UserDictionariesDir);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            dirInfo = new DirectoryInfo(ThemesDir);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            dirInfo = new DirectoryInfo(TemporaryDir);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
        }

        /// <summary>
        /// Returns a copy each time, so a caller that changes its array cannot alter the shared set
        /// or what other callers get.
        /// </summary>
        internal static char[] GetNotNeededChars()
        {
            return (char[])notNeededChars.Clone();
        }

        internal static char[] GetTrimChars()
        {
            return (char[])trimChars.Clone();
        }

        internal static char[] GetMarkedTrimChars()
        {
            return (char[])markedTrimChars.Clone();
        }

        internal string UserName
        {
            get { return this.userName; }
        }

        internal string UserCompany
        {
            get { return this.userCompany; }
        }

        /// <summary>
        /// The setter lets other code replace the registry value. SaveSettings writes whatever this
        /// holds at the time.
        /// </summary>
        internal string UserSerial
        {
            set { this.userSerial = value; }
            get { return this.userSerial; }
        }

        /// <summary>
        /// Holds the SerialNumber text exactly as read, without trimming. It is empty when the file
        /// has no such element.
        /// </summary>
        internal string UserSerialFromFile
        {
            get { return this.userSerialFromFile; }
        }

        internal string SelectedLanguage
        {
            set { this.selectedLanguage = value; }
            get { return this.selectedLanguage; }
        }

        /// <summary>
        /// Returns the live list, not a copy. Adding to or clearing it changes what SaveSettings
        /// writes.
        /// </summary>
        internal ArrayList AvailableLanguages
        {
            get { return this.availableLanguages; }
        }

        internal bool SearchAlwaysInSubstrings
        {
            get { return this.searchAlwaysInSubstrings; }
            set { this.searchAlwaysInSubstrings = value; }
        }

        internal int AutoPlayInterval
        {
            get { return this.autoPlayInterval; }
            set { this.autoPlayInterval = value; }
        }

        internal bool PlayPronunciationAutomatically
        {
            get { return this.playPronunciationAutomatically; }
            set { this.playPronunciationAutomatically = value; }
        }

        internal int TordaRaLocationX
        {
            get { return this.tordaRaLocationX; }
            set { this.tordaRaLocationX = value; }
        }

        internal int TordaRaLocationY
        {
            get { return this.tordaRaLocationY; }
            set { this.tordaRaLocationY = value; }
        }

        internal int TordaRaSizeWidth
        {
            get { return this.tordaRaSizeWidth; }
            set { this.tordaRaSizeWidth = value; }
        }

        internal int TordaRaSizeHeight
        {
            get { return this.tordaRaSizeHeight; }
            set { this.tordaRaSizeHeight = value; }
        }

        internal int MainSplitContainerSplitterDistance
        {
            get { return this.mainSplitContainerSplitterDistance; }
            set { this.mainSplitContainerSplitterDistance = value; }
        }

        internal int AlsaLinMiniLocationX
        {
            get { return this.alsaLinMiniLocationX; }
            set { this.alsaLinMiniLocationX = value; }
        }

        internal int AlsaLinMiniLocationY
        {
            get { return this.alsaLinMiniLocationY; }
            set { this.alsaLinMiniLocationY = value; }
        }

        internal int AlsaLinMiniSizeWidth
        {
            get { return this.alsaLinMiniSizeWidth; }
            set { this.alsaLinMiniSizeWidth = value; }
        }

        internal int AlsaLinMiniSizeHeight
        {
            get { return this.alsaLinMiniSizeHeight; }
            set { this.alsaLinMiniSizeHeight = value; }
        }

        internal bool MiniTopmost
        {
            get { return this.miniTopmost; }
            set { this.miniTopmost = value; }
        }

        internal float TreeFntSize
        {
            set { this.treeFntSize = value; }
            get { return this.treeFntSize; }
        }

        /// <summary>
        /// Filled by LoadImagesPath. The path may or may not end with a separator, depending on
        /// which stage found it.
        /// </summary>
        internal string ImagesDir
        {
            get { return imagesDir; }
        }

        internal string AudiosDir
        {
            get { return audiosDir; }
        }

        internal string VideosDir
        {
            get { return videosDir; }
        }

        /// <summary>
        /// Set by LoadPronunciationPath. It is null if no stage found a folder.
        /// </summary>
        internal string PronunciationDir
        {
            get { return pronunciationDir; }
        }

        internal bool DisplayRightBlock
        {
            get { return this.displayRightBlock; }
            set { this.displayRightBlock = value; }
        }

        internal bool DisplayMediaBlock
        {
            get { return this.displayMediaBlock; }
            set { this.displayMediaBlock = value; }
        }

        internal bool DisplayTranslationsBlock
        {
            get { return this.displayTranslationsBlock; }
            set { this.displayTranslationsBlock = value; }
        }

        internal bool DisplayPhrasesBlock
        {
            get { return this.displayPhrasesBlock; }
            set { this.displayPhrasesBlock = value; }
        }

        internal bool MainWindowIsMaximized
        {
            get { return this.mainWindowIsMaximized; }
            set { this.mainWindowIsMaximized = value; }
        }

        internal bool IsRefreshOnly
        {
            get { return this.isRefreshOnly; }
            set { this.isRefreshOnly = value; }
        }

        /// <summary>
        /// Looks in three places in turn and leaves the first hit in imagesDir. Stage one is a
        /// registry value, checked only for the folder existing. Stage two is &lt;current
        /// directory&gt;\Dictionaries, which must hold &lt;sourceFile&gt;.mbi. Stage three is the
        /// same folder on each drive, which must also hold that file. For example, sourceFile "X"
        /// reads value "Images" under subkey "X.mbb", then checks "&lt;cwd&gt;\Dictionaries\X.mbi",
        /// then "C:\…\Dictionaries\X.mbi", then "D:\…", and so on.
        /// </summary>
        internal void LoadImagesPath(string sourceFile)
        {
            try
            {
                // An 8-byte pointer means a 64-bit process. Such a process reads the Wow6432Node
                // branch, where the registry keeps keys for 32-bit programs.
                if (IntPtr.Size == 8)
                {
                    // OpenSubKey returns null for a missing key, so a gap anywhere in this chain
                    // raises NullReferenceException on the next call. It is caught below and the
                    // search moves on to the file stages. A missing "Images" value gives null
                    // without an exception.
                    imagesDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Wow6432Node")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("alsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Images");
                }
                else
                {
                    imagesDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("alsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Images");
                }
            }
            catch (NullReferenceException)
            {
                imagesDir = null;
            }
            catch (System.Security.SecurityException)
            {
                imagesDir = null;
            }
            catch (ArgumentException)
            {
                imagesDir = null;
            }
            catch (ObjectDisposedException)
            {
                imagesDir = null;
            }
            // A registry path is kept only if the folder exists. Unlike the later stages, no .mbi
            // file is required inside it.
            if (!string.IsNullOrEmpty(imagesDir))
            {
                DirectoryInfo di = new DirectoryInfo(imagesDir);
                if (!di.Exists)
                {
                    imagesDir = null;
                }
            }
            if (string.IsNullOrEmpty(imagesDir))
            {
                // Stage two: a Dictionaries folder relative to the current directory, which can
                // differ from the program's own folder.
                imagesDir = Path.Combine(System.Environment.CurrentDirectory, "Dictionaries");
                FileInfo metadataFile = new FileInfo(Path.Combine(imagesDir, sourceFile + MbiFileExtension));
                if (!metadataFile.Exists)
                {
                    imagesDir = null;
                    // The scan tries each logical drive in the order Windows lists them and stops
                    // at the first one holding "<drive>alsaLin
                    // Explorer\Dictionaries\<sourceFile>.mbi". Reading a drive with no media can
                    // be slow, and A: and B: are skipped for that reason.
                    string[] allDrives = System.IO.Directory.GetLogicalDrives();
                    foreach (string drive in allDrives)
                    {
                        // GetLogicalDrives returns roots in the form "C:\", so these comparisons
                        // match only the A and B roots exactly.
                        if (drive != "A:\\" && drive != "B:\\")
                        {
                            imagesDir = Path.Combine(drive, Path.Combine("alsaLin Explorer", "Dictionaries"));
                            metadataFile = new FileInfo(Path.Combine(imagesDir, sourceFile + MbiFileExtension));
                            if (metadataFile.Exists)
                            {
                                // Returning here keeps the drive path that matched in imagesDir.
                                // If no drive matches, the loop ends with imagesDir null.
                                return;
                            }
                            else
                            {
                                imagesDir = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same three stages as LoadImagesPath, but it uses the registry value "Audios" and needs
        /// &lt;sourceFile&gt;.mba. The registry subkey is still named &lt;sourceFile&gt;.mbb.
        /// </summary>
        internal void LoadAudiosPath(string sourceFile)
        {
            try
            {
                // The 64-bit process reads the Wow6432Node branch. Both branches end with the
                // "Audios" value of the dictionary's subkey.
                if (IntPtr.Size == 8)
                {
                    audiosDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Wow6432Node")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("alsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Audios");
                }
                else
                {
                    audiosDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("AlsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Audios");
                }
            }
            catch (NullReferenceException)
            {
                audiosDir = null;
            }
            catch (System.Security.SecurityException)
            {
                audiosDir = null;
            }
            catch (ArgumentException)
            {
                audiosDir = null;
            }
            catch (ObjectDisposedException)
            {
                audiosDir = null;
            }
            // A registry folder that no longer exists is dropped. No metadata file is checked at
            // this stage.
            if (!string.IsNullOrEmpty(audiosDir))
            {
                DirectoryInfo di = new DirectoryInfo(audiosDir);
                if (!di.Exists)
                {
                    audiosDir = null;
                }
            }
            if (string.IsNullOrEmpty(audiosDir))
            {
                // Stage two: the path is kept only if the .mba file exists there.
                audiosDir = Path.Combine(System.Environment.CurrentDirectory, "Dictionaries");
                FileInfo metadataFile = new FileInfo(Path.Combine(audiosDir, sourceFile + MbaFileExtension));
                if (!metadataFile.Exists)
                {
                    audiosDir = null;
                    // Stage three: the first drive other than A and B that holds the .mba file in
                    // the program folder on its root wins.
                    string[] allDrives = System.IO.Directory.GetLogicalDrives();
                    foreach (string drive in allDrives)
                    {
                        if (drive != "A:\\" && drive != "B:\\")
                        {
                            audiosDir = Path.Combine(drive, Path.Combine("AlsaLin Explorer", "Dictionaries"));
                            metadataFile = new FileInfo(Path.Combine(audiosDir, sourceFile + MbaFileExtension));
                            if (metadataFile.Exists)
                            {
                                return;
                            }
                            else
                            {
                                audiosDir = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same three stages as LoadImagesPath, but it uses the registry value "Videos" and needs
        /// &lt;sourceFile&gt;.mbv. The registry subkey is still named &lt;sourceFile&gt;.mbb.
        /// </summary>
        internal void LoadVideosPath(string sourceFile)
        {
            try
            {
                // Chooses the registry branch by process bitness, as in the other Load*Path
                // methods.
                if (IntPtr.Size == 8)
                {
                    videosDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Wow6432Node")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("alsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Videos");
                }
                else
                {
                    videosDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("AlsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Videos");
                }
            }
            catch (NullReferenceException)
            {
                videosDir = null;
            }
            catch (System.Security.SecurityException)
            {
                videosDir = null;
            }
            catch (ArgumentException)
            {
                videosDir = null;
            }
            catch (ObjectDisposedException)
            {
                videosDir = null;
            }
            // A registry folder that no longer exists is dropped, so the search falls through to
            // the file stages.
            if (!string.IsNullOrEmpty(videosDir))
            {
                DirectoryInfo di = new DirectoryInfo(videosDir);
                if (!di.Exists)
                {
                    videosDir = null;
                }
            }
            if (string.IsNullOrEmpty(videosDir))
            {
                // Stage two: the Dictionaries folder under the current directory, kept only if it
                // holds the .mbv file.
                videosDir = Path.Combine(System.Environment.CurrentDirectory, "Dictionaries");
                FileInfo metadataFile = new FileInfo(Path.Combine(videosDir, sourceFile + MbvFileExtension));
                if (!metadataFile.Exists)
                {
                    videosDir = null;
                    // Stage three: each drive root except A and B, in the order returned. The
                    // first drive with the .mbv file wins.
                    string[] allDrives = System.IO.Directory.GetLogicalDrives();
                    foreach (string drive in allDrives)
                    {
                        if (drive != "A:\\" && drive != "B:\\")
                        {
                            videosDir = Path.Combine(drive, Path.Combine("AlsaLin Explorer", "Dictionaries"));
                            metadataFile = new FileInfo(Path.Combine(videosDir, sourceFile + MbvFileExtension));
                            if (metadataFile.Exists)
                            {
                                return;
                            }
                            else
                            {
                                videosDir = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same three-stage search as LoadImagesPath, but it uses registry value "Pronunciation"
        /// and checks for the .mbp metadata file.
        /// </summary>
        internal void LoadPronunciationPath(string sourceFile)
        {
            try
            {
                // Registry stage. A 64-bit process reads the Wow6432Node branch.
                if (IntPtr.Size == 8)
                {
                    pronunciationDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Wow6432Node")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("alsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Pronunciation");
                }
                else
                {
                    pronunciationDir = (string)Registry.LocalMachine
                        .OpenSubKey("SOFTWARE")
                        .OpenSubKey("Pelmetec")
                        .OpenSubKey("AlsaLin Explorer")
                        .OpenSubKey(DictionariesXmlTitle)
                        .OpenSubKey(sourceFile + MbbFileExtension)
                        .GetValue("Pronunciation");
                }
            }
            catch (NullReferenceException)
            {
                pronunciationDir = null;
            }
            catch (System.Security.SecurityException)
            {
                pronunciationDir = null;
            }
            catch (ArgumentException)
            {
                pronunciationDir = null;
            }
            catch (ObjectDisposedException)
            {
                pronunciationDir = null;
            }
            // As in the other Load*Path methods, a registry folder counts as found as long as it
            // exists.
            if (!string.IsNullOrEmpty(pronunciationDir))
            {
                DirectoryInfo di = new DirectoryInfo(pronunciationDir);
                if (!di.Exists)
                {
                    pronunciationDir = null;
                }
            }
            if (string.IsNullOrEmpty(pronunciationDir))
            {
                // Stage two: the Dictionaries folder under the current directory counts only if
                // the .mbp file is there.
                pronunciationDir = Path.Combine(System.Environment.CurrentDirectory, "Dictionaries");
                FileInfo metadataFile = new FileInfo(Path.Combine(pronunciationDir, sourceFile + MbpFileExtension));
                if (!metadataFile.Exists)
                {
                    pronunciationDir = null;
                    string[] allDrives = System.IO.Directory.GetLogicalDrives();
                    // The first drive holding the .mbp file wins. If none does, pronunciationDir
                    // stays null.
                    foreach (string drive in allDrives)
                    {
                        if (drive != "A:\\" && drive != "B:\\")
                        {
                            pronunciationDir = Path.Combine(drive, Path.Combine("AlsaLin Explorer", "Dictionaries"));
                            metadataFile = new FileInfo(Path.Combine(pronunciationDir, sourceFile + MbpFileExtension));
                            if (metadataFile.Exists)
                            {
                                return;
                            }
                            else
                            {
                                pronunciationDir = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads settings in a fixed order, and each value found overwrites a field's initial
        /// value. If an XmlException, FormatException or OverflowException stops the read part way,
        /// the fields set before that point keep their file values. The rest keep their defaults,
        /// and the catch below resets the language to "cs". Other exceptions, such as I/O errors,
        /// are not caught here.
        /// </summary>
        private void LoadSettings()
        {
            // The per-user file wins. The relative Settings folder under the current directory is
            // tried only when the per-user file is missing.
            string filePath = MbeSettings.SettingsDir + MbeSettings.SettingsFile;
            FileInfo fi = new FileInfo(filePath);
            if (!fi.Exists)
            {
                filePath = MbeSettings.SettingsDefaultDir + MbeSettings.SettingsFile;
            }
            fi = new FileInfo(filePath);
            // When neither file exists, only the language is set. Every other field keeps its
            // initial value.
            if (fi.Exists)
            {
                /*
                 *<Settings>
                 *    <SelectedLanguage>en</SelectedLanguage>
                 *    <Languages>
                 *        <LanguageId id = "en">english</LanguageId>
                 *        <LanguageId id = "cs">cesky</LanguageId>
                 *    </Languages>
                 */
                XmlDocument doc = new XmlDocument();
                try
                {
                    // Malformed XML throws XmlException here, before any field is changed.
                    doc.Load(filePath);

                    // GetElementsByTagName searches the whole document, so these elements are
                    // found wherever they are nested. When an element repeats, only the first
                    // counts.
                    XmlNodeList serialsNode = doc.GetElementsByTagName(MbeSettings.SerialXmlTitle);
                    if (serialsNode.Count > 0)
                    {
                        this.userSerialFromFile = serialsNode[0].InnerText;
                    }

                    XmlNodeList displayRightBlockNode = doc.GetElementsByTagName(MbeSettings.DisplayRightBlockXmlTitle);
                    if (displayRightBlockNode.Count > 0)
                    {
                        // The trimmed text is written back into the in-memory document only; the
                        // file is not changed. The exact, case-sensitive "True" and "False" match
                        // what bool.ToString writes in SaveSettings. Any other text, such as
                        // "true", leaves the default.
                        displayRightBlockNode[0].InnerText = displayRightBlockNode[0].InnerText.Trim();
                        if (displayRightBlockNode[0].InnerText.Equals("True"))
                        {
                            this.displayRightBlock = true;
                        }
                        if (displayRightBlockNode[0].InnerText.Equals("False"))
                        {
                            this.displayRightBlock = false;
                        }
                    }

                    // Same rule as the right-block flag: only exact "True" or "False" after
                    // trimming changes the field.
                    XmlNodeList displayMediaBlockNode = doc.GetElementsByTagName(MbeSettings.DisplayMediaBlockXmlTitle);
                    if (displayMediaBlockNode.Count > 0)
                    {
                        displayMediaBlockNode[0].InnerText = displayMediaBlockNode[0].InnerText.Trim();
                        if (displayMediaBlockNode[0].InnerText.Equals("True"))
                        {
                            this.displayMediaBlock = true;
                        }
                        if (displayMediaBlockNode[0].InnerText.Equals("False"))
                        {
                            this.displayMediaBlock = false;
                        }
                    }

                    // Same exact "True"/"False" rule as the other display flags.
                    XmlNodeList displayTranslationsBlockNode = doc.GetElementsByTagName(MbeSettings.DisplayTranslationsBlockXmlTitle);
                    if (displayTranslationsBlockNode.Count > 0)
                    {
                        displayTranslationsBlockNode[0].InnerText = displayTranslationsBlockNode[0].InnerText.Trim();
                        if (displayTranslationsBlockNode[0].InnerText.Equals("True"))
                        {
                            this.displayTranslationsBlock = true;
                        }
                        if (displayTranslationsBlockNode[0].InnerText.Equals("False"))
                        {
                            this.displayTranslationsBlock = false;
                        }
                    }

                    // Same exact "True"/"False" rule as the other display flags.
                    XmlNodeList displayPhrasesBlockNode = doc.GetElementsByTagName(MbeSettings.DisplayPhrasesBlockXmlTitle);
                    if (displayPhrasesBlockNode.Count > 0)
                    {
                        displayPhrasesBlockNode[0].InnerText = displayPhrasesBlockNode[0].InnerText.Trim();
                        if (displayPhrasesBlockNode[0].InnerText.Equals("True"))
                        {
                            this.displayPhrasesBlock = true;
                        }
                        if (displayPhrasesBlockNode[0].InnerText.Equals("False"))
                        {
                            this.displayPhrasesBlock = false;
                        }
                    }

                    // SaveSettings nests SelectedLanguage inside Languages/Language, and the
                    // search by tag name finds it there.
                    XmlNodeList selectedLanguageNode = doc.GetElementsByTagName(MbeSettings.SelectedLanguageXmlTitle);
                    if (selectedLanguageNode.Count > 0)
                    {
                        selectedLanguageNode[0].InnerText = selectedLanguageNode[0].InnerText.Trim();
                        // Only exactly two characters pass. For example, "en" is kept, but "en-US"
                        // throws XmlException. The catch below then resets the language to "cs",
                        // and every setting after this point keeps its default.
                        if (selectedLanguageNode[0].InnerText.Length == 2)
                        {
                            this.selectedLanguage = selectedLanguageNode[0].InnerText;
                        }
                        else
                        {
                            throw new XmlException(Messages.eInvalidSelectedLanguage);
                        }
                    }
                    else
                    {
                        // A file without SelectedLanguage gets the "cs" fallback, and reading goes
                        // on.
                        LoadDefaultLanguageSettings();
                    }

                    // Same exact "True"/"False" rule as the display flags.
                    XmlNodeList playPronunciationAutomaticallyNode = doc.GetElementsByTagName(MbeSettings.PlayPronunciationAutomaticallyXmlTitle);
                    if (playPronunciationAutomaticallyNode.Count > 0)
                    {
                        playPronunciationAutomaticallyNode[0].InnerText = playPronunciationAutomaticallyNode[0].InnerText.Trim();
                        if (playPronunciationAutomaticallyNode[0].InnerText.Equals("True"))
                        {
                            this.playPronunciationAutomatically = true;
                        }
                        if (playPronunciationAutomaticallyNode[0].InnerText.Equals("False"))
                        {
                            this.playPronunciationAutomatically = false;
                        }
                    }

                    // Same exact "True"/"False" rule as the display flags.
                    XmlNodeList searchSubstringsNode = doc.GetElementsByTagName(MbeSettings.SearchSubstringsXmlTitle);
                    if (searchSubstringsNode.Count > 0)
                    {
                        searchSubstringsNode[0].InnerText = searchSubstringsNode[0].InnerText.Trim();
                        if (searchSubstringsNode[0].InnerText.Equals("True"))
                        {
                            this.searchAlwaysInSubstrings = true;
                        }
                        if (searchSubstringsNode[0].InnerText.Equals("False"))
                        {
                            this.searchAlwaysInSubstrings = false;
                        }
                    }

                    XmlNodeList autoPlayIntervalNode = doc.GetElementsByTagName(MbeSettings.AutoPlayIntervalXmlTitle);
                    if (autoPlayIntervalNode.Count > 0)
                    {
                        autoPlayIntervalNode[0].InnerText = autoPlayIntervalNode[0].InnerText.Trim();
                        // Text that is not a number throws FormatException, and a value beyond the
                        // int range throws OverflowException; both are caught below. A number that
                        // parses but is outside 2–300, such as 1 or 500, is ignored, and the
                        // interval keeps its value of 10.
                        int interval = int.Parse(autoPlayIntervalNode[0].InnerText, CultureInfo.CurrentCulture);
                        if (interval >= 2 && interval <= 300)
                        {
                            this.autoPlayInterval = interval;
                        }
                    }

                    // The XmlNodeList indexer returns null for an empty list instead of throwing,
                    // so a file without a TordaRa element just skips this block.
                    XmlNode mainWindowNode = doc.GetElementsByTagName(MbeSettings.TordaRaXmlTitle)[0];
                    if (mainWindowNode != null)
                    {
                        XmlNode layoutNode = null;
                        // If the element holds more than one Layout child, the last one wins.
                        foreach (XmlNode childNode in mainWindowNode.ChildNodes)
                        {
                            if (childNode.Name == MbeSettings.LayoutXmlTitle)
                            {
                                layoutNode = childNode;
                            }
                        }
                        if (layoutNode != null)
                        {
                            foreach (XmlNode layoutChild in layoutNode.ChildNodes)
                            {
                                if (layoutChild.Name == MbeSettings.LocationXmlTitle)
                                {
                                    // Attribute names are matched exactly. A missing x or y leaves
                                    // that coordinate at its default. A value that does not parse
                                    // throws, which stops the whole read.
                                    foreach (XmlAttribute att in layoutChild.Attributes)
                                    {
                                        if (att.Name == "x")
                                        {
                                            this.tordaRaLocationX = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                        if (att.Name == "y")
                                        {
                                            this.tordaRaLocationY = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                    }
                                }
                                if (layoutChild.Name == MbeSettings.SizeXmlTitle)
                                {
                                    foreach (XmlAttribute att in layoutChild.Attributes)
                                    {
                                        if (att.Name == "width")
                                        {
                                            this.tordaRaSizeWidth = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                        if (att.Name == "height")
                                        {
                                            this.tordaRaSizeHeight = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                    }
                                }
                                // Unlike the top-level flags, this text is compared without
                                // trimming, so surrounding whitespace leaves the previous value.
                                if (layoutChild.Name == MbeSettings.MaximizedXmlTitle)
                                {
                                    if (layoutChild.InnerText.Equals("True"))
                                    {
                                        this.mainWindowIsMaximized = true;
                                    }
                                    if (layoutChild.InnerText.Equals("False"))
                                    {
                                        this.mainWindowIsMaximized = false;
                                    }
                                }
                            }
                        }

                        // Only a direct child of the main window element counts; a TreeFontSize
                        // nested deeper is ignored. SaveSettings and this read both use
                        // CurrentCulture, so the decimal separator follows the culture in effect
                        // when the file was written.
                        foreach (XmlNode node in mainWindowNode.ChildNodes)
                        {
                            if (node.Name == MbeSettings.TreeFntSizeXmlTitle)
                            {
                                this.treeFntSize = float.Parse(node.InnerText.Trim(), CultureInfo.CurrentCulture);
                            }
                        }

                        // Also read only as a direct child. A value that is not a number stops the
                        // read through the catch below.
                        foreach (XmlNode node in mainWindowNode.ChildNodes)
                        {
                            if (node.Name == MbeSettings.SplitterDistanceXmlTitle)
                            {
                                this.mainSplitContainerSplitterDistance = int.Parse(node.InnerText.Trim(), CultureInfo.CurrentCulture);
                            }
                        }
                    }

                    // Read the same way as the main window's element. This element has no
                    // Maximized entry.
                    XmlNode miniWindowNode = doc.GetElementsByTagName(MbeSettings.AlsaLinMiniXmlTitle)[0];
                    if (miniWindowNode != null)
                    {
                        XmlNode layoutNode = null;
                        foreach (XmlNode childNode in miniWindowNode.ChildNodes)
                        {
                            if (childNode.Name == MbeSettings.LayoutXmlTitle)
                            {
                                layoutNode = childNode;
                            }
                        }
                        if (layoutNode != null)
                        {
                            // Location and Size are read as for the main window. A missing
                            // attribute keeps its default.
                            foreach (XmlNode layoutChild in layoutNode.ChildNodes)
                            {
                                if (layoutChild.Name == MbeSettings.LocationXmlTitle)
                                {
                                    foreach (XmlAttribute att in layoutChild.Attributes)
                                    {
                                        if (att.Name == "x")
                                        {
                                            this.alsaLinMiniLocationX = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                        if (att.Name == "y")
                                        {
                                            this.alsaLinMiniLocationY = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                    }
                                }
                                if (layoutChild.Name == MbeSettings.SizeXmlTitle)
                                {
                                    foreach (XmlAttribute att in layoutChild.Attributes)
                                    {
                                        if (att.Name == "width")
                                        {
                                            this.alsaLinMiniSizeWidth = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                        if (att.Name == "height")
                                        {
                                            this.alsaLinMiniSizeHeight = int.Parse(att.Value, CultureInfo.CurrentCulture);
                                        }
                                    }
                                }
                            }
                        }

                        foreach (XmlNode node in miniWindowNode.ChildNodes)
                        {
                            if (node.Name == MbeSettings.TopmostXmlTitle)
                            {
                                // bool.Parse ignores case and surrounding whitespace, so "true" is
                                // accepted here, unlike the other flags. Text such as "yes" throws
                                // FormatException and stops the read.
                                this.miniTopmost = bool.Parse(node.InnerText.Trim());
                            }
                        }
                    }
                }
                catch (Exception eX) when (eX is XmlException || eX is FormatException || eX is OverflowException)
                {
                    // Shows the parser's message, or that of a number or flag that doesn't parse,
                    // and resets only the language. Values read before the error are kept.
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileSettingsLong + " {0}", eX.Message), Messages.mInvalidFile, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    LoadDefaultLanguageSettings();
                }
            }
            else
            {
                LoadDefaultLanguageSettings();
            }
        }

        /// <summary>
        /// Fallback language when the settings file is missing or invalid, or names no language.
        /// Note that the default list of available languages holds only "en".
        /// </summary>
        private void LoadDefaultLanguageSettings()
        {
            // Called on every fallback path in LoadSettings, so the language is never left null
            // after a normal return.
            this.selectedLanguage = "cs"; //"cs" or "en"
        }

        /// <summary>
        /// Reads the same file, with the same per-user-first order as LoadSettings, into
        /// availableLanguages. The list is cleared only after the XML has loaded. When a file is
        /// missing or malformed, "en" is added instead.
        /// </summary>
        internal void LoadAvailableLanguages()
        {
            string filePath = MbeSettings.SettingsDir + MbeSettings.SettingsFile;
            FileInfo fi = new FileInfo(filePath);
            if (!fi.Exists)
            {
                filePath = MbeSettings.SettingsDefaultDir + MbeSettings.SettingsFile;
            }
            fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(filePath);
                    //Fill Available Languages
                    this.availableLanguages.Clear();
                    // Every LanguageId element anywhere in the document counts, in document order.
                    XmlNodeList langsList = doc.GetElementsByTagName(MbeSettings.LanguageIdXmlTitle);
                    foreach (XmlNode node in langsList)
                    {
                        // The first attribute is taken as the id, whatever its name. Only a
                        // two-letter value is accepted; any other length throws XmlException,
                        // which is caught below.
                        if (node.Attributes[0].Value.Length == 2)
                        {
                            Language lang = new Language();
                            lang.languageId = node.Attributes[0].Value;
                            lang.languageName = node.InnerText;
                            this.availableLanguages.Add(lang);
                        }
                        else
                        {
                            // Languages added before the bad entry stay in the list, and the catch
                            // then adds "en" after them.
                            throw new XmlException(Messages.eInvalidSelectedLanguage);
                        }
                    }
                }
                catch (XmlException eX)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileSettingsLong + " {0}", eX.Message), Messages.mInvalidFile, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // Only an XmlException is caught here; other failures escape to the caller.
                    LoadDefaultAvailableLanguagesSettings();
                }
            }
            else
            {
                LoadDefaultAvailableLanguagesSettings();
            }
        }

        /// <summary>
        /// Adds to the list without clearing it first.
        /// </summary>
        private void LoadDefaultAvailableLanguagesSettings()
        {
            Language lang = new Language();
            lang.languageId = "en";
            lang.languageName = "english";
            this.availableLanguages.Add(lang);
        }

        /// <summary>
        /// Rewrites the per-user settings file from scratch. The serial and the four display flags
        /// come from MbeApp.settings; the other values come from this instance's fields. The loader
        /// reads most elements by tag name, so their nesting can change. TreeFontSize,
        /// SplitterDistance, Layout and TopMost must stay direct children of their window element,
        /// because LoadSettings looks for them only there.
        /// </summary>
        internal void SaveSettings()
        {
            FileStream fs = null;

            string filePath = MbeSettings.SettingsDir + MbeSettings.SettingsFile;
            try
            {
                // Makes the folder if it is missing; otherwise this call does nothing.
                System.IO.Directory.CreateDirectory(MbeSettings.SettingsDir);

                // FileMode.Create truncates an existing file. If writing fails after this line,
                // the previous settings are already gone.
                fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);

                // The stream above has already created the file, so this check finds it.
                FileInfo fi = new FileInfo(filePath);

                if (fi.Exists)
                {
                    // Formatting is left at its default, so the whole document is written without
                    // line breaks or indentation.
                    XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.UTF8);

                    // Primary Element begins the document
                    xtw.WriteStartDocument();

                    xtw.WriteStartElement(MbeSettings.SettingsXmlTitle);

                    // Written from UserSerial, so the next LoadSettings reads it into
                    // UserSerialFromFile.
                    xtw.WriteElementString(MbeSettings.SerialXmlTitle, MbeApp.settings.UserSerial);

                    // bool.ToString gives "True" or "False", which are the exact strings the
                    // loader compares against.
                    xtw.WriteElementString(MbeSettings.DisplayRightBlockXmlTitle, MbeApp.settings.DisplayRightBlock.ToString());
                    xtw.WriteElementString(MbeSettings.DisplayMediaBlockXmlTitle, MbeApp.settings.DisplayMediaBlock.ToString());
                    xtw.WriteElementString(MbeSettings.DisplayTranslationsBlockXmlTitle, MbeApp.settings.DisplayTranslationsBlock.ToString());
                    xtw.WriteElementString(MbeSettings.DisplayPhrasesBlockXmlTitle, MbeApp.settings.DisplayPhrasesBlock.ToString());

                    // This element holds the LanguageId entries and a nested
                    // Language/SelectedLanguage pair. If LoadAvailableLanguages never ran, it
                    // holds only the selected language.
                    xtw.WriteStartElement(MbeSettings.LanguagesXmlTitle);
                    foreach (Language lang in this.availableLanguages)
                    {
                        xtw.WriteStartElement(MbeSettings.LanguageIdXmlTitle);
                        xtw.WriteAttributeString("id", lang.languageId);
                        xtw.WriteString(lang.languageName.Trim());
                        xtw.WriteEndElement();
                    }

                    xtw.WriteStartElement(MbeSettings.LanguageXmlTitle);
                    // Written even when it is the "cs" fallback. The next load then reads it back
                    // like any other two-letter code.
                    xtw.WriteElementString(MbeSettings.SelectedLanguageXmlTitle, selectedLanguage);
                    xtw.WriteEndElement();

                    // Closes the Languages element.
                    xtw.WriteEndElement();

                    xtw.WriteElementString(MbeSettings.PlayPronunciationAutomaticallyXmlTitle, this.playPronunciationAutomatically.ToString());

                    xtw.WriteStartElement(MbeSettings.SearchingXmlTitle);
                    xtw.WriteElementString(MbeSettings.SearchSubstringsXmlTitle, this.searchAlwaysInSubstrings.ToString());
                    xtw.WriteEndElement();

                    xtw.WriteStartElement(MbeSettings.ThemesSettingsXmlTitle);
                    // Written inside a Themes element, and still found by the loader's tag-name
                    // search. A value outside 2–300 would be saved but ignored on the next load.
                    xtw.WriteElementString(MbeSettings.AutoPlayIntervalXmlTitle, this.autoPlayInterval.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteEndElement();


                    // Opens the main window's element, which stays open until the end element
                    // after SplitterDistance.
                    xtw.WriteStartElement(MbeSettings.TordaRaXmlTitle);

                    xtw.WriteStartElement(MbeSettings.LayoutXmlTitle);
                    xtw.WriteStartElement(MbeSettings.LocationXmlTitle);
                    // Written with CurrentCulture, and LoadSettings parses with the same culture.
                    xtw.WriteAttributeString("x", tordaRaLocationX.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteAttributeString("y", tordaRaLocationY.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteEndElement();
                    xtw.WriteStartElement(MbeSettings.SizeXmlTitle);
                    xtw.WriteAttributeString("width", tordaRaSizeWidth.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteAttributeString("height", tordaRaSizeHeight.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteEndElement();
                    // Written inside Layout, which is the only place the loader looks for it.
                    xtw.WriteElementString(MbeSettings.MaximizedXmlTitle, this.mainWindowIsMaximized.ToString());
                    // Closes Layout, so the next two entries become direct children of the main
                    // window element, as the loader needs.
                    xtw.WriteEndElement();

                    // A float in CurrentCulture format. For example, 8.5 is written with a comma
                    // under a culture that uses a comma as its decimal separator.
                    xtw.WriteElementString(MbeSettings.TreeFntSizeXmlTitle, this.treeFntSize.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteElementString(MbeSettings.SplitterDistanceXmlTitle, this.mainSplitContainerSplitterDistance.ToString(CultureInfo.CurrentCulture));

                    // Closes the main window's element.
                    xtw.WriteEndElement();

                    // The smaller window gets only Layout with Location and Size, then TopMost; it
                    // has no Maximized entry.
                    xtw.WriteStartElement(MbeSettings.AlsaLinMiniXmlTitle);

                    xtw.WriteStartElement(MbeSettings.LayoutXmlTitle);
                    xtw.WriteStartElement(MbeSettings.LocationXmlTitle);
                    xtw.WriteAttributeString("x", alsaLinMiniLocationX.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteAttributeString("y", alsaLinMiniLocationY.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteEndElement();
                    xtw.WriteStartElement(MbeSettings.SizeXmlTitle);
                    xtw.WriteAttributeString("width", alsaLinMiniSizeWidth.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteAttributeString("height", alsaLinMiniSizeHeight.ToString(CultureInfo.CurrentCulture));
                    xtw.WriteEndElement();
                    // Closes this Layout, so TopMost lands as a direct child of the window
                    // element.
                    xtw.WriteEndElement();

                    // TopMost is written after the Layout element, inside AlsaLinMini.
                    xtw.WriteElementString(MbeSettings.TopmostXmlTitle, this.miniTopmost.ToString());

                    // Closes the smaller window's element.
                    xtw.WriteEndElement();
                    // Closes the root Settings element.
                    xtw.WriteEndElement();

                    // Closing the writer ends the document and also closes the underlying stream.
                    xtw.Close();
                }
            }
            catch (ApplicationException)
            {
            }
            finally
            {
                // Runs even when writing fails, so the file handle is released. fs is still null
                // when the folder or the file could not be made, and that error goes on.
                if (fs != null)
                {
                    // When xtw.Close has already closed the stream, this second Close does
                    // nothing.
                    fs.Close();
                }
            }
        }
    }
}
