using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using TordaRa.Data;

namespace TordaRa.Logic {
  /// <summary>
  /// This class provides methods changing data read from book file for display in application's window.
  /// </summary>
  internal class DataFormater {
    /// <summary>Displayed keyword data indexes.</summary>
    internal SearchedIndexes InputData {
      get { return inputData; }
      set { inputData = value; } }

    internal DataFormater() { }

    /// <summary>
    /// This method loads selected data from book with given path and keyword data. Content is read
    /// at given position in binary file and decrypted.
    /// </summary>
    protected static string LoadData(string filePath, long DataPos, long DataLen) {
      // This returns null when the file is missing, and the callers then give no page.
      FileInfo fi = new FileInfo(filePath);
      string dataString;

      if (fi.Exists) {
        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        BinaryReader binaryReader = new BinaryReader(fileStream);

        // Set read position in file.
        fileStream.Seek(DataPos, SeekOrigin.Begin);

        // The block index passed to decryption is the data position divided by the 16384-byte
        // block size. For example, position 40000 gives block 2.
        byte[] binaryData = Utility.ByteArrayDecrypt(binaryReader.ReadBytes((int)DataLen), DataPos / blockDataSize, DataLen);
        dataString = Utility.Utf8ToString(binaryData);

        fileStream.Close();

        return dataString;
      }
      else
        return null;
    }

    /// <summary>Main method converting data from MBE file to HTML view.</summary>
    /// <returns>Formatted string containing HTML document to display.</returns>
    internal static string ConvertToHtml(string xmlData, string templateFile) {
      string htmlData;
      FileInfo fi = new FileInfo(templateFile);

      if (fi.Exists) {
        try {
          // Document to apply transformation.
          StringReader stringReader = new StringReader(xmlData);
          XPathDocument xPathDocument = new XPathDocument(stringReader);
          stringReader.Close();

          // Transform data to HTML.
          XslCompiledTransform xsltTransform = new XslCompiledTransform();
          // These settings enable the document() function and embedded script in the templates.
          XsltSettings xsltSettings = new XsltSettings(true, true);
          xsltTransform.Load(templateFile, xsltSettings, new XmlUrlResolver());
          StringWriter stringWriter = new StringWriter(System.Globalization.CultureInfo.CurrentCulture);
          XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
          XPathNavigator xPathNavigator = xPathDocument.CreateNavigator();
          xsltTransform.Transform(xPathNavigator, null, xmlWriter);
          xmlWriter.Close();

          htmlData = stringWriter.ToString();
          stringWriter.Close();
        }
        catch (XsltException) {
          htmlData = null;
        }
      }
      else
        return null;

      return htmlData;
    }

    /// <summary>This method replaces XML special characters in string with entities.</summary>
    protected static string ReplaceWithEntities(string text) {
      text = text.Replace("&", "&amp;");
      // Only the exact sequence "< >" is escaped. Tag markup in the text is kept on purpose so the
      // stylesheet can read it.
      text = text.Replace("< >", "&lt; &gt;");

      return text;
    }

    protected static string PackSearchableWords(string text) {
      // Each non-empty word is wrapped in SEARCHED so it can be highlighted. Runs of spaces
      // collapse, and a trailing space is always added.
      string[] words = text.Split(new char[] { ' ' });
      StringBuilder packedWords = new StringBuilder();

      for (int i = 0; i < words.Length; i++) {
        if (!string.IsNullOrEmpty(words[i]))
          packedWords.Append("<SEARCHED>" + words[i] + "</SEARCHED> ");
      }

      string pw = packedWords.ToString();
      // Empty input gives one space, so the element is never empty.
      if (string.IsNullOrEmpty(pw))
        pw = " ";
      
      return pw;
    }

    /// <summary>These variables contain fields from searched keyword to track position in book file.</summary>
    private SearchedIndexes inputData = new SearchedIndexes();

    /// <summary>
    /// This is the decryption block size in bytes.
    /// </summary>
    private static short blockDataSize = 16384;
  } // Class
} // Namespace
