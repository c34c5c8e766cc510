using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using TordaRa.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TordaRa.Tests
{
    /// <summary>
    /// The folder the program runs in (Settings/, ViewerData/ and Dictionaries/ with the sample
    /// books from stubs/BookMaker) and a user settings folder of its own, set up once before the
    /// program's singletons are first touched. Books.xml lists both books as active.
    /// </summary>
    internal static class World
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "tordara-tests-" + Guid.NewGuid().ToString("N"));
        internal static readonly string Work = Path.Combine(Root, "work");

        static World()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            SetUp();
        }

        /// <summary>
        /// Kept apart from the static constructor: Mono may run the program's type initializers
        /// when it compiles a method that names them, which must come after the variable is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetUp()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string folder in new string[] { "Settings", "ViewerData" })
            {
                Directory.CreateDirectory(Path.Combine(Work, folder));
                foreach (string file in Directory.GetFiles(Path.Combine(baseDir, folder)))
                {
                    File.Copy(file, Path.Combine(Work, folder, Path.GetFileName(file)));
                }
            }
            string books = baseDir;
            while (!Directory.Exists(Path.Combine(books, "stubs", "books")))
            {
                books = Path.GetDirectoryName(books);
            }
            // The sound device stand-in, so that pronunciations play to nothing here.
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", "/usr/share/alsa/alsa.conf:" + Path.Combine(books, "stubs", "alsa", "asound.conf"));
            books = Path.Combine(books, "stubs", "books");
            BookMaker.Make(Path.Combine(books, "EnCs01.txt"), Path.Combine(Work, "Dictionaries"));
            BookMaker.Make(Path.Combine(books, "CsEn01.txt"), Path.Combine(Work, "Dictionaries"));
            Environment.CurrentDirectory = Work;
            Directory.CreateDirectory(MbeSettings.SettingsDir);
            WriteBooksXml(EnCs01, CsEn01);
        }

        /// <summary>
        /// Touching World sets it up; each test class calls this first.
        /// </summary>
        internal static void Ensure()
        {
        }

        internal static string EnCs01
        {
            get { return Path.Combine("Dictionaries", "EnCs01.mbk"); }
        }

        internal static string CsEn01
        {
            get { return Path.Combine("Dictionaries", "CsEn01.mbk"); }
        }

        internal static void WriteBooksXml(params string[] activeBooks)
        {
            string books = "";
            foreach (string book in activeBooks)
            {
                books += "<Book><FilePath>" + book + "</FilePath></Book>";
            }
            File.WriteAllText(MbeSettings.SettingsDir + MbeSettings.BooksFile,
                "<Bookcase><ActiveBooks>" + books + "</ActiveBooks><AvailableBooks/></Bookcase>");
        }

        /// <summary>
        /// The active book of the given file.
        /// </summary>
        internal static Book Book(string fileName)
        {
            foreach (Book book in MbeApp.bookcase.ActiveBooks)
            {
                if (book.FileName == fileName)
                {
                    return book;
                }
            }
            throw new InvalidOperationException(fileName + " is not active");
        }

        /// <summary>
        /// Runs the action while a timer on this thread calls tick, as a user would answer the
        /// windows the action opens.
        /// </summary>
        private static void WithTimer(EventHandler tick, Action action)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += tick;
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs the action and closes the message box it shows, giving that box's caption (null
        /// when none was shown).
        /// </summary>
        internal static string CloseMessageBox(Action action)
        {
            return AnswerMessageBox(null, action);
        }

        /// <summary>
        /// Runs the action and answers the message box it shows with the button of the given text
        /// (closes it when that is null), giving the box's caption.
        /// </summary>
        internal static string AnswerMessageBox(string button, Action action)
        {
            string caption = null;
            WithTimer(delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name.Contains("MessageBox") && caption == null)
                    {
                        caption = form.Text;
                        foreach (Control control in form.Controls)
                        {
                            if (control is Button && control.Text.Replace("&", "") == button)
                            {
                                ((Button)control).PerformClick();
                            }
                        }
                        form.Close();
                        break;
                    }
                }
            }, action);
            return caption;
        }

        /// <summary>
        /// Gives a private field of the object.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Calls a private method of the object, as its event would.
        /// </summary>
        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Runs the test on a main window built as Program builds it (not shown, so its Load and
        /// licence check don't run), then takes its handlers off the shared services and closes it.
        /// </summary>
        internal static void WithMainWindow(Action<TordaRaMainFrm> test)
        {
            TordaRaMainFrm main = new TordaRaMainFrm(new string[0]);
            IntPtr handle = main.Handle;
            try
            {
                test(main);
            }
            finally
            {
                Unhook(MbeApp.appSearcher, "DataToDisplay", main, "DisplayData");
                Unhook(MbeApp.appSearcher, "DataToVisualize", main, "DataToVisualize");
                Unhook(MbeApp.appSearcher, "UserDataToVisualize", main, "UserDataToVisualize");
                Unhook(MbeApp.appHtmlParser, "ImagesTWToDisplay", main, "ImagesTWToDisplay");
                Unhook(MbeApp.appHtmlParser, "DataToVisualize", main, "DataToVisualize");
                Unhook(typeof(SettingsToolWindow), "TreeToRefresh", main, "TreeToRefresh");
                foreach (Type window in new Type[] { typeof(BookcaseToolWindow), typeof(SettingsToolWindow), typeof(ThemesToolWindow), typeof(UserDictionariesToolWindow) })
                {
                    Unhook(window, "ToolWindowFormClosing", main, "ChildToolWindowFormClosing");
                }
                Field<Form>(main, "splashScreen").Dispose();
                main.Dispose();
            }
        }

        /// <summary>
        /// Takes the target's handler off an event of the source (a Type for a static event).
        /// </summary>
        internal static void Unhook(object source, string eventName, object target, string method)
        {
            Type type = source as Type ?? source.GetType();
            EventInfo e = type.GetEvent(eventName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            e.GetRemoveMethod(true).Invoke(source is Type ? null : source, new object[] { Delegate.CreateDelegate(e.EventHandlerType, target, method) });
        }

        /// <summary>
        /// Lets the window's search thread finish, handling the calls it hands to the window.
        /// </summary>
        internal static void WaitForSearch(TordaRaMainFrm main)
        {
            IAsyncResult search = Field<IAsyncResult>(main, "searchCallResult");
            while (!search.IsCompleted)
            {
                Application.DoEvents();
            }
            Application.DoEvents();
        }
    
        /// <summary>
        /// Runs the action and answers each licence dialog it opens: Cancel when typed is null,
        /// else OK with the typed serial. Gives the number of dialogs answered.
        /// </summary>
        internal static int AnswerSerialDialogs(string typed, Action action)
        {
            int dialogs = 0;
            WithTimer(delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is SerialWindow && form.Visible)
                    {
                        dialogs++;
                        if (typed == null)
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }
                        else
                        {
                            Field<TextBox>(form, "serialTxtBox").Text = typed;
                            Call(form, "serialOkBtn_Click", form, EventArgs.Empty);
                        }
                        break;
                    }
                }
            }, action);
            return dialogs;
        }
    
        /// <summary>
        /// Runs the action and hands the first dialog of type T that it shows to answer.
        /// </summary>
        internal static void OnDialog<T>(Action<T> answer, Action action) where T : Form
        {
            bool answered = false;
            WithTimer(delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible && !answered)
                    {
                        answered = true;
                        answer((T)form);
                        break;
                    }
                }
            }, action);
            Assert.True(answered);
        }
    }
}
