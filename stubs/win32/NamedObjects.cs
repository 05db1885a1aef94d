// Stand-in for the machine-wide scope of the two named kernel objects TORRAREL.exe shares between
// its instances on Windows: the single-instance mutex of CmdParamHandler and the kill event of
// InstanceKiller. Mono keeps named mutexes and events inside one process, so without this a second
// start would open a second window and the kill switch would reach no other instance.
// Compiled into TORRAREL.exe (see win32.targets) and into the maintenance worker, whose exit event is
// the same kill event, only when not building on Windows.
// Both live as files in the temporary folder (TMPDIR), which is this stand-in's "session": processes
// started with another TMPDIR do not see each other.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;

namespace TORRAREL.UI.Services
{
    /// <summary>
    /// Stand-in for System.Threading.Mutex as CmdParamHandler uses it: a lock (flock) on a file named
    /// after the mutex. The lock is held by this process until released and goes away with it, as the
    /// ownership of an abandoned mutex does. CmdParamHandler's "new Mutex(...)" binds to this class,
    /// which shares its namespace.
    /// </summary>
    internal sealed class Mutex
    {
        private const int O_RDWR = 2, O_CREAT = 0x40, O_EXCL = 0x80;
        private const int LOCK_EX = 2, LOCK_NB = 4, LOCK_UN = 8;

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc", SetLastError = true)]
        private static extern int flock(int fd, int operation);

        private readonly int fd;

        public Mutex(bool initiallyOwned, string name, out bool createdNew, MutexSecurity mutexSecurity)
        {
            var path = NamedObjectFiles.PathOf("mutex", name);
            fd = open(path, O_RDWR | O_CREAT | O_EXCL, Convert.ToInt32("666", 8));
            createdNew = fd >= 0;
            if (fd < 0)
                fd = open(path, O_RDWR, 0);
            if (fd < 0)
                throw new IOException($"Cannot open the mutex file {path} (errno {Marshal.GetLastWin32Error()}).");

            if (initiallyOwned)
                WaitOne(Timeout.InfiniteTimeSpan, false);
        }

        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            var waitUntil = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            while (flock(fd, LOCK_EX | LOCK_NB) != 0)
            {
                if (DateTime.UtcNow >= waitUntil)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public void ReleaseMutex()
        {
            flock(fd, LOCK_UN);
        }
    }

    /// <summary>
    /// Stand-in for the machine-wide scope of InstanceKiller's manual-reset event. The event itself
    /// stays the Mono named event InstanceKiller opens; this mirrors it to a flag file: once set in any
    /// process the flag is raised, and every process holding the event sets its own copy when it sees
    /// the flag. As a Windows event lives only while a handle to it is open, the flag is lowered when
    /// a process starts and finds no other live holder.
    /// </summary>
    internal static class GlobalEventMirror
    {
        /// <summary>
        /// The name InstanceKiller gives its event.
        /// </summary>
        private const string KillEventName = "Global\\A23EB0B0-4EFB-4FDA-904E-169EE340927C";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start()
        {
            var localEvent = new EventWaitHandle(false, EventResetMode.ManualReset, KillEventName);
            var directory = NamedObjectFiles.PathOf("event", KillEventName);
            var flag = Path.Combine(directory, "set");
            var holder = Path.Combine(directory, System.Diagnostics.Process.GetCurrentProcess().Id.ToString());

            Directory.CreateDirectory(directory);
            foreach (var other in Directory.GetFiles(directory))
            {
                if (Path.GetFileName(other) != "set" && !Directory.Exists("/proc/" + Path.GetFileName(other)))
                    File.Delete(other);
            }
            if (Directory.GetFiles(directory).Length == (File.Exists(flag) ? 1 : 0))
                File.Delete(flag);
            File.WriteAllText(holder, string.Empty);

            // Raise the flag when the event is set here: at once, and at exit for a process that sets
            // it and ends before the watcher ran.
            Action raise = () =>
            {
                lock (localEvent)
                {
                    if (localEvent.WaitOne(0) && !File.Exists(flag))
                        File.WriteAllText(flag, string.Empty);
                }
            };
            new Thread(() => { localEvent.WaitOne(); raise(); }) { IsBackground = true }.Start();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { raise(); File.Delete(holder); };

            new Thread(() =>
            {
                while (!File.Exists(flag))
                    Thread.Sleep(250);
                localEvent.Set();
            }) { IsBackground = true }.Start();
        }
    }

    internal static class NamedObjectFiles
    {
        public static string PathOf(string kind, string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(Path.GetTempPath(), $"torrarel-{kind}-{name.Replace('\\', '_')}");
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks the method the compiler calls when the module loads (known to .NET 5 and later; declared
    /// here for .NET Framework 4.8).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
