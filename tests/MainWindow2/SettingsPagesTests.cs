using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Encryption;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Tests.Domain;
using TORRAREL.Tests.Server;
using TORRAREL.UI;
using TORRAREL.UI.Dialogs;
using Xunit;
using ScanPagesTests = TORRAREL.Tests.MainWindow.ScanPagesTests;
using Window = TORRAREL.Tests.MainWindow.ScanPagesTests.Window;

namespace TORRAREL.Tests.MainWindow2
{
    /// <summary>
    /// The licence, settings, language, update, support, real-time, supervisor and debug parts of
    /// the main window, driven through MainForm's own handlers on a fresh start against the
    /// stand-ins (see ScanPagesTests).
    /// </summary>
    [Collection("Engine")]
    public class SettingsPagesTests
    {
        private static readonly string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR" + "-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        [Fact]
        public void EmptyKeyIsRefusedBeforeAnyRequestAndATypedKeyIsRefusedByTheServer()
        {
            Run(w =>
            {
                w.Ui(() => w.Get<TextBox>("TextLicenseKey").Text = "XXXX-XXXX-XXXX-XXXX");
                w.Open("ButtonLicenseActivate_Click");
                w.Press("ButtonAccept");
                Assert.True(w.Ui(() => w.Get<Button>("ButtonLicenseActivate").Enabled));

                w.Ui(() => w.Get<TextBox>("TextLicenseKey").Text = "ABCD-1234-EFGH-5678");
                w.Open("ButtonLicenseActivate_Click");
                w.WaitFor(() => w.Dialog() != null);
                Assert.Contains("NotFound", w.Ui(() => string.Join(" ", w.Dialog().Controls.Cast<Control>().Select(c => c.Text))));
                w.Press("ButtonAccept");
                w.WaitFor(() => w.Dialog() == null);
                Assert.Null(Registry.App.License.Key);
                Assert.Contains("trial", w.Ui(() => w.Get<Label>("LabelLicense").Text).ToLowerInvariant());
            });
        }

        [Fact]
        public void SavedSettingIsReadBackByTheNextStart()
        {
            ScanPagesTests.Store = Isolated.NewDir();
            try
            {
                Run(w => w.Ui(() => w.Get<CheckBox>("CheckBoxSettingsAutoUpload").Checked = true));
                Run(w => Assert.True(w.Ui(() => w.Get<CheckBox>("CheckBoxSettingsAutoUpload").Checked)));
            }
            finally
            {
                ScanPagesTests.Store = null;
            }
        }

