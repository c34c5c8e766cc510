/*
 * Reads a Unicode string from a window message whose LParam points to a COPYDATASTRUCT laid out as
 * in Win32. The struct's Dispose frees lpData with LocalFree and zeroes the pointer, so a later
 * Dispose on the same variable does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace TordaRa
    {
    /// <summary>
    /// The MessageReceive class.
    /// </summary>
    class MessageReceive
        {
        private MessageReceive()
            {
            }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        internal static string GetTextFromMessage(Message m)
            {
            // we have received a message
            COPYDATASTRUCT data = (COPYDATASTRUCT)Marshal.PtrToStructure(
                m.LParam, typeof(COPYDATASTRUCT));
            // Reads from lpData up to the first null character and ignores cbData, so the sent
            // text must be null-terminated.
            return Marshal.PtrToStringUni(data.lpData);
            }

        internal struct COPYDATASTRUCT : IDisposable
            {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;

            public void Dispose()
                {
                if (this.lpData != IntPtr.Zero)
                    {
                    NativeMethods.LocalFree(this.lpData);
                    this.lpData = IntPtr.Zero;
                    }
                }
            }

        }
    }
