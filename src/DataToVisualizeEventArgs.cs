using System;
using TordaRa.Data;

namespace TordaRa {
	/// <summary>
	/// Event for data about to visualize changed event
	/// </summary>
	internal class DataToVisualizeEventArgs : EventArgs {
		/// <summary>
		/// Keyword instance which is about to be displayed
		/// </summary>
		private Keyword visualizedKeyword;
		/// <summary>
		/// Keyword instance which is about to be displayed
		/// </summary>
		internal Keyword VisualizedKeyword {
			get { return this.visualizedKeyword; }
		}
		/// <summary>
		/// Article tag which would be focused while the visualization is going
		/// </summary>
		private string markedTextTag;
		/// <summary>
		/// Article tag which would be focused while the visualization is going
		/// </summary>
		internal string MarkedTextTag {
			get { return this.markedTextTag; }
		}
		/// <summary>
		/// Marked text in article which is about to be focused
		/// </summary>
		private string markedText;
		/// <summary>
		/// Marked text in article which is about to be focused
		/// </summary>
		internal string MarkedText {
			get { return this.markedText; }
		}

		/// <summary>
		/// Constructor passes the info about visualized keyword
		/// </summary>
		/// <param name="keyword">Visualized keyword</param>
		/// <param name="markedTextTag">Tag to mark</param>
		/// <param name="markedText">Text to mark</param>
		internal DataToVisualizeEventArgs(Keyword keyword, string markedTextTag, string markedText) {
			// The searchers always pass null for the tag and the text, so no part of the article
			// is marked.
			this.visualizedKeyword = keyword;
			this.markedTextTag = markedTextTag;
			this.markedText = markedText;
		}
	}
}
