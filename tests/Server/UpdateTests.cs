using System;
using System.CodeDom.Compiler;
using System.IO;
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
            var setup = Path.Combine(Isolated.NewDir(), "setup.exe");
            new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = setup },
                "class Setup { static void Main(string[] args) { System.IO.File.WriteAllText(@\"" + ran + "\", string.Join(\" \", args)); } }");

            Assert.Equal(new object[] { "available", "/update/setup.exe", true }, CheckUpdate("99.0.0.3", null, setup));
            Assert.Equal("/VERYSILENT", File.ReadAllText(ran));
        }

        private static object[] CheckUpdate(string version, string token, string forcedSetup = null)
        {
            var setup = forcedSetup ?? Path.Combine(Isolated.NewDir(), "setup.exe");
            if (forcedSetup == null)
                File.WriteAllBytes(setup, Guid.NewGuid().ToByteArray());
            using (var run = new StandInRun(s => { s.LatestVersion = version; s.SetupFile = setup; s.ForcedUpdate = forcedSetup != null; }))
                return run.Run(CheckUpdate, token);
        }

        /// <summary>
        /// Out: the event raised, the path of its download URL, and for "available" whether the file
        /// is on disk, for "failed" IsVerificationError; a forced update is then run as /UPDATE runs it.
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
