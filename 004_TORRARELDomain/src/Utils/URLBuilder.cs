using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.License;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Extensions;

namespace TORRAREL.Domain.Utils
{
    using Utils = TORRAREL.Shared.Helpers.Utils;

    /// <summary>
    /// Builds cloud request URLs: a base address with the client's identity in its query, and
    /// the Add… methods that append one more query value each.
    /// </summary>
    public static class URLBuilder
    {
        /// <summary>
        /// The address with the client's identity; when parts to post are given, also the MD5 of
        /// their bytes in order, so the server can check what it receives.
        /// </summary>
        public static string BuildCloudURL(string url, Dictionary<string, byte[]> dataList)
        {
            var cloudUrl = BuildCloudQueryUrl(url);

            if (dataList.IsNullOrEmpty())
                return cloudUrl;

            return AddQueryParam(cloudUrl, "md5", MD5Utils.ComputeMD5(dataList.Values.SelectMany(d => d).ToArray()));
        }

        /// <summary>
        /// The address with cuid, partnerId and productId; throws MissingCUIDException without a
        /// CUID.
        /// </summary>
        public static string BuildCloudQueryUrl(string url)
        {
            url = AddQueryParam(url, "cuid", Registry.SDK.CUID);
            url = AddQueryParam(url, "partnerId", Registry.SDK.PartnerId.ToString(CultureInfo.InvariantCulture));
            return AddQueryParam(url, "productId", Registry.SDK.ProductId.ToString(CultureInfo.InvariantCulture));
        }

        public static string BuildCloudTelemetryProviderURL(string url) => BuildCloudQueryUrl(url);

        /// <summary>
        /// Appends name=value, escaped; a null value is sent empty.
        /// </summary>
        public static string AddQueryParam(string url, string name, string value)
        {
            url = url ?? string.Empty;

            return url + (url.Contains("?") ? "&" : "?") + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? string.Empty);
        }

        public static string AddVersionString(string url) => AddQueryParam(url, "version", Utils.GetVersionString());

        public static string AddIsPremium(string url) => AddQueryParam(url, "isPremium", ToQueryValue(Registry.SDK.IsPremium));

        /// <summary>
        /// Portable when the program does not run from a Program Files folder.
        /// </summary>
        public static string AddIsPortable(string url)
        {
            var isInstalled = new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 }
                .Select(Environment.GetFolderPath)
                .Any(p => p.IsNotNullOrEmpty() && App.BaseDirectoryPath.StartsWith(p, StringComparison.OrdinalIgnoreCase));

            return AddQueryParam(url, "isPortable", ToQueryValue(!isInstalled));
        }

        public static string AddIsBeta(string url) => AddQueryParam(url, "isBeta", ToQueryValue(Registry.SDK.IsBeta));

        public static string AddIsLicensed(string url) => AddQueryParam(url, "isLicensed", ToQueryValue(!Registry.App.License.IsTrial));

        public static string AddLicense(string url) => AddQueryParam(url, "license", Registry.App.License.Key);

        public static string AddLicenseRemaining(string url) => AddQueryParam(url, "licenseRemaining", Registry.App.License.RemainingDays?.ToString(CultureInfo.InvariantCulture));

        public static string AddOS(string url) => AddQueryParam(url, "os", Utils.GetOSVersion());

        public static string AddActivationKey(string url, string activationKey) => AddQueryParam(url, "activationKey", activationKey);

        public static string AddLicenseType(string url) => AddQueryParam(url, "licenseType", Registry.App.License.Type.ToString(CultureInfo.InvariantCulture));

        public static string AddLicenseExpirationDate(string url) => AddQueryParam(url, "expirationDate", Registry.App.License.ExpirationDateTicks?.ToString(CultureInfo.InvariantCulture));

        public static string AddPurchaseType(string url, PurchaseType purchaseType) => AddQueryParam(url, "purchaseType", ((int)purchaseType).ToString(CultureInfo.InvariantCulture));

        public static string AddLicenseActionBy(string url, LicenseActInitiator actionBy) => AddQueryParam(url, "actionBy", ((int)actionBy).ToString(CultureInfo.InvariantCulture));

        private static string ToQueryValue(bool value) => value ? "1" : "0";
    }
}
