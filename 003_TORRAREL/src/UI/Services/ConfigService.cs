/*
 * Fetches client configuration from the settings cloud over HTTP GET, parses the JSON reply into a
 * ConfigModel and copies its cloud, license and update values into AppConfig before saving it.
 * Pull and PullFromStaging build the request URL, and both go through ProcessSettingsRequest. When
 * the reply names a different config URL, ProcessSettingsRequest stores that URL and calls Pull
 * again; otherwise it saves the settings and raises ConfigPullCompleted. ProxyAuthRequired, when
 * set, is attached to each request manager this class opens. A failed status code or a null parse
 * result returns false without copying any settings.
 */
using System;
using Common.Constants;
using Common.Constants.Enums;
using Common.Exceptions;
using Domain;
using Domain.Configuration;
using Domain.Http;
using Domain.Http.Exceptions;
using Domain.Models;
using Domain.Rebrands;
using Domain.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using System.Text;

namespace UI.Services
{
    public class ConfigService
    {
        /// <summary>
        /// Raised with this service as sender and null event args once a pull has saved new
        /// settings. A pull that follows a changed config URL raises it once, from the inner call.
        /// </summary>
        public event EventHandler ConfigPullCompleted;

        /// <summary>
        /// Optional callback subscribed to each RequestManager's ProxyAuthRequired event before a
        /// request is sent; when null, requests go out without it.
        /// </summary>
        public System.Func<bool> ProxyAuthRequired;

        /// <summary>
        /// RC4 helper that transforms the collected client info in place.
        /// </summary>
        private readonly RC4Utils rc4Utility;

        public ConfigService()
        {
            rc4Utility = new RC4Utils();
        }

        /// <summary>
        /// Pulls settings from cloud and writes them to registry.
        /// </summary>
        public bool Pull(out ConfigModel result)
        {
            result = null;
            // No extra parameters are passed to the URL builder, only the stored config URL.
            var settingsURL = URLBuilder.BuildCloudURL(
                url: AppConfig.Cloud.ConfigURL,
                parameters: (Dictionary<string, byte[]>)null);

            return ProcessSettingsRequest(out result, settingsURL);
        }
        
        /// <summary>
        /// Pulls from a caller-given URL instead of the stored one, then stores that URL as the
        /// config URL and saves, whether or not the pull succeeded.
        /// </summary>
        public bool PullFromStaging(out ConfigModel result, string debugUrl)
        {
            result = null;
            var settingsURL = URLBuilder.BuildCloudURL(
                url: debugUrl,
                parameters: (Dictionary<string, byte[]>)null);

            bool isSucceeded = ProcessSettingsRequest(out result, settingsURL);

            // Written after the request, so this value replaces any config URL that a redirect
            // inside ProcessSettingsRequest stored; the next Pull uses debugUrl.
            AppConfig.Cloud.ConfigURL = debugUrl;
            AppConfig.Save();

            return isSucceeded;
        }

