using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Encryption;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class EvidenceCollector
    {
        private static readonly int BUFFER_SIZE = 16384;

        private readonly string appDataPath;
        private readonly string uiLogPath;
        private readonly string sdkLogPath;
        private readonly string scanReportsDirectoryPath;
        private ScanReporter scanReporter;

        public EvidenceCollector(string appDataPath, string uiLogPath, string sdkLogPath, string scanReportsDirectoryPath)
        {
            if (appDataPath.IsNullOrEmpty())
            {
                Logger.Error("Local app data path cannot be null or empty");
            }

            if (uiLogPath.IsNullOrEmpty())
            {
                Logger.Error("UI log path cannot be null or empty");
            }

            if (sdkLogPath.IsNullOrEmpty())
            {
                Logger.Error("SDK log path cannot be null or empty");
            }

            if (scanReportsDirectoryPath.IsNullOrEmpty())
            {
                Logger.Error("Scan report directory path cannot be null or empty");
            }

            this.appDataPath = appDataPath;
            this.uiLogPath = uiLogPath;
            this.sdkLogPath = sdkLogPath;
            this.scanReportsDirectoryPath = scanReportsDirectoryPath;
            this.scanReporter = ScanReporter.GetInstance(this.scanReportsDirectoryPath);
        }

        public byte[] CollectUILogs()
        {
            Logger.Debug("Collection UI logs...");
            return ReadFile(this.uiLogPath);
        }

        public byte[] CollectClientInfo()
        {
            Logger.Debug("Constructing client info in byte array...");
            try
            {
                ClientData clientData = new ClientData();

                clientData.ComputerName = Environment.MachineName;
                clientData.UserName = Environment.UserName;
                clientData.OperatingSystem = Utils.GetOSVersion();
                clientData.OSArchitecture = Environment.Is64BitOperatingSystem ? "x64" : "x86";
                clientData.Culture = Registry.App.Settings.ActiveLanguage;
                clientData.DomainName = Environment.UserDomainName;
                clientData.VersionString = Utils.GetVersionString();
                clientData.IsLicensed = !Registry.App.License.IsTrial;
                clientData.License = Registry.App.License.Key;
                clientData.Remaining = Registry.App.License.RemainingDays;
                clientData.IsPremium = Registry.SDK.IsPremium;
                clientData.IsBeta = Registry.SDK.IsBeta;

                bool isDomainMember = false;
                NetJoinStatus domainStatus = default;
                Utils.GetDomainInfo(ref isDomainMember, ref domainStatus);

                clientData.IsDomainMember = isDomainMember;
                clientData.DomainStatus = domainStatus;

                return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(clientData));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while constructiong client info in byte array");
            }
            return null;
        }

        public byte[] CollectAppRegistry(string fileName)
        {
            try
            {
                Logger.Debug("Exporting application Registry.App..");
                ExportApplicationRegistry();

                Logger.Debug("Collecting application Registry.App..");
                var path = Path.Combine(this.appDataPath, fileName);

                if (!File.Exists(path))
                {
                    Logger.Warn("Application registry file does not exist. Path {0}", path);
                    return null;
                }

                Logger.Debug("Application registry collected successfully");
                return File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while collecting application registry. FileName: {0}", fileName);
            }
            return null;
        }

        public Dictionary<string, byte[]> CollectScanReport(int reportCount = 1)
        {
            Logger.Debug("Collection top {0} scan reports...", reportCount);
            var reportDataList = new Dictionary<string, byte[]>();

            try
            {
                var reports = scanReporter.GetLatestScanReports(reportCount);

                if (reports.IsNotNull())
                {
                    int count = 0;
                    foreach (var report in reports)
                    {
                        string name = "ScanReport" + (++count) + ".txt";
                        reportDataList.Add(name, report);
                    }
                }

                return reportDataList;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while collecting scan reports. Count: {0}", reportCount);
            }

            return null;
        }

        public Dictionary<string, byte[]> CollectSDKLogs(bool includeSDKSetupLogs, int setupLogCount = 1)
        {
            var output = new Dictionary<string, byte[]>();
            try
            {
                Logger.Debug("Collection SDK logs...");
                output.Add(Path.GetFileName(sdkLogPath), ReadFile(sdkLogPath));

                if (!includeSDKSetupLogs)
                {
                    return output;
                }

                Logger.Debug("Collection SDK and Setup logs...");

                var directoryInfo = new DirectoryInfo(Path.GetDirectoryName(sdkLogPath));
                var logFiles = directoryInfo.GetFiles().Where(f => f.FullName != sdkLogPath && f.Name.EndsWith(".trace")).OrderByDescending(f => f.LastWriteTime).Take(setupLogCount).ToList();

                if (logFiles.IsNullOrEmpty())
                {
                    return output;
                }

                foreach (var logFile in logFiles)
                {
                    output.Add(Path.GetFileName(logFile.Name), ReadFile(logFile.FullName));
                }

                return output;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while collecting SDK logs. IncludeSetupLogs: {0}", includeSDKSetupLogs);
            }
            return null;
        }

        public Dictionary<string, byte[]> CollectSetupLogs(int setupLogCount = 1)
        {
            Logger.Debug("Collecting setup logs...");
            var output = new Dictionary<string, byte[]>();
            var setupLogPaths = new List<string>();

            try
            {
                setupLogPaths = EnumerateFiles(Path.GetTempPath(), setupLogCount, "Setup Log 20", ".txt");

                if (setupLogPaths.IsNull())
                {
                    Logger.Debug("No setup logs was found");
                    return null;
                }

                foreach (var setupLogPath in setupLogPaths)
                {
                    output.Add(Path.GetFileName(setupLogPath), File.ReadAllBytes(setupLogPath));
                }

                return output;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while collecting setup logs.");
            }
            return null;
        }

        public byte[] ReadFile(string path)
        {
            try
            {
                using (FileStream sourceStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var buffer = new byte[BUFFER_SIZE];

                    using (MemoryStream destStream = new MemoryStream())
                    {
                        int readCount;

                        while ((readCount = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            destStream.Write(buffer, 0, readCount);
                        }

                        return destStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while reading debug dump file. Path: {0}", path);
            }

            return null;
        }

        public void ExportApplicationRegistry()
        {
            try
            {
                var sdkRegName = Path.Combine(this.appDataPath, "lm_sdk.reg");
                var appRegName = Path.Combine(this.appDataPath, "lm_app.reg");

                var sdkName = @"HKEY_LOCAL_MACHINE\SOFTWARE\WAMSDK";
                var appName = @"HKEY_LOCAL_MACHINE\SOFTWARE\" + RebrandManager.BrandInfo.DefaultDirName;

                var key64Bit = "/C reg export \"" + sdkName + "\" \"" + sdkRegName + "\" /y /reg:64";
                var keyAll = "reg export \"" + appName + "\" \"" + appRegName + "\" /y";

                int exitCode = 1;
                if (Utils.RunProcess("cmd.exe", key64Bit + " & " + keyAll, out exitCode))
                {
                    Logger.Debug("Registry export process completed. ExitCode: {0} RegKey: {1}", exitCode, key64Bit + " & " + keyAll);
                }
                else
                {
                    Logger.Debug("Registry export process failed. ExitCode: {0}", exitCode);
                }

                Logger.Debug("Application registry exported");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while exporting application registry");
            }
        }

        private List<string> EnumerateFiles(string path, int take, string startsWith, string endsWith)
        {
            var directoryInfo = new DirectoryInfo(path);

            return directoryInfo.GetFiles().Where(f => f.Name.StartsWith(startsWith) && f.Name.EndsWith(endsWith)).OrderByDescending(f => f.LastWriteTime)
                                    .Take(take).Select(f => f.FullName).ToList();
        }
    }
}
