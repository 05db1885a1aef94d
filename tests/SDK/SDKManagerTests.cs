using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORRAREL.SDK;
using Xunit;

namespace TORRAREL.Tests.SDK
{
    /// <summary>
    /// Scan, quarantine and restore through SDKManager on the engine stand-in. Each test gives
    /// the engine its own state folder (WAMSDK_STATE_DIR) and a folder holding one EICAR file and
    /// one clean file.
    /// </summary>
    [Collection("Engine")]
    public class SDKManagerTests : IDisposable
    {
        // The anti-malware test string, joined at run time so that no file holds it whole.
        private static readonly string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR" + "-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        private readonly string root = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string folder;
        private readonly string infected;
        private readonly List<Tuple<uint, string>> detections = new List<Tuple<uint, string>>();

        public SDKManagerTests()
        {
            folder = Path.Combine(root, "scan");
            infected = Path.Combine(folder, "eicar.com");
            Directory.CreateDirectory(folder);
            File.WriteAllText(infected, Eicar);
            File.WriteAllText(Path.Combine(folder, "clean.txt"), "nothing to see");
            Environment.SetEnvironmentVariable("WAMSDK_STATE_DIR", Path.Combine(root, "engine"));
            SDKManager.Instance.Init();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WAMSDK_STATE_DIR", null);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Scans the folder and keeps its detections.
        /// </summary>
        private void Scan()
        {
            detections.Clear();
            SDKManager.Instance.StartPathScan(new[] { folder }, default(SCAN_SETTINGS),
                (status, file, total, scanned, percentage, clean, detected, start, duration) => { },
                (id, path, type, md5, name, source) => detections.Add(Tuple.Create(id, path)));
        }

        [Fact]
        public void QuarantineThenRestorePutsTheFileBack()
        {
            Scan();

            Assert.True(SDKManager.Instance.AddQuarantine(detections.Single().Item1));
            Assert.False(File.Exists(infected));
            var item = SDKManager.Instance.GetQuarantineList().Single();
            Assert.Equal(infected, item.Path);
            Assert.True(SDKManager.Instance.RestoreQuarantine(item.Name));
            Assert.Equal(Eicar, File.ReadAllText(infected));
            Assert.Empty(SDKManager.Instance.GetQuarantineList());
        }

        [Fact]
        public void InitAfterDestroyScansAgain()
        {
            SDKManager.Instance.Destroy();
            SDKManager.Instance.Init();

            Scan();

            Assert.Equal(infected, detections.Single().Item2);
        }
    }
}
