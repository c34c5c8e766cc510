using System.Collections;
using System.Windows.Forms;
using TordaRa.Data;

namespace TordaRa.Logic {
	/// <summary>
	/// Much simplified searcher used only in mini window
	/// </summary>
	internal class MiniSearcher : Searcher {
		/// <summary>
		/// Handles mini dictionary searching process
		/// </summary>
		/// <param name="searchedKeyword">Searched keyword</param>
		/// <returns>Searched indexes</returns>
		internal ArrayList Search(string searchedKeyword) {
			// firstVisualization is never reset in this method, so only the earliest hit of the
			// whole search raises the mini visualize event. currentWordFound is reset per word in
			// the phrase loops.
			bool firstVisualization = false;
			bool currentWordFound = false;

			//Maximum length of searched keyword is 256
			if (searchedKeyword.Length > 256) {
				// Remove(256) keeps characters 0 to 255, so a 300 character input is searched as
				// its first 256 characters.
				this.searchedKeyword = searchedKeyword.Remove(256);
			}
			else {
				this.searchedKeyword = searchedKeyword;
			}
			// Keeps the whole keyword so it can be restored before the other-index passes, and so
			// the ending alternatives can tell whether anything was trimmed yet.
			wholeSearchedKeyword = this.searchedKeyword;
			// All four lists must exist before the helpers run, because the helpers AddRange into
			// them.
			SearchedIndexes globalSearchedIndexes = new SearchedIndexes();
			globalSearchedIndexes.primaries = new ArrayList();
			globalSearchedIndexes.phrases = new ArrayList();
			globalSearchedIndexes.translations = new ArrayList();
			globalSearchedIndexes.users = new ArrayList();
			//first search the words with diacritical accent
			removeDiacritics = false;
			PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			//if the word was not found, try to find it without diacritical accent
			removeDiacritics = true;
			// The unaccented pass runs only when the accented pass found nothing. Each later
			// accented pass sets removeDiacritics back to false; the other passes run with true.
			if (!currentWordFound) {
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			}

			// Consecutive separator characters produce empty entries. The word loops skip these
			// entries.
			string[] words = this.searchedKeyword.Split(MbeSettings.GetNotNeededChars());
			//if the word was not found, try to find the single words
			if (!currentWordFound && words.Length > 1) {
				foreach (string word in words) {
					// Resetting per word gives each word its own fallback chain. Because
					// firstVisualization is kept, only the first word that hits is shown.
					currentWordFound = false;
					this.searchedKeyword = word;
					if (!string.IsNullOrEmpty(this.searchedKeyword)) {
						//first search the words with diacritical accent
						removeDiacritics = false;
						PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						//if the word was not found, try to find it without diacritical accent
						removeDiacritics = true;
						if (!currentWordFound) {
							PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						}
						//if the word was not found, try to find alternative primaries
						for (int i = 0; i <= 4 && !currentWordFound; i++) {
							if (this.searchedKeyword.Length > 2) {
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								//first search the words with diacritical accent
								removeDiacritics = false;
								PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
								//if the word was not found, try to find it without diacritical accent
								removeDiacritics = true;
								if (!currentWordFound) {
									PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
								}
							}
						}
					}
				}
			}

			//if the word was not found, try to find the alternatives
			if (words.Length == 1) {
				for (int i = 0; i <= 4 && !currentWordFound; i++) {
					if (this.searchedKeyword.Length > 2) {
						// The lengths are still equal only until something has been cut. For
						// example, "malá" becomes "malý". On the next round 'ý' hits the default
						// branch and "mal" is tried.
						if (this.searchedKeyword.Length == wholeSearchedKeyword.Length) {
							switch (this.searchedKeyword[this.searchedKeyword.Length - 1]) {
							case 'á':
							case 'é':
							case 'ó':
							case 'ú':
							case 'ů':
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								this.searchedKeyword += 'ý';
								PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
								break;
							case 'u':
							case 'y':
								// A final u or y becomes 'a' only on the first round, and the
								// length does not change. The next round then trims through the
								// default branch: "ženu" becomes "žena" and then "žen".
								if (i == 0) {
									this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
									this.searchedKeyword += 'a';
									PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
								}
								break;
							default:
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
								break;
							}
						}
						else {
							this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
							PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						}
					}
				}
			}

			// Restores the full keyword so that phrases and substrings are searched with the
			// untrimmed input.
			this.searchedKeyword = wholeSearchedKeyword;
			//search other indexes
			DifferentTypesSearch(true, true, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);

			//if the word was not found, try to find the single words
			words = this.searchedKeyword.Split(MbeSettings.GetNotNeededChars());
			// currentWordFound carries over from the primary passes here, so the per-word passes
			// run only when nothing has been found at all.
			if (!currentWordFound && words.Length > 1) {
				foreach (string word in words) {
					currentWordFound = false;
					this.searchedKeyword = word;
					if (!string.IsNullOrEmpty(this.searchedKeyword)) {
						//search other indexes
						DifferentTypesSearch(false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						//if the word was not found, try to find alternative keywords
						for (int i = 0; i <= 4 && !currentWordFound; i++) {
							// The limit here is 1 character, not 2, so the other indexes are still
							// tried with a 2 character word trimmed to 1.
							if (this.searchedKeyword.Length > 1) {
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								//search other indexes
								DifferentTypesSearch(false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
							}
						}
					}
				}
			}

			//if the word was not found, try to find the alternatives
			if (words.Length == 1) {
				for (int i = 0; i <= 4 && !currentWordFound; i++) {
					if (this.searchedKeyword.Length > 1) {
						this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
						//search other indexes
						DifferentTypesSearch(true, true, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
					}
				}
			}

			// The flat result keeps the order primaries, phrases, translations, users. The first
			// entry of a non-empty group is the one that was visualized.
			ArrayList foundKeywords = new ArrayList();
			foundKeywords.AddRange(globalSearchedIndexes.primaries);
			foundKeywords.AddRange(globalSearchedIndexes.phrases);
			foundKeywords.AddRange(globalSearchedIndexes.translations);
			foundKeywords.AddRange(globalSearchedIndexes.users);

			return foundKeywords;
		}

		/// <summary>
		/// Search primaries first - used in mini window
		/// </summary>
		/// <param name="currentWordFound">Was a word found currently</param>
		/// <param name="firstVisualization">Was a word visualized?</param>
		/// <param name="globalSearchedIndexes">Global indexes to search</param>
		private void PrimariesSearchFirst(ref bool currentWordFound, ref bool firstVisualization, ref SearchedIndexes globalSearchedIndexes) {
			SearchedIndexes searchedIndexes = new SearchedIndexes();
			searchedIndexes.primaries = PrimarySearch();
			if (!currentWordFound && searchedIndexes.primaries.Count > 0) {
				currentWordFound = true;
				if (!firstVisualization) {
					firstVisualization = true;
					Keyword found = (Keyword)searchedIndexes.primaries[0];
					currentKeyword = found;
					currentUserKeyword = null;
					DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
					OnMiniDataToVisualize(d);
				}
			}
			// Primary hits are always collected, even when an earlier pass already found the word.
			// Only the visualization is limited to the first hit.
			globalSearchedIndexes.primaries.AddRange(searchedIndexes.primaries);
		}

		/// <summary>
		/// Searches indexes different as primaries - used in mini window
		/// </summary>
		/// <param name="searchInPhrases">Search in phrases indexes</param>
		/// <param name="currentlySearchInSubstrings">Can be the search realized in the word substrings currently?</param>
		/// <param name="currentWordFound">Was a word found currently</param>
		/// <param name="firstVisualization">Was a word visualized?</param>
		/// <param name="globalSearchedIndexes">Global indexes to search</param>
		private void DifferentTypesSearch(bool searchInPhrases, bool currentlySearchInSubstrings, ref bool currentWordFound, ref bool firstVisualization, ref SearchedIndexes globalSearchedIndexes) {
			// The indexes are tried in the order users, phrases, substrings, translations. Each
			// one is searched only while nothing has been found, so at most one index contributes
			// per call.
			SearchedIndexes searchedIndexes = new SearchedIndexes();
			searchedIndexes.primaries = new ArrayList();
			searchedIndexes.phrases = new ArrayList();
			searchedIndexes.translations = new ArrayList();
			searchedIndexes.users = new ArrayList();

			//search the users indexes
			if (!currentWordFound) {
				searchedIndexes.users = UserDictionariesSearch();
				if (searchedIndexes.users.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						UserKeyword found = (UserKeyword)searchedIndexes.users[0];
						currentKeyword = null;
						currentUserKeyword = found;
						UserDataToVisualizeEventArgs d = new UserDataToVisualizeEventArgs(found);
						OnUserMiniDataToVisualize(d);
					}
				}
			}
			//search the phrase indexes
			if (searchInPhrases && !currentWordFound) {
				searchedIndexes.phrases = PhraseSearch();
				if (searchedIndexes.phrases.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.phrases[0];
						currentKeyword = found;
						currentUserKeyword = null;
						DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
						OnMiniDataToVisualize(d);
					}
				}
			}
			//search others indexes
			if (currentlySearchInSubstrings && !currentWordFound) {
				// The substring flag is set only around this PrimarySearch and cleared afterwards,
				// so later primary searches stay exact.
				searchInSubstrings = true;
				searchedIndexes.primaries = PrimarySearch();
				if (searchedIndexes.primaries.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.primaries[0];
						currentKeyword = found;
						currentUserKeyword = null;
						DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
						OnMiniDataToVisualize(d);
					}
				}
				searchInSubstrings = false;
			}
			//search the translation indexes
			if (!currentWordFound) {
				searchedIndexes.translations = TranslationSearch();
				if (searchedIndexes.translations.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.translations[0];
						currentKeyword = found;
						currentUserKeyword = null;
						DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
						OnMiniDataToVisualize(d);
					}
				}
			}
			// Lists that were not searched keep the empty instances created above, so AddRange
			// adds nothing from them.
			globalSearchedIndexes.primaries.AddRange(searchedIndexes.primaries);
			globalSearchedIndexes.phrases.AddRange(searchedIndexes.phrases);
			globalSearchedIndexes.translations.AddRange(searchedIndexes.translations);
			globalSearchedIndexes.users.AddRange(searchedIndexes.users);
		}
	}
}
