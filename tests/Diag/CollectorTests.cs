using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Tests.Domain;
using Xunit;

namespace TORRAREL.Tests.Diag
{
    /// <summary>
    /// Runs each built log collector under a temporary HOME holding the files it gathers, and reads
    /// the zip it leaves on that HOME's desktop.
    /// </summary>
    public class CollectorTests
    {
        static readonly string REPO = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>
        /// A path of 005's table below the local application data folder, as the program writes it;
        /// 006's table names the same files.
        /// </summary>
        static string Rel(string field)
        {
            var program = Type.GetType("TORRAREL.Diag.Program, TORRAREL.Diag", true);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            var local = (string)program.GetField("LOCAL_APP_DATA_DIR", flags).GetValue(null);
            return ((string)program.GetField(field, flags).GetValue(null)).Substring(local.Length);
        }

        /// <summary>
        /// Out: the app's log and reports folder below the local application data folder, as TORRAREL.exe
        /// writes them.
        /// </summary>
        static void AppPaths()
        {
            Isolated.SeedSdk(186, "C-1");
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Isolated.Out(RebrandManager.Paths.LogFilePath.Substring(local.Length), RebrandManager.Paths.ReportFilesDir.Substring(local.Length));
        }

        static string[] Collect(string fileName, string[] args, Action<string, string> makeFiles)
        {
            var home = Path.Combine(Path.GetTempPath(), "diag-" + Guid.NewGuid().ToString("N"));
            var temp = Path.Combine(home, "tmp");
            var localAppData = Path.Combine(home, ".local", "share");
            Directory.CreateDirectory(temp);
            Directory.CreateDirectory(localAppData);
            Directory.CreateDirectory(Path.Combine(home, "Desktop"));
            makeFiles(localAppData, temp);

            var psi = new ProcessStartInfo(fileName, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["TMPDIR"] = temp;
            psi.EnvironmentVariables["XDG_DATA_HOME"] = localAppData;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(psi))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }

            using (var zip = ZipFile.OpenRead(Path.Combine(home, "Desktop", "TORRAREL-logs.zip")))
            {
                return zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        static void Write(string path, DateTime time)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, path);
            File.SetLastWriteTime(path, time);
        }

        [Fact]
        public void TorrarelCollectorZipsLogsRegistryAndNewestThreeReports()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORRAREL.Diag.exe");
            var app = Isolated.Run(Isolated.NewDir(), AppPaths);
            var entries = Collect("mono", new[] { exe }, (local, temp) =>
            {
                Write(local + app[0], DateTime.Now);
                Write(local + Rel("APP_REG_LM_GLB_PATH").Replace('\\', '/'), DateTime.Now);
                Write(local + Rel("SDK_LOG_PATH").Replace('\\', '/'), DateTime.Now);
                for (int i = 1; i <= 4; i++) Write(local + app[1] + "/r" + i + ".json", DateTime.Now.AddHours(i));
                Write(Path.Combine(temp, "Setup Log 2026-01-01 #001.txt"), DateTime.Now);
            });

            Assert.Equal(new[] { "Setup Log 2026-01-01 #001.txt", "TORRAREL.trace", "app.log", "lm_glb.reg", "r2.json", "r3.json", "r4.json" }, entries);
        }

        [Fact]
        public void TorrarelCollectorLeavesOutAReportThatCannotBeRead()
        {
            var app = Isolated.Run(Isolated.NewDir(), AppPaths);
            var entries = Collect("mono", new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORRAREL.Diag.exe") }, (local, temp) =>
            {
                Write(local + app[1] + "/r1.json", DateTime.Now);
                // A report listed in the folder but gone when it is read.
                Process.Start("ln", "-s /nonexistent/r2.json \"" + local + app[1] + "/r2.json\"").WaitForExit();
            });

            Assert.Equal(new[] { "r1.json" }, entries);
        }

        [Fact]
        public void PribetixCollectorZipsTheAppsLogAndReportsUnderDotnet()
        {
            var dll = Directory.GetFiles(Path.Combine(REPO, "006_PRIBETIXDiag", "bin"), "PRIBETIX.Diag.dll", SearchOption.AllDirectories).First();
            var app = Isolated.Run(Isolated.NewDir(), AppPaths);
            var entries = Collect("dotnet", new[] { dll }, (local, temp) =>
            {
                Write(local + app[0], DateTime.Now);
                Write(local + Rel("SDK_SETUP_LOG_PATH").Replace('\\', '/'), DateTime.Now);
                for (int i = 1; i <= 4; i++) Write(local + app[1] + "/r" + i + ".json", DateTime.Now.AddHours(i));
                for (int i = 1; i <= 4; i++) Write(Path.Combine(temp, "Setup Log 2026-01-0" + i + ".txt"), DateTime.Now.AddHours(i));
            });

            Assert.Equal(new[] { "Setup Log 2026-01-02.txt", "Setup Log 2026-01-03.txt", "Setup Log 2026-01-04.txt", "TORRAREL_Setup.trace", "app.log",
                "r2.json", "r3.json", "r4.json" }, entries);
        }
    }
}
