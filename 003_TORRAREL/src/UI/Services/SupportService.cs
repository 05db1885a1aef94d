/*
 * The constructor builds the whole request. Through an EvidenceCollector it gathers the feedback
 * form, an optional user file, scan reports, client info, the UI and SDK logs and three registry
 * exports, gzipping each under a part name. Send derives form fields from that dictionary with
 * FormDataBuilder and posts both to the support URL, returning true only for 200 OK. Parts whose
 * data is null or empty are skipped, so a failed collection makes the request smaller instead of
 * failing it.
 */
using Common;
using Common.Extensions;
using Domain.Rebrands;
using Domain.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using Domain.Http;
using System.Net;
using Domain.Configuration;
using Common.Logging;
using System.IO;

namespace UI.Services
{
    /// <summary>
    /// Geri bildirim verisini, ek dosyayı, log ve rapor dosyalarını, istemci bilgisini ve
    /// registry exportlarını toplayarak destek servisine POST eder.
    /// </summary>
    public class SupportService
    {
        // Private properties
        private readonly CompressionUtils compressionUtils;
        private readonly EvidenceCollector debugDumpFileCollector;
        /// <summary>
        /// Maps each part name to its gzip bytes; a later write with the same name replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<string, byte[]> feedbackDataList;

        // Public properties
        public Func<bool> OnProxyAuthenticationRequired;

        /// <summary>
        /// Ctor. Constructs support service instance.
        /// </summary>
        /// <param name="ProxyAuthenticationRequiredEventHandler">Handler called when the proxy requires authentication.</param>
        /// <param name="feedbackData">The feedback form data.</param>
        /// <param name="scanReportCount">Number of latest scan reports to attach.</param>
        public SupportService(Func<bool> ProxyAuthenticationRequiredEventHandler, Dictionary<string, string> feedbackData, int scanReportCount = 0)
        {
            this.OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;

            this.debugDumpFileCollector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, global::Common.Constants.SDK.TracerPath, RebrandManager.Paths.ReportFilesDir);
            this.feedbackDataList = new Dictionary<string, byte[]>();
            this.compressionUtils = new CompressionUtils();

            // feedbackData must contain the key "afn", or the indexer throws KeyNotFoundException
            // out of the constructor; an empty value means no attachment.
            this.AttachFeedbackData(feedbackData);
            this.AttachFeedbackAttachment(feedbackData["afn"]);
            // scanReportCount defaults to 0 and is passed straight to CollectScanReport.
            this.AttachScanReports(scanReportCount);
            this.AttachClientInfo();
            this.AttachLogs();
            // Each CollectAppRegistry call inside reruns the full export before reading its file,
            // so the export runs three times.
            this.AttachRegistryExports();
        }

        /// <summary>
        /// Geri bildirim nesnesini cloud'a POST ederek geri bildirimi gönderir.
        /// </summary>
        public bool Send()
        {
            string url = AppConfig.Cloud.SupportURL;
            Dictionary<string, string> formData = FormDataBuilder.BuildFeedbackFormData(this.feedbackDataList);

            ResponseObject response;

            using (RequestManager connection = ConnectionChecker.Connect())
            {
                if (OnProxyAuthenticationRequired != null)
                {
                    connection.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }

                Logger.Debug("Sending request to feedback cloud...");
                // Posts the derived form fields together with the compressed parts.
                response = connection.PostForm(url, formData, this.feedbackDataList);
                Logger.Debug("Response received from feedback cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
            }

            // Any status other than 200 is logged as an error and reported as false.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Error("Feedback cloud responded with an error code. Sending feedback has been cancelled. HttpStatusCode: {0}, Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Feedbackına dosya eklemek isteyen kullanıcı için
        /// </summary>
        private void AttachFeedbackAttachment(string path)
        {
            if (path.IsNullOrEmpty()) return;

            try
            {
                // The part name is the file's bare name plus .gz, so C:\Temp\a.txt becomes
                // a.txt.gz. ReadFile returns null on failure, and AddDataToReport skips null.
                this.AddDataToReport(Path.GetFileName(path) + ".gz", this.debugDumpFileCollector.ReadFile(path));
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while adding attachment to feedback. Path {0}", path);
            }
        }
        private void AttachFeedbackData(Dictionary<string, string> feedbackData)
        {
            string feedbackFormdataJson = JsonConvert.SerializeObject(feedbackData);

            // Stored under "fb" with no .gz suffix, although it is compressed like every other
            // part.
            this.AddDataToReport("fb", Encoding.UTF8.GetBytes(feedbackFormdataJson));
        }
        private void AttachScanReports(int top)
        {
            // CollectScanReport keys get .gz appended, for example ScanReport1.txt.gz.
            this.AddDataToReport(this.debugDumpFileCollector.CollectScanReport(top));
        }
        private void AttachClientInfo()
        {
            this.AddDataToReport("ClientInfo.txt.gz", this.debugDumpFileCollector.CollectClientInfo());
        }
        private void AttachLogs()
        {
            this.AddDataToReport("app.log.gz", this.debugDumpFileCollector.CollectUILogs());

            // Passing false includes only the main SDK trace and leaves out the sibling .trace
            // files.
            this.AddDataToReport(this.debugDumpFileCollector.CollectSDKLogs(false, 1));
        }

        private void AttachRegistryExports()
        {
            this.AddDataToReport("cu_app.reg.gz", this.debugDumpFileCollector.CollectAppRegistry("cu_app.reg"));
            this.AddDataToReport("cu_glb.reg.gz", this.debugDumpFileCollector.CollectAppRegistry("cu_glb.reg"));
            this.AddDataToReport("lm_glb.reg.gz", this.debugDumpFileCollector.CollectAppRegistry("lm_glb.reg"));
        }

        /// <summary>
        /// Destekten gelen veriyi ve dosyaları Dictionary listeye ekler. Bu liste cloud requestinde kullanılır.
        /// </summary>
        /// <param name="type">Veri tipi</param>
        /// <param name="data">Veri</param>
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

            // The indexer overwrites an entry with the same name. GzipCompress receives null as
            // its second argument here, whereas FalsePositiveService passes the part name.
            feedbackDataList[type] = compressionUtils.GzipCompress(data, null);
        }
        private void AddDataToReport(Dictionary<string, byte[]> dataList)
        {
            // A null dictionary, as the collectors return on failure, or an empty one adds
            // nothing.
            if (dataList.IsNullOrEmpty())
            {
                Logger.Warn($"Data list is null or empty. Will be ignored.");
                return;
            }

            foreach (var item in dataList)
            {
                // Null values inside the dictionary are filtered out by the single-part overload.
                this.AddDataToReport(item.Key + ".gz", item.Value);
            }
        }
    }
}
