using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace TORRAREL.Tests.AppStart
{
    /// <summary>
    /// Looks at the windows on the X display (Mono gives every control an X window named after its
    /// text) and sends them the key presses and clicks a user would.
    /// </summary>
    internal sealed class XDisplay : IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct XInputEvent
        {
            public int type; public IntPtr serial; public int send_event; public IntPtr display; public IntPtr window;
            public IntPtr root; public IntPtr subwindow; public IntPtr time; public int x, y, x_root, y_root;
            public uint state; public uint code; public int same_screen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public long[] pad;
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);
        [DllImport("libX11.so.6")] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport("libX11.so.6")] private static extern int XFree(IntPtr data);
        [DllImport("libX11.so.6")] private static extern int XGetWindowAttributes(IntPtr display, IntPtr window, IntPtr attributes);
        [DllImport("libX11.so.6")] private static extern IntPtr XStringToKeysym(string name);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, int propagate, IntPtr mask, ref XInputEvent e);
        [DllImport("libX11.so.6")] private static extern int XSync(IntPtr display, int discard);
        [DllImport("libX11.so.6")] private static extern IntPtr XSetErrorHandler(XErrorHandler handler);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, int propagate, IntPtr mask, long[] e);
        [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string name, int onlyIfExists);
        [DllImport("libX11.so.6")] private static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y, uint width, uint height, uint border, IntPtr borderColor, IntPtr background);
        [DllImport("libX11.so.6")] private static extern int XSetSelectionOwner(IntPtr display, IntPtr selection, IntPtr owner, IntPtr time);
        [DllImport("libX11.so.6")] private static extern int XPending(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XNextEvent(IntPtr display, long[] e);
        [DllImport("libX11.so.6")] private static extern int XReparentWindow(IntPtr display, IntPtr window, IntPtr parent, int x, int y);
        [DllImport("libX11.so.6")] private static extern int XMapWindow(IntPtr display, IntPtr window);

        private delegate int XErrorHandler(IntPtr display, IntPtr error);

        /// <summary>
        /// A window can go away between listing it and reading it: its error is ignored instead of
        /// ending the test process.
        /// </summary>
        private static readonly XErrorHandler IgnoreError = (d, e) => 0;

        private readonly Process server;
        private readonly IntPtr display;
        private IntPtr tray;

        /// <summary>
        /// The display's name, as DISPLAY gives it to a process.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Starts an X server of its own, so that only the windows of the processes given its name
        /// are on it.
        /// </summary>
        public XDisplay()
        {
            server = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1024x768x24 -nolisten tcp")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            Name = ":" + server.StandardOutput.ReadLine().Trim();
            display = XOpenDisplay(Name);
            XSetErrorHandler(IgnoreError);
        }

        /// <summary>
        /// The first window named so, under parent (the root when zero) and at most depth levels below
        /// it, waiting up to 30 s.
        /// </summary>
        public IntPtr Find(string name, IntPtr parent = default(IntPtr), int depth = int.MaxValue)
        {
            for (var i = 0; i < 300; i++, Thread.Sleep(100))
            {
                foreach (var window in Tree(parent == IntPtr.Zero ? XDefaultRootWindow(display) : parent, depth))
                {
                    if (XFetchName(display, window, out var text) != 0 && text != IntPtr.Zero)
                    {
                        var found = Marshal.PtrToStringAnsi(text) == name;
                        XFree(text);
                        if (found)
                            return window;
                    }
                }
            }
            throw new TimeoutException("No window " + name);
        }

        public bool IsViewable(IntPtr window)
        {
            var attributes = Marshal.AllocHGlobal(256);
            try
            {
                // map_state of XWindowAttributes (LP64); 2 is IsViewable.
                return XGetWindowAttributes(display, window, attributes) != 0 && Marshal.ReadInt32(attributes, 92) == 2;
            }
            finally
            {
                Marshal.FreeHGlobal(attributes);
            }
        }

        public void Keys(IntPtr window, params string[] keysyms)
        {
            foreach (var keysym in keysyms)
            {
                Send(window, 2, 1, XKeysymToKeycode(display, XStringToKeysym(keysym)));
                Send(window, 3, 2, XKeysymToKeycode(display, XStringToKeysym(keysym)));
            }
        }

        /// <summary>
        /// Clicks a control: its named X window holds the client window that takes the mouse.
        /// </summary>
        public void Click(IntPtr window)
        {
            foreach (var client in Tree(window))
                window = client;
            Send(window, 4, 4, 1);
            Send(window, 5, 8, 1, 0x100);
        }

        /// <summary>
        /// Owns the screen's system tray, as a desktop's tray does; start it before the program.
        /// </summary>
        public void OwnTray()
        {
            tray = XCreateSimpleWindow(display, XDefaultRootWindow(display), 0, 0, 100, 32, 0, IntPtr.Zero, IntPtr.Zero);
            XSetSelectionOwner(display, XInternAtom(display, "_NET_SYSTEM_TRAY_S0", 0), tray, IntPtr.Zero);
            XSync(display, 0);
        }

        /// <summary>
        /// Docks the first icon that asks the tray for it (SYSTEM_TRAY_REQUEST_DOCK), waiting up to 30 s.
        /// </summary>
        public void DockTrayIcon()
        {
            var opcode = XInternAtom(display, "_NET_SYSTEM_TRAY_OPCODE", 0);
            var e = new long[24];
            for (var i = 0; i < 300; i++, Thread.Sleep(100))
            {
                while (XPending(display) > 0)
                {
                    XNextEvent(display, e);
                    // XClientMessageEvent: type, message_type at 40, data.l[1] (the opcode) and l[2] (the icon) after it.
                    if ((int)e[0] == 33 && e[5] == (long)opcode && e[8] == 0)
                    {
                        XReparentWindow(display, (IntPtr)e[9], tray, 4, 4);
                        XMapWindow(display, (IntPtr)e[9]);
                        XSync(display, 0);
                        return;
                    }
                }
            }
            throw new TimeoutException("No tray icon");
        }

        /// <summary>
        /// Asks a window to close as a window manager does for Alt+F4 (WM_PROTOCOLS / WM_DELETE_WINDOW).
        /// </summary>
        public void Close(IntPtr window)
        {
            var e = new long[24];
            e[0] = 33; e[4] = (long)window; e[5] = (long)XInternAtom(display, "WM_PROTOCOLS", 0); e[6] = 32;
            e[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", 0);
            XSendEvent(display, window, 0, IntPtr.Zero, e);
            XSync(display, 0);
        }

        /// <param name="state">The buttons held before the event (Button1Mask for a release).</param>
        private void Send(IntPtr window, int type, int mask, uint code, uint state = 0)
        {
            var e = new XInputEvent { type = type, display = display, window = window, root = XDefaultRootWindow(display), time = (IntPtr)(Environment.TickCount & int.MaxValue), x = 5, y = 5, state = state, code = code, same_screen = 1, pad = new long[16] };
            XSendEvent(display, window, 1, (IntPtr)mask, ref e);
            XSync(display, 0);
            Thread.Sleep(50);
        }

        private IEnumerable<IntPtr> Tree(IntPtr window, int depth = int.MaxValue)
        {
            if (depth == 0 || XQueryTree(display, window, out _, out _, out var children, out var count) == 0)
                yield break;
            var list = new IntPtr[count];
            if (count > 0)
                Marshal.Copy(children, list, 0, (int)count);
            if (children != IntPtr.Zero)
                XFree(children);
            foreach (var child in list)
            {
                yield return child;
                foreach (var grandChild in Tree(child, depth - 1))
                    yield return grandChild;
            }
        }

        public void Dispose()
        {
            XCloseDisplay(display);
            server.Kill();
            server.WaitForExit();
            server.Dispose();
        }
    }
}
