using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Threading;
using Microsoft.CSharp;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Update;
using TORRAREL.Tests.Domain;
using Xunit;
using App = TORRAREL.Shared.Constants.App;

namespace TORRAREL.Tests.Server
{
    /// <summary>
    /// UpdateHandler on the update section of the stand-in's config, whose latest version is above
    /// the running one.
    /// </summary>
    public class UpdateTests
    {
        [Fact]
        public void UpdateAboveTheRunningVersionIsDownloadedAndVerified()
        {
            var result = CheckUpdate("99.0.0.1", null);

            Assert.Equal(new object[] { "available", "/update/setup.exe", true }, result);
        }

        [Fact]
        public void UpdateWithAWrongTokenFails()
        {
            var result = CheckUpdate("99.0.0.2", new string('0', 32));

            Assert.Equal(new object[] { "failed", null, true }, result);
        }

        [Fact]
        public void ForcedUpdateRunsTheDownloadedSetupSilently()
        {
            var ran = Path.Combine(Isolated.NewDir(), "ran.txt");

            Assert.Equal(new object[] { "available", "/update/setup.exe", true }, CheckUpdate("99.0.0.3", null, Setup(ran)));
            Assert.Equal("/VERYSILENT", File.ReadAllText(ran));
        }

        /// <summary>
        /// A setup that fails verification, downloaded or found on disk, is not run by a forced update.
        /// </summary>
        [Theory]
        [InlineData("99.0.0.4", false)]
        [InlineData("99.0.0.5", true)]
        public void ForcedUpdateThatFailsVerificationIsNotRun(string version, bool onDisk)
        {
            var ran = Path.Combine(Isolated.NewDir(), "ran.txt");

            Assert.Equal(new object[] { "failed", null, true }, CheckUpdate(version, new string('0', 32), Setup(ran), onDisk));
            Assert.False(File.Exists(ran));
        }

        [Fact]
        public void EachDownloadCallsBackOnce()
        {
            var setup = Path.Combine(Isolated.NewDir(), "setup.exe");
            File.WriteAllBytes(setup, Guid.NewGuid().ToByteArray());
            using (var run = new StandInRun(s => { s.LatestVersion = "99.0.0.6"; s.SetupFile = setup; }))
                Assert.Equal(new object[] { 2 }, run.Run(DownloadTwice));
        }

        private static void DownloadTwice()
        {
            var completed = 0;
            using (var client = new WebClient())
            {
                client.DownloadData((string)Isolated.In[0] + "/update/setup.exe", null, ok => Interlocked.Increment(ref completed));
                client.DownloadData((string)Isolated.In[0] + "/update/setup.exe", null, ok => Interlocked.Increment(ref completed));
                SpinWait.SpinUntil(() => completed > 2, 1000);
            }
            Isolated.Out(completed);
        }

        private static string Setup(string ran)
        {
            var setup = Path.Combine(Isolated.NewDir(), "setup.exe");
            new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = setup },
                "class Setup { static void Main(string[] args) { System.IO.File.WriteAllText(@\"" + ran + "\", string.Join(\" \", args)); } }");
            return setup;
        }

        private static object[] CheckUpdate(string version, string token, string forcedSetup = null, bool onDisk = false)
        {
            var setup = forcedSetup ?? Path.Combine(Isolated.NewDir(), "setup.exe");
            if (forcedSetup == null)
                File.WriteAllBytes(setup, Guid.NewGuid().ToByteArray());
            using (var run = new StandInRun(s => { s.LatestVersion = version; s.SetupFile = setup; s.ForcedUpdate = forcedSetup != null; }))
                return run.Run(CheckUpdate, token, onDisk ? setup : null);
        }

        /// <summary>
        /// Out: the event raised, the path of its download URL, and for "available" whether the file
        /// is on disk, for "failed" IsVerificationError; a forced update is then run as /UPDATE runs it.
        /// In[2], when given, is a setup already on disk under the download's name.
        /// Removes what it left in data/.
        /// </summary>
        private static void CheckUpdate()
        {
            var baseUrl = StandInRun.Seed();
            var token = (string)Isolated.In[1];
            object[] raised = null;

            Update update;
            using (var client = new WebClient())
                update = client.GetData(baseUrl + "/config").GetObject<ConfigModel>().Update;
            update.SetupToken = token ?? update.SetupToken;
            var downloaded = Path.Combine(App.BaseDirectoryPath, "data", update.LatestVersion + ".exe");
            Directory.CreateDirectory(Path.GetDirectoryName(downloaded));
            if (Isolated.In[2] != null)
                File.WriteAllBytes(downloaded, File.ReadAllBytes((string)Isolated.In[2]));
            var handler = new UpdateHandler();
            handler.UpdateAvailable += (s, e) => raised = new object[] { "available", new Uri(e.DownloadURL).AbsolutePath, File.Exists(downloaded) };
            handler.UpdateFailed += (s, e) => raised = new object[] { "failed", null, e.IsVerificationError };
            try
            {
                handler.CheckUpdate(update);
                if (update.Forced)
                    handler.Update(false);
            }
            finally
            {
                File.Delete(downloaded);
                File.Delete(Path.Combine(App.BaseDirectoryPath, "data", "UpdateConfig.json"));
            }
            Isolated.Out(raised);
        }
    }
}
