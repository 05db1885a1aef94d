/*
 * Packs a false positive report into gzip-compressed named parts and posts them to the cloud in
 * one request. The constructor serializes the reported objects to JSON under the key "fp" and adds
 * the collected client information. Callers may add more parts through AppendData before calling
 * Submit. Submit builds the request URL and the form body from the same dictionary of parts, so
 * every AppendData call has to come before Submit.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class FalsePositiveService
    {
        #region Public Delegates

        /// <summary>
        /// Proxy Authentication Request Event Func Delegate
        /// </summary>
        /// <returns>
        /// Returns true if proxy credentials are valid and false otherwise
        /// </returns>
        public Func<bool> OnProxyAuthenticationRequired;

        #endregion Public Delegates

        private readonly CompressionUtils compressionUtils;
        /// <summary>
        /// Maps each part name to its compressed bytes. The keys are unique, and the whole
        /// dictionary is handed to URLBuilder and to PostForm.
        /// </summary>
        private readonly Dictionary<string, byte[]> dataList;

        public FalsePositiveService(Func<bool> ProxyAuthenticationRequiredEventHandler, List<FalsePositiveObject> fpReportObjects)
        {
            // If the caller passes null, combining it with the null field leaves the delegate
            // null, and Submit then skips the proxy subscription.
            OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;
            var evidenceCollector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath,
                                                          RebrandManager.Paths.LogFilePath,
                                                          Sdk.TracerPath,
                                                          RebrandManager.Paths.ReportFilesDir);
            this.compressionUtils = new CompressionUtils();
            this.dataList = new Dictionary<string, byte[]>();

            // An empty list serializes to "[]", which is not empty, so the "fp" part is always
            // added even when nothing was reported.
            string serializedFpData = JsonConvert.SerializeObject(fpReportObjects);
            this.AppendData("fp", Encoding.UTF8.GetBytes(serializedFpData));

            // If the collector returns null or an empty array, AppendData logs a warning and the
            // report goes out without this part.
            this.AppendData("ClientInfo.txt.gz", evidenceCollector.CollectClientInfo());
        }

        /// <summary>
        /// Compresses the data and stores it under the given name; calls with a blank name or no
        /// data are logged and dropped.
        /// </summary>
        public void AppendData(string type, byte[] data)
        {
            if (type.IsNullOrEmpty())
            {
                Logger.Warn("DataType is null or empty. Will be ignored.");
                return;
            }

            if (data.IsNullOrEmpty())
            {
                Logger.Warn("Data is null or empty. Will be ignored. DataType: {0}", type);
                return;
            }

            // Dictionary.Add throws ArgumentException on a duplicate key, so appending "fp" or
            // "ClientInfo.txt.gz" a second time fails instead of replacing the part.
            this.dataList.Add(type, this.compressionUtils.GzipCompress(data, type));
        }

        public bool Submit()
        {
            HttpResponse httpResponse;
            // The URL is built from the part dictionary before any connection is opened, so it
            // reflects exactly the parts that will be posted.
            string url = URLBuilder.BuildCloudURL(Registry.App.Cloud.FalsePositiveBaseURL, this.dataList);
            using (var cloudHttpClient = ConnectionChecker.Connect())
            {
                if (this.OnProxyAuthenticationRequired != null)
                    cloudHttpClient.ProxyAuthRequired += this.OnProxyAuthenticationRequired;

                Logger.Debug("Sending false positive report to cloud... Url: {0}", url);
                // No plain form fields are sent; all content travels as the compressed parts.
                // Exceptions from Connect or PostForm are not caught here and reach the caller.
                httpResponse = cloudHttpClient.PostForm(url, new Dictionary<string, string>(), this.dataList);
                Logger.Debug("Response received from false positive report cloud. HttpStatusCode: {0} Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);
            }

            // Only 200 counts as success; any other status, such as 204, returns false.
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                Logger.Debug("False positive report cloud responded an with an error code. Sending error report has been cancelled. HttpStatusCode: {0}, Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// One reported item, serialized to JSON with its property names as keys inside the "fp" part.
    /// </summary>
    public class FalsePositiveObject
    {
        public string ObjectPath { get; set; }

        public string MD5 { get; set; }

        public string Detection { get; set; }

        public string Publisher { get; set; }

        public long Size { get; set; }

        public string FPSource { get; set; }
    }
}
