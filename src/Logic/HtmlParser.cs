/*
 * Declares the events a parser uses to tell the views which tool windows to show or close and what
 * data to visualize. Each event has a protected virtual raiser that derived parsers call and may
 * override.
 */
using System;
using System.Windows.Forms;

namespace TordaRa.Logic
{
    class HtmlParser
    {
        // events for managing the views
        internal event EventHandler ImagesTWToDisplay;
        internal event EventHandler ImageTWToClose;
        internal event EventHandler VideosTWToDisplay;
        internal event EventHandler MediaPlayerTWToClose;
        internal event EventHandler<DataToVisualizeEventArgs> DataToVisualize;

        /// <summary>
        /// Raises only when a handler is subscribed. The four parameterless raisers pass null
        /// rather than EventArgs.Empty, so their handlers must not read the args.
        /// </summary>
        protected virtual void OnImagesTWToDisplay()
        {
            if (this.ImagesTWToDisplay != null)
            {
                this.ImagesTWToDisplay(this, null);
            }
        }

        protected virtual void OnImageTWToClose()
        {
            if (this.ImageTWToClose != null)
            {
                this.ImageTWToClose(this, null);
            }
        }

        protected virtual void OnVideosTWToDisplay()
        {
            if (this.VideosTWToDisplay != null)
            {
                this.VideosTWToDisplay(this, null);
            }
        }

        protected virtual void OnMediaPlayerTWToClose()
        {
            if (this.MediaPlayerTWToClose != null)
            {
                this.MediaPlayerTWToClose(this, null);
            }
        }

        /// <summary>
        /// Passes the caller-built payload to subscribers unchanged.
        /// </summary>
        protected virtual void OnDataToVisualize(DataToVisualizeEventArgs e)
        {
            if (this.DataToVisualize != null)
            {
                this.DataToVisualize(this, e);
            }
        }
    }
}