        [Fact]
        public void SwitchingToALanguageWithAFileSavesItAndRestartsThroughTheLanguageSwitch()
        {
            int child = 0;
            try
            {
                Run(w =>
                {
                    var folder = Directory.CreateDirectory(RebrandManager.Paths.LanguageFilesDir).FullName;
                    File.WriteAllText(Path.Combine(folder, "de-DE.json"), "{\"LanguageCode\": \"de-DE\", \"Translations\": {\"Enabled\": \"Aktiviert\"}}");
                    new Translator(folder).Init();
                    w.Ui(() =>
                    {
                        var form = Application.OpenForms.OfType<MainForm>().Single();
                        typeof(MainForm).GetMethod("LoadSettingsPages", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                        var combo = w.Get<ComboBox>("ComboSettingsLanguage");
                        combo.SelectedIndex = combo.Items.IndexOf(new CultureInfo("de-DE").DisplayName);
                    });
                    w.Click("ComboSettingsLanguage_SelectionChangeCommitted");

                    Assert.Equal("de-DE", Registry.App.Settings.ActiveLanguage);
                });
                for (var i = 0; i < 100 && (child = Child("TORRAREL.exe", "/LANGUAGE")) == 0; i++)
                    Thread.Sleep(100);
                Assert.NotEqual(0, child);
            }
            finally
            {
                if (child != 0)
                    Process.GetProcessById(child).Kill();
            }
        }

        [Fact]
        public void UpdatePageShowsTheServedUpdateAndFailsOnAWrongToken()
        {
            var setup = Path.Combine(Isolated.NewDir(), "setup.exe");
            File.WriteAllBytes(setup, Guid.NewGuid().ToByteArray());
            Run(w =>
            {
                var status = w.Get<Label>("LabelUpdateStatusVal");
                w.WaitFor(() => status.Text == "A new version is available");
                Assert.Equal("99.0.0.3", w.Ui(() => w.Get<Label>("LabelUpdateLatestVerVal").Text));

                w.Ui(() =>
                {
                    w.Get<TextBox>("TextDebugSimulateUpdate").Text = Registry.App.Cloud.ConfigURL.Replace("/config", "/update/setup.exe");
                    w.Get<TextBox>("TextDebugUpdateMD5").Text = new string('0', 32);
                });
                w.Click("ButtonDebugStartUpdateSim_Click");
                w.WaitFor(() => status.Text.StartsWith("Update failed"));
                w.Click("ButtonDebugEndUpdateSim_Click");
            }, s => { s.LatestVersion = "99.0.0.3"; s.SetupFile = setup; });
        }

        [Fact]
        public void UpdateNowIsDisabledWhileNoUpdateIsKnown()
        {
            Run(w => Assert.False(w.Ui(() => w.Get<Button>("ButtonUpdate").Enabled)));
        }

        [Fact]
        public void RemovingTheBarsNoticeShowsTheNextListedOne()
        {
            Run(w =>
            {
                var message = w.Get<Label>("LabelNotificationMessage");
                w.WaitFor(() => message.Visible && message.Text.Contains("trial"));
                var first = w.Ui(() => message.Text);
                w.Ui(() => Notifier.Add(NotifyType.FeedbackSent));
                w.Click("LabelNotificationRemove_Click");
                Assert.Equal(first, w.Ui(() => message.Visible ? message.Text : null));
            });
        }

        [Fact]
        public void DarkThemeGivesThePagesTheBrandsColours()
        {
            ScanPagesTests.Store = Isolated.NewDir();
            try
            {
                Run(w => { Registry.App.Settings.Theme = true; Registry.Save(); });
                Run(w => Assert.Equal(new[] { RebrandManager.Design.TabBackColor, RebrandManager.Design.TextColor },
                    w.Ui(() => new[] { w.Get<TabPage>("TabHome").BackColor, w.Get<Label>("LabelSettingsTheme").ForeColor })));
            }
            finally
            {
                ScanPagesTests.Store = null;
            }
        }

        [Fact]
        public void DebugCrashButtonThrowsAndTheGlobalHandlerShowsTheErrorReportDialog()
        {
            Run(w =>
            {
                var crash = Record.Exception(() => w.Click("ButtonDebugCrash_Click"));
                while (crash is TargetInvocationException)
                    crash = crash.InnerException;
                Assert.IsType<InvalidOperationException>(crash);

                // Mono keeps an exception of a posted call for EndInvoke instead of raising
                // Application.ThreadException: the program's handler is handed it as that event would.
                var handler = typeof(Program).GetMethod("OnThreadException", BindingFlags.NonPublic | BindingFlags.Static);
                w.Get<Button>("ButtonDebugCrash").BeginInvoke(new Action(() => handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(crash) })));
                w.WaitFor(() => w.Dialog() is DialogErrorReport);
                w.Press("ButtonCancel");
                w.WaitFor(() => w.Dialog() == null);
            });
        }

        [Fact]
        public void SupportRequestReachesTheServerAndAnEmptyEmailIsRefused()
        {
            Run(w =>
            {
                w.Ui(() =>
                {
                    w.Get<TextBox>("TextSupportName").Text = "Ada";
                    w.Get<TextBox>("TextSupportMessage").Text = "Hello";
                });
                w.Open("ButtonSupportSend_Click");
                w.Press("ButtonAccept");
                Assert.False(Directory.Exists(Path.Combine(w.Uploads)) && Directory.GetDirectories(w.Uploads, "*-support").Any());

                // An attachment named like the client info that the request collects itself.
                var attachment = Path.Combine(Isolated.NewDir(), "ClientInfo.txt");
                File.WriteAllText(attachment, "mine");
                w.Ui(() =>
                {
                    w.Get<TextBox>("TextSupportEmail").Text = w.Get<TextBox>("TextSupportConfirmEmail").Text = "ada@example.org";
                    w.Get<CheckBox>("CheckBoxSupportAttachment").Checked = true;
                    w.Get<TextBox>("TextSupportAttachment").Text = attachment;
                });
                w.Click("ButtonSupportSend_Click");
                w.WaitFor(() => Directory.Exists(w.Uploads) && Directory.GetDirectories(w.Uploads, "*-support").Any());
            });
        }

