/*
 * Keeps the program's list of user themes, which is built once from the theme files on disk and
 * then changed by create and rename requests. The single shared instance is made on first use, and
 * its constructor loads the list before anyone can read it. Loading first copies files from the
 * default themes folder into the themes folder, then scans that folder for XML files of the user
 * theme kind. Create and rename check the themes folder for a file with the wanted name and
 * extension, and report clashes or bad names to the user in message boxes.
 */
namespace TordaRa.Logic
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Collections;
    using System.Windows.Forms;
    using TordaRa.Data;
    using TordaRa.Properties;

    /// <summary>
    /// Only reachable through Instance, since the constructor is private.
    /// </summary>
    internal sealed class UserThemes
    {
        #region Singleton

        /// <summary>
        /// Lock object for the double-checked creation in Instance.
        /// </summary>
        private static readonly Object padlock = new Object();
        private static UserThemes instance = null;

        #endregion

        #region Private Field

        /// <summary>
        /// The live list of Theme objects: callers get this same list from Themes, so changes they
        /// make show here too.
        /// </summary>
        private ArrayList themes;
        /// <summary>
        /// Must be set before RenameTheme is called, which reads its FilePath and Name.
        /// </summary>
        private Theme selectedTheme;
        /// <summary>
        /// Stored flag only: nothing in this class reads it.
        /// </summary>
        private Boolean autoPlay;

        #endregion

        #region Internal Properties

        internal ArrayList Themes
        {
            get { return themes; }
        }

        internal Theme SelectedTheme
        {
            get { return selectedTheme; }
            set { selectedTheme = value; }
        }

        internal Boolean AutoPlay
        {
            get { return autoPlay; }
            set { autoPlay = value; }
        }

        #endregion

        #region Constructors

        private UserThemes()
        {
            themes = new ArrayList();
            LoadThemes();
        }

        #endregion

        #region Internal Properties

        internal static UserThemes Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists, and the inner check
                // stops a second thread that waited on the lock from making another one.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new UserThemes();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion

        #region Internal Methods

        internal void CreateTheme(String name)
        {
            // The folder is made if missing, so the GetFiles lookup below has a folder to search.
            DirectoryInfo dir = new DirectoryInfo(MbeSettings.ThemesDir);
            if (!dir.Exists)
            {
                dir.Create();
            }
            try
            {
                // The duplicate check looks at files on disk, not at the list: a theme added
                // earlier without a saved file does not block the same name.
                FileInfo[] fileInfo = dir.GetFiles(name + MbeSettings.MbtFileExtension);
                if (fileInfo.Length == 0)
                {
                    // The theme is only added to the list; this method writes no file itself.
                    Theme theme = new Theme(name);
                    themes.Add(theme);
                }
                else
                {
                    MessageBox.Show(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mAlreadyExistsThemeLong + " {0}", name),
                        Messages.mAlreadyExists,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (ArgumentException)
            {
                MessageBox.Show(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mInvalidFileNameLong + " {0}", name),
                    Messages.mInvalidFileName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        internal void RenameTheme(String name)
        {
            DirectoryInfo dir = new DirectoryInfo(MbeSettings.ThemesDir);
            if (!dir.Exists)
            {
                dir.Create();
            }
            try
            {
                // The new name is rejected when a file with that name and extension already
                // exists, including a theme's own file.
                FileInfo[] fileInfo = dir.GetFiles(name + MbeSettings.MbtFileExtension);
                if (fileInfo.Length == 0)
                {
                    FileInfo fileInfoNew = new FileInfo(selectedTheme.FilePath);
                    if (fileInfoNew.Exists)
                    {
                        // The target path is built by joining strings, so ThemesDir must already
                        // end with a path separator.
                        fileInfoNew.MoveTo(MbeSettings.ThemesDir + name + MbeSettings.MbtFileExtension);
                        foreach (Theme theme in themes)
                        {
                            // Every list entry whose name equals the selected theme's old name
                            // gets the new name and the moved file's path. If the old file is
                            // gone, nothing is renamed and no message is shown.
                            if (theme.Name == selectedTheme.Name)
                            {
                                theme.Name = name;
                                theme.FilePath = fileInfoNew.FullName;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(                    
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mAlreadyExistsThemeLong + " {0}", name),
                        Messages.mAlreadyExists,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (ArgumentException)
            {
                MessageBox.Show(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.mInvalidFileNameLong + " {0}", name),
                    Messages.mInvalidFileName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        #region Private Methods

        private void LoadThemes()
        {
            //copy themes from the old Themes folder to the themes directory
            DirectoryInfo dirInfoOld = new DirectoryInfo(MbeSettings.DefaultThemesDir);
            if (dirInfoOld.Exists)
            {
                FileInfo[] fileInfoOld = dirInfoOld.GetFiles();
                foreach (FileInfo file in fileInfoOld)
                {
                    try
                    {
                        // Overwrite is false, so a file already in the themes folder keeps its
                        // contents; the IOException this raises is ignored, as are all other copy
                        // failures, so each load just tries the copy again.
                        file.CopyTo(MbeSettings.ThemesDir + file.Name, false);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                    catch (PathTooLongException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }

            DirectoryInfo dir = new DirectoryInfo(MbeSettings.ThemesDir);
            if (dir.Exists)
            {
                FileInfo[] fileInfo = dir.GetFiles();
                foreach (FileInfo info in fileInfo)
                {
                    // Every file in the folder is opened, not only .mbt files. A file that can't
                    // be opened or parsed is passed by, and its stream is closed.
                    FileStream file = null;
                    try
                    {
                        file = new FileStream(info.FullName, FileMode.Open, FileAccess.Read);
                        XmlTextReader reader = new XmlTextReader(file);
                        // Stops the reader from resolving external resources such as DTDs named in
                        // a theme file.
                        reader.XmlResolver = null;
                        // IsStartElement skips to the first content node and checks that it is an
                        // element with the user theme title name.
                        if (reader.IsStartElement(MbeSettings.UserThemeXmlTitle))
                        {
                            // The theme name is the file name without its extension, for example
                            // Dark.mbt gives Dark.
                            String userDefinedName = info.Name.Remove(info.Name.Length - info.Extension.Length);
                            Theme theme = new Theme(userDefinedName);
                            themes.Add(theme);
                        }
                        reader.Close();
                        file.Close();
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
                        if (file != null)
                        {
                            file.Close();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
