using System;
using TORRAREL.SDK;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Models;

namespace TORRAREL.UI.Services
{
    /// <summary>
    /// Maps user-visible scan settings to native <see cref="SDK_SETTINGS"/>.
    /// </summary>
    public static class ScanSdkSettingsBuilder
    {
        /// <param name="hashUrl">Non-empty overrides the default hash endpoint.</param>
        /// <param name="fileUrl">Non-empty overrides the default file upload endpoint.</param>
        /// <param name="falsePositiveUrl">Non-empty overrides the default FP report endpoint.</param>
        /// <param name="maxFileScanSize">If null or empty, SDK keeps its default for this field.</param>
        /// <param name="maxHashPerRequest">If null, SDK keeps its default.</param>
        /// <param name="maxConcurrentUpload">If null, SDK keeps its default.</param>
        /// <param name="proxyUserName">When non-empty, applies manual proxy credentials; otherwise optional system proxy from <paramref name="systemProxySettings"/>.</param>
        /// <param name="systemProxySettings">Used only when <paramref name="proxyUserName"/> is empty.</param>
        public static SDK_SETTINGS Build(
            string hashUrl,
            string fileUrl,
            string falsePositiveUrl,
            string maxFileScanSize,
            int? maxHashPerRequest,
            int? maxConcurrentUpload,
            string proxyUserName,
            string proxyPassword,
            ProxySettings systemProxySettings = null)
        {
            // Zero-initialized structs leave every field unset, so the SDK keeps its defaults for
            // any field not assigned below.
            var settings = new SDK_SETTINGS();
            ENDPOINTS endpoints = default;
            NETWORK_SETTINGS network = default;

            if (hashUrl.IsNotNullOrEmpty())
                endpoints.HashURL = hashUrl;

            if (fileUrl.IsNotNullOrEmpty())
                endpoints.FileURL = fileUrl;

            if (falsePositiveUrl.IsNotNullOrEmpty())
                endpoints.FPReportURL = falsePositiveUrl;

            if (maxFileScanSize.IsNotNullOrEmpty())
                network.MaxFileScanSize = Convert.ToUInt32(maxFileScanSize);

            if (maxHashPerRequest.HasValue)
                network.MaxHashPerRequest = Convert.ToUInt32(maxHashPerRequest.Value);

            if (maxConcurrentUpload.HasValue)
                network.MaxConcurrentUpload = Convert.ToUInt32(maxConcurrentUpload.Value);

            // Manual credentials take priority and apply no server or port. The system proxy's
            // server, port and credentials are used only when no user name is given.
            if (proxyUserName.IsNotNullOrEmpty())
            {
                network.ProxyUserName = proxyUserName;
                if (proxyPassword.IsNotNullOrEmpty())
                    network.ProxyPassword = proxyPassword;
            }
            else if (systemProxySettings != null)
            {
                network.ProxyPassword = systemProxySettings.Password;
                network.ProxyUserName = systemProxySettings.UserName;
                network.ProxyServer = systemProxySettings.Server;
                // An unchecked cast, so a negative port wraps to a large uint.
                network.ProxyPort = (uint)systemProxySettings.Port;
            }

            // The structs are copied into settings only after they are filled, so assign them
            // last.
            settings.Endpoints = endpoints;
            settings.Network = network;
            return settings;
        }
    }
}
