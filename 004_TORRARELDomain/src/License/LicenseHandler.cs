using System;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;
using Newtonsoft.Json;

namespace TORRAREL.Domain.License
{
    /// <summary>
    /// Asks the licence server about a key and raises LicenseCheckCompleted with the result.
    /// </summary>
    public class LicenseHandler
    {
        public event EventHandler<LicenseCheckResultArgs> LicenseCheckCompleted;

        /// <summary>
        /// Event that is used when PROXY authentication is required.
        /// </summary>
        public Func<bool> OnProxyAuthenticationRequired;

        /// <summary>
        /// Checks for validation of license.
        /// </summary>
        /// <param name="licenseKey"> (Optional) The license key. </param>
        /// <param name="purchaseType"> (Optional) to set license date as lifetime in license manager </param>
        /// <param name="actionBy"> (Optional) Track by who license activated - user or client</param>
        /// <returns> <c>true</c> if the license is checked successfully; otherwise, <c>false</c>.</returns>
        public bool CheckLicense(string licenseKey = null,
            PurchaseType purchaseType = PurchaseType.None,
            LicenseActInitiator actionBy = LicenseActInitiator.None)
        {
            Logger.Info("License check is starting...");

            // The query parameters are appended in this order to the licence manager URL taken
            // from the cloud config.
            string licenseCheckUrl = URLBuilder.BuildCloudQueryUrl(Registry.App.Cloud.LicenceManagerURL);

            // A null key is passed as is; how it is handled is up to URLBuilder.
            licenseCheckUrl = URLBuilder.AddActivationKey(licenseCheckUrl, licenseKey);
            licenseCheckUrl = URLBuilder.AddLicenseType(licenseCheckUrl);
            licenseCheckUrl = URLBuilder.AddLicenseExpirationDate(licenseCheckUrl);
            licenseCheckUrl = URLBuilder.AddPurchaseType(licenseCheckUrl, purchaseType);                                    
            licenseCheckUrl = URLBuilder.AddLicenseActionBy(licenseCheckUrl, actionBy);
            
            // The whole URL is logged, including the activation key.
            Logger.Info("License check URL: {0}", licenseCheckUrl);
            var licenseCheckResult = SendLicenseCheckRequest(licenseCheckUrl);
            // On a non-success status the event still fires, with IsSucessful false and no
            // LicenseResult.
            if (!licenseCheckResult.IsSuccessStatusCode)
            {
                Logger.Error("License check request failed. Url: {0} StatusCode: {1} Response: {2}", licenseCheckUrl, licenseCheckResult.StatusCode, licenseCheckResult.StringResponseAsUTF8);

                OnLicenseCheckCompleted(new LicenseCheckResultArgs()
                {
                    ActionBy = actionBy,
                    IsSucessful = false,
                });

                return false;
            }

            // Deserialize returns null on bad JSON. The event then reports success with a null
            // LicenseResult, and the method returns true.
            LicenseInfo check = Deserialize(licenseCheckResult.StringResponseAsUTF8);
            OnLicenseCheckCompleted(
                new LicenseCheckResultArgs()
                {
                    IsSucessful = true,
                    ActionBy = actionBy,
                    LicenseResult = check
                });

            return true;
        }

        /// <summary>
        /// Sends the license check request and returns the result
        /// </summary>
        /// <param name="checkUrl">The check URL.</param>
        /// <returns></returns>
        private HttpResponse SendLicenseCheckRequest(string checkUrl)
        {
            HttpResponse response;
            // A new client per request, disposed once the response is read.
            using (var wc = new WebClient())
            {
                if (OnProxyAuthenticationRequired != null)
                {
                    // Passes the proxy-credential prompt to the client when a caller has set one.
                    wc.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }
                
                Logger.Debug("Sending license check request...");
                response = wc.GetData(checkUrl);

                Logger.Debug("License check response received. HttpStatusCode: {0}" +
                    "ResponseAsString: {1}", response.StatusCode, response.StringResponseAsUTF8);
            }
            return response;
        }

        /// <summary>
        /// Deserializes the specified license result.
        /// </summary>
        /// <param name="licenseResult">The license result.</param>
        private LicenseInfo Deserialize(string licenseResult)
        {
            // Errors are logged and turned into null rather than thrown.
            try
            {
                return JsonConvert.DeserializeObject<Models.LicenseInfo>(licenseResult);
            }
            catch (Exception ex)
            {
                Logger.Error("Can not deserialize license result. Result: {0}, Error: {1}", licenseResult, ex.TraceDetailedInformation());
                return null;
            }            
        }

        protected virtual void OnLicenseCheckCompleted(LicenseCheckResultArgs args)
        {
            LicenseCheckCompleted?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Result of one licence check. LicenseResult is set only when the request succeeded.
    /// </summary>
    public class LicenseCheckResultArgs : EventArgs
    {
        public bool IsSucessful { get; set; }

        /// <summary>
        /// Tracking param for license check and write report. Can be NULL, User
        /// </summary>
        public LicenseActInitiator ActionBy { get; set; }

        public LicenseInfo LicenseResult { get; set; }
    }



}
