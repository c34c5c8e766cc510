using System;
using TordaRa.Data;

namespace TordaRa {
	/// <summary>
	/// Event for user data about to visualize changed event
	/// </summary>
	internal class UserDataToVisualizeEventArgs : EventArgs {
		/// <summary>
		/// UserKeyword instance which is about to be displayed
		/// </summary>
		private UserKeyword visualizedKeyword;
		/// <summary>
		/// UserKeyword instance which is about to be displayed
		/// </summary>
		internal UserKeyword VisualizedKeyword {
			get { return this.visualizedKeyword; }
		}

		/// <summary>
		/// Constructor passes the info about visualized keyword
		/// </summary>
		/// <param name="keyword">Visualized keyword</param>
		internal UserDataToVisualizeEventArgs(UserKeyword keyword) {
			// The user keyword is shown as it stands. The searchers clear the current dictionary
			// keyword before raising this event.
			this.visualizedKeyword = keyword;
		}
	}
}
