namespace TordaRa.Presentation
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Data of a mouse move seen by <see cref="MouseHookComponent"/>.
    /// </summary>
    internal class MouseHookEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        /// <param name="x">Cursor X in screen coordinates.</param>
        /// <param name="y">Cursor Y in screen coordinates.</param>
        internal MouseHookEventArgs(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Cursor X in screen coordinates.
        /// </summary>
        internal int X { get; private set; }

        /// <summary>
        /// Cursor Y in screen coordinates.
        /// </summary>
        internal int Y { get; private set; }
    }

    /// <summary>
    /// Reports every mouse move of the application's windows, in screen coordinates, whichever
    /// control the cursor is over. It filters the application's messages until it is disposed.
    /// </summary>
    internal class MouseHookComponent : Component, IMessageFilter
    {
        private const int WM_MOUSEMOVE = 0x200;

        /// <summary>
        /// Creates the component, adds it to the container and starts filtering messages.
        /// </summary>
        /// <param name="container">Container that disposes the component.</param>
        internal MouseHookComponent(IContainer container)
        {
            container.Add(this);
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Raised on every WM_MOUSEMOVE, with the cursor position in screen coordinates.
        /// </summary>
        internal event EventHandler<MouseHookEventArgs> MouseMove;

        /// <summary>
        /// Raises <see cref="MouseMove"/> on WM_MOUSEMOVE; lets every message through.
        /// </summary>
        /// <param name="m">The message about to be dispatched.</param>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_MOUSEMOVE && this.MouseMove != null)
            {
                Point position = Control.MousePosition;
                this.MouseMove(this, new MouseHookEventArgs(position.X, position.Y));
            }
            return false;
        }

        /// <summary>
        /// Stops filtering messages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }
    }
}
