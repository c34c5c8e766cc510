/*
 * Builds the HTML page for a dictionary entry in the main window. It reads an entry's text from
 * its book file, splits it into tag and text pairs, and writes an XML document from them. The XML
 * has a header, a left block with the entry, and an optional right block listing media,
 * translations and phrases. The XML is then passed through an XSLT stylesheet. While it works, it
 * writes shared state on MbeApp: the displayed keyword, pronunciation markup, the image flag and
 * the lists of media file names. Other code can read that state after the call returns.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using TordaRa.Data;
using TordaRa.Properties;

namespace TordaRa.Logic {
  /// <summary>This class provides methods changing data read from book file for view in application's window.</summary>
  internal class AppDataFormater : DataFormater {
    /// <summary>
    /// Returns null if the book file is missing. The text of markedTextTag that equals markedText
    /// is wrapped in "-MARKED" elements, and it can also be copied into a top block.
    /// </summary>
    internal static string DataToXml(Keyword keyword, string markedTextTag, string markedText) {
      // Clears the parser state at the start of each call, so flags and pronunciations from the
      // previously shown entry do not carry over.
      MbeApp.appHtmlParser.ContainsImage = false;
      MbeApp.appHtmlParser.Pronunciations.Clear();

      StringBuilder xmlStringBuilder = new StringBuilder();
      xmlStringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
        "<DataToDisplay xml:space='preserve'>");
      
      string data = LoadData(keyword.KeywordBook.FileName, keyword.DataPos, keyword.DataLen);
      if (data == null)
        return null;
      // Each alternative captures the tag name, so Split puts the names into the array as well.
      // For example, "<H>dom<P>house" gives ["", "H", "dom", "P", "house"]. Odd indexes hold tag
      // names and the next index holds that tag's text. Multi-letter tags not listed here, such as
      // HI, DP and KP, stay inside the text.
      string[] matches = Regex.Split(data, "<([^ ]{1})>|" +
                                           "<(VID)>|" +
                                           "<(EOB)>|" +
                                           "<(TI)>|" +
                                           "<(PT)>|" +
                                           "<(PF)>|" +
                                           "<(oddGj/)>|" +
                                           "<(TN)>|" +
                                           "<(TV)>|" +
                                           "<(TO)>|" +
                                           "<(GK)>|" +
                                           "<(GN)>|" +
                                           "<(GT)>|" +
                                           "<(GTK)>");

      string FullPath = Path.GetFullPath(".");
      char[] pathChars = new char[FullPath.Length];
      for (int i = 0; i < FullPath.Length; i++) {
        if (FullPath[i] == '\\')
          pathChars[i] = '/';
        else
          pathChars[i] = FullPath[i];
      }

      FullPath = new string(pathChars);

      // The flags make sure each kind of media adds only one icon to the right block, however many
      // files of that kind the entry has.
      bool isFirstImage = true, isFirstAudio = true, isFirstVideo = true;
      ArrayList multimediaData = new System.Collections.ArrayList();
      ArrayList translationsData = new System.Collections.ArrayList();
      ArrayList phrasesData = new System.Collections.ArrayList();

      // Starts at 1 to skip the text before the first tag. Because the split array always has odd
      // length, matches[i + 1] exists for every odd i.
      for (int i = 1; i < matches.Length; i++) {
        if (i % 2 != 0) {
          // Text to display.
          if (matches[i] != "V" && matches[i] != "VID" && matches[i] != "I" &&
             matches[i] != "A" && matches[i] != "C" && matches[i] != "oddGj/" &&
             matches[i] != "EOB") {

            // Get translations data if appropriate tags exist.
            if (matches[i] == "P") {
              // The lookup replaces entities as the stored item does, so a text is added once.
              if (translationsData.IndexOf("<P-BLOCK>" +
                ReplaceWithEntities(matches[i + 1].Trim(MbeSettings.GetMarkedTrimChars())) + "</P-BLOCK>") == -1) {
                  
                translationsData.Add("<P-BLOCK>" +
                  ReplaceWithEntities(matches[i + 1].Trim(MbeSettings.GetMarkedTrimChars())) + "</P-BLOCK>");
              }
            }
            // Get phrases data if appropriate tags exist.
            if (matches[i] == "F") {
              // Phrases are deduplicated the same way as translations.
              if (phrasesData.IndexOf("<F-BLOCK>" +
                ReplaceWithEntities(matches[i + 1].Trim(MbeSettings.GetTrimChars())) + "</F-BLOCK>") == -1) {
                  
                phrasesData.Add("<F-BLOCK>" +
                  ReplaceWithEntities(matches[i + 1].Trim(MbeSettings.GetTrimChars())) + "</F-BLOCK>");
              }
            }

            // Find keyword translation if exists.
            if (IsTextToMark(matches[i], matches[i + 1],
              markedTextTag, markedText, MbeApp.appSearcher.DisplayedKeywordPrimary)) {

              // Isolate top block.
              if (keyword.KeywordBook.DisplayTopBlock) {
                // Collects every tag and its text from the marked tag up to the next EOB tag. In
                // this copy, "~" is replaced by the current keyword.
                StringBuilder topBlockString = new StringBuilder();
                int k = i;
                topBlockString.Append("<TOP-BLOCK><F-MARKED>");
                for (; k < matches.Length && matches[k] != "EOB"; k++) {
                  if (k % 2 != 0) {
                    topBlockString.Append("<" + matches[k] + ">");
                    topBlockString.Append(
                      PackSearchableWords(
                        ReplaceWithEntities(
                          ReplaceTilda(matches[k + 1],
                            MbeApp.appSearcher.DisplayedKeywordPrimary))));
                    topBlockString.Append("</" + matches[k] + ">");
                  }
                } // for
                topBlockString.Append("</F-MARKED></TOP-BLOCK>");
                // The top block is placed after every "</H>" already written. It is added only
                // when an EOB tag ended the loop, and only if the header came earlier in the
                // entry.
                if (k < matches.Length)
                  xmlStringBuilder = xmlStringBuilder.Replace("</H>", "</H>" + topBlockString.ToString());
              } // if topBlock

              // Text that starts with "~" gets a line break first. Text that starts with a tab
              // gets a break and an indent, and the tab itself is removed.
              if (matches[i + 1].Length > 0 && matches[i + 1][0] == '~')
                xmlStringBuilder.Append("<BR/>");
              if (matches[i + 1].Length > 0 && matches[i + 1][0] == '\t') {
                xmlStringBuilder.Append("<BR/><TAB/>");
                matches[i + 1] = matches[i + 1].Substring(1, matches[i + 1].Length - 1);
              }

              // The marked text keeps its own tag inside a wrapper element named after the tag,
              // for example <P-MARKED><P>…</P></P-MARKED>.
              xmlStringBuilder.Append("<" + matches[i] + "-MARKED><" + matches[i] + ">");
              xmlStringBuilder.Append(PackSearchableWords(
                                            ReplaceWithEntities(matches[i + 1])));
              xmlStringBuilder.Append("</" + matches[i] + "></" + matches[i] + "-MARKED>");
            }
            else {
              // Unmarked text follows the same line-break and tab rules, but without the marked
              // wrapper.
              if (matches[i + 1].Length > 0 && matches[i + 1][0] == '~')
                xmlStringBuilder.Append("<BR/>");
              if (matches[i + 1].Length > 0 && matches[i + 1][0] == '\t') {
                xmlStringBuilder.Append("<BR/><TAB/>");
                matches[i + 1] = matches[i + 1].Substring(1, matches[i + 1].Length - 1);
              }

              xmlStringBuilder.Append("<" + matches[i] + ">");
              xmlStringBuilder.Append(PackSearchableWords(
                                            ReplaceWithEntities(matches[i + 1])));
              xmlStringBuilder.Append("</" + matches[i] + ">");
            }

            // The header sets DisplayedKeywordPrimary only after it has been checked for marking.
            // The tags that follow are therefore compared and tilde-expanded against this header,
            // with the <HI>n</HI> numbers and the DP/KP tags removed.
            if (matches[i] == "H") {
              MbeApp.appSearcher.DisplayedKeywordPrimary = Regex.Replace(matches[i + 1], "(<HI>[0-9]+</HI>)", "");
              MbeApp.appSearcher.DisplayedKeywordPrimary =
                Regex.Replace(MbeApp.appSearcher.DisplayedKeywordPrimary, "(<DP>)|(</DP>)|(<KP>)|(</KP>)", "");
              // The left block opens at the header, so everything before the H tag sits outside
              // it. It is closed after the loop.
              xmlStringBuilder.Append("<LEFT-BLOCK>");
              xmlStringBuilder.Append("<H2>");
              xmlStringBuilder.Append(Regex.Replace(
                PackSearchableWords(
                  ReplaceWithEntities(matches[i + 1])), "(<HI>[0-9]+</HI>)", ""));
              xmlStringBuilder.Append("</H2>");
            }
          }
          else {
            // An oddGj/ tag that is followed directly by an S tag gets a line break before it.
            if (matches[i] == "oddGj/") {
              // This reads two entries ahead, where a last oddGj/ tag has none.
              if (i + 2 < matches.Length && matches[i + 2] == "S") {
                xmlStringBuilder.Append("<BR/>");
              }
              xmlStringBuilder.Append("<oddGj/>");
            }
            if (matches[i] == "EOB")
              xmlStringBuilder.Append("<EOB/>");

            // V text is added as it is, without entity replacement or word packing.
            if (matches[i] == "V") {
              xmlStringBuilder.Append("<" + matches[i] + ">");
              xmlStringBuilder.Append(matches[i + 1] + " ");
              xmlStringBuilder.Append("</" + matches[i] + ">");
            }
            if (matches[i] == "VID") {
              // The same pronunciation icon markup is stored in the parser's Pronunciations list
              // and also written inline. Its file and book attributes name the sound to play.
              MbeApp.appHtmlParser.Pronunciations.Add(
                "<img id=\"" + matches[i] +
                "\" file=\"" + matches[i + 1].Trim() + "\" book=\"" + keyword.KeywordBook.FileName +
                "\" style=\"vertical-align:middle;border:1px solid #060f67;\" src=\"file:///" +
                FullPath + "/ViewerData/sound.bmp\" width=\"13\" height=\"13\" alt=\"" +
                System.Security.SecurityElement.Escape(DynamicTexts.htmlPronunciationImage) + "\"/> ");

              xmlStringBuilder.Append("<" + matches[i] + ">");
              xmlStringBuilder.Append("<img id=\"" + matches[i] +
                "\" file=\"" + matches[i + 1].Trim() + "\" book=\"" + keyword.KeywordBook.FileName +
                "\" style=\"vertical-align:middle;border:1px solid #060f67;\" src=\"file:///" +
                FullPath + "/ViewerData/sound.bmp\" width=\"13\" height=\"13\" alt=\"" +
                System.Security.SecurityElement.Escape(DynamicTexts.htmlPronunciationImage) + "\"/> ");
              xmlStringBuilder.Append("</" + matches[i] + ">");
            }

            // Multimedia data tags.
            if (matches[i] == "I") {
              // Marks that the entry has images, so other code can react to it.
              MbeApp.appHtmlParser.ContainsImage = true;

              // The first image tag clears the image list left from the previous entry and adds
              // one icon to the media block.
              if (isFirstImage == true) {
                MbeApp.multimediaDataLoader.ImagesFileNamesList.Clear();
                StringBuilder tag = new StringBuilder();
                tag.Append("<" + matches[i] + ">");
                tag.Append("<img id=\"images\" style=\"vertical-align:middle;\" src=\"file:///" +
                  FullPath + "/ViewerData/image.png\" height=\"24\" alt=\"" +
                  System.Security.SecurityElement.Escape(DynamicTexts.htmlImagesImage) + "\"/>");
                tag.Append("</" + matches[i] + ">");
                multimediaData.Add(tag.ToString());
                isFirstImage = false;
              }

              // Every image tag, including the first, adds its trimmed file name to the list.
              MbeApp.multimediaDataLoader.ImagesFileNamesList.Add(matches[i + 1].Trim());
            }
            // Audio tags follow the image pattern with their own list and icon.
            if (matches[i] == "A") {
              if (isFirstAudio == true) {
                MbeApp.multimediaDataLoader.AudiosFileNamesList.Clear();
                StringBuilder tag = new StringBuilder();
                tag.Append("<" + matches[i] + ">");
                tag.Append("<img id=\"audios\" style=\"vertical-align:middle;\" src=\"file:///" +
                  FullPath + "/ViewerData/audio.png\" height=\"24\" alt=\"" +
                  System.Security.SecurityElement.Escape(DynamicTexts.htmlAudiosImage) + "\"/>");
                tag.Append("</" + matches[i] + ">");
                multimediaData.Add(tag.ToString());
                isFirstAudio = false;
              }

              MbeApp.multimediaDataLoader.AudiosFileNamesList.Add(matches[i + 1].Trim());
            }
            // Video tags follow the same pattern.
            if (matches[i] == "C") {
              if (isFirstVideo == true) {
                MbeApp.multimediaDataLoader.VideosFileNamesList.Clear();
                StringBuilder tag = new StringBuilder();
                tag.Append("<" + matches[i] + ">");
                tag.Append("<img id=\"videos\" style=\"vertical-align:middle;\" src=\"file:///" +
                  FullPath + "/ViewerData/video.png\" height=\"24\" alt=\"" +
                  System.Security.SecurityElement.Escape(DynamicTexts.htmlVideosImage) + "\"/>");
                tag.Append("</" + matches[i] + ">");
                multimediaData.Add(tag.ToString());
                isFirstVideo = false;
              }

              MbeApp.multimediaDataLoader.VideosFileNamesList.Add(matches[i + 1].Trim());
            }

          }
        }
      }

      // The left block is closed even when no H tag opened it.
      xmlStringBuilder.Append("</LEFT-BLOCK>");

      // A book that shows blocks narrows the left block to 68. Otherwise the left block gets the
      // full width of 100.
      if (keyword.KeywordBook.DisplayBlocks) {
        MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 68;
        // The right block is written only if the setting allows it and at least one of the three
        // lists has items. A block whose own list is empty adds an empty string.
        if (MbeApp.settings.DisplayRightBlock &&
          (multimediaData.Count > 0 || translationsData.Count > 0 || phrasesData.Count > 0)) {

          xmlStringBuilder.Append("<RIGHT-BLOCK>");

            // Media block.
          if (MbeApp.settings.DisplayMediaBlock)
            xmlStringBuilder.Append(MediaToBlock(multimediaData));
            // Translations block.
          if (MbeApp.settings.DisplayTranslationsBlock)
            xmlStringBuilder.Append(TranslationsToBlock(translationsData));
            // Phrases block.
          if (MbeApp.settings.DisplayPhrasesBlock)
            xmlStringBuilder.Append(PhrasesToBlock(phrasesData));

          xmlStringBuilder.Append("</RIGHT-BLOCK>");
        }
      }
      else
        MbeApp.xslStylesheet.ExplorerLeftBlockWidth = 100;
      
      xmlStringBuilder.Append("</DataToDisplay>");

      // Uses the book's own stylesheet name. DataToHtml picks which file to use.
      return DataToHtml(xmlStringBuilder.ToString(),
        keyword.KeywordBook.GetStyleSheetFileName());
    }

    /// <summary>
    /// Builds a simple page for a user's own entry, with no book file to read. The index and the
    /// translation are escaped with SecurityElement.Escape before they are placed in the XML.
    /// </summary>
    internal static string UserDataToXml(UserKeyword keyword) {
      StringBuilder xmlStringBuilder = new StringBuilder();
      xmlStringBuilder.Append("<?xml version=\"1.0\" encoding=\"windows-1250\"?>" +
        "<DataToDisplay>");

      xmlStringBuilder.Append("<H>" + System.Security.SecurityElement.Escape(keyword.Index) + "</H>");

      xmlStringBuilder.Append("<LEFT-BLOCK>");

      // Line breaks in the user's text become <BR/>, after its '&' and '<' are escaped.
      xmlStringBuilder.Append("<P>" + System.Security.SecurityElement.Escape(keyword.Translation).Replace("\r\n", "<BR/>") + "</P>");

      xmlStringBuilder.Append("</LEFT-BLOCK>");

      xmlStringBuilder.Append("</DataToDisplay>");
      
      return DataToHtml(xmlStringBuilder.ToString(),
        keyword.KeywordBook.GetStyleSheetFileName());
    }

    /// <summary>
    /// Tries the stylesheet in the settings folder first. If that file is missing or gives an empty
    /// result, it tries the default folder. If the default folder lacks the file, it uses the
    /// default book-like template.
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
          htmlData = ConvertToHtml(xmlData, MbeSettings.SettingsDefaultDir + MbeSettings.BookLikeXslTemplateFile);
      }

      // Removes the <I>, <A> and <C> wrappers left around the media icons in the output.
      htmlData = ReplaceMultimediaTags(htmlData);

      return htmlData;
    }

    /// <summary>
    /// Returns an empty string when there is no media, so the caller can append the result without
    /// checking.
    /// </summary>
    private static string MediaToBlock(ArrayList mediaList) {
      StringBuilder block = new StringBuilder();

      if (mediaList.Count > 0) {
        block.Append("<MEDIA-BLOCK>");
        block.Append("<MEDIA-TITLE>" + DynamicTexts.htmlMediaBlock + "</MEDIA-TITLE>");
        foreach (string element in mediaList) {
          block.Append(element);
        }
        block.Append("</MEDIA-BLOCK>");
      }

      return block.ToString();
    }

    /// <summary>
    /// Works the same way as MediaToBlock, for the translation items.
    /// </summary>
    private static string TranslationsToBlock(ArrayList translationsList) {
      StringBuilder block = new StringBuilder();

      if (translationsList.Count > 0) {
        block.Append("<TRANSLATIONS-BLOCK>");
        block.Append("<TRANSLATIONS-TITLE>"
          + DynamicTexts.htmlTranslationsBlock +
          "</TRANSLATIONS-TITLE>");
        foreach (string element in translationsList) {
          block.Append(element);
        }
        block.Append("</TRANSLATIONS-BLOCK>");
      }

      return block.ToString();
    }

    private static string PhrasesToBlock(ArrayList phrasesList) {
      StringBuilder block = new StringBuilder();

      if (phrasesList.Count > 0) {
        block.Append("<PHRASES-BLOCK>");
        block.Append("<PHRASES-TITLE>" + DynamicTexts.htmlPhrasesBlock + "</PHRASES-TITLE>");
        foreach (string element in phrasesList) {
          // The tilde is expanded here, when the block is built, using the keyword from the last
          // header read.
          block.Append(ReplaceTilda(element, MbeApp.appSearcher.DisplayedKeywordPrimary));
        }
        block.Append("</PHRASES-BLOCK>");
      }

      return block.ToString();
    }

    /// <summary>
    /// Returns true only for text under markedTextTag. That text must equal markedText as it
    /// stands, or after "~" is replaced by the keyword.
    /// </summary>
    private static bool IsTextToMark(string matchTag, string match, string markedTextTag,
      string markedText, string keyword) {
      // Ignore Idiomatic Expressions, Synonyms and other tags.
      if (matchTag.Equals(markedTextTag)) {
        string matchStr = match.Trim(MbeSettings.GetMarkedTrimChars());
        // For example, "\t<DP>dom</DP>" becomes "dom" once the tab and the DP tags are removed.
        matchStr = Regex.Replace(matchStr, "(<DP>)|(</DP>)|(<KP>)|(</KP>)|(\t)", "").Trim();

        // Removes a one-character note in brackets. For example, "dom (m)" becomes "dom".
        string markText =
          Regex.Replace(markedText, "(\\(.{1}\\))", "").Trim();

        if (matchStr.Equals(markText))
          return true;
        
        // For example, with keyword "dom", the text "~ house" becomes "dom house" and then matches
        // a marked text of "dom house".
        matchStr = ReplaceTilda(matchStr, keyword);

        if (String.Compare(matchStr, markText) == 0)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Only the exact tags are removed. Attributes or other cases would not match.
    /// </summary>
    private static string ReplaceMultimediaTags(string htmlData) {
      htmlData = htmlData.Replace("<I>", "");
      htmlData = htmlData.Replace("</I>", "");
      htmlData = htmlData.Replace("<A>", "");
      htmlData = htmlData.Replace("</A>", "");
      htmlData = htmlData.Replace("<C>", "");
      htmlData = htmlData.Replace("</C>", "");
      
      return htmlData;
    }

    /// <summary>
    /// Uses the part of the keyword before the first "|". If the text starts with "~, ", the tilde
    /// is moved to the end. For example, "~, big" with keyword "dom|x" becomes "big ~" and then
    /// "big dom".
    /// </summary>
    private static string ReplaceTilda(string text, string keyword) {
      string[] keywordElements = keyword.Split('|');
      string keywordToDisplay = keyword;

      if (keywordElements.Length > 0)
        keywordToDisplay = keywordElements[0];
      
      if (text.Length > 3 && text.Substring(0, 3) == "~, ")
        text = text.Substring(3, text.Length - 3) + " ~";

      // We do not replace any HTML tags here.
      return text.Replace("~", keywordToDisplay);
    }
  } // Class
} // Namespace
