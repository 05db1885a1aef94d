/*
 * Stores scan reports as one JSON file each in a single directory and reads them back. One shared
 * instance is made on the first request, and the path given then serves every later call.
 * GenerateReport writes a file named after the report Id, and the single-report read and delete
 * methods rebuild that name from an id. The listing, latest-reports and stats methods read every
 * file in the directory. Most methods log failures and return an empty, partial or null result
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TORRAREL.Domain.Models;
using TORRAREL.SDK;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Reporting;

using Utils = TORRAREL.Shared.Helpers.Utils;

public class ScanReporter
{
    private readonly string reportDirectoryPath;

    private static readonly object _lock = new object();

    private static ScanReporter _scanReporter = null;


    #region methods

    /// <summary>
    /// A null or empty path is only logged, and a failed create is caught and logged too. The path
    /// is stored either way, so later reads and writes report their own errors.
    /// </summary>
    private ScanReporter(string reportDirectoryPath)
    {
        if(reportDirectoryPath.IsNullOrEmpty())
            Logger.Error("Report files directory cannot be null or empty.");


        if (!Directory.Exists(reportDirectoryPath))
        {
            try
            {
                Logger.Info("Creating initial scan report directory... Directory: {0}", reportDirectoryPath);
                Directory.CreateDirectory(reportDirectoryPath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to create scan report directory. Directory: {0}", reportDirectoryPath);
            }
        }

        this.reportDirectoryPath = reportDirectoryPath;
    }

    public static ScanReporter GetInstance(string reportDirectoryPath)
    {
        // Double-checked lock: the outer test skips locking once the instance exists, and the
        // inner one stops two first callers from both constructing it. The argument of any later
        // call is ignored.
        if (_scanReporter is null)
        {
            lock (_lock)
            {
                if (_scanReporter is null) 
                    _scanReporter = new ScanReporter(reportDirectoryPath);
            }
        }

        return _scanReporter;
    }

    public ScanReport CreateNewScanReport()
    {
        return new ScanReport();
    }

    public void GenerateReport(ScanReport scanReport)
    {
        Logger.Info("Generating scan report... ReportId: {0}", scanReport.Id);

        try
        {
            // The name is the report Id plus .json, the same name GetSingleScanReport and
            // DeleteScanReports build from an id.
            string filePath = Path.Combine(reportDirectoryPath, scanReport.Id + ".json");

            Logger.Debug("Scan report file path: {0}", filePath);

            using (var fs = Utils.CreateFile(filePath))
            using (var sw = new StreamWriter(fs))
            {
                var serializer = new JsonSerializer();
                serializer.Serialize(sw, scanReport);
            }

            Logger.Info("Scan report generated");
        }
        catch (Exception ex)
        {
            // Write errors are logged and swallowed, so the caller gets no sign that the file was
            // not written.
            Logger.Error(ex, "An error occured while generating a scan report");
        }
    }

    public List<ScanReportRow> GetScanReports()
    {
        Logger.Info("Getting scan reports...");

        var scanReports = new List<ScanReportRow>();
        // Holds the file being read so the error log can name it.
        string filePath = string.Empty;

        try
        {
            // Every file is parsed as a report whatever its extension. The first file that fails
            // ends the loop, and the rows read before it are still returned.
            var files = Directory.GetFiles(reportDirectoryPath);
            foreach (var file in files)
            {
                using (var sr = new StreamReader(file))
                {
                    filePath = file;

                    var serializer = new JsonSerializer();
                    var scanReport = (ScanReport)serializer.Deserialize(sr, typeof(ScanReport));


                    // Result depends only on the detection count, not on the scan status, and the
                    // date text uses the current culture's format.
                    var row = new ScanReportRow
                    {
                        Id = scanReport.Id,
                        DateTime = scanReport.ReportDate.ToString(),
                        Type = GetScanTypeString(scanReport.ScanInfo.ScanType),
                        Result = GetScanResultString(scanReport.DetectionObjects.Count)
                    };

                    scanReports.Add(row);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occured while reading scan reports. Path: {0}", filePath);
        }

        return scanReports;
    }

    public List<byte[]> GetLatestScanReports(int? takeCount = null)
    {
        if (takeCount is null)
        {
            Logger.Info("Scan report take count is not specified. Returning empty list...");
            // A missing count gives null, not a list.
            return null;
        }

        Logger.Info("Getting latest scan reports...");

        var reports = new List<byte[]>();

        try
        {
            // Files are ordered newest first by last write time, then the first takeCount are
            // kept. With 5 files and a count of 3, the three most recent are read; a count above
            // the file total returns them all.
            var files = new DirectoryInfo(reportDirectoryPath)
                .GetFiles()
                .OrderByDescending(t => t.LastWriteTime)
                .ToList();

            if(files.IsNullOrEmpty())
            {
                Logger.Info("No scan report could be found");
                return null;
            }


            Logger.Info("Getting top {0} scan reports...", takeCount.Value);
            files = files.Take(takeCount.Value).ToList();


            // Raw bytes are returned unparsed; if any read fails, the whole result is null.
            foreach (var file in files)
                reports.Add(File.ReadAllBytes(file.FullName));

            return reports;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occured while reading scan reports");
        }

        return null;
    }

    public ScanReport GetSingleScanReport(string reportId)
    {
        try
        {
            // A missing file or unreadable JSON is caught and turns into a null result.
            var file = new FileInfo(Path.Combine(reportDirectoryPath, reportId + ".json"));

            string fileText = File.ReadAllText(file.FullName);

            return JsonConvert.DeserializeObject<ScanReport>(fileText);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occured while reading scan report: {0}", reportId);
        }

        return null;
    }

    public bool DeleteScanReports(string reportId)
    {
        if (reportId.IsNullOrEmpty())
        {
            Logger.Info("Report Id cannot be empty. Ignoring delete process...");
            return false;
        }


        Logger.Info("Deleting scan reports... ReportId: {0}", reportId);

        try
        {
            // File.Delete does not throw when the file is absent, so an unknown id still returns
            // true.
            File.Delete(Path.Combine(reportDirectoryPath, reportId + ".json"));

            Logger.Info("Report successfully deleted: {0}", reportId);

            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occured while deleting scan report: {0}", reportId);
        }

        return false;
    }

    /// <summary>
    /// Sums the scanned, detected and clean object counts of every report file.
    /// </summary>
    public ScanTelemetry GenerateScanStats()
    {
        Logger.Info("Generating scan stats...");

        var scanTelemetry = new ScanTelemetry();

        try
        {
            var files = Directory.GetFiles(reportDirectoryPath);

            foreach (var file in files)
            {
                using (var sr = new StreamReader(file))
                {
                    var serializer = new JsonSerializer();
                    var scanReport = (ScanReport)serializer.Deserialize(sr, typeof(ScanReport));

                    scanTelemetry.ScannedObjectCount += (int)scanReport.ScanInfo.ScannedObjects;
                    scanTelemetry.DetectedObjectCount += (int)scanReport.ScanInfo.DetectedObjects;
                    // The subtraction runs on uint before the int cast. In the default unchecked
                    // context, scanned 10 and detected 12 wrap and add -2, while scanned 10 and
                    // detected 3 add 7.
                    scanTelemetry.CleanObjectCount += (int)(scanReport.ScanInfo.ScannedObjects - scanReport.ScanInfo.DetectedObjects);
                }
            }
        }
        catch (Exception ex)
        {
            // A failing file stops the summing, and the totals from the files before it are still
            // returned.
            Logger.Warn(ex, "Failed to create scan stats from scan reports");
        }

        return scanTelemetry;
    }

    private static string GetScanTypeString(SCAN_TYPE value)
    {
        // Values without a label fall back to the enum member name.
        return value switch
        {
            SCAN_TYPE.FULL_SCAN => "Full Scan",
            SCAN_TYPE.SMART_SCAN => "Smart Scan",
            SCAN_TYPE.CUSTOM_SCAN => "Custom Scan",
            SCAN_TYPE.REALTIME_SCAN => "Realtime Scan",
            _ => value.ToString()
        };
    }

    private static string GetScanResultString(int detectionCount)
    { 
        // Only a count of zero reads as Clean.
        return detectionCount == 0 ? "Clean" : "Harmful objects detected";
    }

    #endregion
}
