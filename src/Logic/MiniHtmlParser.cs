/*
 * Reacts to clicks and mouse-overs on elements of the rendered page through static methods, and
 * the private constructor allows no outside instances. Both reactions first normalize the element:
 * a span of class DP climbs to its parent, then a span of class KP climbs again, so the later
 * checks see the enclosing element. On click, a pronunciation image plays its audio and a
 * searched-word span starts a search. On hover, both only set a hand cursor.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using TordaRa.Data;

namespace TordaRa.Logic
{
    class MiniHtmlParser : HtmlParser
    {
        private MiniHtmlParser()
            : base()
        {
        }

        /// <summary>
        /// Parent is read unconditionally at the start and after each climb, so the element and
        /// every parent reached must have a parent.
        /// </summary>
        internal static void ElementSelectReaction(HtmlElement element)
        {
            string outerHtmlElem;
            string innerTextElem;
            string outerHtmlParentElem;
            MatchCollection matchColl;
            MatchCollection matchCollParent;

            outerHtmlElem = element.OuterHtml;
            innerTextElem = element.InnerText;
            outerHtmlParentElem = element.Parent.OuterHtml;

            // definition
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=DP){1})");
            if (matchColl.Count == 1)
            {
                element = element.Parent;

                outerHtmlElem = element.OuterHtml;
                innerTextElem = element.InnerText;
                outerHtmlParentElem = element.Parent.OuterHtml;
            }

            // keyword
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=KP){1})");
            if (matchColl.Count == 1)
            {
                element = element.Parent;

                outerHtmlElem = element.OuterHtml;
                innerTextElem = element.InnerText;
                outerHtmlParentElem = element.Parent.OuterHtml;
            }

            // multimedia
            // sound
            matchColl = Regex.Matches(outerHtmlElem, "^<IMG ((id=VID){1})");
            if (matchColl.Count == 1)
            {
                // The greedy (.+) runs to the tag's last quote, but splitting on quotes and taking
                // index 1 keeps the first value. For file="a.mp3" book="B1" the split gives file=,
                // a.mp3, book=, B1 and an empty string, so the result is a.mp3.
                matchColl = Regex.Matches(outerHtmlElem, "file=\"(.+)\"");
                string searchedStringWithFile = matchColl[0].Value;
                string fileToPlay = searchedStringWithFile.Split(new char[] { '"' })[1];

                matchColl = Regex.Matches(outerHtmlElem, "book=\"(.+)\"");
                string searchedStringWithBook = matchColl[0].Value;
                string book = searchedStringWithBook.Split(new char[] { '"' })[1];

                string path = MbeApp.multimediaDataLoader.CreateAndLoadMultimediaFile(fileToPlay, "VID", book);

                // A null or empty path means no file was loaded, so a warning replaces playback.
                if (!String.IsNullOrEmpty(path))
                {
                    MbeApp.multimediaDataLoader.PlayAudio(fileToPlay);
                }
                else
                {
                    // warn if the audio file doesn't exist
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Messages.mInvalidOrMissingPronunciationFileLong), Properties.Messages.mInvalidOrMissingFile, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                return;
            }

            // a searched word
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=SEARCHED){1})");
            if (matchColl.Count == 1)
            {
                bool goAhead = false;
                // A searched word inside a span of class P is first tried in the book opposite the
                // current keyword's book. The general search runs unless that lookup returns true,
                // so a missing keyword or opposite book falls through to it.
                matchCollParent = Regex.Matches(outerHtmlParentElem, "^<SPAN ((class=P){1})");
                if (matchCollParent.Count == 1)
                {
                    if (MbeApp.miniSearcher.CurrentKeyword != null)
                    {
                        Book oppositeKeywordBook = MbeApp.bookcase.FindOppositeBook(MbeApp.miniSearcher.CurrentKeyword.KeywordBook);
                        if (oppositeKeywordBook != null)
                        {
                            if (MbeApp.miniSearcher.FindAnyInCurrentBook(oppositeKeywordBook, innerTextElem.Trim(MbeSettings.GetNotNeededChars())))
                            {
                                goAhead = true;
                            }
                        }
                    }
                }
                
                if (!goAhead)
                {
                    // results
                    MbeApp.miniSearcher.Search(innerTextElem.Trim(MbeSettings.GetNotNeededChars()));
                }
            }
        }

        /// <summary>
        /// Applies the same climbing as the click reaction but never reads the parent's HTML.
        /// Elements that match neither clickable case leave the cursor unchanged.
        /// </summary>
        internal static void ElementOverReaction(HtmlElement element)
        {
            string outerHtmlElem;
            MatchCollection matchColl;

            outerHtmlElem = element.OuterHtml;

            // definition
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=DP){1})");
            if (matchColl.Count == 1)
            {
                element = element.Parent;
                outerHtmlElem = element.OuterHtml;
            }

            // keyword
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=KP){1})");
            if (matchColl.Count == 1)
            {
                element = element.Parent;
                outerHtmlElem = element.OuterHtml;
            }

            // multimedia
            // sound
            matchColl = Regex.Matches(outerHtmlElem, "^<IMG ((id=VID){1})");
            if (matchColl.Count == 1)
            {
                Cursor.Current = Cursors.Hand;
                return;
            }

            // a searched word
            matchColl = Regex.Matches(outerHtmlElem, "^<SPAN ((class=SEARCHED){1})");
            if (matchColl.Count == 1)
            {
                Cursor.Current = Cursors.Hand;
            }
        }
    }
}
