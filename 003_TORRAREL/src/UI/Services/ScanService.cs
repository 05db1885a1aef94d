/*
 * Wraps an SDK manager as a single shared instance that runs one scan at a time on a background
 * thread. It turns SDK callbacks into detection counts, report entries and calls to
 * caller-supplied handlers. StartScan or StartPathScan copies the handlers from ScanSettings,
 * creates a new report and a one-second timer, then starts the thread. ScanCallback updates
 * counters, the report and Status as events arrive, and stops the timer on a finished, interrupted
 * or failed status. FinalizeScan writes the report and clears the counters. Actions taken by
 * detection id are recorded in the current report; all but the false-positive report are also
 * passed to the SDK.
 */
using Common;
using Common.Constants;
using Common.Helpers;
using Common.Logging;
using Domain;
using Domain.Configuration;
using Domain.Http;
using Domain.Models;
using Domain.Rebrands;
using Domain.Reporting;
using Domain.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using UI.Extensions;

namespace UI.Services
{
    public class ScanService
    {
        /// <summary>
        /// Created once by GetInstance; the lock object guards that creation.
        /// </summary>
        private static ScanService _scanService = null;
        private static readonly object _lock = new object();
        /// <summary>
        /// Per-scan options and handlers. The start methods copy the handlers into fields, so
        /// changing this object after a start does not change which handlers run.
        /// BrowserCleanupEnabled, however, is read from it on each detection.
        /// </summary>
        public class ScanSettings
        {
            public bool UploadEnabled { get; set; }
            public bool BrowserCleanupEnabled { get; set; }
            public ScanObjectFailedEventHandler OnScanObjectFailed { get; set; }
            public ScanEventHandler OnScan { get; set; }
            public DetectionEventHandler OnDetection { get; set; }
            public FileUploadEventHandler OnFileUpload { get; set; }
            public ScanCompletedHandler OnScanCompleted { get; set; }
            public ScanStartedEventHandler OnScanStarted { get; set; }
            public ScanProgressChangedEventHandler OnProgressChanged { get; set; }
            public ScanDurationChangedEventHandler OnScanDurationChanged { get; set; }
        }

        public delegate void DetectionEventHandler(SDK.DETECTION detection);
        public delegate void FileUploadEventHandler(SDK.UPLOAD_INFO uploadInfo);
        public delegate void ScanCompletedHandler(SDK.SCAN_INFO scanInfo);
        public delegate void ScanDurationChangedEventHandler(TimeSpan duration);
        public delegate void ScanEventHandler(SDK.SCAN_INFO scanInfo);
        public delegate void ScanObjectFailedEventHandler(string objectName, string path);
        public delegate void ScanProgressChangedEventHandler(float percentage);
        public delegate void ScanStartedEventHandler(SDK.SCAN_INFO scanInfo);

        /// <summary>
        /// Set by each start method; QUICK until the first scan.
        /// </summary>
        public SDK.SCAN_TYPE Type { get; private set; } = SDK.SCAN_TYPE.QUICK;
        public SDK.SCAN_STATUS Status { get; private set; }
        /// <summary>
        /// Status changes only when a SCAN callback arrives, so right after a start call it still
        /// holds the previous scan's last status until the SDK reports a new one.
        /// </summary>
        public bool IsThereOnGoingScan => Status == SDK.SCAN_STATUS.INITIALIZED || Status == SDK.SCAN_STATUS.STARTED;
        public bool IsScanFinalized => isScanFinalized;
        public bool AnyDetection => DetectionCount != 0;
        public bool AnyFailedScanObject => failedScanObjectCount != 0;
        /// <summary>
        /// Browser-extension detections skipped while cleanup is off are counted in both totals and
        /// subtracted here. Example: 5 detections, 2 of them skipped, gives 3.
        /// </summary>
        public uint DetectionCount => totalDetectionCount - ignoredDetectionCount;
        public uint FailedScanObjectCount => failedScanObjectCount;