        /// <summary>
        /// Fetches the new settings from cloud. New Settings will be returned as ConfigModel.
        /// If the Settings URL of the client has changed, Pull method will be called recursively.
        /// </summary>
        private bool ProcessSettingsRequest(out ConfigModel result, string settingsURL)
        {
            // Cleared first so that each early return leaves result null.
            result = null;

            // Collects and encrypts the client info; a failure there is logged inside that method
            // and does not stop the pull.
            CreateSettingsBinary();

            ResponseObject response = GetSettings(settingsURL);

            // A non-success status aborts before parsing, so the stored settings stay untouched.
            if (!response.IsSuccessStatusCode)
            {
                Logger.Error(
                    "Settings cloud responded with an error code. Saving settings has been cancelled. "
                    + "HttpStatusCode: {0}, Response: {1}",
                    response.StatusCode,
                    response.StringResponseAsUTF8);
                return false;
            }

            // A literal null body yields null, which the next check turns into a failure;
            // malformed JSON throws out of this method instead of returning false.
            result = JsonConvert.DeserializeObject<ConfigModel>(
                value: response.StringResponseAsUTF8);

            if (result == null)
            {
                Logger.Error("Could not deserialize setting result");
                return false;
            }

            // Checks if the Settings URL has changed on cloud side.
            if (AppConfig.Cloud.ConfigURL != result.Cloud.ConfigURL)
            {
                Logger.Warn("Settings Url has changed on cloud side. Fetching new settings using new Url. "
                            + "OldSettingsUrl: {0} NewSettingsUrl: {1}",
                            AppConfig.Cloud.ConfigURL, result.Cloud.ConfigURL);

                // The new URL is saved before the recursive Pull because Pull reads
                // AppConfig.Cloud.ConfigURL. The inner call's result, save and event replace this
                // call's. Example: stored A, cloud returns B, so Pull requests B, and if B also
                // reports B its settings are saved.
                AppConfig.Cloud.ConfigURL = result.Cloud.ConfigURL;
                AppConfig.Save();

                return Pull(out result);
            }

            // Reached only when the reply's config URL matches the stored one, so the saved
            // settings come from the URL they name.
            Logger.Debug("Saving new cloud settings to registry... Settings: {0}", response.StringResponseAsUTF8);

            SaveConfig(result);

            ConfigPullCompletedEvent();

            return true;
        }

        /// <summary>
        /// Collects client info and encrypts it with RC4
        /// </summary>
        /// <returns>RC4 encrypted binary</returns>
        private byte[] CreateSettingsBinary()
        {
            // Builds the client-info payload from the app data, UI log, SDK trace and report
            // paths, then encrypts it in place. Any exception is logged and null is returned
            // instead.
            try
            {
                byte[] clientSettingsBinary;
                var evidenceCollector = new EvidenceCollector(appDataPath: RebrandManager.Paths.LocalAppDataPath,
                                                     uiLogPath: RebrandManager.Paths.LogFilePath,
                                                     sdkLogPath: global::Common.Constants.SDK.TracerPath,
                                                     scanReportsDirectoryPath: RebrandManager.Paths.ReportFilesDir);
                clientSettingsBinary = evidenceCollector.CollectClientInfo();
                byte[] rc4Key = Encoding.ASCII.GetBytes("RC4_KEY_PLACEHOLDER");
                // RC4 is symmetric, so the same call both encrypts and decrypts; the array is
                // passed by ref and may be changed or replaced.
                rc4Utility.EncryptOrDecryptRC4(ref clientSettingsBinary, rc4Key);
                return clientSettingsBinary;

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot create settings binary");
            }
            return null;
        }

        /// <summary>
        /// Posts a settings binary to the cloud
        /// </summary>
        private ResponseObject PostSettingsBinary(string address, byte[] clientSettingsBinary)
        {
            // Each request opens its own RequestManager from ConnectionChecker and disposes it
            // when the method returns.
            using (RequestManager requestManager = ConnectionChecker.Connect())
            {
                if (ProxyAuthRequired != null)
                {
                    requestManager.ProxyAuthRequired += ProxyAuthRequired;
                }

                var formData = new Dictionary<string, string>();
                // The payload is sent as a form file under the key data, with an empty set of
                // plain form fields.
                var formFile = new Dictionary<string, byte[]>() { { "data", clientSettingsBinary } };

                Logger.Debug("Sending requst to settings cloud...");
                ResponseObject response = requestManager.PostForm(address, formData, formFile);
                Logger.Debug(
                    "Response received from settings cloud. HttpStatusCode: {0} Response: {1}",
                    response.StatusCode,
                    response.StringResponseAsUTF8);

                return response;
            }
        }

