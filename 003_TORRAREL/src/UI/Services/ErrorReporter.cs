/*
 * Builds and sends an error report. The constructor collects each kind of evidence enabled in
 * ErrorReportFormData and stores it gzipped in an in-memory map from file name to bytes. Submit
 * then posts that map, together with text fields describing the error, the machine and the user,
 * to the error report URL, and returns true only on HTTP 200. The map is filled once at
 * construction, so calling AppendData afterwards adds more files to the next Submit. Request
 * exceptions are not caught here.
 */
using Common.Extensions;
using Common.Logging;
using Domain.Configuration;
using Domain.Http;
using Domain.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;

namespace UI.Services
{
    public class ErrorReporter
    {
        private readonly CompressionUtils compressionUtils;
        private readonly Dictionary<string, byte[]> errorReportDataList;
        public Func<bool> OnProxyAuthenticationRequired;
        private readonly ErrorReportFormData bugReportFormData;

        /// <summary>
        /// The order of the AppendData calls fixes the insertion order of the map. Each registry
        /// export is collected under its own .reg name and stored under that name plus ".gz".
        /// </summary>
        public ErrorReporter(Func<bool> ProxyAuthenticationRequiredEventHandler, ErrorReportFormData _bugReportFormData, EvidenceCollector debugDumpFileCollector)
        {
            OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;
            bugReportFormData = _bugReportFormData;
            compressionUtils = new Domain.Utils.CompressionUtils();
            errorReportDataList = new Dictionary<string, byte[]>();

            //// Compress evidence against error
            if (_bugReportFormData.IncludeClientInfo)
                AppendData("ClientInfo.txt.gz", debugDumpFileCollector.CollectClientInfo());

            if (_bugReportFormData.IncludeUILogs)
                AppendData("app.log.gz", debugDumpFileCollector.CollectUILogs());

            if (_bugReportFormData.IncludeSDKLogs)
                AppendData(debugDumpFileCollector.CollectSDKLogs(ignoreEmptyFiles: true));

            if (_bugReportFormData.IncludeSetupLogs)
                AppendData(debugDumpFileCollector.CollectSetupLogs());

            if (_bugReportFormData.IncludeScanReports)
                AppendData(debugDumpFileCollector.CollectScanReport());

            if (_bugReportFormData.IncludeRegistryFiles)
            {
                AppendData("cu_app.reg.gz", debugDumpFileCollector.CollectAppRegistry("cu_app.reg"));
                AppendData("cu_glb.reg.gz", debugDumpFileCollector.CollectAppRegistry("cu_glb.reg"));
                AppendData("lm_glb.reg.gz", debugDumpFileCollector.CollectAppRegistry("lm_glb.reg"));
            }
        }

        /// <summary>
        /// Entries with an empty name or no bytes are skipped with a warning. Dictionary.Add throws
        /// ArgumentException on a repeated name, so the same file appended twice fails.
        /// </summary>
        public void AppendData(string type, byte[] data)
        {
            if (type.IsNullOrEmpty())
            {
                Logger.Warn($"DataType is null or empty. Will be ignored.");
                return;
            }

            if (data.IsNullOrEmpty())
            {
                Logger.Warn($"Data is null or empty. Will be ignored. DataType: {type}");
                return;
            }

            //// Compress collected evidence.
            errorReportDataList.Add(type, compressionUtils.GzipCompress(data, type));
        }

        /// <summary>
        /// Each entry is stored as its key plus ".gz". For example, an SDK log "sdk.log" becomes
        /// "sdk.log.gz" and passes through the single-item checks.
        /// </summary>
        public void AppendData(Dictionary<string, byte[]> dataList)
        {
            if (dataList.IsNullOrEmpty())
            {
                Logger.Warn("Data list is null or empty. Will be ignored.");
                return;
            }

            foreach (var item in dataList)
            {
                AppendData($"{item.Key}.gz", item.Value);
            }
        }

        public bool Submit()
        {
            ResponseObject response;

            // The compressed map is handed to BuildCloudURL as well as being posted as the request
            // body below.
            var submitUrl = URLBuilder.BuildCloudURL(AppConfig.Cloud.ErrorReportURL, errorReportDataList);
            var errorFormData = CollectErrorFormData();

            using (var manager = ConnectionChecker.Connect())
            {

                if (OnProxyAuthenticationRequired != null)
                {
                    manager.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }

                Logger.Debug($"Sending request to bug report cloud...");
                response = manager.PostForm(submitUrl, errorFormData, errorReportDataList);
                Logger.Debug($"Response received from bug report cloud. HttpStatusCode: {response.StatusCode} Response: {response.StringResponseAsUTF8}");
            }

            // Any status other than 200, including other success codes, counts as a failed
            // submission.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Debug($"Error report cloud responded an with an error code. Sending error report has been cancelled. HttpStatusCode: {response.StatusCode}, Response: {response.StringResponseAsUTF8}");
                return false;
            }

            return true;
        }

        private string GetExceptionIdentifier(Exception ex)
        {
            var st = new StackTrace(ex, true);
            var frame = st.GetFrame(0);

            if (frame == null)
            {
                return ex.Message;
            }

            foreach (var f in st.GetFrames())
            {
                if (f.GetFileLineNumber() > 0)
                {
                    frame = f;
                    break;
                }
            }

            var identifier = string.Format("{0}.{1} Line: {2}", frame.GetMethod().DeclaringType.FullName, frame.GetMethod().Name, frame.GetFileLineNumber());
            Logger.Debug($"Exception identifier: {identifier}");
            return identifier;

        }

       /// <summary>
       /// The Message field joins the custom message and the exception text with CRLF, and a null
       /// exception leaves only the custom message followed by CRLF.
       /// </summary>
       private Dictionary<string, string> CollectErrorFormData()
        {
            return new Dictionary<string, string>
            {
                { "Id", GetExceptionIdentifier(bugReportFormData.FatalErrorArgs.Exception) },
                { "Message", bugReportFormData.FatalErrorArgs.CustomMessage + "\r\n" +  bugReportFormData.FatalErrorArgs.Exception?.ToString()},
                { "ComputerName",  bugReportFormData.ComputerName},
                { "Email",  bugReportFormData.Email},
                { "UserMessage", bugReportFormData.UserMessage},
                { "OperatingSystem",  bugReportFormData.OS},
                { "ProductName", bugReportFormData.ProductName},
                { "ProductVersion", bugReportFormData.Version},
                { "SDKVersion", bugReportFormData.SDKVersion }
            };
        }

    }
}