        /// <summary>
        /// Replaced on every start; holds the thread running the latest scan.
        /// </summary>
        private static Thread scanThread;
        private readonly SDK.SDKManager sdkManager;
        private ScanSettings scanSettings;
        private uint totalDetectionCount = 0;
        private uint ignoredDetectionCount = 0;
        private uint failedScanObjectCount = 0;
        private System.Windows.Forms.Timer scanTimer;
        /// <summary>
        /// Seconds counted by the timer, not taken from the SDK.
        /// </summary>
        private int scanDuration = 0;
        /// <summary>
        /// True when no scan is waiting for FinalizeScan; cleared by each start and set again by
        /// FinalizeScan.
        /// </summary>
        private bool isScanFinalized = true;

        private ScanEventHandler OnScan;
        private DetectionEventHandler OnDetection;
        private FileUploadEventHandler OnFileUpload;
        private ScanCompletedHandler OnScanCompleted;
        private ScanStartedEventHandler OnScanStarted;
        private ScanProgressChangedEventHandler OnScanProgressChanged;
        private ScanObjectFailedEventHandler OnScanObjectFailed;
        private ScanDurationChangedEventHandler OnScanDurationChanged;

        private Domain.Reporting.ScanReport scanReport;
        /// <summary>
        /// Report writer for the brand's report folder, obtained when the instance is created.
        /// </summary>
        private ScanReporter scanReporter = ScanReporter.GetInstance(RebrandManager.Paths.ReportFilesDir);

        private ScanService(SDK.SDKManager sdkManager)
        {
            this.sdkManager = sdkManager;
            Logger.Debug("SDK has been initialized by Scanner");
        }

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once the instance exists, and
        /// the locked test stops two threads from both creating it. The sdkManager argument is used
        /// only on the first call; later calls return the existing instance whatever manager is
        /// passed.
        /// </summary>
        public static ScanService GetInstance(SDK.SDKManager sdkManager)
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

        #region SDK Settings

        public SDK.VERSIONS GetSDKVersion()
        {
            return sdkManager.GetVersion();
        }

        public bool SetSDKSettings(SDK.SDK_SETTINGS sdkSettings)
        {
            return sdkManager.SetSettings(sdkSettings);
        }

        /// <summary>
        /// Destroys the SDK manager held by the shared instance; the instance itself stays in
        /// place.
        /// </summary>
        public void Destroy()
        {
            sdkManager.Destroy();
            Logger.Debug("SDK has been destroyed by Scanner.");
        }

        #endregion

        #region Scan Methods

        /// <summary>
        /// Precondition: no scan with status INITIALIZED or STARTED. Otherwise the call logs an
        /// error and returns without starting, unlike StartPathScan, which throws.
        /// </summary>
        public void StartScan(SDK.SCAN_TYPE type, ScanSettings settings)
        {
            if (IsThereOnGoingScan)
            {
                Logger.Error(new InvalidOperationException("An invalid operation exception occured"), "There is already an ongoing scan.");
                return;
            }

            // Clears the detection and failure counters; the duration and report are reset further
            // down.
            ResetScan();
            this.Type = type;
            this.scanSettings = settings;
            this.OnScan = settings.OnScan;
            this.OnDetection = settings.OnDetection;
            this.OnFileUpload = settings.OnFileUpload;
            this.OnScanCompleted = settings.OnScanCompleted;
            this.OnScanStarted = settings.OnScanStarted;
            this.OnScanProgressChanged = settings.OnProgressChanged;
            this.OnScanObjectFailed = settings.OnScanObjectFailed;
            this.OnScanDurationChanged = settings.OnScanDurationChanged;

            // The SDK call runs on this background thread and reports through ScanCallback. A
            // ThreadAbortException, as raised by AbortScanThread, is logged together with its
            // abort state.
            scanThread = new Thread(() =>
            {
                try
                {
                    sdkManager.StartScan(type: type,
                                          settings: new SDK.SCAN_SETTINGS { UploadEnabled = settings.UploadEnabled },
                                          callback: new SDK.SDKManager.GetScanEvent(ScanCallback));
                }
                catch (ThreadAbortException ex)
                {
                    Logger.Info("Scan thread has been stopped. ExceptionState: {0}", (string)ex.ExceptionState);
                }
            });
            // A background thread does not keep the process alive when the UI exits.
            scanThread.IsBackground = true;

            // Each scan gets a fresh report; actions and clean results recorded later go into this
            // one.
            scanReport = scanReporter.CreateNewScanReport();

            // The previous timer is disposed so its ticks stop. A Windows Forms timer raises Tick
            // through the message loop of the thread that created it, so the duration only
            // advances when a scan is started from a thread that pumps messages, such as the UI
            // thread.
            scanTimer?.Dispose();
            scanTimer = new System.Windows.Forms.Timer();
            scanTimer.Interval = Constants.OneSecondInMilliSeconds;
            scanTimer.Tick += OnScanTimerTick;
            scanTimer.Start();

            scanDuration = 0;
            isScanFinalized = false;
            // Started last: the first callback writes into the report and timer set above.
            scanThread.Start();
        }