        /// <summary>
        /// Same connection and proxy setup as PostSettingsBinary, but with a GET and no body.
        /// Status and full body are both logged at debug level.
        /// </summary>
        private ResponseObject GetSettings(string address)
        {
            using (RequestManager requestManager = ConnectionChecker.Connect())
            {
                if (ProxyAuthRequired != null)
                {
                    requestManager.ProxyAuthRequired += ProxyAuthRequired;
                }

                Logger.Debug("Sending requst to settings cloud...");
                ResponseObject response = requestManager.GetData(address);
                Logger.Debug(
                    "Response received from settings cloud. HttpStatusCode: {0} Response: {1}",
                    response.StatusCode,
                    response.StringResponseAsUTF8);

                return response;
            }
        }

        /// <summary>
        /// Writes all setting pulled from the cloud to registry.
        /// </summary>
        private void SaveConfig(ConfigModel configResult)
        {
            // Copies field by field, so a ConfigModel property not listed here is never written;
            // the config URL is handled earlier in ProcessSettingsRequest.
            AppConfig.Cloud.FrontEndBaseURL = configResult.Cloud.FrontEndBaseURL;
            AppConfig.Cloud.FileUploadURL = configResult.Cloud.FileUploadURL;
            AppConfig.Cloud.FalsePositiveBaseURL = configResult.Cloud.FalsePositiveBaseURL;
            AppConfig.Cloud.LicenceManagerURL = configResult.Cloud.LicenceManagerURL;
            AppConfig.Cloud.MaxHashRequestPerConsumer = configResult.Cloud.MaxHashRequestPerConsumer;
            AppConfig.Cloud.MaxFileSizeLimit = configResult.Cloud.MaxFileSizeLimit;
            AppConfig.Cloud.MaxConcurrentUpload = configResult.Cloud.MaxConcurrentUpload;
            AppConfig.Cloud.GenericStatsURL = configResult.Cloud.GenericStatsURL;
            AppConfig.Cloud.IsAllowedErrorReport = configResult.Cloud.IsAllowedErrorReport;
            AppConfig.Cloud.ErrorReportURL = configResult.Cloud.ErrorReportURL;
            AppConfig.Cloud.ConfigPullInterval = configResult.Cloud.ConfigPullInterval;
            AppConfig.Cloud.ConnectionCheckURL = configResult.Cloud.ConnectionCheckURL;
            AppConfig.Cloud.DefaultTrialPeriod = configResult.Cloud.DefaultTrialPeriod;
            AppConfig.Cloud.SupportURL = configResult.Cloud.SupportURL;
            AppConfig.Cloud.UpdateServerBaseUrl = configResult.Cloud.UpdateServerBaseURL;

            AppConfig.License.LicenseCheckInterval = configResult.License.LicenseCheckInterval;
            AppConfig.License.LicenseCheckIntervalOnBuy = configResult.License.LicenseCheckIntervalOnBuy;
            AppConfig.License.LicenseRemainingIntervals = configResult.License.LicenseRemainingIntervals;

            // Update fields are copied as received, including the forced flag and setup token.
            AppConfig.Update.Forced = configResult.Update.Forced;
            AppConfig.Update.LatestVersion = configResult.Update.LatestVersion;
            AppConfig.Update.SetupUrl = configResult.Update.SetupUrl;
            AppConfig.Update.SetupToken = configResult.Update.SetupToken;
            AppConfig.Update.Params = configResult.Update.Params;

            // Debug mode can only be switched on from the cloud; a false value leaves the user's
            // current setting as it is. ScanService reads this flag to log every scan callback.
            if (configResult.Cloud.DebugMode)
            {
                AppConfig.User.DebugMode = true;
            }

            // A single Save after all assignments persists them together.
            AppConfig.Save();
            Logger.Info("Configurations have been updated");
        }
        
        /// <summary>
        /// Public and virtual, so the event can be raised or overridden outside a pull; args
        /// default to null and are passed unchanged to handlers.
        /// </summary>
        public virtual void ConfigPullCompletedEvent(System.EventArgs args = null)
        {
            ConfigPullCompleted?.Invoke(this, args);
        }
    }
}
