using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Logging;
using TORRAREL.Tests.Domain;
using TORRAREL.Tests.Server;
using TORRAREL.UI;
using TORRAREL.UI.Components;
using TORRAREL.UI.Services;
using Xunit;

namespace TORRAREL.Tests.MainWindow
{
    /// <summary>
    /// The home tiles, scan, result, quarantine, exclusion and report pages, driven through
    /// MainForm's own handlers. Each test is a fresh start of the window in its own AppDomain (see
    /// RunLeftLoaded) against the server stand-in, with its own engine state, quick-scan folder and
    /// application data; modal dialogs are answered by pressing their buttons, as a user would.
    /// </summary>
    [Collection("Engine")]
    public class ScanPagesTests
    {
        // The anti-malware test string, joined at run time so that no file holds it whole.
        private static readonly string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR" + "-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        [Fact]
        public void ApplyQuarantinesOneAndExcludesTheOtherThenRestoreAndNextScanHonourThem()
        {
            Run(w =>
            {
                var folder = w.EicarFolder();
                string a = Path.Combine(folder, "a.com"), b = Path.Combine(folder, "b.com");
                w.CustomScan(folder);
                w.SetAction(a, "ToolStripQuarantine_Click");
                w.SetAction(b, "ToolStripExclude_Click");
                w.Click("ButtonScanApplyAction_Click");

                Assert.Equal("TabScanPost", w.Page);
                Assert.False(File.Exists(a));
                w.Click("ButtonQuarantine_Click");
                Assert.Equal(new[] { a }, w.Cells("GridQuarantine"));
                w.Ui(() => w.Get<DataGridView>("GridQuarantine").Rows[0].Selected = true);
                w.Click("ButtonQuarantineRestore_Click");
                Assert.Equal(Eicar + "a", File.ReadAllText(a));
                Assert.Empty(w.Cells("GridQuarantine"));

                w.Click("ButtonExclusions_Click");
                Assert.Equal(new[] { b }, w.Cells("GridExclusions"));
                w.CustomScan(folder);
                Assert.Equal(new[] { a }, w.DetectionPaths());

                // Leaving results unapplied warns first.
                w.Open("ButtonScanBack_Click");
                w.Press("ButtonAccept");
                w.WaitFor(() => w.Page == "TabHome");
            });
        }

        [Fact]
        public void ReportsPageListsTheAppliedScanAndOpensIt()
        {
            Run(w =>
            {
                var folder = w.EicarFolder();
                w.CustomScan(folder);
                w.Click("ButtonScanApplyAction_Click");
                // The report's stats reach the stand-in in the background.
                w.WaitFor(() => Directory.Exists(w.Uploads) && Directory.GetDirectories(w.Uploads, "*-stats").Any());

                w.Click("ButtonReports_Click");
                Assert.Equal(new[] { "Custom Scan" }, w.Cells("GridReports", 1));
                Assert.Equal(new[] { "Harmful objects detected" }, w.Cells("GridReports", 2));
                w.Ui(() => w.Get<DataGridView>("GridReports").Rows[0].Selected = true);
                w.Open("ButtonReportsOpen_Click");
                w.WaitFor(() => w.Dialog() != null);
                var report = w.Ui(() => w.Dialog().Controls[0].Text);
                w.Ui(() => w.Dialog().Close());

                Assert.Contains(JsonEscaped(Path.Combine(folder, "a.com")), report);
                Assert.Contains("\"Action\": \"Quarantine\"", report);
            });
        }

        [Fact]
        public void QuickScanThatFindsNothingGoesStraightToScanPost()
        {
            Run(w =>
            {
                File.WriteAllText(Path.Combine(w.Quick, "clean.txt"), "nothing to see");
                w.Click("ButtonScan_Click");

                w.WaitFor(() => w.Page == "TabScanPost");
                w.Click("ButtonScanPostBack_Click");
                Assert.Equal("YOUR PC IS CLEAN", w.Ui(() => w.Get<Label>("LabelProtectionState").Text));
            });
        }

        [Fact]
        public void StoppingARunningScanAsksFirst()
        {
            Run(w =>
            {
                // Sparse files of zeros that take the engine a while to read, outside the folders
                // that the real-time watch reads too.
                var folder = Directory.CreateDirectory(Path.Combine(w.Quick, "..", "zeros")).FullName;
                for (var i = 0; i < 16; i++)
                    using (var file = File.Create(Path.Combine(folder, i + ".bin")))
                        file.SetLength(1L << 30);
                w.Ui(() => w.Get<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = folder);
                w.Open("ButtonCustomScan_Click");
                w.Press("OK");
                w.WaitFor(() => w.Scans.IsThereOnGoingScan);

                w.Open("ButtonScanCancel_Click");
                w.WaitFor(() => w.Dialog() != null);
                Assert.True(w.Scans.IsThereOnGoingScan);
                w.Press("ButtonAccept");

                w.WaitFor(() => w.Scans.Status == SCAN_STATUS.SCAN_STOPPED && w.Page == "TabHome");
            });
        }

