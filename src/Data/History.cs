using System.Collections;

namespace TordaRa.Data {
	/// <summary>
	/// Class which is used for save actual keyword searches
	/// </summary>
	internal class History {
		/// <summary>
		/// Backwards list of actual keyword searches
		/// </summary>
		internal ArrayList HistoryBackList {
			// The getter returns the list itself, so callers add to and remove from it directly.
			get { return this.historyBackList; }
		}
		private ArrayList historyBackList = new ArrayList();

		/// <summary>
		/// Forwards list of actual keyword searches
		/// </summary>
		internal ArrayList HistoryForwardList {
			// The getter returns the list itself, so callers change the forward history through
			// it.
			get { return this.historyForwardList; }
		}
		private ArrayList historyForwardList = new ArrayList();
	}
}
