/*
 * Checks for a newer product version, downloads and MD5-verifies its setup executable, and later
 * runs it. CheckUpdate compares the offered version with the running one and records the offer as
 * UpdateConfig.json in the base directory's data folder. It then reuses or downloads the setup
 * file named after the version and reports the outcome through the UpdateAvailable,
 * UpdateNotAvailable or UpdateFailed events. Update is the separate step that returns an exit
 * code: it reads that JSON file back and runs the setup only when the recorded version is newer
 * and the update is forced or requested by the user. The config file is the state shared by the
 * two steps, so deleting it after a failed verification makes Update return early.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Utils;
using TORRAREL.SDK;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Update
{
    using Utils = TORRAREL.Shared.Helpers.Utils;

    /// <summary>
    /// Provides method(s) to handle product updates.
    /// </summary>
    public class UpdateHandler
    {
        #region Constants
        /// <summary>
        /// Update returns UPDATE_SUCCEEDED_CODE or UPDATE_FAILED_CODE when it stops early; once a
        /// setup has been started it returns the setup process's own exit code instead.
        /// </summary>
        private const int UPDATE_SUCCEEDED_CODE = 0;
        private const int UPDATE_FAILED_CODE = 1;
        private const int NO_UPDATE_FOUND_CODE = 2;
        private const int NO_FORCE_UPDATE_CODE = 3;
        #endregion

        #region Events
        /// <summary>
        /// Triggered when update failed by an exception or verification has been failed.
        /// </summary>
        public event EventHandler<UpdateFailedArgs> UpdateFailed;

        /// <summary>
        /// Triggered when a new update is available.
        /// </summary>
        public event EventHandler<UpdateAvailableArgs> UpdateAvailable;

        /// <summary>
        /// Triggered when there is not any available new update
        /// </summary>
        public event EventHandler UpdateNotAvailable;
        #endregion

        /// <summary>
        /// Gets proxy authentication requirement from the endpoint.
        /// </summary>
        public Func<bool> ProxyAuthRequired = null;

        /// <summary>
        /// Checks there is new version available or current version is up to date.
        /// </summary>
        /// <param name="latestVersionInfo">Latest version info.</param>
        public void CheckUpdate(Models.Update latestVersionInfo)
        {
            // Both versions are compared in their integer form; with an equal or older offer only
            // UpdateNotAvailable is raised and nothing on disk is touched.
            var latestVersion = Utils.GetVersionAsInt(latestVersionInfo.LatestVersion);
            var currentVersion = Utils.GetVersionAsInt();
            Logger.Info("Checking updates... CurrentVersion: {0} LatestVersion: {1}", currentVersion, latestVersion);

            if (latestVersion <= currentVersion)
            {
                Logger.Info("Product is up to date. Version: {0}", currentVersion);
                OnUpdateNotAvailable();
                return;
            }

            // The stale config is removed before the new offer is written, so a config from an
            // earlier offer is not left behind if saving fails; either failure ends the check
            // without raising any event.
            var configFilePath = GetUpdateConfigFilePath();
            if (!DeleteUpdateConfigIfExists(configFilePath))
            {
                Logger.Error("Cannot delete update config file to save fresh one. LatestVersion: {0}, Force: {1}", latestVersionInfo.LatestVersion, latestVersionInfo.Forced);
                return;
            }

            if (!SaveUpdateConfig(configFilePath, latestVersionInfo))
            {
                Logger.Error("Cannot save fresh update config file. LatestVersion: {0}, Force: {1}", latestVersionInfo.LatestVersion, latestVersionInfo.Forced);
                return;
            }

            // A setup file whose name matches the offered version may already exist from an
            // earlier check, so it is verified against the offered MD5 instead of being downloaded
            // again.
            var setupFilePath = GetSetupFilePath(latestVersionInfo.LatestVersion);
            if (IsAlreadyExists(setupFilePath))
            {
                Logger.Info("{0} setup file is already on disk. Let's verify it.", latestVersionInfo.LatestVersion);
                if (!VerifyUpdate(latestVersionInfo))
                {
                    Logger.Error(new ArgumentException("Setup file MD5 is missing or corrupted!"), "Update could not be verifed!");
                    // Removing the config makes a later Update call find no config and return the
                    // success code without running the unverified setup.
                    DeleteUpdateConfigIfExists(configFilePath);
                    OnUpdateFailed(new UpdateFailedArgs
                    {
                        IsVerificationError = true,
                        LatestVersionInfo = latestVersionInfo
                    });
                    return;
                }

                OnUpdateAvailable(new UpdateAvailableArgs
                {
                    Forced = latestVersionInfo.Forced,
                    DownloadURL = latestVersionInfo.SetupUrl,
                    Params = latestVersionInfo.Params
                });
                return;
            }

            // DownloadUpdate raises UpdateFailed itself on a verification failure; for any other
            // download or write failure it returns false, and no event is raised here.
            if (DownloadUpdate(latestVersionInfo))
            {
                OnUpdateAvailable(new UpdateAvailableArgs
                {
                    Forced = latestVersionInfo.Forced,
                    DownloadURL = latestVersionInfo.SetupUrl,
                    Params = latestVersionInfo.Params
                });
            }
        }

        /// <summary>
        /// Updates version if there is an update setup file which downloaded by check method.
        /// </summary>
        /// <returns>Exit code for scheduled task.</returns>
        public int Update(bool byUser = false)
        {
            Logger.Info($"################## Update is being started. ByUser: {byUser} ##################");
            var configFilePath = GetUpdateConfigFilePath();
            var version = Utils.GetVersionString();

            if (!File.Exists(configFilePath))
            {
                Logger.Info("No update config file was found yet.");
                return UPDATE_SUCCEEDED_CODE;
            }

            if (!ReadUpdateConfig(configFilePath, out Models.Update updateConfig))
            {
                Logger.Error($"Cannot read update config info. Exists: {File.Exists(GetUpdateConfigFilePath())}");
                return UPDATE_FAILED_CODE;
            }

            // A product already at or above the recorded version, for example after the setup ran
            // successfully, counts as success and nothing is run.
            if (Utils.GetVersionAsInt() >= Utils.GetVersionAsInt(updateConfig.LatestVersion))
            {
                Logger.Info($"Product is up to date. Version: {version}");
                return UPDATE_SUCCEEDED_CODE;
            }

            // For example, a recorded newer version with Forced false, called by the scheduled
            // task with byUser false, returns 0 and leaves the setup for a user-triggered run.
            if (!updateConfig.Forced && !byUser)
            {
                Logger.Info($"It is not force update and not triggered by user. Skipped.");
                return UPDATE_SUCCEEDED_CODE;
            }

            Logger.Info($"Updating.... CurrentVersion: {version} - LatestVersion: {updateConfig.LatestVersion} - Parameters: {updateConfig.Params}");
            var exitCode = UPDATE_FAILED_CODE;
            var output = string.Empty;
            var success = false;
            // A user-triggered run starts the setup elevated with runas and returns its exit code
            // directly, without trying RunAsUser.
            if (byUser)
            {
                Logger.Warn($"Update scheduled task could not be run. Trying to run our self as administrator to update.");
                success = Utils.RunProcess(filePath: GetSetupFilePath(updateConfig.LatestVersion), parameters: updateConfig.Params, ref exitCode, ref output, resultRequired: true, runas: true);
                Logger.Info($"Update has been run by user. Result: {success}, ExitCode: {exitCode}, Output: {output}");
                return exitCode;
            }


            var updateCommand = string.Format($"{GetSetupFilePath(updateConfig.LatestVersion)} {updateConfig.Params}");
            Logger.Debug($"Update command: {updateCommand}");

            // The scheduled path first asks the SDK to start the setup command line in a user
            // context; when that reports success the code returns success without waiting for any
            // setup exit code.
            if (SDKManager.Instance.RunAsUser(updateCommand))
            {
                Logger.Info($"Update has been run by system. Method: RunAsUser, Result: True, ExitCode: {UPDATE_SUCCEEDED_CODE}");
                return UPDATE_SUCCEEDED_CODE;
            }
            
            Logger.Error($"Failed to execute update file with RunAsUser.");

            Logger.Warn($"Scheduled task could not execute RunAsUser on update file. Scheduled task will now attempt to RunProcess as the last resort...");
            // Fallback for the scheduled path: the same elevated RunProcess call as the user path,
            // whose exit code, left at UPDATE_FAILED_CODE unless the call sets it, becomes the
            // task's result.
            success = Utils.RunProcess(filePath: GetSetupFilePath(updateConfig.LatestVersion), parameters: updateConfig.Params, ref exitCode, ref output, resultRequired: true, runas: true);
            Logger.Info($"Update has been run by system. Method: RunProcess, Result: {success}, ExitCode: {exitCode}, Output: {output}");
            return exitCode;
        }

        /// <summary>
        /// Cleans up temporary update files.
        /// </summary>
        public void CleanTempUpdateFiles()
        {
            try
            {
                Logger.Info($"Cleaning temporary update files...");
                // Directory.GetFiles throws when the data folder is missing; the outer catch logs
                // that and the method returns without deleting anything.
                var fileEntries = Directory.GetFiles(Path.Combine(App.BaseDirectoryPath, "data"));
                Logger.Info($"There are {fileEntries.Count()} file(s) in temporary data directory.");
                foreach (var fileEntry in fileEntries)
                {
                    // Only files with an exact, case-sensitive ".exe" extension and the update
                    // config file are deleted; every other file in the folder is kept.
                    if (Path.GetExtension(fileEntry) != ".exe" && Path.GetFileName(fileEntry) != "UpdateConfig.json") continue;
                    Logger.Info($"Deleting {fileEntry} temporary update file...");
                    // A per-file catch lets one locked or undeletable file be logged while the
                    // loop goes on with the remaining files.
                    try
                    {
                        File.Delete(fileEntry);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Cannot delete file {0}", fileEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while cleaning temporary update files.");
            }
        }

        /// <summary>
        /// The setup is downloaded into memory, written under the version's file name, verified,
        /// and only then is the config rewritten; any step failing returns false, and exceptions
        /// are logged and also turned into false.
        /// </summary>
        private bool DownloadUpdate(Models.Update latestVersionInfo)
        {
            try
            {
                Logger.Info($"Checking if there is a need to download version {latestVersionInfo.LatestVersion} from {latestVersionInfo.SetupUrl}");
                var setupFilePath = GetSetupFilePath(latestVersionInfo.LatestVersion);

                Logger.Info($"Connecting to cloud for downloading version {latestVersionInfo.LatestVersion}...");
                using (var webClient = new WebClient())
                {
                    // The optional proxy-authentication callback is passed on to the web client
                    // only when a caller has assigned one.
                    if (ProxyAuthRequired != null) {
                        webClient.ProxyAuthRequired += ProxyAuthRequired;
                    }

                    Logger.Info($"Downloading version {latestVersionInfo.LatestVersion}...");
                    var response = webClient.DownloadData(latestVersionInfo.SetupUrl, null, null);
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.Error(response.Error, "Version {0} downloading has been failed.", latestVersionInfo.LatestVersion);
                        return false;
                    }
                    Logger.Info($"Version {latestVersionInfo.LatestVersion} has been downloaded successfully.");

                    // The whole response body is written as the setup file; verification follows,
                    // so a truncated or wrong body is caught by the MD5 check.
                    if (!CreateSetupFileOnDisk(setupFilePath, response.RawResponse, latestVersionInfo.LatestVersion))
                    {
                        Logger.Error("Cannot create Version {0} file on disk.", latestVersionInfo.LatestVersion);
                        return false;
                    }

                    if (!VerifyUpdate(latestVersionInfo))
                    {
                        Logger.Error(new ArgumentException("Setup file MD5 is missing or corrupted!"), "Update could not be verifed!");
                        // Clearing the config here keeps Update from running a setup file that
                        // failed verification.
                        DeleteUpdateConfigIfExists(GetUpdateConfigFilePath());
                        OnUpdateFailed(new UpdateFailedArgs {
                            IsVerificationError = true,
                            LatestVersionInfo = latestVersionInfo
                        });
                        return false;
                    }

                    // The config saved by CheckUpdate is replaced again with the same offer, so
                    // after a successful return the config on disk matches a verified setup file.
                    var configFilePath = GetUpdateConfigFilePath();
                    if (!DeleteUpdateConfigIfExists(configFilePath))
                    {
                        Logger.Error("Cannot delete update config file.");
                        return false;
                    }

                    if (!SaveUpdateConfig(configFilePath, latestVersionInfo))
                    {
                        Logger.Error("Cannot save update config file.");
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while downloading setup file.");
                return false;
            }
        }

        /// <summary>
        /// The offer's SetupToken is the expected MD5; an empty or null token fails verification
        /// before the file is read.
        /// </summary>
        private bool VerifyUpdate(Models.Update latestVersionInfo)
        {
            Logger.Info("Verifying update...");
            var setupFilePath = GetSetupFilePath(latestVersionInfo.LatestVersion);

            if (latestVersionInfo.SetupToken.IsNullOrEmpty())
            {
                Logger.Error("Setup file MD5 is missing!");
                return false;
            }

            if (!VerifyMD5(setupFilePath, latestVersionInfo.SetupToken))
            {
                Logger.Error("Setup file MD5 is corrupted! LatestVersion: {0}", latestVersionInfo.LatestVersion);
                return false;
            }

            Logger.Info("Update is verified successfully.");
            return true;
        }

        /// <summary>
        /// A missing file counts as success, so callers can use this before every save; only an
        /// exception from File.Delete yields false.
        /// </summary>
        private bool DeleteUpdateConfigIfExists(string configFilePath)
        {
            try
            {
                Logger.Info("Deleting update config file from {0}", configFilePath);

                if (!File.Exists(configFilePath))
                {
                    Logger.Info("Update config file does not exist. Path: {0}", configFilePath);
                    return true;
                }
                File.Delete(configFilePath);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while deleting update config file. Path: {0}", configFilePath);
                return false;
            }
        }

        /// <summary>
        /// Written with Json.NET's default serializer settings so that ReadUpdateConfig can read it
        /// back with JsonConvert.
        /// </summary>
        private bool SaveUpdateConfig(string configFilePath, Models.Update latestVersionInfo)
        {
            try
            {
                Logger.Info("Saving update config file. LatestVersion: {0}, Path: {1}", latestVersionInfo.LatestVersion, configFilePath);

                using (var fileStream = Utils.CreateFile(configFilePath))
                using (var streamWriter = new StreamWriter(fileStream))
                    new JsonSerializer().Serialize(streamWriter, latestVersionInfo);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while saving update config. Version: {0}", latestVersionInfo.LatestVersion);
                return false;
            }
        }

        /// <summary>
        /// The out value stays null whenever false is returned, for example when the file cannot be
        /// read or the JSON does not parse.
        /// </summary>
        private bool ReadUpdateConfig(string configFilePath, out Models.Update versionInfo)
        {
            versionInfo = null;
            try
            {
                Logger.Info("Reading update config file from {0}...", configFilePath);

                var jsonString = File.ReadAllText(configFilePath);
                Logger.Debug("Update config file content: {0}", jsonString);

                versionInfo = JsonConvert.DeserializeObject<Models.Update>(jsonString);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex, "Cannot read update config file");
                return false;
            }
        }

        private bool IsAlreadyExists(string setupFullPath)
        {
            var isExists = File.Exists(setupFullPath);
            Logger.Info("Checking file exists in {0}. Exists: {1}", setupFullPath, isExists);
            return isExists;
        }

        /// <summary>
        /// The computed hash and the expected string must match exactly with ordinary string
        /// equality, so they only match when both use the same text form; a missing or unreadable
        /// file is logged and reported as a mismatch.
        /// </summary>
        private bool VerifyMD5(string setupFullPath, string actualMD5)
        {
            try
            {
                Logger.Info("Computing setup file md5. Path: {0}", setupFullPath);

                var computedMD5 = MD5Utils.ComputeMD5(File.ReadAllBytes(setupFullPath));
                Logger.Info("MD5 computed. ComputedMD5: {0} - ActualMD5: {1}", computedMD5, actualMD5);

                return computedMD5 == actualMD5;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Setup file MD5 compute failed. ActualMD5: {0}", actualMD5);
                return false;
            }
        }

        /// <summary>
        /// Writes the downloaded bytes in one call; any I/O exception is logged and reported as
        /// false.
        /// </summary>
        private bool CreateSetupFileOnDisk(string setupfullPath, byte[] file, string version)
        {
            try
            {
                using (var fileStream = Utils.CreateFile(setupfullPath))
                    fileStream.Write(file, 0, file.Length);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Setup file creation failed", version);
                return false;
            }
        }

        private string GetUpdateConfigFilePath()
        {
            var path = Path.Combine(App.BaseDirectoryPath, "data", "UpdateConfig.json");
            Logger.Debug("Update Config File Path: {0}", path);
            return path;
        }

        /// <summary>
        /// The setup file is named after the version string, for example a LatestVersion of "2.1.0"
        /// gives data\2.1.0.exe under the base directory, which is why CleanTempUpdateFiles matches
        /// on the .exe extension.
        /// </summary>
        private string GetSetupFilePath(string latestVersion)
        {
            var path = Path.Combine(App.BaseDirectoryPath, "data", latestVersion + ".exe");
            Logger.Debug("Setup File Path: {0}", path);
            return path;
        }

        #region OnEvents
        /// <summary>
        /// The null-conditional invoke makes raising the event a no-op when nothing is subscribed;
        /// these methods are virtual so a subclass can change how events are raised.
        /// </summary>
        protected virtual void OnUpdateAvailable(UpdateAvailableArgs e)
        {
            UpdateAvailable?.Invoke(this, e);
        }

        protected virtual void OnUpdateNotAvailable()
        {
            UpdateNotAvailable?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnUpdateFailed(UpdateFailedArgs e)
        {
            UpdateFailed?.Invoke(this, e);
        }
        #endregion
    }
}
