using System;
using System.Runtime.InteropServices;

namespace TORRAREL.Shared.Helpers
{
    /// <summary>
    /// Native Windows calls used by the program.
    /// </summary>
    public static class Win32
    {
        public const int HWND_BROADCAST = 0xffff;

        /// <summary>
        /// Window messages registered by name, so that every running instance gets the same ids.
        /// </summary>
        public static class UIMessages
        {
            /// <summary>
            /// Asks the running window to show itself.
            /// </summary>
            public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");

            /// <summary>
            /// Asks the running window to scan the path stored in Registry.App.ShellScanPath.
            /// </summary>
            public static readonly int WM_SCAN = RegisterWindowMessage("WM_SCAN");
        }

        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Attaches to the console of the given process; -1 is the parent process.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AllocConsole();

        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FreeConsole();

        [DllImport("kernel32", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetFirmwareType(out FirmwareType firmwareType);

        [DllImport("netapi32", CharSet = CharSet.Unicode)]
        internal static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

        [DllImport("netapi32")]
        internal static extern int NetApiBufferFree(IntPtr buffer);

        internal enum FirmwareType
        {
            Unknown = 0,
            Bios = 1,
            Uefi = 2,
            Max = 3
        }
    }
}