        [Fact]
        public void CustomScanWithNoFolderChosenStartsNoScan()
        {
            Run(w =>
            {
                var previous = w.Ui(() => w.Scans.CurrentScanId);
                w.Ui(() => w.Get<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = string.Empty);
                w.Open("ButtonCustomScan_Click");
                w.Press("OK");
                w.WaitFor(() => w.Dialog() == null);
                Assert.Equal(new object[] { "TabHome", previous }, w.Ui(() => new object[] { w.Page, w.Scans.CurrentScanId }));
            });
        }

        [Fact]
        public void ExclusionsPageOpensWithNoRowSelected()
        {
            Run(w =>
            {
                w.Ui(() => w.Scans.AddExclusionPath(w.Quick));
                w.Click("ButtonExclusions_Click");
                Assert.Equal(new[] { w.Quick }, w.Cells("GridExclusions"));
                Assert.Equal(0, w.Ui(() => w.Get<DataGridView>("GridExclusions").SelectedRows.Count));
            });
        }

        [Fact]
        public void DetectionRowOfAPathWithACharacterInvalidInPathsShowsItsName()
        {
            Run(w =>
            {
                var detection = new TORRAREL.Domain.Models.Scan.Detection { FilePath = "/scan/a\0b.com" };
                var row = w.Ui(() => (Control)Activator.CreateInstance(typeof(DetectionItemPanel), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { detection }, null));
                Assert.Equal("ab.com", w.Ui(() => row.Controls["lblObjectName"].Text));
            });
        }

        private static string JsonEscaped(string text)
        {
            return Newtonsoft.Json.JsonConvert.ToString(text).Trim('"');
        }

