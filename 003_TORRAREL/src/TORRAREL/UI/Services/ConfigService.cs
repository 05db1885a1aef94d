/*
 * Fetches the application configuration from the cloud and stores it in Registry. Pull reads the
 * stored config URL and PullFromStaging takes one from the caller; both go through
 * ProcessSettingsRequest. That method issues a GET and deserializes the JSON body into a
 * ConfigModel. If the body names a different config URL, it stores that URL and pulls again.
 * Otherwise SaveConfig copies the fields into Registry, saves once and raises ConfigPullCompleted.
 * ProxyAuthRequired, when set, is attached to every connection the service opens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class ConfigService
    {
        /// <summary>
        /// Optional handler added to the ProxyAuthRequired event of each connection opened here;
        /// when it is null, no handler is attached.
        /// </summary>
        public Func<bool> ProxyAuthRequired;

        private readonly RC4Utils rc4Utility;

        public event EventHandler ConfigPullCompleted;
        public ConfigService()
        {
            rc4Utility = new RC4Utils();
        }

        /// <summary>
        /// Returns false with result null on any failure, and true with a deserialized, saved
        /// result on success.
        /// </summary>
        public bool Pull(out ConfigModel result)
        {
            result = null;
            string settingsURL = URLBuilder.BuildCloudURL(Registry.App.Cloud.ConfigURL, null);

            Logger.Info("Settings URL: {0}", settingsURL);

            return ProcessSettingsRequest(out result, settingsURL);
        }

        /// <summary>
        /// Requests from debugUrl, but the redirect check inside still compares against the stored
        /// URL. Example: stored A, cloud answers with A: the config is saved and the stored URL
        /// then becomes debugUrl. If it answers with B, B is stored and pulled, and afterwards
        /// debugUrl replaces it anyway.
        /// </summary>
        public bool PullFromStaging(out ConfigModel result, string debugUrl)
        {
            result = null;
            string settingsURL = URLBuilder.BuildCloudURL(debugUrl, null);
            var response = ProcessSettingsRequest(out result, settingsURL);
            // Runs after the pull whatever its outcome, so debugUrl overwrites any URL stored
            // during the request.
            Registry.App.Cloud.ConfigURL = debugUrl;
            Registry.Save();
            
            return response;
        }

        /// <summary>
        /// The steps are: collect client info, GET the settings, check the status, deserialize,
        /// follow a changed URL, then save and raise the event. Only the last step runs on the
        /// success path.
        /// </summary>
        private bool ProcessSettingsRequest(out ConfigModel result, string settingsURL) 
        {
            result = null;

            // Any failure while building the client-info blob is logged inside the call and does
            // not stop the pull.
            CreateSettingsBinary();
            var response = GetSettings(settingsURL);

            // On a non-success status nothing is saved and no event is raised.
            if (!response.IsSuccessStatusCode)
            {
                Logger.Error("Settings cloud responded with an error code. Saving settings has been cancelled. HttpStatusCode: {0}, Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                return false;
            }

            result = JsonConvert.DeserializeObject<ConfigModel>(response.StringResponseAsUTF8);
            // An empty body or a JSON null deserializes to null and is treated as a failure.
            if (result == null)
            {
                Logger.Error("Could not deserialize setting result");
                return false;
            }

            // When the cloud names a new URL, that URL is stored and fetched again. The nested
            // Pull then decides the outcome, saves the config and raises the event. Example:
            // stored A, reply names B: B is saved and Pull fetches from B. If B's reply names B,
            // the config is saved. The recursion only stops when the reply echoes the stored URL.
            if (Registry.App.Cloud.ConfigURL != result.Cloud.ConfigURL)
            {
                Logger.Warn("Settings Url has changed on cloud side. Fetching new settings using new Url. OldSettingsUrl: {0} NewSettingsUrl: {1}", Registry.App.Cloud.ConfigURL, result.Cloud.ConfigURL);

                Registry.App.Cloud.ConfigURL = result.Cloud.ConfigURL;
                Registry.Save();

                return Pull(out result);
            }

            Logger.Debug("Saving new cloud settings to Registry.App.. Settings: {0}", response.StringResponseAsUTF8);
            SaveConfig(result);
            ConfigPullCompletedEvent();

            return true;
        }
        /// <summary>
        /// Collects client information as bytes and RC4-transforms them in place with the ASCII
        /// bytes of a fixed key string. Any exception is logged and the method returns null.
        /// </summary>
        private byte[] CreateSettingsBinary()
        {
            try
            {
                var clientInfoCollector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, Sdk.TracerPath, RebrandManager.Paths.ReportFilesDir);
                byte[] clientInfoBinary = clientInfoCollector.CollectClientInfo();
                byte[] key = Encoding.ASCII.GetBytes("RC4_KEY_PLACEHOLDER");

                rc4Utility.EncryptOrDecryptRC4(ref clientInfoBinary, key);
                return clientInfoBinary;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot create settings binary");
            }

            return null;
        }

        /// <summary>
        /// Posts the blob as a multipart form with no text fields and a single binary field named
        /// "data". The connection is disposed when the using block ends.
        /// </summary>
        private HttpResponse PostSettingsBinary(string address, byte[] clientSettingsBinary)
        {
            using (var wc = ConnectionChecker.Connect())
            {
                if (ProxyAuthRequired != null)
                {
                    wc.ProxyAuthRequired += ProxyAuthRequired;
                }

                Logger.Debug("Sending requst to settings cloud...");
                var httpResponse = wc.PostForm(address, new Dictionary<string, string>(), new Dictionary<string, byte[]>
                {
                   { "data", clientSettingsBinary },
                });

                Logger.Debug("Response received from settings cloud. HttpStatusCode: {0} Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);

                return httpResponse;
            }
        }
        /// <summary>
        /// Plain GET on the given address over a fresh connection, which is disposed when the using
        /// block ends.
        /// </summary>
        private HttpResponse GetSettings(string address)
        {
            using (var wc = ConnectionChecker.Connect())
            {
                if (ProxyAuthRequired != null)
                {
                    wc.ProxyAuthRequired += ProxyAuthRequired;
                }

                Logger.Debug("Sending requst to settings cloud...");
                var httpResponse = wc.GetData(address);

                Logger.Debug("Response received from settings cloud. HttpStatusCode: {0} Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);

                return httpResponse;
            }
        }

        /// <summary>
        /// Copies a fixed set of cloud, license and update fields into Registry.App and persists
        /// them with one Registry.Save. Fields not listed here keep their stored values.
        /// </summary>
        private void SaveConfig(ConfigModel configResult) 
        {
            // Cloud Settings
            Registry.App.Cloud.FrontEndBaseURL = configResult.Cloud.FrontEndBaseURL;
            Registry.App.Cloud.FileUploadURL = configResult.Cloud.FileUploadURL;
            Registry.App.Cloud.FalsePositiveBaseURL = configResult.Cloud.FalsePositiveBaseURL;
            Registry.App.Cloud.LicenceManagerURL = configResult.Cloud.LicenceManagerURL;
            Registry.App.Cloud.MaxHashRequestPerConsumer = configResult.Cloud.MaxHashRequestPerConsumer;
            Registry.App.Cloud.MaxFileSizeLimit = configResult.Cloud.MaxFileSizeLimit;
            Registry.App.Cloud.MaxConcurrentUpload = configResult.Cloud.MaxConcurrentUpload;
            Registry.App.Cloud.GenericStatsURL = configResult.Cloud.GenericStatsURL;
            Registry.App.Cloud.IsAllowedErrorReport = configResult.Cloud.IsAllowedErrorReport;
            Registry.App.Cloud.ErrorReportURL = configResult.Cloud.ErrorReportURL;
            Registry.App.Cloud.ConfigPullInterval = configResult.Cloud.ConfigPullInterval;
            Registry.App.Cloud.ConnectionCheckURL = configResult.Cloud.ConnectionCheckURL;
            Registry.App.Cloud.DefaultTrialPeriod = configResult.Cloud.DefaultTrialPeriod;
            Registry.App.Cloud.SupportURL = configResult.Cloud.SupportURL;
            Registry.App.Cloud.UpdateServerBaseUrl = configResult.Cloud.UpdateServerBaseURL;

            // License Settings
            Registry.App.License.LicenseCheckInterval = configResult.License.LicenseCheckInterval;
            Registry.App.License.LicenseCheckIntervalOnBuy = configResult.License.LicenseCheckIntervalOnBuy;
            Registry.App.License.LicenseRemainingIntervals = configResult.License.LicenseRemainingIntervals;
            
            // Update Settings
            Registry.App.Update.Forced = configResult.Update.Forced;
            Registry.App.Update.LatestVersion = configResult.Update.LatestVersion;
            Registry.App.Update.SetupUrl = configResult.Update.SetupUrl;
            Registry.App.Update.SetupToken = configResult.Update.SetupToken;
            Registry.App.Update.Params = configResult.Update.Params;

            // DebugMode is only ever switched on here; a false value from the cloud leaves an
            // existing true in place.
            if (configResult.Cloud.DebugMode)
            { 
                Registry.App.DebugMode = true;
            }
            // Save Registry.App
            Registry.Save();

            Logger.Info("Configurations have been updated");
        }

        /// <summary>
        /// Virtual, so subclasses can hook completion. When called without arguments, handlers
        /// receive null EventArgs.
        /// </summary>
        public virtual void ConfigPullCompletedEvent(EventArgs args = null)
        {
            ConfigPullCompleted?.Invoke(this, args);
        }
    }
}
