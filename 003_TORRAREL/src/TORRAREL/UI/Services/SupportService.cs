using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class SupportService
    {
        private readonly CompressionUtils compressionUtils;
        private readonly EvidenceCollector debugDumpFileCollector;
        private readonly Dictionary<string, byte[]> feedbackDataList;

        public Func<bool> OnProxyAuthenticationRequired;
        
        public SupportService(Func<bool> ProxyAuthenticationRequiredEventHandler, Dictionary<string, string> feedbackData, int scanReportCount = 0)
        {
            this.OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;
            this.debugDumpFileCollector = new EvidenceCollector(Domain.Rebrands.RebrandManager.Paths.LocalAppDataPath, Domain.Rebrands.RebrandManager.Paths.LogFilePath, Shared.Constants.Sdk.TracerPath, Domain.Rebrands.RebrandManager.Paths.ReportFilesDir);

            this.feedbackDataList = new Dictionary<string, byte[]>();
            this.compressionUtils = new CompressionUtils();

            // Feedback Data
            AttachFeedbackData(feedbackData);
            AttachFeedbackAttachment(feedbackData["afn"]);
            AttachScanReports(scanReportCount);
            AttachClientInfo();
            AttachLogs();
            AttachRegistryExports();
        }

        public bool Send()
        {
            HttpResponse response;
            string supportUrl = Registry.App.Cloud.SupportURL;
            var requestData = FormDataBuilder.BuildFeedbackFormData(this.feedbackDataList);

            using (var apiClient = ConnectionChecker.Connect())
            {
                if (OnProxyAuthenticationRequired != null)
                {
                    apiClient.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }

                Logger.Debug("Sending request to feedback cloud...");
                response = apiClient.PostForm(supportUrl, requestData, this.feedbackDataList);
                Logger.Debug("Response received from feedback cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
            }

            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Error("Feedback cloud responded with an error code. Sending feedback has been cancelled. HttpStatusCode: {0}, Response: {1}", response.StatusCode, response.StringResponseAsUTF8);

                return false;
            }

            return true;
        }

        private void AttachFeedbackAttachment(string path)
        {
            if (path.IsNullOrEmpty())
            {
                return;
            }
            try
            {
                AddDataToReport(Path.GetFileName(path) + ".gz", this.debugDumpFileCollector.ReadFile(path));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while adding attachment to feedback. Path {0}", path);
            }
        }

        private void AttachFeedbackData(Dictionary<string, string> feedbackData)
        {
            var data = JsonConvert.SerializeObject(feedbackData);
            AddDataToReport("fb", Encoding.UTF8.GetBytes(data));
        }

        private void AttachScanReports(int top)
        {
            AddDataToReport(this.debugDumpFileCollector.CollectScanReport(top));
        }

        private void AttachClientInfo()
        {
            AddDataToReport("ClientInfo.txt.gz", this.debugDumpFileCollector.CollectClientInfo());
        }


        private void AttachLogs()
        {
            AddDataToReport("app.log.gz", this.debugDumpFileCollector.CollectUILogs());
            AddDataToReport(this.debugDumpFileCollector.CollectSDKLogs(false, 1));
        }

        private void AttachRegistryExports()
        {
            AddDataToReport("lm_app.reg.gz", this.debugDumpFileCollector.CollectAppRegistry("lm_app.reg"));
            AddDataToReport("lm_sdk.reg.gz", this.debugDumpFileCollector.CollectAppRegistry("lm_sdk.reg"));
        }

        private void AddDataToReport(string type, byte[] data)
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

            this.feedbackDataList[type] = this.compressionUtils.GzipCompress(data, null);
        }

        private void AddDataToReport(Dictionary<string, byte[]> dataList)
        {
            if (dataList.IsNullOrEmpty())
            {
                Logger.Warn("Data list is null or empty. Will be ignored.");
                return;
            }

            foreach (var data in dataList)
            {
                AddDataToReport(data.Key + ".gz", data.Value);
            }
        }
    }
}
