/*
 * Builds a false-positive report as a set of gzip-compressed named parts and posts them to the
 * configured cloud endpoint. The parts are the serialized FalsePositiveObject list under "fp" and
 * the client-info JSON. The constructor collects and compresses both, AppendData can add more
 * parts before Submit, and Submit sends the accumulated dictionary on each call.
 */
using Common;
using Common.Extensions;
using Domain.Http;
using Domain.Rebrands;
using Domain.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using Domain.Configuration;
using Common.Logging;
using System.Net;

namespace UI.Services
{
    public class FalsePositiveService
    {
        /// <summary>
        /// Submit passes this handler on to the connection's ProxyAuthRequired event; it stays null
        /// when the constructor received null.
        /// </summary>
        public Func<bool> OnProxyAuthenticationRequired;

        private readonly CompressionUtils compressionUtils;
        /// <summary>
        /// Maps each part name to its compressed bytes and is used both to build the URL and as the
        /// posted files.
        /// </summary>
        private readonly Dictionary<string, byte[]> dataList;

        public FalsePositiveService(Func<bool> ProxyAuthenticationRequiredEventHandler, List<FalsePositiveObject> fpReportObjects)
        {
            this.OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;

            // The collector is used only here, for the client info, and is not kept.
            EvidenceCollector clientInfoCollector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, global::Common.Constants.SDK.TracerPath, RebrandManager.Paths.ReportFilesDir);
            compressionUtils = new CompressionUtils();
            dataList = new Dictionary<string, byte[]>();

            string fpReportJson = JsonConvert.SerializeObject(fpReportObjects);
            this.AppendData("fp", Encoding.UTF8.GetBytes(fpReportJson));
            this.AppendData("ClientInfo.txt.gz", clientInfoCollector.CollectClientInfo());
        }

        public void AppendData(string type, byte[] data)
        {
            // Null or empty names and data are skipped with a warning. A name already present
            // makes Dictionary.Add throw, whereas SupportService overwrites.
            if (type.IsNullOrEmpty())
                Logger.Warn("DataType is null or empty. Will be ignored.");
            else if (data.IsNullOrEmpty())
            {
                Logger.Warn("Data is null or empty. Will be ignored. DataType: {0}", type);
            }
            else
            {
                dataList.Add(type, compressionUtils.GzipCompress(data, type));
            }
        }

        public bool Submit()
        {
            string baseURL = AppConfig.Cloud.FalsePositiveBaseURL;
            // URLBuilder receives the parts dictionary as well as the base URL.
            string url = URLBuilder.BuildCloudURL(baseURL, dataList);
            ResponseObject response;

            using (RequestManager connection = ConnectionChecker.Connect())
            {
                if (OnProxyAuthenticationRequired != null)
                {
                    connection.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }

                Logger.Debug("Sending false positive report to cloud... Url: {0}", url);
                // No form fields are sent; all content travels as the compressed parts.
                response = connection.PostForm(url, new Dictionary<string, string>(), dataList);
                Logger.Debug("Response received from false positive report cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
            }

            // Only 200 OK counts as success; any other status, including other 2xx codes, returns
            // false.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Debug("False positive report cloud responded an with an error code. Sending error report has been cancelled. HttpStatusCode: {0}, Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                return false;
            }

            return true;
        }
    }

    public class FalsePositiveObject
    {
        #region properties
        public string ObjectPath { get; set; }
        public string MD5 { get; set; }
        public string Detection { get; set; }
        public string Publisher { get; set; }
        public uint Size { get; set; }
        public string FPSource { get; set; }
        #endregion
    }
}
