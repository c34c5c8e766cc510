/*
 * Builds a shorter HTML view of an entry for the mini-browser window. It reads and splits the
 * entry text the same way as the main window view, but keeps only text, translations and
 * pronunciations. Images, audio and video are left out, and it sets no shared state. The XML is
 * passed through the book's mini stylesheet, with the same fallback chain as the main view.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TordaRa.Data;
using TordaRa.Properties;

namespace TordaRa.Logic {
  /// <summary>This class provides methods changing data read from book file for display in mini-browser window.</summary>
  internal class MiniDataFormater : DataFormater {
    /// <summary>
    /// The constructor is private, so the class is used only through its static methods.
    /// </summary>
    private MiniDataFormater() { }

    /// <summary>
    /// Returns null when the book file is missing. There is no marking, no top block and no right
    /// block.
    /// </summary>
    internal static string MiniDataToXml(Keyword keyword) {
      StringBuilder xmlStringBuilder = new StringBuilder();
      xmlStringBuilder.Append("<?xml version=\"1.0\" encoding=\"windows-1250\"?>" +
        "<DataToDisplay xml:space='preserve'>");

      string data = LoadData(keyword.KeywordBook.FileName, keyword.DataPos, keyword.DataLen);
      if (data == null)
        return null;
      // Fewer tags are split out than in the main view. Tags such as TN, GK or GTK stay inside the
      // text of the tag before them.
      string[] matches = Regex.Split(data, "<([^ ]{1})>|" +
                                           "<(VID)>|" +
                                           "<(EOB)>|" +
                                           "<(TI)>|" +
                                           "<(PT)>|" +
                                           "<(PF)>|" +
                                           "<(oddGj/)>");
      
      string FullPath = Path.GetFullPath(".");
      char[] pathChars = new char[FullPath.Length];
      for (int i = 0; i < FullPath.Length; i++) {
        if (FullPath[i] == '\\')
          pathChars[i] = '/';
        else
          pathChars[i] = FullPath[i];
      }

      FullPath = new string(pathChars);

      // Odd indexes hold tag names and the next index holds their text, as in the main view.
      for (int i = 1; i < matches.Length; i++) {
        if (i % 2 != 0) {
          // The text is packed word by word without entity replacement. EOB is handled here like
          // any other tag, so it keeps its text.
          if (matches[i] != "V" && matches[i] != "VID" && matches[i] != "I" &&
            matches[i] != "A" && matches[i] != "C" && matches[i] != "oddGj/" &&
            matches[i] != "P") {

            xmlStringBuilder.Append("<" + matches[i] + ">");
            xmlStringBuilder.Append(
              PackSearchableWords(matches[i + 1])
              );
            xmlStringBuilder.Append("</" + matches[i] + ">");
          }
          // Translation text is wrapped as one whole SEARCHED element instead of one element per
          // word.
          if (matches[i] == "P") {
            xmlStringBuilder.Append("<" + matches[i] + ">");
            xmlStringBuilder.Append("<SEARCHED>" + matches[i + 1] + "</SEARCHED> ");
            xmlStringBuilder.Append("</" + matches[i] + ">");
          }
          // I, A and C tags fall through all branches, so their tags and file names are dropped.
          if (matches[i] == "oddGj/")
            xmlStringBuilder.Append("<oddGj/>");

          if (matches[i] == "V") {
            xmlStringBuilder.Append("<" + matches[i] + ">");
            xmlStringBuilder.Append(matches[i + 1] + " ");
            xmlStringBuilder.Append("</" + matches[i] + ">");
          }
          // Writes the pronunciation icon inline only. Nothing is added to a shared pronunciation
          // list.
          if (matches[i] == "VID") {
            xmlStringBuilder.Append("<" + matches[i] + ">");
            xmlStringBuilder.Append("<img id=\"" + matches[i] +
              "\" file=\"" + matches[i + 1].Trim() + "\" book=\"" + keyword.KeywordBook.FileName +
              "\" style=\"vertical-align:middle;border:1px solid #060f67;\" src=\"file:///" +
              FullPath + "/ViewerData/sound.bmp\" width=\"13\" height=\"13\" alt=\"" +
              System.Security.SecurityElement.Escape(DynamicTexts.htmlPronunciationImage) + "\"/> ");
            xmlStringBuilder.Append("</" + matches[i] + ">");
          }
        }
      }

      xmlStringBuilder.Append("</DataToDisplay>");

      return DataToHtml(xmlStringBuilder.ToString(),
        keyword.KeywordBook.GetMiniStyleSheetFileName());
    }

    /// <summary>
    /// Builds the mini view of a user's entry from its escaped index and translation. It has no
    /// left block.
    /// </summary>
    internal static string UserMiniDataToXml(UserKeyword keyword) {
      string xmlData = "<?xml version=\"1.0\" encoding=\"windows-1250\"?>" + "<DataToDisplay>";
      xmlData += "<H>" + System.Security.SecurityElement.Escape(keyword.Index) + "</H>";
      // Line breaks are not converted.
      xmlData += "<P>" + System.Security.SecurityElement.Escape(keyword.Translation) + "</P>";
      xmlData += "</DataToDisplay>";

      return DataToHtml(xmlData,
        keyword.KeywordBook.GetMiniStyleSheetFileName());
    }

    /// <summary>
    /// Follows the same lookup order as the main view, but ends with the default mini template. It
    /// leaves the output tags unchanged.
    /// </summary>
    private static string DataToHtml(string xmlData, string fileName) {
      FileInfo fi = new FileInfo(MbeSettings.SettingsDir + fileName);     
      string htmlData = null;
      if (fi.Exists)
        htmlData = ConvertToHtml(xmlData, MbeSettings.SettingsDir + fileName);
      if (!fi.Exists || string.IsNullOrEmpty(htmlData)) {
        fi = new FileInfo(MbeSettings.SettingsDefaultDir + fileName);
        if (fi.Exists)
          htmlData = ConvertToHtml(xmlData, MbeSettings.SettingsDefaultDir + fileName);
        else
          htmlData = ConvertToHtml(xmlData, MbeSettings.SettingsDefaultDir + MbeSettings.BookLikeXslMiniTemplateFile);
      }

      // Can be null if no stylesheet file exists or the transform fails.
      return htmlData;
    }
  }
}
