/*
 * Connects the SDK's real-time protection to the UI and to scan reports. Enable registers
 * RTCallback with the SDK, and each detection the SDK reports is wrapped in a Detection and raised
 * through the RTDetection event. After that, a one-item realtime scan report is generated through
 * the shared ScanReporter. Disable turns real-time scanning off again through the same SDK
 * manager.
 */
using System;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Utils;
using TORRAREL.SDK;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class RTHandler
    {
        public event EventHandler<Detection> RTDetection;

        private readonly SDKManager sdkManager;
        private ScanReport scanReport;
        /// <summary>
        /// Obtained from a static accessor when the instance is created, keyed by the report
        /// directory.
        /// </summary>
        private ScanReporter scanReporter = ScanReporter.GetInstance(RebrandManager.Paths.ReportFilesDir);

        public RTHandler(SDKManager sdkManager)
        {
            this.sdkManager = sdkManager;
        }

        public bool Enable()
        {
            // Returns whatever the SDK reports for enabling; RTCallback is only invoked after a
            // successful registration.
            return this.sdkManager.EnableRealtime(new SDKManager.DetectionCallbackEvent(RTCallback));
        }

        public void Disable()
        {
            this.sdkManager.DisableRealtime();
        }

        /// <summary>
        /// Raw uint codes from the SDK are cast directly to FILE_TYPE and DETECTION_SOURCE; an
        /// unknown code keeps its number and prints as digits.
        /// </summary>
        private void RTCallback(uint id, string path, uint file_type, string md5, string detection_name, uint detection_type)
        {
            var detection = new Detection
            {
                Id = id,
                FilePath = path,
                DetectionName = detection_name,
                MD5 = md5,
                FileType = (FILE_TYPE)file_type,
                DetectionSource = (DETECTION_SOURCE)detection_type
            };

            // Subscribers run first and synchronously, so an exception from a handler propagates
            // and no report is written for that detection.
            OnRTDetection(detection);

            // A fresh report per detection replaces the previous one in the field, so each
            // detection gets its own report file.
            this.scanReport = this.scanReporter.CreateNewScanReport();
            // A realtime hit is recorded as a finished scan with zero duration, one scanned object
            // and one detection.
            this.scanReport.AddScanInfo(CreateScanReportInfo(SCAN_TYPE.REALTIME_SCAN, SCAN_STATUS.SCAN_FINISHED, 0, 1, 1));
            this.scanReport.AddDetection(this.CreateScanReportDetectionObject(detection));
            this.scanReporter.GenerateReport(scanReport);
        }

        protected virtual void OnRTDetection(Detection e)
        {
            RTDetection?.Invoke(this, e);
        }

        /// <summary>
        /// Fields are filled in order. On an exception, the values set so far are kept and the rest
        /// stay at their defaults, for example ScanType when the CUID lookup throws.
        /// </summary>
        private ScanInfo CreateScanReportInfo(SCAN_TYPE type, SCAN_STATUS status, uint duration, uint scannedCount, uint detectedCount)
        {
            ScanInfo scanInfo = new ScanInfo();

            try
            {
                scanInfo.ProductName = RebrandManager.BrandInfo.FullProductName;
                scanInfo.OS = Utils.GetOSVersion();
                scanInfo.Processor = Utils.GetCPUInfo();
                scanInfo.BIOSMode = Utils.GetBIOSMode();
                scanInfo.DomainInfo = Utils.GetDomainInfo();
                scanInfo.CUID = Domain.Config.Registry.SDK.CUID;
                scanInfo.AutoUpload = Domain.Config.Registry.App.Settings.AutoUpload;
                scanInfo.ScanType = type;
                scanInfo.ScanStatus = status;
                scanInfo.ScanDate = DateTime.Now;
                // With a duration of 0 this gives "00:00:00".
                scanInfo.ScanDuration = TimeSpan.FromSeconds(duration).ToString();
                scanInfo.ScannedObjects = scannedCount;
                scanInfo.DetectedObjects = detectedCount;
                scanInfo.ExcludedObjects = 0;

                return scanInfo;

            }
            catch (Shared.Exceptions.MissingCUIDException e)
            {
                Logger.Fatal(e, "Missing CUID detected!");
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while creating scan report information");
            }


            return scanInfo;
        }

        /// <summary>
        /// Status, Action and CleanResult are fixed strings, and the enums are stored by their
        /// names.
        /// </summary>
        internal Domain.Models.DetectionObject CreateScanReportDetectionObject(Detection detection)
        {
            return new Domain.Models.DetectionObject()
            {
                Id = detection.Id,
                MD5 = detection.MD5,
                FilePath = detection.FilePath,
                Detection = detection.DetectionName,
                Status = "Scanned",
                Action = "Quarantine",
                CleanResult = "-",
                FileType = detection.FileType.ToString(),
                DetectionSource = detection.DetectionSource.ToString()
            };
        }
    }
}
