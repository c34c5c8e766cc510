using System;

namespace TordaRa {
	/// <summary>
	/// Event for data about to display changed event
	/// </summary>
	internal class DataToDisplayEventArgs : EventArgs {
		/// <summary>
		/// Array of CurrentKeyword instances for the current search session
		/// </summary>
		internal TordaRa.Logic.SearchedIndexes SearchedIndexes {
			get { return this.searchedIndexes; }
		}
		/// <summary>
		/// This default instance is replaced by the constructor argument.
		/// </summary>
		private TordaRa.Logic.SearchedIndexes searchedIndexes =
			new TordaRa.Logic.SearchedIndexes();

		/// <summary>
		/// Constructor passes the searched indexes into the event args
		/// </summary>
		/// <param name="searchedIndexes">Searched indexes</param>
		internal DataToDisplayEventArgs(TordaRa.Logic.SearchedIndexes searchedIndexes) {
			this.searchedIndexes = searchedIndexes;
		}
	}
}