        /// <summary>
        /// Same sequence as StartScan for a list of paths, with Type fixed to PATH; an ongoing scan
        /// makes this throw InvalidOperationException instead of logging.
        /// </summary>
        public void StartPathScan(string[] paths, ScanSettings settings)
        {
            if (IsThereOnGoingScan)
            {
                throw new InvalidOperationException("There is already an ongoing scan.");
            }

            // Reseting previous scan if there is any
            ResetScan();

            this.Type = SDK.SCAN_TYPE.PATH;
            this.scanSettings = settings;
            this.OnScan = settings.OnScan;
            this.OnDetection = settings.OnDetection;
            this.OnFileUpload = settings.OnFileUpload;
            this.OnScanCompleted = settings.OnScanCompleted;
            this.OnScanStarted = settings.OnScanStarted;
            this.OnScanProgressChanged = settings.OnProgressChanged;
            this.OnScanObjectFailed = settings.OnScanObjectFailed;
            this.OnScanDurationChanged = settings.OnScanDurationChanged;

            scanThread = new Thread(() =>
            {
                try
                {
                    sdkManager.StartPathScan(paths, new SDK.SCAN_SETTINGS { UploadEnabled = settings.UploadEnabled },
                                               new SDK.SDKManager.GetScanEvent(ScanCallback));
                }
                catch (ThreadAbortException ex)
                {
                    Logger.Info("Scan paths thread has been stopped. ExceptionState: {0}", (string)ex.ExceptionState);
                }
            });
            scanThread.IsBackground = true;

            scanReport = scanReporter.CreateNewScanReport();

            scanTimer?.Dispose();
            scanTimer = new System.Windows.Forms.Timer();
            scanTimer.Interval = Constants.OneSecondInMilliSeconds;
            scanTimer.Tick += OnScanTimerTick;
            scanTimer.Start();

            scanDuration = 0;
            isScanFinalized = false;
            // Started last: the first callback writes into the report and timer set above.
            scanThread.Start();
        }

        /// <summary>
        /// Only asks the SDK to stop. Stopping the timer and raising completion are left to the
        /// final-status callback, if the SDK sends one.
        /// </summary>
        public void StopScan()
        {
            sdkManager.StopScan();
        }

        /// <summary>
        /// Writes the current report and clears the counters and duration. The report object stays,
        /// so GetScanReport and later actions still reach it.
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

        #endregion

        #region Clean/False-positive/Quarantine/Exclusion Methods

        /// <summary>
        /// The action is written to the report before the SDK call, whatever the SDK returns.
        /// </summary>
        public SDK.CLEAN_RESULT CleanThreat(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Delete");
            return sdkManager.CleanThreat(detectionId);
        }

        /// <summary>
        /// Only records the action in the report; no SDK call is made, so this always returns true.
        /// </summary>
        public bool ReportFalsePositive(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Report");
            return true;
        }

        public bool AddQuarantine(uint detectionId)
        {
            scanReport.UpdateDetectionAction(detectionId, "Quarantine");
            return sdkManager.AddQuarantine(detectionId);
        }

        /// <summary>
        /// Quarantine and exclusion operations by name or path go straight to the SDK and leave the
        /// report untouched.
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

        public bool AddExclusionPath(string detectionPath)
        {
            return sdkManager.AddExclusionPath(detectionPath);
        }

        public bool RemoveExclusion(string path)
        {
            return sdkManager.RemoveExclusion(path);
        }

        public List<SDK.QUARANTINE_ITEM> GetQuarantinedItems()
        {
            return sdkManager.GetQuarantineList();
        }

        public List<SDK.EXCLUSION_ITEM> GetWhitelistedItems()
        {
            return sdkManager.GetExclusionList();
        }

