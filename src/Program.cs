/*
 * Takes a named mutex handle, runs the main form with the command-line arguments, then closes that
 * handle once the form closes.
 */
using System;
using System.Windows.Forms;

namespace TordaRa
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            IntPtr mutex = NativeMethods.CreateMutex(IntPtr.Zero, true, "TordaRa");

            Application.EnableVisualStyles();
            Application.Run(new TordaRa.Presentation.TordaRaMainFrm(args));

            // Application.Run returns only when the main form closes, so the handle is held for
            // the whole run.
            NativeMethods.CloseHandle(mutex);
        }
    }
}
