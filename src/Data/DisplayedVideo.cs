/*
 * Holds a file name and a video title as a read-only pair; both values are set once by the
 * constructor and only exposed through getters afterwards.
 */
namespace TordaRa.Data
    {
    internal class DisplayedVideo
        {
        string fileName;

        string videoTitle;

        internal string FileName
            {
            get
                {
                return fileName;
                }
            }

        internal string VideoTitle
            {
            get
                {
                return videoTitle;
                }
            }

        internal DisplayedVideo(string fileName, string videoTitle)
            {
            this.fileName = fileName;

            this.videoTitle = videoTitle;
            }
        }
    }