        public SDK.QUARANTINE_EXTRA GetQuarantineItemExtraData(string name)
        {
            return sdkManager.GetQuarantineItemExtraData(name);
        }

        #endregion
        #region Report Methods

        public Domain.Reporting.ScanReport GetScanReport()
        {
            return scanReport;
        }

        /// <summary>
        /// Stores a clean result text against a detection in the current report.
        /// </summary>
        public void SetScanReportCleanResult(uint detectionId, string result)
        {
            scanReport.UpdateCleanResult(detectionId, result);
        }

        #endregion

        #region Callback

        /// <summary>
        /// Called by the SDK for each event. DETECTION data feeds the counters, report and
        /// handlers; SCAN data drives progress, start and completion; FILE_UPLOAD data is
        /// forwarded. Every exception is logged as fatal and swallowed, so a failing handler does
        /// not propagate into the SDK call.
        /// </summary>
        private void ScanCallback(SDK.CALLBACK_TYPE type, ref SDK.CALLBACK_DATA data)
        {
            try
            {
                // The full callback data is dumped only when debug mode is on, which the settings
                // cloud can switch on.
                if (AppConfig.User.DebugMode)
                {
                    Logger.Debug(@"
================================
CALLBACK_DATA: 
{0}
================================
", data.ToString());
                }
                switch (type)
                {
                    case SDK.CALLBACK_TYPE.DETECTION:
                        // Failed objects are counted apart from detections and never enter the
                        // report.
                        if (data.Detection.Type == SDK.FILE_TYPE.FAILED_OBJECT)
                        {
                            failedScanObjectCount++;

                            OnScanObjectFailed?.Invoke(objectName: data.Detection.File.Name,
                                                       path: data.Detection.File.Path);
                        }
                        else
                        {
                            totalDetectionCount++;
                            // With browser cleanup off, a browser-extension detection still counts
                            // in the total. It is then counted as ignored and dropped before the
                            // report and handler, and DetectionCount subtracts it again.
                            if (!scanSettings.BrowserCleanupEnabled && data.Detection.DetectionType == SDK.DETECTION_SOURCE.BROWSER_EXTENSION)
                            {
                                ignoredDetectionCount++;
                                break;
                            }

                            scanReport.AddDetection(CreateScanReportDetectionObject(data.Detection));
                            OnDetection?.Invoke(data.Detection);
                        }
                        break;
                    case SDK.CALLBACK_TYPE.SCAN:
                        // The progress purposely set before status handling,
                        // because in case of "Started" status, progress shows 100%.
                        if (data.ScanInfo.Status != SDK.SCAN_STATUS.STARTED)
                        {
                            OnScanProgressChanged?.Invoke(data.ScanInfo.Statistics.Percentage);
                        }

                        switch (data.ScanInfo.Status)
                        {
                            case SDK.SCAN_STATUS.NONE:
                                break;
                            case SDK.SCAN_STATUS.STARTED:
                                OnScanStarted?.Invoke(data.ScanInfo);
                                break;
                            case SDK.SCAN_STATUS.INITIALIZED:
                                OnScan?.Invoke(data.ScanInfo);
                                break;
                            case SDK.SCAN_STATUS.FINISHED:
                                // Each final status stops the duration timer, adds the scan
                                // summary to the report and raises OnScanCompleted; FAILED also
                                // logs the SDK's last error code.
                                scanTimer.Stop();
                                scanReport.AddScanInfo(CreateScanReportInfo(data.ScanInfo));
                                OnScanCompleted?.Invoke(data.ScanInfo);
                                break;
                            case SDK.SCAN_STATUS.INTERRUPTED:
                                scanTimer.Stop();
                                scanReport.AddScanInfo(CreateScanReportInfo(data.ScanInfo));
                                OnScanCompleted?.Invoke(data.ScanInfo);
                                break;
                            case SDK.SCAN_STATUS.FAILED:
                                int errorCode = sdkManager.GetLastErrorCode();
                                Logger.Error("Scan has been failed. ErrorCode: {0}", errorCode);
                                scanTimer.Stop();
                                scanReport.AddScanInfo(CreateScanReportInfo(data.ScanInfo));
                                OnScanCompleted?.Invoke(data.ScanInfo);
                                break;
                            default:
                                Logger.Warn("Unexpected scan status. ScanStatus: {0}", data.ScanInfo.Status);
                                break;
                        }
                        break;
                    case SDK.CALLBACK_TYPE.FILE_UPLOAD:
                        OnFileUpload?.Invoke(data.UploadInfo);
                        break;
                    default:
                        Logger.Warn("Unexpected scan callback type! CallBackType:" + type);
                        break;
                }

                // Status is written after the handlers run. Inside OnScanStarted or
                // OnScanCompleted, Status and IsThereOnGoingScan therefore still reflect the
                // previous SCAN callback.
                if (type == SDK.CALLBACK_TYPE.SCAN)
                {
                    Status = data.ScanInfo.Status;
                }

            }
            catch (Exception ex)
            {
                Logger.Fatal(ex, "An unexpected error occured while processing scan callback");
            }
        }
        #endregion

        /// <summary>
        /// Runs once per second while the timer runs, and the report and handler get the same
        /// elapsed time. Example: 90 ticks give 00:01:30.
        /// </summary>
        private void OnScanTimerTick(object sender, EventArgs args)
        {
            scanDuration++;
            scanReport.SetDuration(TimeSpan.FromSeconds(scanDuration));
            OnScanDurationChanged?.Invoke(TimeSpan.FromSeconds(scanDuration));
        }
        /// <summary>
        /// Clears only the counters; the report, timer and duration are replaced by the start
        /// methods.
        /// </summary>
        private void ResetScan()
        {
            totalDetectionCount = 0;
            ignoredDetectionCount = 0;
            failedScanObjectCount = 0;
        }

        /// <summary>
        /// Aborting raises ThreadAbortException in the scan thread, which the start method's lambda
        /// catches and logs. A failure of Abort itself is logged here.
        /// </summary>
        private void AbortScanThread()
        {
            try
            {
                Logger.Info("Scan thread is being aborted...");
                scanThread.Abort();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error has occurred while stopping scan thread.");
            }
        }

        /// <summary>
        /// Fills the scan summary from SDK data and machine details; if any step throws, the
        /// exception is logged and the partly filled object is still returned. The duration comes
        /// from the SDK's time in seconds, not from the timer. DetectedObjects uses DetectionCount,
        /// which leaves out ignored detections.
        /// </summary>
        private ScanInfo CreateScanReportInfo(SDK.SCAN_INFO scanInfo)
        {
            ScanInfo result = new ScanInfo();

            try
            {
                result.ProductName = RebrandManager.BrandInfo.FullProductName;
                result.ScanStatus = scanInfo.Status;
                result.ScanDate = DateTime.Now;
                result.OS = Utils.GetOSVersion();
                result.Processor = Utils.GetCPUInfo();
                result.BIOSMode = Utils.GetBIOSMode();
                result.DomainInfo = Utils.GetDomainInfo();
                result.CUID = AppConfig.Global.CUID;
                result.AutoUpload = AppConfig.Settings.AutoUpload;
                result.ScanDuration = TimeSpan.FromSeconds(scanInfo.Time.Duration).ToString();
                result.ScannedObjects = scanInfo.Statistics.ScannedFiles;
                result.DetectedObjects = DetectionCount;
                result.ScanType = scanInfo.ScanType;
                result.ExcludedObjects = 0;
                return result;
            }
            catch (global::Common.Exceptions.MissingCUIDException ex)
            {
                // A missing client id is logged as fatal but, like other errors, still yields the
                // partial result.
                Logger.Fatal(ex, "Missing CUID detected!");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while creating scan report information");
            }
            return result;
        }

        /// <summary>
        /// Maps one SDK detection to a report row. Status starts as Scanned, and Action and
        /// CleanResult as -, which UpdateDetectionAction and UpdateCleanResult later replace.
        /// </summary>
        private DetectionObject CreateScanReportDetectionObject(SDK.DETECTION detection)
        {
            return new DetectionObject
            {
                Id = detection.Id,
                MD5 = detection.File.MD5,
                Object = detection.File.Path,
                Detection = detection.Detection,
                Status = "Scanned",
                Action = "-",
                Publisher = detection.File.Publisher,
                Size = detection.File.Size,
                CleanResult = "-",
                FileType = detection.Type.ToString(),
                DetectionSource = detection.DetectionType.ToString(),
            };
        }
    }
}
