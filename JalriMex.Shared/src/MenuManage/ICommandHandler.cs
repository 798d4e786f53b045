using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JalriMex.Shared.MenuManage {
    /// <summary>
    /// Command Handler
    /// </summary>
    public interface ICommandHandler {
        /// <summary>
        /// Invoke the command
        /// </summary>
        /// <param name="command">the command</param>
        /// <returns>success or failure</returns>
        bool Invoke(MenuCommand command);

        /// <summary>
        /// Update the command
        /// </summary>
        /// <param name="command">the command</param>
        /// <returns>success or failure</returns>
        bool UpdateCommand(MenuCommand command);
    }

    /// <summary>
    /// Returns whether the command was handled.
    /// </summary>
    public delegate bool CommandHandler(MenuCommand sender);

    /// <summary>
    /// Using to get the active (focused) form.
    /// </summary>
    public static class NativeMethods {
        /// <summary>
        /// Win32 extended style 0x80: a tool window, which is left off the taskbar.
        /// </summary>
        public const int WS_EX_TOOLWINDOW = 128;

        /// <summary>
        /// GetFocus has no A/W variants, hence the exact spelling. It returns zero when the calling
        /// thread's queue has no focused window.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Walking parents from the focused handle leads up to the containing form.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetParent(IntPtr hWnd);
    }
}
