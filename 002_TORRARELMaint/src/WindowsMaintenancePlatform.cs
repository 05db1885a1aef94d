using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace TORRAREL.Maint
{
    /// <summary>
    /// The worker's own platform: the SDK through NativeSdkAdapter, the payload through
    /// MaintenanceManifest and AuthenticodeVerifier, the driver service through the registry, the
    /// scheduled tasks through schtasks and the product through its process and exit event. Rollback
    /// state lives under the rollback directory: Files (the SDK files), Tasks (task XML), a marker
    /// for an installed driver and, written last, the "staged" marker.
    /// </summary>
    public sealed class WindowsMaintenancePlatform : IMaintenancePlatform
    {
        const string DriverServiceKey = @"SYSTEM\CurrentControlSet\Services\" + MaintenanceManifest.DriverServiceName;
        const string StagedMarker = "staged";
        const string DriverInstalledMarker = "driver-installed";
        readonly CommandLineOptions options;
        readonly Dictionary<string, string> taskSnapshot = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WindowsMaintenancePlatform(CommandLineOptions options)
        {
            this.options = options;
        }

        public bool CancellationRequested
        {
            get { return !string.IsNullOrWhiteSpace(options.CancellationFile) && File.Exists(options.CancellationFile); }
        }

        string SdkPath
        {
            get { return MaintenanceManifest.GetSdkPath(options.InstallDirectory); }
        }

        /// <summary>
        /// The payload is the pre-staged SDK when a pre-staged directory was given, otherwise the
        /// SDK already copied into the install directory.
        /// </summary>
        string PayloadPath
        {
            get { return MaintenanceManifest.GetSdkPath(options.PreStagedDirectory ?? options.InstallDirectory); }
        }

        public MaintenanceStepResult ValidateWorkerAndPayload(bool requireSignedWorker)
        {
            if (requireSignedWorker)
            {
                var verifier = new AuthenticodeVerifier();
                MaintenanceStepResult worker = verifier.Verify(Assembly.GetExecutingAssembly().Location, MaintenanceManifest.ExpectedPublisher);
                if (!worker.Succeeded) return worker;
                MaintenanceStepResult payload = verifier.Verify(PayloadPath, MaintenanceManifest.ExpectedPublisher);
                if (!payload.Succeeded) return payload;
            }
            if (!File.Exists(PayloadPath)) return MaintenanceStepResult.VerificationFailure("SDK payload is missing: " + PayloadPath);
            string sdkVersion, driverVersion, sdkHash;
            if (!MaintenanceManifest.TryGetPayloadVersions(PayloadPath, out sdkVersion, out driverVersion, out sdkHash))
                return MaintenanceStepResult.VerificationFailure("SDK payload version, hash or driver version could not be read: " + PayloadPath);
            if (!string.Equals(sdkHash, MaintenancePayloadHash.Value, StringComparison.OrdinalIgnoreCase))
                return MaintenanceStepResult.VerificationFailure("SDK payload hash " + sdkHash + " does not match the manifest.");
            return MaintenanceStepResult.Success("SDK payload " + sdkVersion + " with driver " + driverVersion + " matches the manifest.");
        }

        /// <summary>
        /// Snapshots the existing tasks, disables them so nothing restarts the product, asks the
        /// product to exit through its event and ends what is still running after the wait.
        /// </summary>
        public MaintenanceStepResult StopAndSnapshot()
        {
            try
            {
                taskSnapshot.Clear();
                foreach (string name in MaintenanceManifest.TaskNames)
                {
                    string xml;
                    if (RunSchtasks(out xml, "/Query", "/TN", name, "/XML") != 0) continue;
                    taskSnapshot[name] = xml;
                    string output;
                    if (RunSchtasks(out output, "/Change", "/TN", name, "/DISABLE") != 0)
                        return MaintenanceStepResult.NativeFailure("Task " + name + " could not be disabled: " + output.Trim());
                }
                EventWaitHandle exitEvent;
                if (EventWaitHandle.TryOpenExisting(MaintenanceManifest.ProductExitEventName, out exitEvent))
                    using (exitEvent) exitEvent.Set();
                foreach (Process process in ProductProcesses())
                    using (process)
                        if (!WaitForExit(process, 10000))
                        {
                            process.Kill();
                            process.WaitForExit(5000);
                        }
                if (ProductRunning())
                    return MaintenanceStepResult.VerificationFailure(MaintenanceManifest.ProductProcessName + " is still running.");
                return MaintenanceStepResult.Success("TORRAREL stopped; tasks snapshotted and disabled: " + (taskSnapshot.Count == 0 ? "none" : string.Join(", ", taskSnapshot.Keys)) + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("TORRAREL could not be stopped: " + exception.Message);
            }
        }

        /// <summary>
        /// A complete staging left by an earlier run is reloaded rather than overwritten, so it
        /// keeps the state from before the first mutation.
        /// </summary>
        public MaintenanceStepResult StageRollback()
        {
            try
            {
                string tasks = Path.Combine(options.RollbackDirectory, "Tasks");
                if (File.Exists(Path.Combine(options.RollbackDirectory, StagedMarker)))
                {
                    taskSnapshot.Clear();
                    if (Directory.Exists(tasks))
                        foreach (string file in Directory.GetFiles(tasks, "*.xml"))
                            taskSnapshot[Path.GetFileNameWithoutExtension(file)] = File.ReadAllText(file);
                    return MaintenanceStepResult.Success("Rollback state reloaded from " + options.RollbackDirectory + ".");
                }
                if (Directory.Exists(options.RollbackDirectory)) Directory.Delete(options.RollbackDirectory, true);
                string files = Path.Combine(options.RollbackDirectory, "Files");
                Directory.CreateDirectory(files);
                Directory.CreateDirectory(tasks);
                foreach (string name in MaintenanceManifest.RollbackFiles)
                {
                    string source = Path.Combine(options.InstallDirectory, name);
                    if (File.Exists(source)) File.Copy(source, Path.Combine(files, name), true);
                }
                foreach (KeyValuePair<string, string> task in taskSnapshot)
                    File.WriteAllText(Path.Combine(tasks, task.Key + ".xml"), task.Value, Encoding.Unicode);
                if (DriverReported()) File.WriteAllText(Path.Combine(options.RollbackDirectory, DriverInstalledMarker), string.Empty);
                File.WriteAllText(Path.Combine(options.RollbackDirectory, StagedMarker), DateTime.UtcNow.ToString("o"));
                return MaintenanceStepResult.Success("Rollback state staged in " + options.RollbackDirectory + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("Rollback state could not be staged: " + exception.Message);
            }
        }

        public MaintenanceStepResult RemoveSdk()
        {
            if (!File.Exists(SdkPath)) return MaintenanceStepResult.Success("SDK is not present; nothing to uninstall.");
            try
            {
                using (var sdk = new NativeSdkAdapter(SdkPath, true)) return sdk.Uninstall();
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure(exception.Message);
            }
        }

        /// <summary>
        /// Copies the pre-staged SDK files, when given, over the install directory, then installs
        /// the driver through the SDK.
        /// </summary>
        public MaintenanceStepResult InstallSdk()
        {
            try
            {
                if (options.PreStagedDirectory != null)
                    foreach (string name in MaintenanceManifest.RollbackFiles)
                    {
                        string source = Path.Combine(options.PreStagedDirectory, name);
                        if (File.Exists(source)) File.Copy(source, Path.Combine(options.InstallDirectory, name), true);
                    }
                using (var sdk = new NativeSdkAdapter(SdkPath, true)) return sdk.Install();
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure(exception.Message);
            }
        }

        /// <summary>
        /// The driver the SDK reports must be the one embedded in the copied SDK, and its service
        /// and file must be present.
        /// </summary>
        public MaintenanceStepResult VerifyInstalled()
        {
            if (!File.Exists(SdkPath)) return MaintenanceStepResult.VerificationFailure("SDK is missing: " + SdkPath);
            string installedHash, installedVersion;
            try
            {
                using (var sdk = new NativeSdkAdapter(SdkPath, true))
                {
                    MaintenanceStepResult hash = sdk.GetDriverSha256(out installedHash);
                    if (!hash.Succeeded) return hash;
                    MaintenanceStepResult version = sdk.GetDriverVersion(out installedVersion);
                    if (!version.Succeeded) return version;
                }
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure(exception.Message);
            }
            string embeddedHash, sdkVersion, embeddedVersion, sdkHash;
            if (!MaintenanceManifest.TryGetEmbeddedDriverHash(SdkPath, out embeddedHash) ||
                !MaintenanceManifest.TryGetPayloadVersions(SdkPath, out sdkVersion, out embeddedVersion, out sdkHash))
                return MaintenanceStepResult.VerificationFailure("The driver embedded in " + SdkPath + " could not be read.");
            if (!string.Equals(installedHash, embeddedHash, StringComparison.OrdinalIgnoreCase) || installedVersion != embeddedVersion)
                return MaintenanceStepResult.VerificationFailure("Installed driver " + installedVersion + " (" + installedHash + ") is not the driver " + embeddedVersion + " (" + embeddedHash + ") of the SDK.");
            if (!DriverServiceRegistered()) return MaintenanceStepResult.VerificationFailure("Driver service " + MaintenanceManifest.DriverServiceName + " is not registered.");
            if (!File.Exists(MaintenanceManifest.GetDriverPath())) return MaintenanceStepResult.VerificationFailure("Driver file is missing: " + MaintenanceManifest.GetDriverPath());
            return MaintenanceStepResult.Success("SDK " + sdkVersion + " and driver " + installedVersion + " form a verified pair.");
        }

        public MaintenanceStepResult VerifyActiveProtection()
        {
            if (!ProductRunning()) return MaintenanceStepResult.VerificationFailure(MaintenanceManifest.ProductProcessName + " is not running.");
            try
            {
                using (var sdk = new NativeSdkAdapter(SdkPath, true)) return sdk.VerifyInitializedAndProtected();
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure(exception.Message);
            }
        }

        /// <summary>
        /// A driver service that is marked for deletion goes only at the next restart.
        /// </summary>
        public MaintenanceStepResult VerifyRemoved(bool requireTasksAbsent)
        {
            try
            {
                using (RegistryKey service = Registry.LocalMachine.OpenSubKey(DriverServiceKey))
                    if (service != null)
                        return Convert.ToInt32(service.GetValue("DeleteFlag", 0)) != 0
                            ? MaintenanceStepResult.RebootRequired("Driver service " + MaintenanceManifest.DriverServiceName + " is marked for deletion.")
                            : MaintenanceStepResult.VerificationFailure("Driver service " + MaintenanceManifest.DriverServiceName + " is still registered.");
                if (File.Exists(MaintenanceManifest.GetDriverPath())) return MaintenanceStepResult.VerificationFailure("Driver file is still present: " + MaintenanceManifest.GetDriverPath());
                string[] tasks = ExistingTasks();
                if (requireTasksAbsent && tasks.Length > 0) return MaintenanceStepResult.VerificationFailure("Tasks are still present: " + string.Join(", ", tasks) + ".");
                return MaintenanceStepResult.Success("Driver service and driver file are absent.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure("Removal could not be verified: " + exception.Message);
            }
        }

        public MaintenanceStepResult DeleteTasks()
        {
            try
            {
                foreach (string name in ExistingTasks())
                {
                    string output;
                    if (RunSchtasks(out output, "/Delete", "/TN", name, "/F") != 0)
                        return MaintenanceStepResult.NativeFailure("Task " + name + " could not be deleted: " + output.Trim());
                }
                return MaintenanceStepResult.Success("TORRAREL tasks deleted.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("Tasks could not be deleted: " + exception.Message);
            }
        }

        /// <summary>
        /// Recreates each snapshotted task from its XML, which also brings back its enabled state.
        /// </summary>
        public MaintenanceStepResult RestoreTasks()
        {
            try
            {
                foreach (KeyValuePair<string, string> task in taskSnapshot)
                {
                    string file = Path.GetTempFileName();
                    try
                    {
                        File.WriteAllText(file, task.Value, Encoding.Unicode);
                        string output;
                        if (RunSchtasks(out output, "/Create", "/TN", task.Key, "/XML", file, "/F") != 0)
                            return MaintenanceStepResult.NativeFailure("Task " + task.Key + " could not be restored: " + output.Trim());
                    }
                    finally { File.Delete(file); }
                }
                return MaintenanceStepResult.Success("Tasks restored: " + (taskSnapshot.Count == 0 ? "none" : string.Join(", ", taskSnapshot.Keys)) + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("Tasks could not be restored: " + exception.Message);
            }
        }

        public MaintenanceStepResult ClearRollbackState()
        {
            try
            {
                if (Directory.Exists(options.RollbackDirectory)) Directory.Delete(options.RollbackDirectory, true);
                return MaintenanceStepResult.Success("Rollback state cleared.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("Rollback state could not be cleared: " + exception.Message);
            }
        }

        /// <summary>
        /// Puts back the staged SDK files (removing those that were not there), reinstalls or
        /// removes the driver as it was, and restores the tasks. Never throws.
        /// </summary>
        public MaintenanceStepResult Rollback()
        {
            try
            {
                if (!File.Exists(Path.Combine(options.RollbackDirectory, StagedMarker)))
                    return MaintenanceStepResult.NativeFailure("No staged rollback state in " + options.RollbackDirectory + ".");
                foreach (string name in MaintenanceManifest.RollbackFiles)
                {
                    string staged = Path.Combine(options.RollbackDirectory, "Files", name);
                    string target = Path.Combine(options.InstallDirectory, name);
                    if (File.Exists(staged)) File.Copy(staged, target, true);
                    else if (File.Exists(target)) File.Delete(target);
                }
                if (File.Exists(SdkPath))
                    using (var sdk = new NativeSdkAdapter(SdkPath, true))
                    {
                        MaintenanceStepResult driver = File.Exists(Path.Combine(options.RollbackDirectory, DriverInstalledMarker)) ? sdk.Install() : sdk.Uninstall();
                        if (!driver.Succeeded) return driver;
                    }
                MaintenanceStepResult tasks = RestoreTasks();
                return tasks.Succeeded ? MaintenanceStepResult.Success("SDK files, driver and tasks restored from " + options.RollbackDirectory + ".") : tasks;
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("Rollback failed: " + exception.Message);
            }
        }

        /// <summary>
        /// One line for the report; a part that cannot be read is described as unknown. Never
        /// throws.
        /// </summary>
        public string DescribeState()
        {
            return string.Join("; ", new[]
            {
                Describe("SDK", () => File.Exists(SdkPath) ? "present" : "absent"),
                Describe("driver service", () => DriverServiceRegistered() ? "registered" : "absent"),
                Describe("driver file", () => File.Exists(MaintenanceManifest.GetDriverPath()) ? "present" : "absent"),
                Describe("tasks", () => { string[] tasks = ExistingTasks(); return tasks.Length == 0 ? "none" : string.Join(", ", tasks); }),
                Describe(MaintenanceManifest.ProductProcessName, () => ProductRunning() ? "running" : "not running"),
                Describe("rollback state", () => File.Exists(Path.Combine(options.RollbackDirectory, StagedMarker)) ? "staged" : "none")
            }) + ".";
        }

        public void Dispose()
        {
        }

        static string Describe(string part, Func<string> state)
        {
            try { return part + ": " + state(); }
            catch (Exception) { return part + ": unknown"; }
        }

        static bool DriverServiceRegistered()
        {
            using (RegistryKey service = Registry.LocalMachine.OpenSubKey(DriverServiceKey)) return service != null;
        }

        /// <summary>
        /// Whether the SDK reports an installed driver, which rollback reinstalls.
        /// </summary>
        bool DriverReported()
        {
            if (!File.Exists(SdkPath)) return false;
            string hash;
            using (var sdk = new NativeSdkAdapter(SdkPath, true)) return sdk.GetDriverSha256(out hash).Succeeded;
        }

        static bool ProductRunning()
        {
            Process[] processes = ProductProcesses();
            foreach (Process process in processes) process.Dispose();
            return processes.Length > 0;
        }

        /// <summary>
        /// Off Windows, Mono runs the product under its own name: there the product is a mono
        /// process whose program is TORRAREL.exe.
        /// </summary>
        static Process[] ProductProcesses()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix) return Process.GetProcessesByName(MaintenanceManifest.ProductProcessName);
            return Process.GetProcesses().Where(process => RunsProduct(process.Id)).ToArray();
        }

        /// <summary>
        /// Mono does not wait for a process that it did not start: there the wait watches the product's
        /// command line.
        /// </summary>
        static bool WaitForExit(Process process, int milliseconds)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix) return process.WaitForExit(milliseconds);
            return SpinWait.SpinUntil(() => !RunsProduct(process.Id), milliseconds);
        }

        static bool RunsProduct(int processId)
        {
            try
            {
                string[] args = File.ReadAllText("/proc/" + processId + "/cmdline").Split('\0');
                string program = args.Skip(1).FirstOrDefault(arg => !arg.StartsWith("-"));
                return Path.GetFileName(args[0]).StartsWith("mono") && program != null
                    && string.Equals(Path.GetFileName(program), MaintenanceManifest.ProductProcessName + ".exe", StringComparison.OrdinalIgnoreCase);
            }
            catch (IOException)
            {
                return false;
            }
        }

        static string[] ExistingTasks()
        {
            string output;
            return MaintenanceManifest.TaskNames.Where(name => RunSchtasks(out output, "/Query", "/TN", name) == 0).ToArray();
        }

        static int RunSchtasks(out string output, params string[] arguments)
        {
            var start = new ProcessStartInfo("schtasks", string.Join(" ", arguments.Select(argument => "\"" + argument + "\"")))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                string error = null;
                Thread reader = new Thread(() => error = process.StandardError.ReadToEnd());
                reader.Start();
                output = process.StandardOutput.ReadToEnd();
                reader.Join();
                process.WaitForExit();
                output += error;
                return process.ExitCode;
            }
        }
    }
}
