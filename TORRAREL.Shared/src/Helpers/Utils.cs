using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Shared.Helpers
{
    public static class Utils
    {
        #region VERSION

        /// <summary>
        /// The version of the running program (its entry assembly).
        /// </summary>
        public static string GetVersionString()
        {
            return GetProgramVersion().ToString();
        }

        /// <summary>
        /// The running program's version as a number that orders like the version.
        /// </summary>
        public static int GetVersionAsInt()
        {
            return GetVersionAsInt(GetProgramVersion());
        }

        /// <summary>
        /// A version string such as "1.2.3" or "1.2.3.4" as a number that orders like the version;
        /// parts left out count as 0. Each part is taken below 100, the major part below 2147.
        /// </summary>
        public static int GetVersionAsInt(string version)
        {
            return GetVersionAsInt(new Version(version));
        }

        /// <summary>
        /// The file version of the native engine beside the program; empty when it has none.
        /// </summary>
        public static string GetSDKVersionString()
        {
            var sdkPath = Path.Combine(App.BaseDirectoryPath, "WAMSDK.dll");
            if (!File.Exists(sdkPath))
                return string.Empty;

            return FileVersionInfo.GetVersionInfo(sdkPath).FileVersion ?? string.Empty;
        }

        private static Version GetProgramVersion()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
        }

        private static int GetVersionAsInt(Version version)
        {
            return version.Major * 1000000
                + version.Minor * 10000
                + Math.Max(version.Build, 0) * 100
                + Math.Max(version.Revision, 0);
        }

        #endregion
        #region SYSTEM INFO

        public static string GetOSVersion()
        {
            return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64-bit" : " 32-bit");
        }

        public static string GetCPUInfo()
        {
            try
            {
                var name = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString", null) as string;
                if (!string.IsNullOrWhiteSpace(name))
                    return name.Trim();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Cannot read processor name from registry");
            }

            return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "Unknown";
        }

        /// <summary>
        /// "UEFI" or "Legacy" as the firmware reports it, "Unknown" when it cannot be read.
        /// </summary>
        public static string GetBIOSMode()
        {
            try
            {
                if (Win32.GetFirmwareType(out var firmwareType))
                {
                    switch (firmwareType)
                    {
                        case Win32.FirmwareType.Uefi:
                            return "UEFI";
                        case Win32.FirmwareType.Bios:
                            return "Legacy";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Cannot read firmware type");
            }

            return "Unknown";
        }

        /// <summary>
        /// Whether the computer is joined to a domain, and how it is joined.
        /// </summary>
        public static void GetDomainInfo(ref bool isDomainMember, ref NetJoinStatus status)
        {
            GetJoinInformation(out _, out status);
            isDomainMember = status == NetJoinStatus.NetSetupDomainName;
        }

        /// <summary>
        /// How the computer is joined, with the domain or workgroup name, e.g. "NetSetupDomainName: CORP".
        /// </summary>
        public static string GetDomainInfo()
        {
            GetJoinInformation(out var name, out var status);
            return name == null ? status.ToString() : status + ": " + name;
        }

        private static void GetJoinInformation(out string name, out NetJoinStatus status)
        {
            name = null;
            status = NetJoinStatus.NetSetupUnknownStatus;
            try
            {
                if (Win32.NetGetJoinInformation(null, out var buffer, out status) != 0)
                {
                    status = NetJoinStatus.NetSetupUnknownStatus;
                    return;
                }

                if (buffer != IntPtr.Zero)
                {
                    name = Marshal.PtrToStringUni(buffer);
                    Win32.NetApiBufferFree(buffer);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Cannot read domain join information");
                status = NetJoinStatus.NetSetupUnknownStatus;
            }
        }

        #endregion
        #region PROCESS

        /// <summary>
        /// Starts a process and does not wait for it.
        /// </summary>
        /// <returns><c>true</c> if the process started.</returns>
        public static bool RunProcess(string filePath, string parameters)
        {
            try
            {
                Logger.Debug("Starting process. FilePath: {0} Parameters: {1}", filePath, parameters);
                using (Process.Start(CreateStartInfo(filePath, parameters, false, false)))
                    return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot start process. FilePath: {0} Parameters: {1}", filePath, parameters);
                return false;
            }
        }

        /// <summary>
        /// Runs a process to its end.
        /// </summary>
        /// <returns><c>true</c> if the process ran; its exit code is in <paramref name="exitCode"/>.</returns>
        public static bool RunProcess(string filePath, string parameters, out int exitCode)
        {
            exitCode = -1;
            var output = string.Empty;
            return RunProcess(filePath, parameters, ref exitCode, ref output, resultRequired: true);
        }

        /// <summary>
        /// Starts a process; with <paramref name="resultRequired"/> waits for its end and gives its
        /// exit code and, unless <paramref name="runas"/>, its standard output. <paramref name="runas"/>
        /// starts it elevated through the shell.
        /// </summary>
        /// <returns><c>true</c> if the process started (and, when waited for, ran to its end).</returns>
        public static bool RunProcess(string filePath, string parameters, ref int exitCode, ref string output, bool resultRequired = false, bool runas = false)
        {
            try
            {
                Logger.Debug("Running process. FilePath: {0} Parameters: {1} ResultRequired: {2} RunAs: {3}", filePath, parameters, resultRequired, runas);
                using (var process = Process.Start(CreateStartInfo(filePath, parameters, resultRequired && !runas, runas)))
                {
                    if (process == null)
                        return false;

                    if (!resultRequired)
                        return true;

                    if (process.StartInfo.RedirectStandardOutput)
                        output = process.StandardOutput.ReadToEnd();

                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot run process. FilePath: {0} Parameters: {1}", filePath, parameters);
                return false;
            }
        }

        /// <summary>
        /// A bare file name that lies beside the program is started from there, as Windows does.
        /// </summary>
        private static ProcessStartInfo CreateStartInfo(string filePath, string parameters, bool redirectOutput, bool runas)
        {
            var beside = Path.IsPathRooted(filePath) ? null : Path.Combine(App.BaseDirectoryPath, filePath);
            var startInfo = new ProcessStartInfo(beside != null && File.Exists(beside) ? beside : filePath, parameters ?? string.Empty)
            {
                UseShellExecute = runas,
                RedirectStandardOutput = redirectOutput
            };

            if (runas)
                startInfo.Verb = "runas";

            return startInfo;
        }

        /// <summary>
        /// Opens the address in the default browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            try
            {
                Logger.Debug("Opening url {0}", url);
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot open url {0}", url);
            }
        }

        #endregion
        #region FILE AND EVENT

        /// <summary>
        /// Creates the file, and its folder when missing, replacing any file there; open for writing.
        /// </summary>
        public static FileStream CreateFile(string path)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            return new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
        }

        /// <summary>
        /// Opens the named event, creating it unsignalled when it does not exist yet.
        /// </summary>
        /// <param name="allowEveryone">When creating, lets every user open, wait on and set it, so
        /// that instances run by other users reach it too.</param>
        public static EventWaitHandle CreateOrOpenGlobalEvent(EventResetMode mode, string name, bool allowEveryone)
        {
            if (EventWaitHandle.TryOpenExisting(name, out var existing))
                return existing;

            if (!allowEveryone)
                return new EventWaitHandle(false, mode, name);

            var security = new EventWaitHandleSecurity();
            security.AddAccessRule(new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), EventWaitHandleRights.FullControl, AccessControlType.Allow));
            return new EventWaitHandle(false, mode, name, out _, security);
        }

        #endregion
    }
}
