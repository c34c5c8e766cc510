/*
 * Turns clicks and mouse-overs on elements of the rendered page into application actions, choosing
 * the action by regex tests on the element's outer HTML. A DP or KP span first hands over to its
 * parent. After that the first matching pattern decides the action: play a pronunciation, open the
 * image or video list, search a clicked word, or raise the data-to-visualize event for a block
 * item. ElementOverReaction climbs the same way and tests the same patterns to show the hand
 * cursor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;





using TordaRa.Presentation;


namespace TordaRa.Logic
{
  internal class AppHtmlParser : HtmlParser
  {
    private ArrayList pronunciations = new ArrayList(); // pronunciations for each word
    private bool containsImage;

    internal bool ContainsImage {
      set { this.containsImage = value; }
      get { return this.containsImage; }
    }

    internal ArrayList Pronunciations {
      get { return this.pronunciations; }
    }

    /// <summary>
    /// Each pattern is anchored at the start of the outer HTML, so at most one match is possible
    /// and Count == 1 just means it matched; the branches are tried in order and only the first
    /// matching one runs.
    /// </summary>
    internal void ElementSelectReaction(HtmlElement element, Form mainFrm) {
      MatchCollection mcol;
      string elementHtml = element.OuterHtml;
      string elementText = element.InnerText;
      string parentElementHtml = element.Parent.OuterHtml;

      // The DP test runs before the KP test, so a DP span nested inside a KP span climbs two
      // levels, to the KP span's parent.
      if ((Regex.Matches(elementHtml, "^<SPAN .*((class=DP){1})")).Count == 1) {
        element = element.Parent;
        elementHtml = element.OuterHtml;
        elementText = element.InnerText;
        parentElementHtml = element.Parent.OuterHtml;
      }
      if ((Regex.Matches(elementHtml, "^<SPAN .*((class=KP){1})")).Count == 1) {
        element = element.Parent;
        elementHtml = element.OuterHtml;
        elementText = element.InnerText;
        parentElementHtml = element.Parent.OuterHtml;
      }
      if ((Regex.Matches(elementHtml, "^<IMG .*((id=VID){1})")).Count == 1) { // click on PRONUNCIATION 
        PronunciationPlay(elementHtml);
      } else if ((Regex.Matches(elementHtml, "^<IMG .*((id=images){1})")).Count == 1) { // click on IMAGES
        MbeApp.multimediaDataLoader.LoadAllImagesInList();
        OnImagesTWToDisplay();
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((id=A){1})")).Count == 1) { // click on an AUDIO file
        this.OnMediaPlayerTWToClose();
        mcol = Regex.Matches(elementHtml, "file=\"(.+)\"");
        string audiofileStr = mcol[0].Value;
        audiofileStr = audiofileStr.Split(new char[] { '=' }) [1];
        string audiofileStrAQ = audiofileStr.Trim(new char[] { '"' }); // AQ = auto quoted
      } else if ((Regex.Matches(elementHtml, "^<IMG .*((id=videos){1})")).Count == 1) { // click on VIDEOS
        MbeApp.multimediaDataLoader.LoadAllVideosInList();
        OnVideosTWToDisplay();
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=SEARCHED){1})")).Count == 1) { // click on a searched word
        // The clicked span's InnerText is the searched word; mainFrm is only passed through to the
        // searcher.
        MbeApp.appSearcher.SplittedWordsSearch(elementText, mainFrm); 
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=P-BLOCK){1})")).Count == 1) { // click on a translation in the right block
        // The flag is set before the event is raised, so handlers already see it. "P" and "F" mark
        // the block kind.
        MbeApp.settings.IsRefreshOnly = true;
        DataToVisualizeEventArgs e = new DataToVisualizeEventArgs(MbeApp.appSearcher.CurrentKeyword, "P", elementText);
        this.OnDataToVisualize(e);
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=F-BLOCK){1})")).Count == 1) { // click on a phrase in the right block
        MbeApp.settings.IsRefreshOnly = true;
        DataToVisualizeEventArgs e = new DataToVisualizeEventArgs(MbeApp.appSearcher.CurrentKeyword, "F", elementText);
        this.OnDataToVisualize(e);
      }
    }

    internal static void PronunciationPlay(string elementHtml) {
      // The greedy .+ runs on to the last quote of the tag, so the value is cut out by splitting
      // on quotes: for file="a.wav" book="B" the split gives file=, a.wav, book=, B and index 1 is
      // a.wav. Both attributes must be present, since mcol[0] is read without a count check.
      MatchCollection mcol = Regex.Matches(elementHtml, "file=\"(.+)\"");
      string pronunciationfileStr = mcol[0].Value;
      pronunciationfileStr = pronunciationfileStr.Split(new char[] { '"' }) [1];
      mcol = Regex.Matches(elementHtml, "book=\"(.+)\"");
      string bookStr = mcol[0].Value;
      string bookName = bookStr.Split(new char[] { '"' }) [1];
      string pronunciationFullName = MbeApp.multimediaDataLoader.CreateAndLoadMultimediaFile(pronunciationfileStr, "VID", bookName);
      // Playback happens only when the loader returns a non-empty name, and the current sound is
      // stopped first.
      if (!String.IsNullOrEmpty(pronunciationFullName)) {
        MbeApp.multimediaDataLoader.StopAudio();
        MbeApp.multimediaDataLoader.PlayAudio(pronunciationfileStr);
      }
    }

    /// <summary>
    /// Mouse Pointer hand over APPLICATION
    /// </summary>
    internal static void ElementOverReaction(HtmlElement element) {
      string elementHtml = element.OuterHtml;
      if ((Regex.Matches(elementHtml, "^<SPAN .*((class=DP){1})")).Count == 1) {
        element = element.Parent;
        elementHtml = element.OuterHtml;
      }
      if ((Regex.Matches(elementHtml, "^<SPAN .*((class=KP){1})")).Count == 1) {
        element = element.Parent;
        elementHtml = element.OuterHtml;
      }
      // Keep this list in step with ElementSelectReaction; elements matching none of the patterns
      // leave the cursor unchanged.
      if ((Regex.Matches(elementHtml, "^<IMG .*((id=VID){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<IMG .*((id=images){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((id=A){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<IMG .*((id=videos){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=SEARCHED){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=P-BLOCK){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      } else if ((Regex.Matches(elementHtml, "^<SPAN .*((class=F-BLOCK){1})")).Count == 1) {
        Cursor.Current = Cursors.Hand;
      }
    } // ElementOverReaction

  } // AppHtmlParser
}
