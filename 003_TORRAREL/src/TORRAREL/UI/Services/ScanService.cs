/*
 * Single shared service that drives one SDK scan at a time and feeds a scan report. StartScan or
 * StartPathScan copies the caller's handlers into fields, creates a report and a one-second UI
 * timer, and runs the SDK scan on a new thread. The SDK reports back through ScanCallback, which
 * tracks progress and status, and through DetectionCallback, which counts and records detections.
 * A terminal status stops the timer and adds the summary to the report. FinalizeScan then writes
 * the report and clears the counters. The threat actions record the chosen action in the current
 * report before calling the SDK.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Exceptions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class ScanService
    {
        public delegate void ScanEventHandler(string currPath, uint totalFileCount);
        public delegate void DetectionEventHandler(Detection detection);
        public delegate void ScanCompletedHandler(SCAN_STATUS status);
        public delegate void ScanStartedEventHandler();
        public delegate void ScanProgressChangedEventHandler(float percentage);
        public delegate void ScanObjectFailedEventHandler(string objectName, string path);
        public delegate void ScanDurationChangedEventHandler(TimeSpan duration);

        /// <summary>
        /// Per-scan options plus the handlers that a start copies into private fields.
        /// IsBackgroundScan defaults to true, and a background thread does not keep the process
        /// alive.
        /// </summary>
        public class ScanSettings
        {
            public bool UploadEnabled { get; set; }
            public bool IsBackgroundScan { get; set; } = true;
            public bool BrowserCleanupEnabled { get; set; }
            public ScanService.ScanObjectFailedEventHandler OnScanObjectFailed { get; set; }
            public ScanService.ScanEventHandler OnScan { get; set; }
            public ScanService.DetectionEventHandler OnDetection { get; set; }
            public ScanService.ScanCompletedHandler OnScanCompleted { get; set; }
            public ScanService.ScanStartedEventHandler OnScanStarted { get; set; }
            public ScanService.ScanProgressChangedEventHandler OnProgressChanged { get; set; }
            public ScanService.ScanDurationChangedEventHandler OnScanDurationChanged { get; set; }
        }

        /// <summary>
        /// Lazily created singleton guarded by _lock.
        /// </summary>
        private static ScanService _scanService = null;
        private static readonly object _lock = new object();
        /// <summary>
        /// Static and overwritten by every start, so it refers only to the most recent scan thread.
        /// </summary>
        private static Thread scanThread;

        private readonly SDKManager sdkManager;
        /// <summary>
        /// Read by DetectionCallback for BrowserCleanupEnabled, so it must be set before the scan
        /// thread starts.
        /// </summary>
        private ScanSettings scanSettings;

        /// <summary>
        /// The first three are copied from every SDK callback. The detection, ignored and failed
        /// counts are kept by this class and cleared by ResetScan and FinalizeScan.
        /// </summary>
        private uint   totalCount;
        private uint   scannedCount;
        private uint   cleanCount;
        private uint   totalDetectionCount;
        private uint   ignoredDetectionCount;
        private uint   failedScanObjectCount;

        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that created it through that thread's
        /// message loop. The duration only advances when a scan is started from a thread that pumps
        /// messages.
        /// </summary>
        private System.Windows.Forms.Timer scanTimer;
        /// <summary>
        /// Elapsed seconds counted by the timer; the summary added to the report uses the duration
        /// the SDK reports instead.
        /// </summary>
        private int scanDuration;

        /// <summary>
        /// Replaced on each start, so handlers from an earlier scan stop receiving events.
        /// </summary>
        private ScanService.ScanEventHandler OnScan;
        private ScanService.DetectionEventHandler OnDetection;
        private ScanService.ScanCompletedHandler OnScanCompleted;
        private ScanService.ScanStartedEventHandler OnScanStarted;
        private ScanService.ScanProgressChangedEventHandler OnScanProgressChanged;
        private ScanService.ScanObjectFailedEventHandler OnScanObjectFailed;
        private ScanService.ScanDurationChangedEventHandler OnScanDurationChanged;
        
        private ScanReport scanReport;
        private ScanReporter scanReporter = ScanReporter.GetInstance(RebrandManager.Paths.ReportFilesDir);

        private string currentScanId = string.Empty;
        /// <summary>
        /// Starts true, becomes false when a scan starts and true again in FinalizeScan.
        /// </summary>
        private bool isScanFinalized = true;

        #region Properties

        /// <summary>
        /// Stays SMART_SCAN until the first start sets it, and keeps the last scan's type
        /// afterwards.
        /// </summary>
        public SCAN_TYPE Type { get; private set; } = SCAN_TYPE.SMART_SCAN;
        
        public string CurrentScanId
        {
            get { return currentScanId; }
        }

        public SCAN_STATUS Status { get; private set; }

        public bool IsThereOnGoingScan
        {
            // Only the enumerating and scanning statuses count as ongoing; not-started, finished,
            // failed and stopped all allow a new start.
            get { return Status == SCAN_STATUS.SCAN_ENUMERATING || Status == SCAN_STATUS.SCAN_SCANNING; }
        }

        public bool IsScanFinalized
        {
            get { return isScanFinalized; }
        }
        /// <summary>
        /// Uses DetectionCount, so browser detections that were ignored do not count.
        /// </summary>
        public bool AnyDetection
        {
            get { return DetectionCount != 0; }
        }
        public bool AnyFailedScanObject
        {
            get { return failedScanObjectCount != 0; }
        }

        public uint TotalCount
        {
            get { return totalCount; }
        }

        public uint ScannedCount
        {
            get { return scannedCount; }
        }

        public uint CleanCount
        {
            get { return cleanCount; }
        }
        
        public uint DetectionCount
        {
            // Total minus ignored. Example: 5 detections of which 2 are ignored browser detections
            // gives 3. Ignored is only incremented after total, so the difference does not go
            // below zero.
            get { return totalDetectionCount - ignoredDetectionCount; }
        }

        public int Duration
        {
            // Seconds counted by the timer since the last start.
            get { return scanDuration; }
        }

        #endregion


        private ScanService(SDKManager sdkManager)
        {
            this.sdkManager = sdkManager;
            Logger.Debug("SDK has been initialized by Scanner");
        }

        /// <summary>
        /// Double-checked locking. The sdkManager argument is used only by the call that creates
        /// the instance; later calls return the existing instance and ignore it.
        /// </summary>
        public static ScanService GetInstance(SDKManager sdkManager)
        {
            if (_scanService == null)
            {
                lock (_lock)
                {
                    if (_scanService == null)
                    {
                        _scanService = new ScanService(sdkManager);
                    }
                }
            }

            return _scanService;
        }

        public VERSIONS GetSDKVersion()
        {
            return sdkManager.GetVersion();
        }
        public bool SetSDKSettings(SDK_SETTINGS sdkSettings)
        {
            return sdkManager.SetSettings(sdkSettings);
        }

        /// <summary>
        /// Destroys the SDK but leaves the singleton in place, still holding the same manager.
        /// </summary>
        public void Destroy()
        {
            sdkManager.Destroy();
            Logger.Debug("SDK has been destroyed by Scanner.");
        }

        /// <summary>
        /// When a scan is ongoing this logs an error and returns without throwing, unlike
        /// StartPathScan.
        /// </summary>
        public void StartScan(SCAN_TYPE type, ScanService.ScanSettings settings)
        {
            if (IsThereOnGoingScan)
            {
                Logger.Error(new InvalidOperationException("An invalid operation exception occured"), "There is already an ongoing scan.");
                return;
            }

            // Clears only the detection, ignored and failed counts. Total, scanned and clean keep
            // their old values until the first callback.
            ResetScan();
            currentScanId = Guid.NewGuid().ToString();
            Logger.Info("Starting scan with ID: " + currentScanId);
            Type = type;
            scanSettings = settings;

            OnScan = settings.OnScan;
            OnDetection = settings.OnDetection;
            OnScanCompleted = settings.OnScanCompleted;
            OnScanStarted = settings.OnScanStarted;
            OnScanProgressChanged = settings.OnProgressChanged;
            OnScanObjectFailed = settings.OnScanObjectFailed;
            OnScanDurationChanged = settings.OnScanDurationChanged;


            // The thread catches only ThreadAbortException. ExceptionState is cast to string,
            // which assumes the abort passed a string or nothing.
            scanThread = new Thread(() =>
            {
                try
                {
                    sdkManager.StartScan(
                        type,
                        new SCAN_SETTINGS()
                        {
                            UploadEnabled = settings.UploadEnabled,
                        },
                        ScanCallback,
                        DetectionCallback
                    );
                }
                catch (ThreadAbortException e)
                {
                    Logger.Info("Scan thread has been stopped. ExceptionState: {0}", (string)e.ExceptionState);
                }
            });

            scanThread.IsBackground = settings.IsBackgroundScan;

            // A fresh report per scan, so GetScanReport and the threat actions refer to this
            // scan's report from here on.
            scanReport = scanReporter.CreateNewScanReport();

            // Disposing the previous timer stops its ticks, so an earlier scan cannot keep raising
            // duration updates.
            scanTimer?.Dispose();
            scanTimer = new System.Windows.Forms.Timer();
            scanTimer.Interval = 1000;
            scanTimer.Tick += OnScanTimerTick;
            scanTimer.Start();
            scanDuration = 0;

            isScanFinalized = false;
            // Started last: a short scan calls back at once, into the report and timer set above.
            scanThread.Start();
        }

        /// <summary>
        /// Same sequence as StartScan for an explicit list of paths, with the type forced to
        /// CUSTOM_SCAN. When a scan is already ongoing this throws instead of returning quietly.
        /// </summary>
        public void StartPathScan(string[] paths, ScanService.ScanSettings settings)
        {
            if (IsThereOnGoingScan)
            {
                throw new InvalidOperationException("There is already an ongoing scan.");
            }

            ResetScan();
            currentScanId = Guid.NewGuid().ToString();
            Logger.Info("Starting scan with ID: " + currentScanId);
            Type = SCAN_TYPE.CUSTOM_SCAN;
            scanSettings = settings;

            OnScan = settings.OnScan;
            OnDetection = settings.OnDetection;
            OnScanCompleted = settings.OnScanCompleted;
            OnScanStarted = settings.OnScanStarted;
            OnScanProgressChanged = settings.OnProgressChanged;
            OnScanObjectFailed = settings.OnScanObjectFailed;
            OnScanDurationChanged = settings.OnScanDurationChanged;


            scanThread = new Thread(() =>
            {
                try
                {
                    sdkManager.StartPathScan(
                        paths,
                        new SCAN_SETTINGS()
                        {
                            UploadEnabled = settings.UploadEnabled,
                        },
                        ScanCallback,
                        DetectionCallback
                    );
                }
                catch (ThreadAbortException e)
                {
                    Logger.Info("Scan paths thread has been stopped. ExceptionState: {0}", (string)e.ExceptionState);
                }
            });

            scanThread.IsBackground = settings.IsBackgroundScan;

            scanReport = scanReporter.CreateNewScanReport();

            scanTimer?.Dispose();
            scanTimer = new System.Windows.Forms.Timer();
            scanTimer.Interval = 1000;
            scanTimer.Tick += OnScanTimerTick;
            scanTimer.Start();
            scanDuration = 0;

            isScanFinalized = false;
            // Started last: a short scan calls back at once, into the report and timer set above.
            scanThread.Start();
        }

        /// <summary>
        /// Only asks the SDK to stop. The timer is stopped and the summary written in ScanCallback
        /// once a terminal status arrives.
        /// </summary>
        public void StopScan()
        {
            sdkManager.StopScan();
        }

        /// <summary>
        /// Writes the current report and zeroes the counters and duration. Total, scanned and clean
        /// counts and the report object are kept.
        /// </summary>
        public void FinalizeScan()
        {
            scanReporter.GenerateReport(scanReport);
          
            totalDetectionCount = 0;
            ignoredDetectionCount = 0;
            failedScanObjectCount = 0;
            scanDuration = 0;

            isScanFinalized = true;
        }

        /// <summary>
        /// The action is recorded before the SDK call and stays recorded whatever the clean result.
        /// Needs a report, so a scan must have been started first.
        /// </summary>
        public CLEAN_RESULT CleanThreat(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Delete");
            return sdkManager.CleanThreat(detectionId);
        }

        public bool ReportFalsePositive(uint detectionId)
        {
            // Only records the action and always returns true; nothing is sent to the SDK.
            scanReport.UpdateDetectionAction(detectionId, "Report");
            return true;
        }

        public bool AddQuarantine(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Quarantine");
            return sdkManager.AddQuarantine(detectionId);
        }

        /// <summary>
        /// Quarantine items are addressed by string id and are not recorded in the report.
        /// </summary>
        public bool RestoreQuarantine(string detectionId)
        {
            return sdkManager.RestoreQuarantine(detectionId);
        }

        public bool DeleteQuarantine(string detectionId)
        {
            return sdkManager.DeleteQuarantine(detectionId);
        }

        public bool AddExclusion(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Exclude");
            return sdkManager.AddExclusion(detectionId);
        }

        /// <summary>
        /// Path exclusions go straight to the SDK and leave no entry in the report.
        /// </summary>
        public bool AddExclusionPath(string detectionPath)
        {
            return sdkManager.AddExclusionPath(detectionPath);
        }

        public bool RemoveExclusionPath(string path)
        {
            return sdkManager.RemoveExclusionPath(path);
        }

        public List<QUARANTINE_ITEM> GetQuarantinedItems()
        {
            return sdkManager.GetQuarantineList();
        }

        public List<EXCLUSION_ITEM> GetWhitelistedItems()
        {
            return sdkManager.GetExclusionList();
        }

        public QUARANTINE_EXTRA GetQuarantineItemExtraData(string name)
        {
            return sdkManager.GetQuarantineItemExtraData(name);
        }

        public ScanReport GetScanReport()
        {
            return scanReport;
        }

        public void SetScanReportCleanResult(uint detectionId, string result)
        {
            scanReport.UpdateCleanResult(detectionId, result);
        }


        #region Private Methods

        /// <summary>
        /// Copies the SDK counters, converts the raw status and dispatches it to the matching
        /// handler. Status is stored only after the handlers have run.
        /// </summary>
        private void ScanCallback(
            uint status,
            string current_file,
            uint total_count,
            uint scanned_count,
            float percentage,
            uint clean_count,
            uint detected_count,
            uint start_time,
            uint duration
        )
        {
            totalCount   = total_count;
            scannedCount = scanned_count;
            cleanCount   = clean_count;

            try
            {
                // Braces are doubled so a path containing them is not read as format placeholders
                // by the logger.
                if (Registry.App.DebugMode) Logger.Debug("SCAN_CALLBACK, path: " + current_file?.Replace("{", "{{")?.Replace("}", "}}"));

                SCAN_STATUS newStatus = (SCAN_STATUS)status;

                // No progress is reported while files are still being enumerated.
                if (newStatus != SCAN_STATUS.SCAN_ENUMERATING)
                    OnScanProgressChanged?.Invoke(percentage);

                switch (newStatus)
                {
                    case SCAN_STATUS.SCAN_ENUMERATING:
                        OnScanStarted?.Invoke();
                        break;

                    case SCAN_STATUS.SCAN_SCANNING:
                        OnScan?.Invoke(current_file, total_count);
                        break;

                    // A terminal status stops the timer and adds a summary to the report, before
                    // the completion handler runs. The SDK duration is read as seconds. Example:
                    // 75 gives a stored duration of 00:01:15.
                    case SCAN_STATUS.SCAN_FINISHED:
                    case SCAN_STATUS.SCAN_FAILED:
                    case SCAN_STATUS.SCAN_STOPPED:
                        scanTimer.Stop();
                        scanReport.AddScanInfo(CreateScanReportInfo(Type, newStatus, duration, scanned_count));
                        OnScanCompleted?.Invoke(newStatus);

                        if (newStatus == SCAN_STATUS.SCAN_FAILED)
                            Logger.Error("Scan has been failed. ErrorCode: {0}", sdkManager.GetLastErrorCode());
                        break;

                    case SCAN_STATUS.SCAN_NOT_STARTED:
                        break;

                    default:
                        Logger.Warn("Unexpected scan status. ScanStatus: {0}", newStatus);
                        break;
                }

                // Set after the handlers, so inside OnScanCompleted IsThereOnGoingScan still
                // reflects the previous status. When a handler throws, this line is skipped.
                Status = newStatus;
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex, "An unexpected error occurred while processing scan callback");
            }
        }

        /// <summary>
        /// Sorts each SDK detection into a failure, an ignored browser detection or a reported one.
        /// Example: with browser cleanup off, a browser detection raises the total and the ignored
        /// count, so DetectionCount does not change. It reaches neither the report nor the handler.
        /// </summary>
        private void DetectionCallback(uint id, string path, uint file_type, string md5, string detection_name, uint detection_type)
        {
            Detection detection = new Detection()
            {
                Id = id,
                FilePath = path,
                DetectionName = detection_name,
                MD5 = md5,
                FileType = (FILE_TYPE)file_type,
                DetectionSource = (DETECTION_SOURCE)detection_type
            };

            if (Registry.App.DebugMode) 
                Logger.Debug("DETECTION_CALLBACK, path: " + path?.Replace("{", "{{")?.Replace("}", "}}"));

            // Objects that could not be scanned arrive as FILE_FAILED. They are counted separately
            // and never reach the detection totals or the report.
            if (detection.FileType == FILE_TYPE.FILE_FAILED)
            {
                // Failed scan object
                failedScanObjectCount++;
                OnScanObjectFailed?.Invoke(detection_name, path);

                return;
            }

            totalDetectionCount++;
            if (!scanSettings.BrowserCleanupEnabled && detection.DetectionSource == DETECTION_SOURCE.DETECTION_BROWSER)
            {
                // Browser cleanup is disabled, ignore the detection
                ignoredDetectionCount++;
                return;
            }
            
            scanReport.AddDetection(CreateScanReportDetectionObject(detection));
            OnDetection?.Invoke(detection);
        }

        /// <summary>
        /// Runs once per second on the timer's thread and keeps the report's duration in step with
        /// the value shown to the handler.
        /// </summary>
        private void OnScanTimerTick(object sender, EventArgs args)
        {
            scanDuration++;
            scanReport.SetDuration(TimeSpan.FromSeconds(scanDuration));
            OnScanDurationChanged?.Invoke(TimeSpan.FromSeconds(scanDuration));
        }

        /// <summary>
        /// The duration is not cleared here; the start methods set it to zero when they create the
        /// timer.
        /// </summary>
        private void ResetScan()
        {
            totalDetectionCount  = 0;
            ignoredDetectionCount  = 0;
            failedScanObjectCount = 0;
        }

        /// <summary>
        /// Builds the summary added at the end of a scan. If any lookup throws, the error is logged
        /// and the partly filled object is still returned. ExcludedObjects is always 0, and
        /// DetectedObjects excludes ignored browser detections.
        /// </summary>
        private ScanInfo CreateScanReportInfo(SCAN_TYPE type, SCAN_STATUS status, uint duration, uint scannedCount)
        {
            ScanInfo scanInfo = new ScanInfo();

            try
            {
                scanInfo.ProductName = RebrandManager.BrandInfo.FullProductName;
                scanInfo.OS = Utils.GetOSVersion();
                scanInfo.Processor = Utils.GetCPUInfo();
                scanInfo.BIOSMode = Utils.GetBIOSMode();
                scanInfo.DomainInfo = Utils.GetDomainInfo();
                scanInfo.CUID = Registry.SDK.CUID;
                scanInfo.AutoUpload = Registry.App.Settings.AutoUpload;
                scanInfo.ScanType = type;
                scanInfo.ScanStatus = status;
                scanInfo.ScanDate = DateTime.Now;
                scanInfo.ScanDuration = TimeSpan.FromSeconds(duration).ToString();
                scanInfo.ScannedObjects = scannedCount;
                scanInfo.DetectedObjects = DetectionCount;
                scanInfo.ExcludedObjects = 0;

                return scanInfo;
            }
            catch (MissingCUIDException ex)
            {
                Logger.Fatal(ex, "Missing CUID detected!");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while creating scan report information");
            }

            return scanInfo;
        }

        /// <summary>
        /// New report entries start as "Scanned" with "-" for action and clean result; the threat
        /// actions and SetScanReportCleanResult update them later.
        /// </summary>
        private DetectionObject CreateScanReportDetectionObject(Detection detection)
        {
            return new DetectionObject()
            {
                Id = detection.Id,
                MD5 = detection.MD5,
                FilePath = detection.FilePath,
                Detection = detection.DetectionName,
                Status = "Scanned",
                Action = "-",
                CleanResult = "-",
                FileType = detection.FileType.ToString(),
                DetectionSource = detection.DetectionSource.ToString(),
            };

        }
        #endregion
    }
}
