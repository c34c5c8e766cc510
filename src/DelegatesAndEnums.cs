using System;

namespace TordaRa
{
    /// <summary>
    /// Allocates a mapping between the Windows native LRESULT WndProc and
    /// a .Net delegate, so that calls to the WndProc can be 'trapped'.
    /// 
    /// Matches the signature of WindowProc:
    /// LRESULT CALLBACK WindowProc( HWND hwnd, UINT uMsg, WPARAM wParam, LPARAM lParam)
    /// </summary>
    internal delegate int WindowProcMessenger(IntPtr hw, IntPtr uMsg, IntPtr wParam, IntPtr lParam);
}
namespace TordaRa.Data
{
    /// <summary>
    /// Represents a language.
    /// </summary>
    internal struct Language
    {
        internal string languageId;
        internal string languageName;
    }
}
namespace TordaRa.Logic
{
    /// <summary>
    /// Represents indexes according to type.
    /// </summary>
    internal struct SearchedIndexes
    {
        /// <summary>
        /// A default SearchedIndexes leaves every list null, so each one must be assigned before it
        /// is used.
        /// </summary>
        internal System.Collections.ArrayList primaries;
        internal System.Collections.ArrayList phrases;
        internal System.Collections.ArrayList translations;
        internal System.Collections.ArrayList users;
        internal System.Collections.ArrayList amendments;
    }
}
namespace TordaRa.Logic
{
    /// <summary>
    /// Represents index and an index block.
    /// </summary>
    internal struct IndexTypeData
    {
        /// <summary>
        /// A default IndexTypeData has null strings and zero for both block counters.
        /// </summary>
        internal string indexType;
        internal int indexCurrentBlock;
        internal int indexBlocksCount;
        internal string indexLanguage;
    }
}
