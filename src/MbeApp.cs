/*
 * Holds one static instance of each object the application shares: settings, bookcase, user
 * dictionaries, themes, searchers, formatter, multimedia loader, HTML parser, XSL stylesheet and
 * history. Other code reaches them through these fields, and the private constructor means MbeApp
 * itself is never instantiated.
 */
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Security.Permissions;
using System.IO.Compression;
using TordaRa.Properties;
using TordaRa.Data;
using TordaRa.Logic;

namespace TordaRa
	{
	/// <summary>
	/// Application container. It holds application data.
	/// </summary>
	class MbeApp
		{
		private MbeApp()
			{
			}

		#region Application data
		/// <summary>
		/// The first four fields take their type's Instance property; the rest are new objects
		/// built when MbeApp's static fields are initialized.
		/// </summary>
		internal static MbeSettings settings = MbeSettings.Instance;
		internal static Bookcase bookcase = Bookcase.Instance;
		internal static UserDictionaries userDictionaries = UserDictionaries.Instance;
		internal static UserThemes userThemes = UserThemes.Instance;
		internal static AppSearcher appSearcher = new AppSearcher();
		internal static MiniSearcher miniSearcher = new MiniSearcher();
		internal static AppDataFormater appDataFormater = new AppDataFormater();
		internal static MultimediaDataLoader multimediaDataLoader = new MultimediaDataLoader();
		internal static AppHtmlParser appHtmlParser = new AppHtmlParser();
		internal static XSLStylesheet xslStylesheet = new XSLStylesheet();
		internal static History history = new History();
		#endregion
		}
	}