        /// <summary>
        /// Starts the window on fresh engine state, quick-scan folder and application data, runs the
        /// scenario on the test thread and rethrows what it failed with. configure sets up the
        /// stand-in; Store, when set, is the registry store the start uses instead of a fresh one.
        /// </summary>
        internal static void Run(Action<Window> scenario, Action<TORRAREL.StandIn.StandInSettings> configure = null)
        {
            var root = Isolated.NewDir();
            var names = new[] { "WAMSDK_STATE_DIR", "WAMSDK_QUICK_PATHS", "XDG_DATA_HOME" };
            var previous = names.Select(Environment.GetEnvironmentVariable).ToArray();
            for (var i = 0; i < names.Length; i++)
                Environment.SetEnvironmentVariable(names[i], Directory.CreateDirectory(Path.Combine(root, names[i])).FullName);
            try
            {
                using (var run = new StandInRun(configure))
                {
                    var failure = (string)RunLeftLoaded(run.Url(""), scenario, root, run.Settings.DataDir)[0];
                    if (failure != null)
                        throw new Xunit.Sdk.XunitException(failure);
                }
            }
            finally
            {
                for (var i = 0; i < names.Length; i++)
                    Environment.SetEnvironmentVariable(names[i], previous[i]);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// As Isolated.Run, on a registry store of its own, but the domain is left loaded: unloading
        /// it aborts the window's background requests to the stand-in midway, and Mono then waits on
        /// them for ever.
        /// </summary>
        private static object[] RunLeftLoaded(params object[] args)
        {
            lock (Isolated.Gate)
            {
                var previous = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Store ?? Isolated.NewDir());
                try
                {
                    var domain = AppDomain.CreateDomain("window-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
                    domain.SetData("in", args);
                    domain.DoCallBack(InWindow);
                    return (object[])domain.GetData("out");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", previous);
                }
            }
        }

        internal static string Store;

        private static void InWindow()
        {
            StartProgram((string)Isolated.In[2]);
            var baseUrl = StandInRun.Seed();
            Logger.Initialize(RebrandManager.Paths.LogFilePath, Registry.App.DebugMode);
            Registry.App.Cloud.GenericStatsURL = baseUrl + "/stats";
            Registry.App.Cloud.FalsePositiveBaseURL = baseUrl + "/fp";
            Registry.App.Cloud.SupportURL = baseUrl + "/support";
            Registry.Save();
            try
            {
                using (var window = new Window((string)Isolated.In[2], Path.Combine((string)Isolated.In[3], "uploads")))
                    ((Action<Window>)Isolated.In[1])(window);
                Isolated.Out((string)null);
            }
            catch (Exception ex)
            {
                Isolated.Out(ex.ToString());
            }
        }

        /// <summary>
        /// RebrandManager finds the language files beside the entry assembly, which a domain has once
        /// a program ran in it: an empty program runs here in place of TORRAREL.exe's start.
        /// </summary>
        private static void StartProgram(string folder)
        {
            var program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("start"), System.Reflection.Emit.AssemblyBuilderAccess.Save, folder);
            var type = program.DefineDynamicModule("start", "start.exe").DefineType("Start");
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(System.Reflection.Emit.OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("start.exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(folder, "start.exe"));
        }

        /// <summary>
        /// MainForm on its own UI thread; the test thread reaches it through Invoke.
        /// </summary>
        internal sealed class Window : IDisposable
        {
            private readonly MainForm form;
            private readonly Thread ui;
            private readonly string root;
            public readonly string Uploads;
            public readonly string Quick = Environment.GetEnvironmentVariable("WAMSDK_QUICK_PATHS");

            public Window(string root, string uploads)
            {
                this.root = root;
                Uploads = uploads;
                var shown = new ManualResetEvent(false);
                MainForm created = null;
                Exception error = null;
                // A handler's exception leaves Application.Run instead of opening the error dialog.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                ui = new Thread(() =>
                {
                    try
                    {
                        created = new MainForm();
                        created.Shown += (s, e) => shown.Set();
                        Application.Run(created);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        shown.Set();
                    }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Assert.True(shown.WaitOne(60000) && error == null, "The window did not show. " + error);
                form = created;
            }

            public ScanService Scans => (ScanService)Field("scanService");

            public string Page => Ui(() => Get<TabControl>("TabContainer").SelectedTab.Name);

            public T Ui<T>(Func<T> call)
            {
                return (T)form.Invoke(call);
            }

            public void Ui(Action call)
            {
                form.Invoke(call);
            }

            public object Field(string name)
            {
                return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            public T Get<T>(string name)
            {
                return (T)Field(name);
            }

            /// <summary>
            /// Calls a handler of the window with the window as sender.
            /// </summary>
            public void Click(string handler, object sender = null)
            {
                Ui(() => { typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new[] { sender ?? form, EventArgs.Empty }); });
            }

            /// <summary>
            /// Calls a handler that opens a modal dialog, without waiting for it.
            /// </summary>
            public void Open(string handler)
            {
                form.BeginInvoke(new Action(() => typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty })));
            }

            /// <summary>
            /// The open window other than the main one, if any. On the UI thread. Mono draws the tray
            /// icon's balloon as a window of NotifyIcon; it is no dialog.
            /// </summary>
            public System.Windows.Forms.Form Dialog()
            {
                return Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f != form && f.Visible && f.GetType().DeclaringType != typeof(NotifyIcon));
            }

            /// <summary>
            /// Presses a button, by name or caption, of the dialog once it is open.
            /// </summary>
            public void Press(string button)
            {
                WaitFor(() => Dialog() != null);
                Ui(() => Controls(Dialog()).OfType<Button>().First(b => b.Name == button || b.Text == button).PerformClick());
            }

            public void WaitFor(Func<bool> condition)
            {
                for (var i = 0; i < 1200 && !Ui(condition); i++)
                    Thread.Sleep(100);
                Assert.True(Ui(condition), "Timed out waiting.");
            }

            /// <summary>
            /// A folder holding two EICAR files that differ by their last byte, and a clean file.
            /// </summary>
            public string EicarFolder()
            {
                var folder = Directory.CreateDirectory(Path.Combine(root, "scan")).FullName;
                File.WriteAllText(Path.Combine(folder, "a.com"), Eicar + "a");
                File.WriteAllText(Path.Combine(folder, "b.com"), Eicar + "b");
                File.WriteAllText(Path.Combine(folder, "clean.txt"), "nothing to see");
                return folder;
            }

            /// <summary>
            /// Chooses the folder in the custom scan's folder dialog and waits for the results.
            /// </summary>
            public void CustomScan(string folder)
            {
                var previous = Ui(() => Scans.CurrentScanId);
                Ui(() => Get<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = folder);
                Open("ButtonCustomScan_Click");
                Press("OK");
                WaitFor(() => Scans.CurrentScanId != previous && (Get<Button>("ButtonScanBack").Visible || Page == "TabScanPost"));
            }

            public string[] DetectionPaths()
            {
                return Ui(() => Rows().Select(r => r.Controls["lblFilePath"].Text).OrderBy(p => p).ToArray());
            }

            /// <summary>
            /// Opens the row's action menu with its action button, then picks the menu item.
            /// </summary>
            public void SetAction(string path, string menuHandler)
            {
                var button = Ui(() => Rows().Single(r => r.Controls["lblFilePath"].Text == path).Controls["lblAction"]);
                Click("LabelDetectionItemAction_Click", button);
                Click(menuHandler);
                Ui(() => Get<ContextMenuStrip>("ContextMenuDetectionAction").Close());
            }

            public string[] Cells(string grid, int column = 0)
            {
                return Ui(() => Get<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray());
            }

            private DetectionItemPanel[] Rows()
            {
                return Get<Panel>("PanelScanDetection").Controls.OfType<DetectionItemPanel>().ToArray();
            }

            private static Control[] Controls(Control parent)
            {
                return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c))).ToArray();
            }

            /// <summary>
            /// Stops a scan and closes any dialog left open and the window, unless it closed itself,
            /// so that the window's thread ends.
            /// </summary>
            public void Dispose()
            {
                if (form.IsHandleCreated)
                {
                    form.BeginInvoke(new Action(() =>
                    {
                        if (Scans.IsThereOnGoingScan)
                            Scans.StopScan();
                        foreach (var open in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f != form).ToList())
                            open.Close();
                    }));
                    form.BeginInvoke(new Action(form.Close));
                }
                ui.Join(60000);
                // The engine's real-time watch is the process's, and outlives the window's domain.
                SDKManager.Instance.DisableRealtime();
            }
        }
    }
}
