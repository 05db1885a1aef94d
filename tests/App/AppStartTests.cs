using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TORRAREL.Domain.Rebrands;
using Xunit;

namespace TORRAREL.Tests.AppStart
{
    /// <summary>
    /// TORRAREL.exe started as a user starts it: its own process under Mono on the test's X display,
    /// each with a fresh home, temporary folder (the scope of its single-instance objects), registry
    /// and engine state, and the outside hosts pointed at a closed local port.
    /// </summary>
    public class AppStartTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "torrarel-app-" + Guid.NewGuid().ToString("N"));
        private readonly XDisplay x = new XDisplay();

        private Process Start(params string[] args) => StartProgram("TORRAREL.exe", args);

        private Process StartProgram(string program, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            foreach (var name in new[] { "home", "tmp", "registry", "engine" })
                Directory.CreateDirectory(Path.Combine(dir, name));
            info.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
            info.EnvironmentVariables["TMPDIR"] = Path.Combine(dir, "tmp");
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            info.EnvironmentVariables["WAMSDK_STATE_DIR"] = Path.Combine(dir, "engine");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["DISPLAY"] = x.Name;
            info.EnvironmentVariables["PATH"] = AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            info.EnvironmentVariables["TORRAREL_PING_HOST"] = "127.0.0.1";
            foreach (var name in new[] { "TORRAREL_CAPTIVE_CHECK_URL", "TORRAREL_204_CHECK_URL", "TORRAREL_ANALYTICS_URL" })
                info.EnvironmentVariables[name] = "http://127.0.0.1:9/";
            return Process.Start(info);
        }

        [Fact]
        public void NoSwitchOpensTheBrandedHomePageAndASecondStartShowsIt()
        {
            using (var first = Start())
            {
                try
                {
                    var window = x.Find(RebrandManager.BrandInfo.ProductName);
                    // The window is named before it is mapped.
                    for (var i = 0; i < 100 && !x.IsViewable(x.Find("Scan Now", window)); i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.True(x.IsViewable(x.Find("Scan Now", window)));

                    // The exit button (on the window itself, beside the page's notification "X") hides the
                    // window to the tray; it takes clicks once the window is up.
                    for (var i = 0; i < 50 && x.IsViewable(window); i++, System.Threading.Thread.Sleep(500))
                        x.Click(x.Find("X", window, 2));
                    Assert.False(x.IsViewable(window));

                    using (var second = Start())
                    {
                        Assert.True(second.WaitForExit(30000));
                        Assert.Equal(0, second.ExitCode);
                    }
                    for (var i = 0; i < 50 && !x.IsViewable(window); i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.True(x.IsViewable(window));
                    Assert.False(first.HasExited);
                }
                finally
                {
                    if (!first.HasExited)
                        first.Kill();
                }
            }
        }

        [Fact]
        public void MinimizeSwitchStartsInTheTrayAndASecondStartShowsTheWindow()
        {
            using (var first = Start("/MINIMIZE"))
            {
                try
                {
                    // The hidden window's handle is made and named at once; the start-up work runs with it.
                    var window = x.Find(RebrandManager.BrandInfo.ProductName);
                    System.Threading.Thread.Sleep(5000);
                    Assert.False(x.IsViewable(window));

                    using (var second = Start())
                        Assert.True(second.WaitForExit(30000));
                    for (var i = 0; i < 100 && !x.IsViewable(window); i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.True(x.IsViewable(window));
                }
                finally
                {
                    if (!first.HasExited)
                        first.Kill();
                }
            }
        }

        [Fact]
        public void PostInstallReportsTheInstallationOnceTheFirstConfigPullGaveTheStatsAddress()
        {
            using (var server = new TORRAREL.Tests.Server.StandInRun())
            {
                // A fresh registry as the installer leaves it: the engine's identity and the config address.
                var software = Path.Combine(dir, "registry", "LocalMachine", "software");
                foreach (var key in new[] { Tuple.Create("wamsdk", "CUID", "C-1"), Tuple.Create(RebrandManager.BrandInfo.DefaultDirName.ToLowerInvariant() + "/cloud", "ConfigURL", server.Url("/config")) })
                    File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(software, key.Item1)).FullName, "values.xml"),
                        "<values><value name=\"" + key.Item2 + "\" type=\"string\">" + key.Item3 + "</value></values>");

                using (var ui = Start("/POSTINSTALL"))
                {
                    try
                    {
                        var uploads = Path.Combine(server.Settings.DataDir, "uploads");
                        for (var i = 0; i < 300 && !(Directory.Exists(uploads) && Directory.GetDirectories(uploads, "*-stats").Any()); i++)
                            System.Threading.Thread.Sleep(100);
                        Assert.Contains("reportType=1", File.ReadAllText(Path.Combine(Path.GetDirectoryName(server.LastUpload("stats")), "request.txt")));
                    }
                    finally
                    {
                        if (!ui.HasExited)
                            ui.Kill();
                    }
                }
            }
        }

        [Fact]
        public void WindowManagerCloseWithTheTrayIconDockedEndsTheProcess()
        {
            x.OwnTray();
            using (var ui = Start())
            {
                try
                {
                    var window = x.Find(RebrandManager.BrandInfo.ProductName);
                    x.DockTrayIcon();
                    for (var i = 0; i < 100 && !x.IsViewable(x.Find("Scan Now", window)); i++)
                        System.Threading.Thread.Sleep(100);
                    x.Close(window);

                    Assert.True(ui.WaitForExit(30000));
                    Assert.Equal(0, ui.ExitCode);
                }
                finally
                {
                    if (!ui.HasExited)
                        ui.Kill();
                }
            }
        }

        [Fact]
        public void KillSwitchEndsTheRunningInstance()
        {
            using (var ui = Start())
            {
                x.Find(RebrandManager.BrandInfo.ProductName);
                using (var kill = Start("/KILL"))
                    Assert.True(kill.WaitForExit(30000));

                Assert.True(ui.WaitForExit(30000));
                Assert.Equal(0, ui.ExitCode);
            }
        }

        [Fact]
        public void MaintenanceWorkerEndsTheRunningInstance()
        {
            var install = Path.Combine(dir, "install");
            var report = Path.Combine(dir, "report.json");
            Directory.CreateDirectory(install);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libWAMSDK.so"), Path.Combine(install, "WAMSDK.dll"));
            using (var ui = Start())
            {
                x.Find(RebrandManager.BrandInfo.ProductName);
                using (var worker = StartProgram("TORRAREL.Maint.exe", "--operation", "uninstall-sdk", "--install-dir", install, "--report-file", report))
                    Assert.True(worker.WaitForExit(60000));

                Assert.True(ui.WaitForExit(30000));
                Assert.Equal(0, ui.ExitCode);
                Assert.Contains("TORRAREL: not running", File.ReadAllText(report));
            }
        }

        [Fact]
        public void ConsoleScannerScansBothPathsAndWritesTheLog()
        {
            var eicar = "X5O!P%@AP[4\\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";
            var first = Path.Combine(dir, "one", "a.com");
            var second = Path.Combine(dir, "two", "b.com");
            var log = Path.Combine(dir, "logs", "cli.txt");
            foreach (var file in new[] { first, second })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, eicar);
            }
            File.WriteAllText(Path.Combine(dir, "two", "clean.txt"), "clean");

            using (var cli = Start("--scan", Path.GetDirectoryName(first) + "|" + Path.GetDirectoryName(second), "--log", log))
            {
                cli.StandardInput.WriteLine();
                var output = cli.StandardOutput.ReadToEnd();
                Assert.True(cli.WaitForExit(30000));

                Assert.Contains("Scan result:\t\tInfected", output);
                Assert.Contains("• " + first, output);
                Assert.Contains("• " + second, output);
                var written = File.ReadAllText(log);
                Assert.Contains("• " + first, written);
                Assert.Contains("• " + second, written);
                Assert.DoesNotContain("Current file", written);
            }
        }

        [Fact]
        public void ScanSwitchWithoutPathPrintsUsage()
        {
            using (var cli = Start("--scan"))
            {
                cli.StandardInput.WriteLine();
                var output = cli.StandardOutput.ReadToEnd();
                Assert.True(cli.WaitForExit(30000));

                Assert.Contains("--scan, -s [path1|path2|...]", output);
                Assert.DoesNotContain("Scan type:", output);
            }
        }

        [Fact]
        public void ProxyDialogSavesOnOkAndExitsOneOnCancel()
        {
            // OK holds the focus; Tab goes on to the user name, then to the password.
            using (var proxy = Start("/PROXY"))
            {
                // OK with empty fields keeps the dialog open with its warning.
                var dialog = x.Find("Authentication Required");
                x.Keys(dialog, "Return");
                Assert.True(x.IsViewable(x.Find("Username or password cannot be empty.", dialog)));
                x.Keys(dialog, "Tab", "u", "s", "e", "r", "Tab", "p", "w", "Return");
                Assert.True(proxy.WaitForExit(30000));
                Assert.Equal(0, proxy.ExitCode);
            }
            var values = Directory.GetFiles(Path.Combine(dir, "registry"), "values.xml", SearchOption.AllDirectories)
                .Where(f => Path.GetFileName(Path.GetDirectoryName(f)) == "proxy")
                .SelectMany(f => XDocument.Load(f).Root.Elements("value"))
                .ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
            Assert.Equal("user", values["UserName"]);
            Assert.Equal("pw", values["Password"]);

            using (var proxy = Start("/PROXY"))
            {
                x.Keys(x.Find("Authentication Required"), "Escape");
                Assert.True(proxy.WaitForExit(30000));
                Assert.Equal(1, proxy.ExitCode);
            }
        }

        public void Dispose()
        {
            x.Dispose();
            try
            {
                Directory.Delete(dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
