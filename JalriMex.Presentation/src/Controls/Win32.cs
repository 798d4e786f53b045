/*
 * Holds the native constants and user32 imports used for the tree view, and classifies the running
 * operating system once, when the class is first initialised. The XP and Vista checks compare
 * against that stored value instead of asking the system again.
 */
using System;
using System.Runtime.InteropServices;

namespace JalriMex.Presentation.Controls
{
    /// <summary>
    /// The operating system checks and the native messages the tree view sends.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Tree-view messages are numbered from the base 0x1100, so each message constant is that
        /// base plus the message's offset.
        /// </summary>
        public const int TVM_SETBKCOLOR = 0x1100 + 29;
        public const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        /// <summary>
        /// This extended-style flag is sent with TVM_SETEXTENDEDSTYLE to turn on double buffering.
        /// </summary>
        public const int TVS_EX_DOUBLEBUFFER = 0x0004;

        /// <summary>
        /// The system the process runs on; Vista stands for Vista and every later Windows, Unknow
        /// for anything that is not Windows.
        /// </summary>
        public static readonly OperationSystemName OperationSystem = GetOperationSystem();

        public static bool IsWinXP
        {
            get { return OperationSystem == OperationSystemName.WindowsXP; }
        }

        public static bool IsWinVista
        {
            get { return OperationSystem == OperationSystemName.Vista; }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        private static OperationSystemName GetOperationSystem()
        {
            Version version = Environment.OSVersion.Version;
            switch (Environment.OSVersion.Platform)
            {
                // The 9x family is told apart by minor version: 0 means 95, 10 means 98, and any
                // other minor means Me.
                case PlatformID.Win32Windows:
                    if (version.Minor == 0) return OperationSystemName.Windows95;
                    if (version.Minor == 10) return OperationSystemName.Windows98;
                    return OperationSystemName.WindowsMe;
                case PlatformID.Win32NT:
                    if (version.Major == 3) return OperationSystemName.WindwsNT351;
                    if (version.Major == 4) return OperationSystemName.WindowsNT4;
                    if (version.Major == 5)
                    {
                        if (version.Minor == 0) return OperationSystemName.Windows2000;
                        if (version.Minor == 1) return OperationSystemName.WindowsXP;
                        return OperationSystemName.WindowsServer2003;
                    }
                    // Any other NT major version, for example 6 or 10, falls here, so IsWinVista
                    // is also true on later Windows.
                    return OperationSystemName.Vista;
            }
            // Non-Windows platform values such as Unix reach this line.
            return OperationSystemName.Unknow;
        }
    }
}
