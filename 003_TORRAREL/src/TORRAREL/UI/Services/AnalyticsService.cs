using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using HttpClient = TORRAREL.Domain.Http.HttpClient;
using SdkConfig = TORRAREL.Domain.Config.Registry.SDK;

namespace TORRAREL.UI.Services
{
    /// <summary>
    ///     Service for sending analytics events to PostHog
    /// </summary>
    public class AnalyticsService
    {
        /// <summary>
        /// Lazy gives one shared instance created on first use. The public constructor still allows
        /// separate instances with an injected client or id.
        /// </summary>
        private static readonly Lazy<AnalyticsService> _instance = new Lazy<AnalyticsService>(() => new AnalyticsService());
        
        private readonly string _apiKey = "<POSTHOG_API_KEY>";
        private readonly string _apiHost = Environment.GetEnvironmentVariable("TORRAREL_ANALYTICS_URL") ?? "https://us.i.posthog.com/i/v0/e/";
 
        private readonly HttpClient _httpClient;
        private readonly string _distinctId;

        public AnalyticsService(HttpClient httpClient = null, string distinctId = null)
        {
            _httpClient = httpClient ?? new HttpClient();
            // An injected client also gets this handler, once for every instance built on it.
            _httpClient.ProxyAuthRequired += OnProxyAuthRequired;
            _distinctId = distinctId ?? GetDistinctId();
        }

        public static AnalyticsService GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        ///     Send an analytics event asynchronously
        /// </summary>
        /// <param name="eventName">Name of the event</param>
        /// <param name="properties">Optional properties to include with the event</param>
        public async Task SendEventAsync(string eventName, object properties = null)
        {
            try
            {
                // Anonymous member names become the JSON keys; @event serializes as "event".
                var postData = new
                {
                    api_key = _apiKey,
                    @event = eventName,
                    distinct_id = _distinctId,
                    properties = MergeProperties(properties)
                };

                var jsonContent = JsonConvert.SerializeObject(postData);
                
                // Only exceptions count as failure; a non-success status is just logged. Errors
                // are never rethrown, so awaiting callers do not fail.
                var response = await _httpClient.PostJSONAsync(_apiHost, jsonContent);

                Logger.Debug("Sending analytics event - '{0}'. Status: {1}", eventName, response.StatusCode);
            }
            catch (Exception ex)
            {
                Logger.ErrorAndSend(ex, "Failed to send PostHog event - '{0}'", eventName);
            }
        }
        
        /// <summary>
        ///     Merge custom properties with default TORRAREL properties
        /// </summary>
        private Dictionary<string, object> MergeProperties(object customProps)
        {
            // Defaults sent with every event. Custom keys with the same name replace them; for
            // example, app_version = "x" overrides the version string.
            var properties = new Dictionary<string, object>
            {
                {"$screen_name", "Watchdog Anti-Malware v" + Utils.GetVersionString()},
                {"$lib", "app"},
                {"product_id", SdkConfig.ProductId.ToString()},
                {"partner_id", SdkConfig.PartnerId.ToString()},
                {"app_version", Utils.GetVersionString()},
                {"sdk_version", Utils.GetSDKVersionString()},
                {"user_name", Environment.MachineName + "\\" + Environment.UserName},
                {"user_email", Registry.App.User.Email}
            };

            if (customProps != null)
            {
                // Convert custom properties object to dictionary
                var customDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    JsonConvert.SerializeObject(customProps));
                
                if (customDict != null)
                {
                    foreach (var kvp in customDict)
                    {
                        properties[kvp.Key] = kvp.Value;
                    }
                }
            }

            return properties;
        }

        /// <summary>
        ///     Get stable distinct_id based on machine identifier
        /// </summary>
        private string GetDistinctId()
        {
            try
            {
                return SdkConfig.CUID;
            }
            catch
            {
                // Fallback to machine name + username
                return Environment.MachineName + "\\" + Environment.UserName;
            }
        }

        /// <summary>
        ///     Handle proxy authentication requirement
        /// </summary>
        /// <returns>True if authentication was successful</returns>
        private static bool OnProxyAuthRequired()
        {
            // Runs TORRAREL.exe /PROXY. It fails only if the process cannot run or exits with code 1;
            // any other code, such as 0 or 2, counts as success.
            if (!Utils.RunProcess("TORRAREL.exe", "/PROXY", out var code) || code == 1)
            {
                Logger.Debug("OnProxyAuthenticationRequired failed. ExitCode: {0}", code);
                return false;
            }

            Logger.Debug("OnProxyAuthenticationRequired succeeded. ExitCode: {0}", code);

            return true;
        }
    }
}
