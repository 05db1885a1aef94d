using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using TORRAREL.Maint;
using Xunit;

namespace TORRAREL.Tests.Maint
{
    /// <summary>
    /// Runs the built worker under Mono on an install folder made for the run: the engine stand-in
    /// copied in as WAMSDK.dll, the task AMHelper in the schtasks stand-in's store under the working
    /// directory (which stands for the Windows folder), and the worker's default rollback folder.
    /// No payload made here can carry the manifest's SDK hash, so payload validation always refuses it.
    /// </summary>
    public class MaintenanceWorkerTests : IDisposable
    {
        static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string RollbackDirectory = DefaultRollbackDirectory();

        static string DefaultRollbackDirectory()
        {
            CommandLineOptions.TryParse(new[] { "--operation", "diagnose" }, out var options);
            return options.RollbackDirectory.Replace('\\', '/');
        }
        readonly string run = Path.Combine(Path.GetTempPath(), "maint-" + Guid.NewGuid().ToString("N"));
        readonly string task;
        readonly string driver;

        public MaintenanceWorkerTests()
        {
            if (Directory.Exists(RollbackDirectory)) Directory.Delete(RollbackDirectory, true);
            Directory.CreateDirectory(Path.Combine(run, "install"));
            Directory.CreateDirectory(Path.Combine(run, "state"));
            Directory.CreateDirectory(Path.Combine(run, "System32", "Tasks"));
            File.Copy(Path.Combine(Output, "libWAMSDK.so"), Path.Combine(run, "install", "WAMSDK.dll"));
            task = Path.Combine(run, "System32", "Tasks", "AMHelper");
            File.WriteAllText(task, "<?xml version=\"1.0\"?><Task><Settings><Enabled>true</Enabled></Settings></Task>");
            // The engine stand-in's installed driver, as its InstallSDK leaves it.
            driver = Path.Combine(run, "state", "driver");
            File.WriteAllText(driver, "WAMSDK stand-in driver\nversion=1.0\n");
        }

        public void Dispose()
        {
            if (Directory.Exists(RollbackDirectory)) Directory.Delete(RollbackDirectory, true);
            Directory.Delete(run, true);
        }

        MaintenanceResult Run(int expectedExitCode, params string[] args)
        {
            string report = Path.Combine(run, "report.json");
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(Output, "TORRAREL.Maint.exe") }.Concat(args).Concat(new[] { "--install-dir", Path.Combine(run, "install"), "--report-file", report }).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = run
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(run, "registry");
            start.EnvironmentVariables["WAMSDK_STATE_DIR"] = Path.Combine(run, "state");
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(run, "data");
            // The scope of the product's exit event, which the worker sets: not this test process's.
            start.EnvironmentVariables["TMPDIR"] = run;
            start.EnvironmentVariables["PATH"] = Output + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (Process process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(120000));
                Assert.Equal(expectedExitCode, process.ExitCode);
            }
            using (FileStream stream = File.OpenRead(report))
            {
                var result = (MaintenanceResult)new DataContractJsonSerializer(typeof(MaintenanceResult)).ReadObject(stream);
                Assert.Equal(expectedExitCode, result.ExitCode);
                return result;
            }
        }

        [Fact]
        public void InstallSdkRefusesAPayloadThatIsNotTheManifests()
        {
            MaintenanceResult result = Run(22, "--operation", "install-sdk");
            Assert.Equal("verification-failure", result.Status);
            Assert.StartsWith("Worker or SDK payload validation failed before mutation.", result.Cause);
            Assert.False(result.MutationStarted);
            Assert.Contains("Enabled>true<", File.ReadAllText(task));
        }

        [Fact]
        public void FinalizeInstallRollsBackWhenThePayloadFailsValidation()
        {
            MaintenanceResult result = Run(25, "--operation", "finalize-install");
            Assert.Equal("rollback-complete", result.Status);
            Assert.True(result.RollbackSucceeded);
            Assert.Contains("Success: TORRAREL stopped; tasks snapshotted and disabled: AMHelper.", result.Evidence);
            // The task disabled by the stop is back as it was, and so is the driver.
            Assert.Contains("Enabled>true<", File.ReadAllText(task));
            Assert.True(File.Exists(Path.Combine(run, "install", "WAMSDK.dll")));
            Assert.True(File.Exists(driver));
        }

        [Fact]
        public void UninstallSdkRemovesTheDriverAndTheTasks()
        {
            MaintenanceResult result = Run(0, "--operation", "uninstall-sdk");
            Assert.Equal("success", result.Status);
            Assert.Contains("Success: Native UninstallSDK returned.", result.Evidence);
            Assert.False(File.Exists(driver));
            Assert.False(File.Exists(task));
            Assert.False(Directory.Exists(RollbackDirectory));
            Assert.Contains("tasks: none", result.FinalState);
        }

        [Fact]
        public void DiagnoseReportsTheUntrustedPayloadAndChangesNothing()
        {
            MaintenanceResult result = Run(22, "--operation", "diagnose");
            Assert.StartsWith("Diagnosis found an untrusted worker or payload.", result.Cause);
            Assert.True(File.Exists(driver));
            Assert.False(Directory.Exists(RollbackDirectory));
        }

        [Fact]
        public void CancellationFileCancelsBeforeMutation()
        {
            string cancel = Path.Combine(run, "cancel");
            File.WriteAllText(cancel, string.Empty);
            MaintenanceResult result = Run(24, "--operation", "uninstall-sdk", "--cancellation-file", cancel);
            Assert.Equal("canceled", result.Status);
            Assert.True(File.Exists(driver));
            Assert.True(File.Exists(task));
        }

        [Fact]
        public void InvalidArgumentsGive20()
        {
            MaintenanceResult result = Run(20, "--operation", "reinstall");
            Assert.Equal("invalid-arguments", result.Status);
        }

        [Fact]
        public void RequireSignedWorkerFailsVerificationOnUnsignedFiles()
        {
            MaintenanceResult result = Run(22, "--operation", "uninstall-sdk", "--require-signed-worker");
            Assert.Equal("verification-failure", result.Status);
            Assert.Contains("Authenticode validation failed", result.Cause);
            Assert.True(File.Exists(driver));
        }
    }
}
