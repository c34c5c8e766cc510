using System;
using System.Runtime.InteropServices;

namespace TordaRa
{
    /// <summary>
    /// Windows messages that the program handles in its window procedures.
    /// </summary>
    internal enum Msg
    {
        /// <summary>
        /// The mouse wheel was rotated.
        /// </summary>
        WM_MOUSEWHEEL = 0x20A,

        /// <summary>
        /// The content of the clipboard changed; sent to every window in the clipboard viewer chain.
        /// </summary>
        WM_DRAWCLIPBOARD = 0x308,

        /// <summary>
        /// A window is being removed from the clipboard viewer chain.
        /// </summary>
        WM_CHANGECBCHAIN = 0x30D
    }

    /// <summary>
    /// The Windows API functions that the program calls. Under Mono the application configuration
    /// maps user32.dll and kernel32.dll to libwin32.so, a stand-in that exports the same names.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Creates or opens a named mutex and returns its handle, or zero on failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateMutexW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);

        /// <summary>
        /// Closes an open object handle.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Frees a local memory object; returns zero on success.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Sends a message to a window and waits until its window procedure has processed it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Adds the window to the clipboard viewer chain and returns the next window in the chain.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        /// <summary>
        /// Removes the window from the clipboard viewer chain.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        /// <summary>
        /// Brings the thread that created the window into the foreground and activates the window.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Translates a virtual-key code with the given keyboard layout; map type 2 gives the
        /// unshifted character of the key, or zero when there is none.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MapVirtualKeyExW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern int MapVirtualKeyEx(int uCode, int uMapType, IntPtr dwhkl);

        /// <summary>
        /// Returns the state of a virtual key; the low bit is the toggle state (Caps Lock on).
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true)]
        internal static extern short GetKeyState(int nVirtKey);
    }
}