        [Fact]
        public void RealtimeTileTogglesAndAnEicarFileInTheWatchedFolderPopsTheDialog()
        {
            Run(w =>
            {
                w.Click("ButtonRealtime_Click");
                Assert.Equal("Disabled", w.Ui(() => w.Get<Label>("LabelRealtime").Text));
                w.Click("ButtonRealtime_Click");
                Assert.Equal("Enabled", w.Ui(() => w.Get<Label>("LabelRealtime").Text));

                File.WriteAllText(Path.Combine(w.Quick, "drop.com"), Eicar);
                w.WaitFor(() => w.Dialog() is TORRAREL.UI.Dialogs.DialogRealtime);
            });
        }

        [Fact]
        public void SupervisorRestrictionTurnsOffOnlyWithTheRightCredentials()
        {
            ScanPagesTests.Store = Isolated.NewDir();
            try
            {
                // SAC is the installer's; a first start writes it as the installer would.
                Run(w =>
                {
                    Registry.App.SAC = DataProtection.Encrypt("sv:pw:0");
                    Registry.Save();
                });
                Run(w =>
                {
                    var box = w.Get<CheckBox>("CheckBoxSettingsSupervisorOpt");
                    w.Ui(() => box.Checked = true);
                    Assert.Equal("sv:pw:1", DataProtection.Decrypt(Registry.App.SAC));

                    box.BeginInvoke(new Action(() => box.Checked = false));
                    Login(w, "sv", "wrong");
                    // A refusal keeps the dialog open with its warning, readable on the form; Cancel ends it.
                    var warning = w.Ui(() => w.Dialog().Controls.Find("LabelWarning", true)[0]);
                    Assert.Equal("Incorrect username or password", w.Ui(() => warning.Text));
                    Assert.NotEqual(w.Ui(() => w.Dialog().BackColor.ToArgb()), w.Ui(() => warning.ForeColor.ToArgb()));
                    w.Press("ButtonCancel");
                    w.WaitFor(() => w.Dialog() == null && box.Checked);
                    Assert.Equal("sv:pw:1", DataProtection.Decrypt(Registry.App.SAC));

                    box.BeginInvoke(new Action(() => box.Checked = false));
                    Login(w, "sv", "pw");
                    w.WaitFor(() => w.Dialog() == null && DataProtection.Decrypt(Registry.App.SAC) == "sv:pw:0");
                });
            }
            finally
            {
                ScanPagesTests.Store = null;
            }
        }

        [Fact]
        public void WebViewerWhoseDocumentCompletesTwiceShowsOnce()
        {
            Run(w =>
            {
                var viewer = w.Ui(() => new DialogWebViewer("Title"));
                var completed = new Action(() => viewer.WebBrowser_DocumentCompleted(null, new WebBrowserDocumentCompletedEventArgs(new Uri("about:blank"))));
                var page = w.Get<TabControl>("TabContainer");
                page.BeginInvoke(completed);
                w.WaitFor(() => w.Dialog() == viewer);
                var again = page.BeginInvoke(completed);
                again.AsyncWaitHandle.WaitOne(30000);
                var error = Record.Exception(() => page.EndInvoke(again));
                w.Ui(() => viewer.Close());
                Assert.Null(error);
            });
        }

        private static void Login(Window w, string user, string password)
        {
            w.WaitFor(() => w.Dialog() != null);
            w.Ui(() =>
            {
                var dialog = w.Dialog();
                ((TextBox)dialog.Controls.Find("TextUsername", true)[0]).Text = user;
                ((TextBox)dialog.Controls.Find("TextPassword", true)[0]).Text = password;
            });
            w.Press("ButtonOK");
        }

        /// <summary>
        /// The pid of a child of this process whose command line holds all the parts, or 0.
        /// </summary>
        private static int Child(params string[] parts)
        {
            var self = Process.GetCurrentProcess().Id.ToString();
            foreach (var folder in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                try
                {
                    var stat = File.ReadAllText(Path.Combine(folder, "stat"));
                    var command = File.ReadAllText(Path.Combine(folder, "cmdline"));
                    if (stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1] == self && parts.All(command.Contains))
                        return int.Parse(Path.GetFileName(folder));
                }
                catch (IOException)
                {
                }
            }
            return 0;
        }

        private static void Run(Action<Window> scenario, Action<TORRAREL.StandIn.StandInSettings> configure = null)
        {
            ScanPagesTests.Run(scenario, configure);
        }
    }
}
