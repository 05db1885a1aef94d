/*
 * Builds and sends an error report. The constructor asks the EvidenceCollector for each file type
 * enabled in the form data and stores each non-empty result gzipped under a name ending in .gz.
 * Submit then builds the report URL from those attachments, posts the form fields from
 * CollectErrorFormData along with them, and reports success only for HTTP 200. The form data
 * object is kept, so its fatal error and user fields are read when the report is sent, not at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class ErrorReporter
    {
        private readonly CompressionUtils compressionUtils;
        private readonly Dictionary<string, byte[]> errorReportDataList;
        private readonly ErrorReportFormData bugReportFormData;
        /// <summary>
        /// Attached to the WebClient's ProxyAuthRequired event at submit time; it stays null when
        /// the constructor gets null.
        /// </summary>
        public Func<bool> OnProxyAuthenticationRequired;

        public ErrorReporter(Func<bool> ProxyAuthenticationRequiredEventHandler, ErrorReportFormData bugReportFormData, EvidenceCollector debugDumpFileCollector)
        {
            OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;
            this.bugReportFormData = bugReportFormData;
            compressionUtils = new CompressionUtils();
            errorReportDataList = new Dictionary<string, byte[]>();

            if (bugReportFormData.IncludeClientInfo)
                AppendData("ClientInfo.txt.gz", debugDumpFileCollector.CollectClientInfo());
            if (bugReportFormData.IncludeUILogs)
                AppendData("app.log.gz", debugDumpFileCollector.CollectUILogs());
            // Collectors that return several files go through the dictionary overload, which adds
            // .gz to each name.
            if (bugReportFormData.IncludeSDKLogs)
                AppendData(debugDumpFileCollector.CollectSDKLogs(true, 1));
            if (bugReportFormData.IncludeSetupLogs)
                AppendData(debugDumpFileCollector.CollectSetupLogs(1));
            if (bugReportFormData.IncludeScanReports)
                AppendData(debugDumpFileCollector.CollectScanReport(1));            
            if (bugReportFormData.IncludeRegistryFiles)
            {
                // Both registry exports are named here, so they are stored as lm_app.reg.gz and
                // lm_sdk.reg.gz.
                AppendData("lm_app.reg.gz", debugDumpFileCollector.CollectAppRegistry("lm_app.reg"));
                AppendData("lm_sdk.reg.gz", debugDumpFileCollector.CollectAppRegistry("lm_sdk.reg"));
            }
        }

        /// <summary>
        /// A null or empty name or data is skipped with a warning; a name already stored makes
        /// Dictionary.Add throw ArgumentException.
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

            errorReportDataList.Add(type, compressionUtils.GzipCompress(data, type));
        }

        public void AppendData(Dictionary<string, byte[]> dataList)
        {
            if (dataList.IsNullOrEmpty())
            {
                Logger.Warn("Data list is null or empty. Will be ignored.");
                return;
            }

            foreach (var kvp in dataList)
            {
                AppendData(kvp.Key + ".gz", kvp.Value);
            }
        }

        /// <summary>
        /// Exceptions from connecting or posting are not caught here and reach the caller; any
        /// status other than 200 OK is logged and returns false.
        /// </summary>
        public bool Submit()
        {
            var errorReportURL = URLBuilder.BuildCloudURL(Registry.App.Cloud.ErrorReportURL, errorReportDataList);
            var httpPostData = CollectErrorFormData();

            HttpResponse httpResponse;

            using (WebClient httpClient = ConnectionChecker.Connect())
            {
                if (OnProxyAuthenticationRequired != null)
                {
                    httpClient.ProxyAuthRequired += OnProxyAuthenticationRequired;
                }

                Logger.Debug("Sending request to bug report cloud...");

                httpResponse = httpClient.PostForm(errorReportURL, httpPostData, errorReportDataList);

                Logger.Debug("Response received from bug report cloud. HttpStatusCode: {0} Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);
            }

            if (httpResponse.StatusCode != System.Net.HttpStatusCode.OK)
            {
                Logger.Debug("Error report cloud responded an with an error code. Sending error report has been cancelled. HttpStatusCode: {0}, Response: {1}", httpResponse.StatusCode, httpResponse.StringResponseAsUTF8);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the type, method and line of the first stack frame that has a source line
        /// number, or of the top frame when none has one. Example: with no line information
        /// anywhere, the top frame is used and the text ends in Line: 0. A trace with no frames
        /// returns the exception message instead.
        /// </summary>
        private string GetExceptionIdentifier(Exception ex)
        {
            var trace = new StackTrace(ex, true);
            var frame = trace.GetFrame(0);

            if (frame == null)
                return ex.Message;

            foreach (StackFrame fr in trace.GetFrames())
            {
                if (fr.GetFileLineNumber() > 0)
                {
                    frame = fr;
                    break;
                }
            }

            var methodSignature = $"{frame.GetMethod().DeclaringType.FullName}.{frame.GetMethod().Name} Line: {frame.GetFileLineNumber()}";

            Logger.Debug("Exception identifier: {0}", methodSignature);

            return methodSignature;
        }

        private Dictionary<string, string> CollectErrorFormData()
        {
            // Message joins the custom message and the exception text with CRLF; a null exception
            // leaves the custom message followed by a line break.
            return new Dictionary<string, string>()
                {
                    { "Id", GetExceptionIdentifier(bugReportFormData.FatalErrorArgs.Exception)},
                    { "Message", bugReportFormData.FatalErrorArgs.CustomMessage + "\r\n" + bugReportFormData.FatalErrorArgs.Exception?.ToString()},
                    { "ComputerName", bugReportFormData.ComputerName},
                    { "Email", bugReportFormData.Email},
                    { "UserMessage", bugReportFormData.UserMessage},
                    { "OperatingSystem", bugReportFormData.OS},
                    { "ProductName", bugReportFormData.ProductName},
                    { "ProductVersion", bugReportFormData.Version },
                    { "SDKVersion", bugReportFormData.SDKVersion }
                };
        }
    }
}
