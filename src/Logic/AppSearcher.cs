using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using TordaRa.Data;
using System.Globalization;

namespace TordaRa.Logic {
	/// <summary>
	/// Searcher used in the main application window
	/// </summary>
	internal class AppSearcher : Searcher {
		/// <summary>
		/// Is the search run without displaying its results?
		/// </summary>
		private bool performanceSearch;

		/// <summary>
		/// Handles dictionary searching process - used in main window
		/// </summary>
		/// <param name="searchedKeyword">Searched keyword</param>
		/// <param name="mainFrm">MainForm instance</param>
		/// <returns>Searched indexes</returns>
		internal SearchedIndexes Search(string searchedKeyword, Form mainFrm) {
			this.mainFrm = mainFrm;
			bool firstVisualization = false;
			bool currentWordFound = false;

			searchedKeyword = searchedKeyword.Trim();
			//Maximum length of searched keyword is 256
			if (searchedKeyword.Length > 256) {
				this.searchedKeyword = searchedKeyword.Remove(256);
			}
			else {
				this.searchedKeyword = searchedKeyword;
			}
			wholeSearchedKeyword = this.searchedKeyword;
			SearchedIndexes globalSearchedIndexes = new SearchedIndexes();
			globalSearchedIndexes.primaries = new ArrayList();
			globalSearchedIndexes.phrases = new ArrayList();
			globalSearchedIndexes.translations = new ArrayList();
			globalSearchedIndexes.users = new ArrayList();
			globalSearchedIndexes.amendments = new ArrayList();

			//first search the words with diacritical accent
			removeDiacritics = false;
			PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			//if the word was not found, try to find it without diacritical accent
			removeDiacritics = true;
			if (!currentWordFound) {
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			}
			//find alternative primaries
			removeDiacritics = false;
			// The alternatives run even after a hit. They add primaries, but they are visualized
			// only if nothing has been shown yet. For example, "zena" is tried as "žena".
			DiacriticsStartAlternativesSearch(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			DiacriticsEndAlternativesSearch(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
			removeDiacritics = true;

			// The split uses the keyword as it stands after the accent alternatives above. Those
			// alternatives keep the length, so the comparison with wholeSearchedKeyword below still
			// holds.
			string[] words = this.searchedKeyword.Split(MbeSettings.GetNotNeededChars());
			//if the word was not found, try to find the single words
			if (!currentWordFound && words.Length > 1) {
				foreach (string word in words) {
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

			// The first display event reports primaries only, and the second one follows after the
			// other indexes. performanceSearch suppresses both.
			if (!performanceSearch) {
				DataToDisplayEventArgs dtd = new DataToDisplayEventArgs(globalSearchedIndexes);
				OnDataToDisplay(dtd);
			}

			// Resetting this lets the other indexes be searched even when primaries hit.
			// firstVisualization is kept, so the displayed keyword does not change.
			currentWordFound = false;
			this.searchedKeyword = wholeSearchedKeyword;
			//search other indexes
			DifferentTypesSearch(true, true, true, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);

			//if the word was not found, try to find the single words
			if (!currentWordFound && words.Length > 1) {
				foreach (string word in words) {
					currentWordFound = false;
					this.searchedKeyword = word;
					if (!string.IsNullOrEmpty(this.searchedKeyword)) {
						//search other indexes
						DifferentTypesSearch(false, false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						//if the word was not found, try to find alternative keywords
						for (int i = 0; i <= 4 && !currentWordFound; i++) {
							if (this.searchedKeyword.Length > 1) {
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								//search other indexes
								DifferentTypesSearch(false, false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
							}
						}
					}
				}
			}

			if (!performanceSearch) {
				DataToDisplayEventArgs dtd = new DataToDisplayEventArgs(globalSearchedIndexes);
				OnDataToDisplay(dtd);
			}

			// performanceSearch is cleared after every run, so it silences only a single search.
			performanceSearch = false;

			return globalSearchedIndexes;
		}

		/// <summary>
		/// Find alternatives by writing diacritics in lower case letters at the start
		/// </summary>
		/// <param name="currentWordFound">Is alternative found?</param>
		/// <param name="firstVisualization">Is the alternative visualized?</param>
		/// <param name="searchedIndexes">Searched indexes</param>
		private void DiacriticsStartAlternativesSearch(ref bool currentWordFound, ref bool firstVisualization, ref SearchedIndexes searchedIndexes) {
			// The test ignores case under the current culture, but the replacement is always
			// lowercase, so "Zima" is tried as "žima". Each test sees the keyword as the earlier
			// tests left it.
			if (searchedKeyword.StartsWith("z", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = 'ž' + searchedKeyword.Substring(1, searchedKeyword.Length - 1);
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.StartsWith("s", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = 'š' + searchedKeyword.Substring(1, searchedKeyword.Length - 1);
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.StartsWith("c", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = 'č' + searchedKeyword.Substring(1, searchedKeyword.Length - 1);
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.StartsWith("r", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = 'ř' + searchedKeyword.Substring(1, searchedKeyword.Length - 1);
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
		}

		/// <summary>
		/// Find alternatives by writing diacritics in lower case letters at the end
		/// </summary>
		/// <param name="currentWordFound">Is alternative found?</param>
		/// <param name="firstVisualization">Is the alternative visualized?</param>
		/// <param name="searchedIndexes">Searched indexes</param>
		private void DiacriticsEndAlternativesSearch(ref bool currentWordFound, ref bool firstVisualization, ref SearchedIndexes searchedIndexes) {
			// This is the same rule at the end of the word. For example, "vec" is tried as "več".
			if (searchedKeyword.EndsWith("z", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = searchedKeyword.Substring(0, searchedKeyword.Length - 1) + 'ž';
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.EndsWith("s", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = searchedKeyword.Substring(0, searchedKeyword.Length - 1) + 'š';
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.EndsWith("c", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = searchedKeyword.Substring(0, searchedKeyword.Length - 1) + 'č';
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
			if (searchedKeyword.EndsWith("r", true, CultureInfo.CurrentCulture)) {
				searchedKeyword = searchedKeyword.Substring(0, searchedKeyword.Length - 1) + 'ř';
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref searchedIndexes);
			}
		}

		/// <summary>
		/// Search only for splitted words
		/// </summary>
		/// <param name="searchedKeyword">Searched phrase</param>
		/// <param name="mainFrm">MainForm instance</param>
		/// <returns>Searched indexes</returns>
		internal SearchedIndexes SplittedWordsSearch(string searchedKeyword, Form mainFrm) {
			this.mainFrm = mainFrm;
			bool firstVisualization = false;
			bool currentWordFound = false;

			//delete first and last not needed chars
			searchedKeyword = searchedKeyword.Trim(MbeSettings.GetNotNeededChars());

			//Maximum length of searched keyword is 256
			if (searchedKeyword.Length > 256) {
				this.searchedKeyword = searchedKeyword.Remove(256);
			}
			else {
				this.searchedKeyword = searchedKeyword;
			}
			SearchedIndexes globalSearchedIndexes = new SearchedIndexes();
			globalSearchedIndexes.primaries = new ArrayList();
			globalSearchedIndexes.phrases = new ArrayList();
			globalSearchedIndexes.translations = new ArrayList();
			globalSearchedIndexes.users = new ArrayList();
			globalSearchedIndexes.amendments = new ArrayList();

			wholeSearchedKeyword = this.searchedKeyword;

			string[] words = this.searchedKeyword.Split(MbeSettings.GetNotNeededChars());
			//if the word was not found, try to find the single words
			if (words.Length > 1) {
				foreach (string word in words) {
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
				//first search the words with diacritical accent
				removeDiacritics = false;
				PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
				//if the word was not found, try to find it without diacritical accent
				removeDiacritics = true;
				if (!currentWordFound) {
					PrimariesSearchFirst(ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
				}
				//if the word was not found, try to find the alternatives
				for (int i = 0; i <= 4 && !currentWordFound; i++) {
					if (this.searchedKeyword.Length > 2) {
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

			if (!performanceSearch) {
				DataToDisplayEventArgs dtd = new DataToDisplayEventArgs(globalSearchedIndexes);
				OnDataToDisplay(dtd);
			}

			currentWordFound = false;
			this.searchedKeyword = wholeSearchedKeyword;
			//search other indexes
			DifferentTypesSearch(true, true, true, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);

			//if the word was not found, try to find the single words
			if (!currentWordFound && words.Length > 1) {
				foreach (string word in words) {
					currentWordFound = false;
					this.searchedKeyword = word;
					if (!string.IsNullOrEmpty(this.searchedKeyword)) {
						//search other indexes
						DifferentTypesSearch(false, false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
						//if the word was not found, try to find alternative keywords
						for (int i = 0; i <= 4 && !currentWordFound; i++) {
							if (this.searchedKeyword.Length > 1) {
								this.searchedKeyword = this.searchedKeyword.Remove(this.searchedKeyword.Length - 1);
								//search other indexes
								DifferentTypesSearch(false, false, false, ref currentWordFound, ref firstVisualization, ref globalSearchedIndexes);
							}
						}
					}
				}
			}

			if (!performanceSearch) {
				DataToDisplayEventArgs dtd = new DataToDisplayEventArgs(globalSearchedIndexes);
				// The final display event uses the variant without invoke, unlike Search.
				OnDataToDisplayWithoutInvoke(dtd);
			}

			performanceSearch = false;

			return globalSearchedIndexes;
		}

		/// <summary>
		/// Search primaries first - used in main window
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
					// In a performance search the hit still sets firstVisualization, but no
					// current keyword is set and no event is raised.
					if (!performanceSearch) {
						currentKeyword = found;
						currentUserKeyword = null;
						DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
						OnDataToVisualize(d);
					}
				}
			}
			globalSearchedIndexes.primaries.AddRange(searchedIndexes.primaries);
		}

		/// <summary>
		/// Searches indexes different as primaries - used in main window
		/// </summary>
		/// <param name="searchInPhrases">Search in phrases indexes</param>
		/// <param name="searchInAmendments">Search in amendments indexes</param>
		/// <param name="currentlySearchInSubstrings">Can be the search realized in the word substrings currently?</param>
		/// <param name="currentWordFound">Was a word found currently</param>
		/// <param name="firstVisualization">Was a word visualized?</param>
		/// <param name="globalSearchedIndexes">Global indexes to search</param>
		private void DifferentTypesSearch(bool searchInPhrases, bool searchInAmendments, bool currentlySearchInSubstrings, ref bool currentWordFound, ref bool firstVisualization, ref SearchedIndexes globalSearchedIndexes) {
			SearchedIndexes searchedIndexes = new SearchedIndexes();
			searchedIndexes.primaries = new ArrayList();
			searchedIndexes.phrases = new ArrayList();
			searchedIndexes.translations = new ArrayList();
			searchedIndexes.users = new ArrayList();
			searchedIndexes.amendments = new ArrayList();

			//search the users indexes
			searchedIndexes.users = UserDictionariesSearch();
			if (!currentWordFound && searchedIndexes.users.Count > 0) {
				currentWordFound = true;
				if (!firstVisualization) {
					firstVisualization = true;
					UserKeyword found = (UserKeyword)searchedIndexes.users[0];
					currentKeyword = null;
					currentUserKeyword = found;
					UserDataToVisualizeEventArgs d = new UserDataToVisualizeEventArgs(found);
					OnUserDataToVisualize(d);
				}
			}
			globalSearchedIndexes.users.AddRange(searchedIndexes.users);

			//search the phrase indexes
			if (searchInPhrases) {
				searchedIndexes.phrases = PhraseSearch();
				if (!currentWordFound && searchedIndexes.phrases.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.phrases[0];
						if (!performanceSearch) {
							currentKeyword = found;
							currentUserKeyword = null;
							DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
							OnDataToVisualize(d);
						}
					}
				}
				globalSearchedIndexes.phrases.AddRange(searchedIndexes.phrases);
			}

			//search the amendment indexes
			if (searchInAmendments) {
				searchedIndexes.amendments = AmendmentSearch();
				if (!currentWordFound && searchedIndexes.amendments.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.amendments[0];
						if (!performanceSearch) {
							currentKeyword = found;
							currentUserKeyword = null;
							DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
							OnDataToVisualize(d);
						}
					}
				}
				globalSearchedIndexes.amendments.AddRange(searchedIndexes.amendments);
			}

			//search others indexes
			if (currentlySearchInSubstrings) {
				// With this setting on, the substring search runs and collects results even after
				// a hit. Otherwise it runs only when nothing has been found yet.
				if (TordaRa.MbeApp.settings.SearchAlwaysInSubstrings) {
					searchInSubstrings = true;
					searchedIndexes.primaries = PrimarySearch();
					if (!currentWordFound && searchedIndexes.primaries.Count > 0) {
						currentWordFound = true;
						if (!firstVisualization) {
							firstVisualization = true;
							Keyword found = (Keyword)searchedIndexes.primaries[0];
							if (!performanceSearch) {
								currentKeyword = found;
								currentUserKeyword = null;
								DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
								OnDataToVisualize(d);
							}
						}
					}
					searchInSubstrings = false;
					globalSearchedIndexes.primaries.AddRange(searchedIndexes.primaries);
				}
				else if (!currentWordFound && globalSearchedIndexes.primaries.Count == 0) {
					searchInSubstrings = true;
					searchedIndexes.primaries = PrimarySearch();
					if (searchedIndexes.primaries.Count > 0) {
						currentWordFound = true;
						if (!firstVisualization) {
							firstVisualization = true;
							Keyword found = (Keyword)searchedIndexes.primaries[0];
							if (!performanceSearch) {
								currentKeyword = found;
								currentUserKeyword = null;
								DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
								OnDataToVisualize(d);
							}
						}
					}
					searchInSubstrings = false;
					globalSearchedIndexes.primaries.AddRange(searchedIndexes.primaries);
				}
			}
			//search the translation indexes
			if (!currentWordFound && globalSearchedIndexes.primaries.Count == 0) {
				searchedIndexes.translations = TranslationSearch();
				if (searchedIndexes.translations.Count > 0) {
					currentWordFound = true;
					if (!firstVisualization) {
						firstVisualization = true;
						Keyword found = (Keyword)searchedIndexes.translations[0];
						if (!performanceSearch) {
							currentKeyword = found;
							currentUserKeyword = null;
							DataToVisualizeEventArgs d = new DataToVisualizeEventArgs(found, null, null);
							OnDataToVisualize(d);
						}
					}
				}
				globalSearchedIndexes.translations.AddRange(searchedIndexes.translations);
			}
		}

		/// <summary>
		/// Search index by given filename and keyword
		/// </summary>
		/// <param name="file">File to search</param>
		/// <param name="searchedKeyword">Keyword to search</param>
		/// <returns>Keyword found</returns>
		internal Keyword MultimediaIndexSearch(string file, string searchedKeyword) {
			int currentBlock = 0;
			int blockCount = 0;
			Keyword found = null;
			// FindIndex works on the searchedKeyword field, so the field is swapped and then
			// restored to its value before the call.
			string savedSearchedKeyword = this.searchedKeyword;
			this.searchedKeyword = searchedKeyword;

			FileInfo bankFile = new FileInfo(file);
			if (bankFile.Exists) {
				Book book = new Book();
				book.FileName = file;
				book.Name = file;
				// This replaces the shared fs stream. The finally block below closes it on every
				// path.
				fs = new FileStream(file, FileMode.Open, FileAccess.Read);
				try {
					//look for indexes start position in file
					IndexesStartPosition();
					//search in all indexes
					foreach (IndexTypeData itd in indexesTypeData) {
						// Only media indexes are searched. A later matching index overwrites
						// found, so the last index with a hit wins.
						if (itd.indexType == "pronunciation" || itd.indexType == "image" || itd.indexType == "audio" || itd.indexType == "video") {
							currentIndexTypeData = itd;
							currentBlock = itd.indexCurrentBlock;
							blockCount = itd.indexBlocksCount;
							ArrayList foundInIndex = new ArrayList();
							// Without any blocks, FindBlock is skipped and foundInIndex stays empty.
							if (blockCount > 0)
								foundInIndex = FindIndex(book, FindBlock(currentBlock, blockCount), currentBlock);
							if (foundInIndex.Count > 0)
								found = (Keyword)foundInIndex[0];
						}
					}
				}
				catch (Exception) { ; }
				finally {
					fs.Close();
				}
			}
			this.searchedKeyword = savedSearchedKeyword;
			return found;
		}
	}
}
