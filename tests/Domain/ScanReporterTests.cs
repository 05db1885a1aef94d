using TORRAREL.Domain.Models;
using TORRAREL.Domain.Reporting;
using TORRAREL.SDK;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class ScanReporterTests
    {
        [Fact]
        public void WritesListsAndDeletesAScanReport()
        {
            var result = Isolated.Run(Isolated.NewDir(), WriteListDelete, Isolated.NewDir());

            Assert.Equal(new object[] { 1, true, "Full Scan", "Harmful objects detected", true, 0 }, result);
        }

        private static void WriteListDelete()
        {
            var reporter = ScanReporter.GetInstance((string)Isolated.In[0]);
            var report = reporter.CreateNewScanReport();
            report.AddScanInfo(new ScanInfo { ScanType = SCAN_TYPE.FULL_SCAN, ScannedObjects = 10, DetectedObjects = 1 });
            report.AddDetection(new DetectionObject { Id = 1 });
            reporter.GenerateReport(report);

            var rows = reporter.GetScanReports();
            var deleted = reporter.DeleteScanReports(report.Id);

            Isolated.Out(rows.Count, rows[0].Id == report.Id, rows[0].Type, rows[0].Result, deleted, reporter.GetScanReports().Count);
        }

        [Fact]
        public void ScanStatsSumTheObjectsOfEveryReport()
        {
            Assert.Equal(new object[] { 10, 1, 9 }, Isolated.Run(Isolated.NewDir(), ScanStats, Isolated.NewDir()));
        }

        private static void ScanStats()
        {
            var reporter = ScanReporter.GetInstance((string)Isolated.In[0]);
            var report = reporter.CreateNewScanReport();
            report.AddScanInfo(new ScanInfo { ScanType = SCAN_TYPE.FULL_SCAN, ScannedObjects = 10, DetectedObjects = 1 });
            reporter.GenerateReport(report);

            var stats = reporter.GenerateScanStats();
            Isolated.Out(stats.ScannedObjectCount, stats.DetectedObjectCount, stats.CleanObjectCount);
        }
    }
}
