using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.License;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Logging;
using TORRAREL.StandIn;
using TORRAREL.Tests.Domain;
using TORRAREL.UI.Services;
using TORRAREL.UI.Tasks;
using Xunit;

namespace TORRAREL.Tests.Server
{
    /// <summary>
    /// The program's cloud jobs, each through its own classes, against the vendor servers' stand-in.
    /// </summary>
    public class StandInTests
    {
        [Fact]
        public void ConfigPullStoresTheStandInsUrlsAndIntervals()
        {
            using (var run = new StandInRun())
            {
                Assert.Equal(new object[] { true, true }, run.Run(PullConfig));
                var stored = run.Run(ReadConfig);

                Assert.Equal(new object[] { run.Url("/config"), run.Url("/support"), run.Url("/error"), 900000, 86400000 }, stored);
            }
        }

        private static void PullConfig()
        {
            StandInRun.Seed();
            var service = new ConfigService();
            var completed = false;
            service.ConfigPullCompleted += (s, e) => completed = true;
            Isolated.Out(service.Pull(out _), completed);
        }

        private static void ReadConfig()
        {
            Isolated.Out(Registry.App.Cloud.ConfigURL, Registry.App.Cloud.SupportURL, Registry.App.Cloud.ErrorReportURL,
                Registry.App.Cloud.ConfigPullInterval, Registry.App.License.LicenseCheckInterval);
        }

        [Fact]
        public void LicenceCheckOfATypedKeyIsRefusedWithNoExpiryNotice()
        {
            using (var run = new StandInRun())
                Assert.Equal(new object[] { true, LicenseState.NotFound, "TYPED-KEY-1234", NotifyType.None, "" }, run.Run(CheckTypedKey));
        }

        private static void CheckTypedKey()
        {
            StandInRun.Seed();
            LicenseCheckResultArgs result = null;
            var handler = new LicenseHandler();
            handler.LicenseCheckCompleted += (s, e) => result = e;
            handler.CheckLicense("TYPED-KEY-1234", PurchaseType.None, LicenseActInitiator.User);
            var notice = LicenseUiRules.GetNotificationType(result.LicenseResult.Status, result.LicenseResult.RemainingDays, false, false);
            Isolated.Out(result.IsSucessful, result.LicenseResult.Status, result.LicenseResult.Key, notice, NotificationManager.Handle(notice, 1).Message);
        }

        [Fact]
        public void SupportRequestReachesTheStandInWithItsParts()
        {
            using (var run = new StandInRun())
            {
                Assert.Equal(new object[] { true }, run.Run(SendSupportRequest));
                var parts = run.LastUpload("support");

                Assert.Contains("The scan hangs", StandInRun.Gunzip(Path.Combine(parts, "fb")));
                Assert.Contains(Environment.MachineName, StandInRun.Gunzip(Path.Combine(parts, "ClientInfo.txt.gz")));
                Assert.Contains("Configurations have been updated", StandInRun.Gunzip(Path.Combine(parts, "app.log.gz")));
                Assert.Contains("app.log.gz", File.ReadAllText(Path.Combine(parts, "attachments")));
            }
        }

        private static void SendSupportRequest()
        {
            PullConfigAndLog();
            var feedback = new Dictionary<string, string> { { "name", "Ann" }, { "email", "ann@example.org" }, { "message", "The scan hangs" }, { "afn", "" } };
            Isolated.Out(new SupportService(null, feedback).Send());
        }

        [Fact]
        public void FalsePositiveReportReachesTheStandInWithItsParts()
        {
            using (var run = new StandInRun())
            {
                Assert.Equal(new object[] { true }, run.Run(SendFalsePositive));
                var parts = run.LastUpload("fp");

                Assert.Contains("Gen.Suspicious", StandInRun.Gunzip(Path.Combine(parts, "fp")));
                Assert.Contains(Environment.MachineName, StandInRun.Gunzip(Path.Combine(parts, "ClientInfo.txt.gz")));
            }
        }

        private static void SendFalsePositive()
        {
            PullConfigAndLog();
            var report = new List<FalsePositiveObject> { new FalsePositiveObject { ObjectPath = "/tmp/tool.exe", Detection = "Gen.Suspicious" } };
            Isolated.Out(new FalsePositiveService(null, report).Submit());
        }

        [Fact]
        public void ErrorReportReachesTheStandInWithItsParts()
        {
            using (var run = new StandInRun())
            {
                Assert.Equal(new object[] { true }, run.Run(SendErrorReport));
                var parts = run.LastUpload("error");

                Assert.Equal("It stopped", File.ReadAllText(Path.Combine(parts, "UserMessage")));
                Assert.Contains("engine gone", File.ReadAllText(Path.Combine(parts, "Message")));
                Assert.Contains(Environment.MachineName, StandInRun.Gunzip(Path.Combine(parts, "ClientInfo.txt.gz")));
                Assert.Contains("Configurations have been updated", StandInRun.Gunzip(Path.Combine(parts, "app.log.gz")));
            }
        }

        private static void SendErrorReport()
        {
            PullConfigAndLog();
            var form = new ErrorReportFormData
            {
                FatalErrorArgs = new FatalErrorArgs("Scan failed", new InvalidOperationException("engine gone")),
                ComputerName = Environment.MachineName,
                Email = "ann@example.org",
                UserMessage = "It stopped",
                OS = "Linux",
                ProductName = "TORRAREL",
                Version = "1.0.0.0",
                SDKVersion = "",
            };
            var collector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, TORRAREL.Shared.Constants.Sdk.TracerPath, RebrandManager.Paths.ReportFilesDir);
            Isolated.Out(new ErrorReporter(null, form, collector).Submit());
        }

        /// <summary>
        /// The upload URLs come from the pulled config; the program's log is where EvidenceCollector
        /// gathers it.
        /// </summary>
        private static void PullConfigAndLog()
        {
            StandInRun.Seed();
            Logger.Initialize(RebrandManager.Paths.LogFilePath, true);
            new ConfigService().Pull(out _);
        }

        [Fact]
        public void ConnectionCheckShowsNoInternetWhileTheStandInIsDown()
        {
            using (var run = new StandInRun())
            {
                run.Stop();

                Assert.Equal(new object[] { true, true }, run.Run(CheckConnection));
            }
        }

        /// <summary>
        /// Starts the stand-in again once the notice is on. Out: notice shown, notice cleared.
        /// </summary>
        private static void CheckConnection()
        {
            var baseUrl = StandInRun.Seed();
            new Thread(new ConnectionCheckTask().Run) { IsBackground = true }.Start();
            var shown = SpinWait.SpinUntil(() => Notifier.Notifications.Contains(NotifyType.NoInternet), 15000);
            using (var server = new StandInServer(new StandInSettings { Port = new Uri(baseUrl).Port, DataDir = Isolated.NewDir() }))
            {
                server.Start();
                Isolated.Out(shown, SpinWait.SpinUntil(() => !Notifier.Notifications.Contains(NotifyType.NoInternet), 20000));
            }
        }
    }
}
