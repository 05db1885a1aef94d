/*
 * Gathers diagnostic material and returns each item as raw bytes or as a file-name-to-bytes
 * dictionary: the UI log, the SDK trace file and its newest sibling .trace files, setup logs from
 * the temp directory, the latest scan reports, a JSON snapshot of machine, user and license state,
 * and registry exports. The four paths given to the constructor are fixed for the instance, and
 * scan reports come through the ScanReporter obtained for the report directory. Most methods catch
 * every exception, log it and return null, so callers must treat null as nothing collected.
 * CollectAppRegistry first runs ExportApplicationRegistry, which writes the .reg files that it
 * then reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using Common.Extensions;
using Common.Helpers;
using Common.Logging;
using Domain.Configuration;
using Domain.Rebrands;
using Domain.Models;
using Domain.Reporting;
using Newtonsoft.Json;
using System.Linq;
using Domain.Utils;

namespace UI.Services
{
    /// <summary>
    /// Logları ve raporları gönderilecek byte array şeklinde dönderir.
    /// </summary>
    public class EvidenceCollector
    {
        /// <summary>
        /// Chunk size in bytes for ReadFile; a 40,000-byte log is read in three passes of 16384,
        /// 16384 and 7232 bytes.
        /// </summary>
        private static readonly int BUFFER_SIZE = 16384;
        /// <summary>
        /// Directory where ExportApplicationRegistry writes the .reg files and where
        /// CollectAppRegistry reads them back.
        /// </summary>
        private readonly string appDataPath;
        private readonly string uiLogPath;
        /// <summary>
        /// Full path of the SDK trace file; CollectSDKLogs also searches its directory for other
        /// .trace files.
        /// </summary>
        private readonly string sdkLogPath;
        private readonly string scanReportsDirectoryPath;

        private ScanReporter scanReporter;

        /// <summary>
        /// Ctor
        /// </summary>
        public EvidenceCollector(string appDataPath, string uiLogPath, string sdkLogPath, string scanReportsDirectoryPath)
        {
            // Invalid paths are only logged, and the values are stored as given, so the
            // constructor does not throw for them; methods that later use such a path fail inside
            // their catch blocks and return null.
            if (appDataPath.IsNullOrEmpty())
                Logger.Error("Local app data path cannot be null or empty");

            if (uiLogPath.IsNullOrEmpty())
                Logger.Error("UI log path cannot be null or empty");

            if (sdkLogPath.IsNullOrEmpty())
                Logger.Error("SDK log path cannot be null or empty");

            if (scanReportsDirectoryPath.IsNullOrEmpty())
                Logger.Error("Scan report directory path cannot be null or empty");

            this.appDataPath = appDataPath;
            this.uiLogPath = uiLogPath;
            this.sdkLogPath = sdkLogPath;
            this.scanReportsDirectoryPath = scanReportsDirectoryPath;

            // CollectScanReport uses this reporter to fetch the latest reports from the report
            // directory.
            this.scanReporter = ScanReporter.GetInstance(this.scanReportsDirectoryPath);
        }

        /// <summary>
        /// UI log dosyasını okuyarak byte array şeklinde dönderir
        /// </summary>
        public byte[] CollectUILogs()
        {
            Logger.Debug("Collection UI logs...");

            // Delegates to ReadFile, so the result is null when the log cannot be opened or read.
            return this.ReadFile(this.uiLogPath);
        }

        /// <summary>
        /// Kullanıcı, sistem ve lisans bilgisini ve makinenin domaine kayıtlı olup olmadığını
        /// okuyarak byte array şeklinde dönderir.
        /// </summary>
        public byte[] CollectClientInfo()
        {
            Logger.Debug("Constructing client info in byte array...");

            try
            {
                // Every field is read at call time from the environment and AppConfig, so the
                // snapshot reflects the current settings and license rather than those in place at
                // construction.
                ClientData clientData = new ClientData();
                clientData.ComputerName = Environment.MachineName;
                clientData.UserName = Environment.UserName;
                clientData.OperatingSystem = Utils.GetOSVersion();
                clientData.OSArchitecture = Environment.Is64BitOperatingSystem ? "x64" : "x86";
                clientData.Culture = AppConfig.Settings.ActiveLanguage;
                clientData.DomainName = Environment.UserDomainName;
                clientData.VersionString = Utils.GetVersionString();
                // IsLicensed is the inverse of the trial flag, so any trial license reports false.
                clientData.IsLicensed = !AppConfig.License.IsTrial;
                clientData.License = AppConfig.License.Key;
                clientData.Remaining = AppConfig.License.RemainingDays;
                clientData.IsPremium = AppConfig.Global.IsPremium;
                clientData.IsBeta = AppConfig.Global.IsBeta;

                bool isDomainMember;
                NetJoinStatus domainStatus;
                // GetDomainInfo fills both out values, and the join status is sent alongside the
                // boolean.
                Utils.GetDomainInfo(out isDomainMember, out domainStatus);

                clientData.IsDomainMember = isDomainMember;
                clientData.DomainStatus = domainStatus;

                // The data is serialized with Json.NET and encoded as UTF-8; both callers gzip
                // these bytes before sending them.
                return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(clientData));
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while constructiong client info in byte array");
            }

            // Reached only when building the snapshot threw.
            return null;
        }

        /// <summary>
        /// Uygulama registrysini export eder ve verilen isimdeki export dosyasını
        /// dönderir
        /// </summary>
        public byte[] CollectAppRegistry(string fileName)
        {
            try
            {
                Logger.Debug("Exporting application registry...");
                // All three registry files are exported again on every call. If the export fails,
                // an older file left from a previous run may still be read below.
                this.ExportApplicationRegistry();

                Logger.Debug("Collecting application registry...");
                // fileName must be one of the names ExportApplicationRegistry writes (cu_app.reg,
                // cu_glb.reg, lm_glb.reg) for this call to return data from the current export.
                string regFilePath = Path.Combine(this.appDataPath, fileName);

                // A missing file produces a warning and a null result rather than an exception.
                if (!File.Exists(regFilePath))
                {
                    Logger.Warn("Application registry file does not exist. Path {0}", regFilePath);
                    return null;
                }

                Logger.Debug("Application registry collected successfully");
                return File.ReadAllBytes(regFilePath);
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while collecting application registry. FileName: {0}", fileName);
            }

            return null;
        }

        /// <summary>
        /// Scan raporlarını okuyarak dönderir.
        /// </summary>
        /// <param name="reportCount">Okunacak rapor sayısı</param>
        public Dictionary<string, byte[]> CollectScanReport(int reportCount = 1)
        {
            Logger.Debug("Collection top {0} scan reports...", reportCount);

            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>();

            try
            {
                List<byte[]> scanReports = this.scanReporter.GetLatestScanReports(reportCount);

                // A null list yields an empty dictionary, not null; null is returned only when an
                // exception is caught.
                if (scanReports.IsNotNull())
                {
                    int order = 0;
                    foreach (byte[] report in scanReports)
                    {
                        // Keys are numbered from 1 in list order, so three reports become
                        // ScanReport1.txt, ScanReport2.txt and ScanReport3.txt.
                        result.Add($"ScanReport{++order}.txt", report);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while collecting scan reports. Count: {0}", reportCount);
            }

            return null;
        }

        /// <summary>
        /// SDK trace/log dosyasını alır.
        /// "includeSDKSetupLogs" parametresi true geçildiğinde ise trace/log dosyasıyla beraber diğer en yeni .trace dosyalarını alır.
        /// </summary>
        /// <param name="includeSDKSetupLogs">SDK setup log dosyalarının dahil edilmesi. true olarak geçilirse SDK setup log dosyaları eklenir.</param>
        public Dictionary<string, byte[]> CollectSDKLogs(bool includeSDKSetupLogs, int setupLogCount = 1)
        {
            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>();

            try
            {
                Logger.Debug("Collection SDK logs...");

                // The main trace is always added under its bare file name, even when ReadFile
                // returns null; SupportService's AddDataToReport later drops null values.
                result.Add(Path.GetFileName(this.sdkLogPath), this.ReadFile(this.sdkLogPath));

                if (!includeSDKSetupLogs) return result;

                Logger.Debug("Collection SDK and Setup logs...");

                var dirInfo = new DirectoryInfo(Path.GetDirectoryName(this.sdkLogPath));
                // These are the other .trace files in the same directory, newest write time first,
                // limited to setupLogCount. The main trace is excluded by an exact full-path
                // comparison so it is not added twice. With setupLogCount 2 and four sibling
                // traces, only the two most recently written are taken.
                var files = dirInfo
                    .GetFiles()
                    .Where(f => f.FullName != this.sdkLogPath && f.Name.EndsWith(".trace"))
                    .OrderByDescending(f => f.LastWriteTime)
                    .Take(setupLogCount)
                    .ToList();

                if (files.IsNullOrEmpty()) return result;

                foreach (var file in files)
                {
                    // file.Name is already a bare name, so Path.GetFileName leaves it unchanged;
                    // each sibling is read through ReadFile and may also be stored as null.
                    result.Add($"{Path.GetFileName(file.Name)}", this.ReadFile(file.FullName));
                }

                return result;
            }
            catch (Exception e)
            {
                // Any exception, including a duplicate key from Add, discards the partial
                // dictionary, and the method returns null.
                Logger.Error(e, "An error occured while collecting SDK logs. IncludeSetupLogs: {0}", includeSDKSetupLogs);
            }

            return null;
        }

        /// <summary>
        /// Kurulum iş parçacığının oluşturduğu log dosyalarını okuyarak dönderir.
        /// </summary>
        public Dictionary<string, byte[]> CollectSetupLogs(int setupLogCount = 1)
        {
            Logger.Debug("Collecting setup logs...");

            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>();
            List<string> files = new List<string>();

            try
            {
                // Searches the user's temp directory for names that start with "Setup Log 20" and
                // end in .txt, newest first, taking at most setupLogCount files.
                files = this.EnumerateFiles(Path.GetTempPath(), setupLogCount, "Setup Log 20", ".txt");

                if (files.IsNull())
                {
                    Logger.Debug("No setup logs was found");
                    return null;
                }

                // Files are read with File.ReadAllBytes rather than ReadFile, so one unreadable
                // file throws and the whole call returns null instead of skipping that file. When
                // nothing matches, the result is an empty dictionary.
                foreach (string file in files)
                {
                    result.Add(Path.GetFileName(file), File.ReadAllBytes(file));
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while collecting setup logs.");
            }

            return null;
        }

        /// <summary>
        /// "Path" ile belirtilen log dosyasını byte array şeklinde dönderir.
        /// Dosya parçalar halinde okunur.
        /// </summary>
        public byte[] ReadFile(string path)
        {
            try
            {
                // FileShare.ReadWrite allows the file to be opened while a logger still holds it
                // open for writing.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var buffer = new byte[BUFFER_SIZE];

                    using (var ms = new MemoryStream())
                    {
                        int bytesRead;

                        // Read returns 0 only at the end of the stream. Only the bytes actually
                        // filled are copied, so a short final chunk adds no padding.
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                            ms.Write(buffer, 0, bytesRead);

                        return ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                // Missing files, bad paths and access errors all end here, so a null return covers
                // every failure.
                Logger.Error(e, "An error occured while reading debug dump file. Path: {0}", path);
            }

            return null;
        }

        /// <summary>
        /// Uygulamanın registry exportunu alır.
        /// </summary>
        public void ExportApplicationRegistry()
        {
            try
            {
                string appRegFile = Path.Combine(this.appDataPath, "cu_app.reg");
                string currentUserGlobalSdkRegFile = Path.Combine(this.appDataPath, "cu_glb.reg");
                string localMachineGlobalSdkRegFile = Path.Combine(this.appDataPath, "lm_glb.reg");

                string localMachineGlobalSdkRegistry = @"HKEY_LOCAL_MACHINE\SOFTWARE\GlobalAMSDK";
                string currentUserAppRegistry = $@"HKEY_CURRENT_USER\SOFTWARE\{RebrandManager.BrandInfo.DefaultDirName}";
                string currentUserGlobalSdkRegistry = @"HKEY_CURRENT_USER\SOFTWARE\GlobalAMSDK";

                // The three reg export commands are joined with " & " into one cmd.exe /C line, so
                // each runs after the previous one whatever its result. /y overwrites existing
                // files without prompting, and /reg:64 makes the HKLM export read the 64-bit
                // registry view.
                string regArgsQueryLocalMachineGlobalSdk = $@"/C reg export ""{localMachineGlobalSdkRegistry}"" ""{localMachineGlobalSdkRegFile}"" /y /reg:64";
                string regArgsQueryCurrentUserAppRegedit = $@"reg export ""{currentUserAppRegistry}"" ""{appRegFile}"" /y";
                string regArgsQueryCurrentUserGlobalSdkRegistry = $@"reg export ""{currentUserGlobalSdkRegistry}"" ""{currentUserGlobalSdkRegFile}"" /y";

                int exitCode;
                // Both outcomes are only logged, and the method returns normally either way.
                // Callers learn of a failed export only through missing or stale files.
                bool succeeded = Utils.RunProcess("cmd.exe", regArgsQueryLocalMachineGlobalSdk + " & " + regArgsQueryCurrentUserAppRegedit + " & " + regArgsQueryCurrentUserGlobalSdkRegistry, out exitCode);

                if (succeeded)
                {
                    Logger.Debug("Registry export process succeeded. ExitCode: {0}", exitCode);
                }
                else
                {
                    Logger.Debug("Registry export process failed. ExitCode: {0}", exitCode);
                }

                Logger.Debug("Application registry exported");
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while exporting application registry");
            }
        }

        /// <summary>
        /// Filters files by prefix and suffix, sorts them by last write time with the newest first,
        /// and returns up to take full paths; the list is empty when nothing matches.
        /// </summary>
        private List<string> EnumerateFiles(string path, int take, string startsWith, string endsWith)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            return dir.GetFiles()
                .Where(f => f.Name.StartsWith(startsWith) && f.Name.EndsWith(endsWith))
                .OrderByDescending(f => f.LastWriteTime)
                .Take(take)
                .Select(f => f.FullName)
                .ToList();
        }
    }
}
