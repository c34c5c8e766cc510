using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using TordaRa.Data;
using TordaRa.Properties;

namespace TordaRa.Logic
{
    /// <summary>
    /// Edits the layout of a book's stylesheet: the style of its left block and of the media,
    /// translations and phrases blocks of its right block (the elements whose id is
    /// LEFT-BLOCK, MEDIA-BLOCK, TRANSLATIONS-BLOCK and PHRASES-BLOCK).
    /// </summary>
    internal class XSLStylesheet
    {
        private const string LeftBlockId = "LEFT-BLOCK";
        private const string MediaBlockId = "MEDIA-BLOCK";
        private const string TranslationsBlockId = "TRANSLATIONS-BLOCK";
        private const string PhrasesBlockId = "PHRASES-BLOCK";

        private XmlDocument stylesheet;
        private byte explorerLeftBlockWidth = 68;
        private byte explorerMediaBlockWidth = 100;
        private byte explorerTranslationsBlockWidth = 100;
        private byte explorerPhrasesBlockWidth = 100;
        private string explorerLeftBlockPackageStyle = "";
        private string explorerMediaBlockPackageStyle = "";
        private string explorerTranslationsBlockPackageStyle = "";
        private string explorerPhrasesBlockPackageStyle = "";

        /// <summary>
        /// Width of the left block in percent: 68 beside the right block, 100 without it.
        /// </summary>
        internal byte ExplorerLeftBlockWidth
        {
            get { return explorerLeftBlockWidth; }
            set { explorerLeftBlockWidth = value; }
        }

        /// <summary>
        /// Width of the media block in percent of the right block: 100 shown, 0 hidden.
        /// </summary>
        internal byte ExplorerMediaBlockWidth
        {
            get { return explorerMediaBlockWidth; }
            set { explorerMediaBlockWidth = value; }
        }

        internal byte ExplorerTranslationsBlockWidth
        {
            get { return explorerTranslationsBlockWidth; }
            set { explorerTranslationsBlockWidth = value; }
        }

        internal byte ExplorerPhrasesBlockWidth
        {
            get { return explorerPhrasesBlockWidth; }
            set { explorerPhrasesBlockWidth = value; }
        }

        /// <summary>
        /// Style text of the left block in the loaded stylesheet.
        /// </summary>
        internal string ExplorerLeftBlockPackageStyle
        {
            get { return explorerLeftBlockPackageStyle; }
            set { explorerLeftBlockPackageStyle = value; }
        }

        internal string ExplorerMediaBlockPackageStyle
        {
            get { return explorerMediaBlockPackageStyle; }
            set { explorerMediaBlockPackageStyle = value; }
        }

        internal string ExplorerTranslationsBlockPackageStyle
        {
            get { return explorerTranslationsBlockPackageStyle; }
            set { explorerTranslationsBlockPackageStyle = value; }
        }

        internal string ExplorerPhrasesBlockPackageStyle
        {
            get { return explorerPhrasesBlockPackageStyle; }
            set { explorerPhrasesBlockPackageStyle = value; }
        }

        /// <summary>
        /// Sets the width of a style text to the given percent, replacing the width it has or
        /// adding one. For example "float:left;width:68%;" with "100" gives
        /// "float:left;width:100%;".
        /// </summary>
        internal static string ReplaceOrAddWidth(string style, string width)
        {
            if (Regex.IsMatch(style, "(^|;)\\s*width\\s*:[^;]*"))
            {
                return Regex.Replace(style, "(^|;)(\\s*width\\s*:)[^;]*", "${1}${2}" + width + "%");
            }
            if (style.Length > 0 && !style.EndsWith(";"))
            {
                style += ";";
            }
            return style + "width:" + width + "%;";
        }

        /// <summary>
        /// Loads a stylesheet the way the entry display looks for it: the copy in the user
        /// settings folder, else the one in the Settings folder, else BookLikeTemplate.xsl; then
        /// reads the styles and widths of its blocks.
        /// </summary>
        internal void LoadXslStylesheet(string fileName)
        {
            string filePath = MbeSettings.SettingsDir + fileName;
            if (!File.Exists(filePath))
            {
                filePath = MbeSettings.SettingsDefaultDir + fileName;
            }
            if (!File.Exists(filePath))
            {
                filePath = MbeSettings.SettingsDefaultDir + MbeSettings.BookLikeXslTemplateFile;
            }
            stylesheet = new XmlDocument();
            stylesheet.XmlResolver = null;
            try
            {
                stylesheet.Load(filePath);
            }
            catch (XmlException)
            {
                stylesheet = null;
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Messages.mInvalidFileStylesheetLong + " {0}", filePath), Messages.mInvalidFile,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            explorerLeftBlockPackageStyle = GetStyle(LeftBlockId);
            explorerMediaBlockPackageStyle = GetStyle(MediaBlockId);
            explorerTranslationsBlockPackageStyle = GetStyle(TranslationsBlockId);
            explorerPhrasesBlockPackageStyle = GetStyle(PhrasesBlockId);
            explorerLeftBlockWidth = GetWidth(explorerLeftBlockPackageStyle, 68);
            explorerMediaBlockWidth = GetWidth(explorerMediaBlockPackageStyle, 100);
            explorerTranslationsBlockWidth = GetWidth(explorerTranslationsBlockPackageStyle, 100);
            explorerPhrasesBlockWidth = GetWidth(explorerPhrasesBlockPackageStyle, 100);
        }

        /// <summary>
        /// Writes the block styles into the loaded stylesheet and saves it into the user settings
        /// folder under the given name, where the entry display looks first.
        /// </summary>
        internal void SaveStylesheets(string fileName)
        {
            if (stylesheet == null)
            {
                return;
            }
            SetStyle(LeftBlockId, explorerLeftBlockPackageStyle);
            SetStyle(MediaBlockId, explorerMediaBlockPackageStyle);
            SetStyle(TranslationsBlockId, explorerTranslationsBlockPackageStyle);
            SetStyle(PhrasesBlockId, explorerPhrasesBlockPackageStyle);
            Directory.CreateDirectory(MbeSettings.SettingsDir);
            stylesheet.Save(MbeSettings.SettingsDir + fileName);
        }

        private XmlElement FindBlock(string id)
        {
            return stylesheet.SelectSingleNode("//*[@id='" + id + "']") as XmlElement;
        }

        private string GetStyle(string id)
        {
            XmlElement block = FindBlock(id);
            return block == null ? "" : block.GetAttribute("style");
        }

        private void SetStyle(string id, string style)
        {
            XmlElement block = FindBlock(id);
            if (block != null)
            {
                block.SetAttribute("style", style);
            }
        }

        private static byte GetWidth(string style, byte defaultWidth)
        {
            Match width = Regex.Match(style, "(^|;)\\s*width\\s*:\\s*([0-9]+)\\s*%");
            return width.Success ? byte.Parse(width.Groups[2].Value, CultureInfo.InvariantCulture) : defaultWidth;
        }
    }
}
