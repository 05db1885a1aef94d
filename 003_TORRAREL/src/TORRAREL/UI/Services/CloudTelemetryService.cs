/*
 * Sends four kinds of usage reports to one cloud statistics endpoint. Every method builds the same
 * URL: the base stats address, a reportType number from ReportType, then version, premium,
 * portable, beta, licensing and OS query parameters. Installation and uninstallation reports are
 * plain GET requests. Scan and realtime reports serialize a model to JSON, gzip it and post it as
 * a single form file. Each request uses a new WebClient from ConnectionChecker.Connect, wired to
 * the constructor's proxy credential callback. Any exception is logged and swallowed, so callers
 * get no result or error back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    internal class CloudTelemetryService
    {
        /// <summary>
        /// Given to each WebClient's ProxyAuthRequired event. It stays null when the constructor
        /// receives null, and then no handler is attached.
        /// </summary>
        private readonly Func<bool> onProxyAuthRequired;

        public CloudTelemetryService(Func<bool> ProxyAuthRequiredEventHandler)
        {
            onProxyAuthRequired += ProxyAuthRequiredEventHandler;
        }

        public void SendInstallationStats()
        {
            var statsURL = URLBuilder.BuildCloudTelemetryProviderURL(Registry.App.Cloud.GenericStatsURL);
            // The enum is sent as its integer value, so the query holds reportType=<number>, not
            // the member name.
            statsURL = URLBuilder.AddQueryParam(statsURL, "reportType", ((int)ReportType.InstallationReport).ToString());

            // Each builder call returns the extended URL, which is reassigned before the next
            // call; the parameters are added in this order.
            statsURL = URLBuilder.AddVersionString(statsURL);
            statsURL = URLBuilder.AddIsPremium(statsURL);
            statsURL = URLBuilder.AddIsPortable(statsURL);
            statsURL = URLBuilder.AddIsBeta(statsURL);
            statsURL = URLBuilder.AddIsLicensed(statsURL);
            statsURL = URLBuilder.AddLicense(statsURL);
            statsURL = URLBuilder.AddLicenseRemaining(statsURL);
            statsURL = URLBuilder.AddOS(statsURL);

            try
            {
                // The client is disposed whether the request finishes or throws. The handler is
                // attached before the request, so a proxy challenge during it can be answered.
                using (WebClient httpClient = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        httpClient.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug("Sending installation stats to cloud... Url: {0}", statsURL);
                    // A non-success status is only logged; it is neither retried nor raised as an
                    // error.
                    HttpResponse response = httpClient.GetData(statsURL);
                    Logger.Debug("Response received from installation stats cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                }
            }
            catch (Exception ex)
            {
                // Connection, proxy and request failures all end here, and the method returns
                // normally after logging.
                Logger.Error(ex, "An error occured while sending installation statistics");
            }
        }

        public void SendUninstallationStats()
        {
            var statsURL = URLBuilder.BuildCloudTelemetryProviderURL(Registry.App.Cloud.GenericStatsURL);
            // The only difference from the installation report is the reportType value.
            statsURL = URLBuilder.AddQueryParam(statsURL, "reportType", ((int)ReportType.UninstallationReport).ToString());

            statsURL = URLBuilder.AddVersionString(statsURL);
            statsURL = URLBuilder.AddIsPremium(statsURL);
            statsURL = URLBuilder.AddIsPortable(statsURL);
            statsURL = URLBuilder.AddIsBeta(statsURL);
            statsURL = URLBuilder.AddIsLicensed(statsURL);
            statsURL = URLBuilder.AddLicense(statsURL);
            statsURL = URLBuilder.AddLicenseRemaining(statsURL);
            statsURL = URLBuilder.AddOS(statsURL);

            try
            {
                using (WebClient httpClient = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        httpClient.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug("Sending uninstallation stats to cloud... Url: {0}", statsURL);
                    HttpResponse response = httpClient.GetData(statsURL);
                    Logger.Debug("Response received from uninstallation stats cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while sending uninstallation statistics");
            }
        }

        public void SendScanReportStats(ScanReport scanReport)
        {
            var statsURL = URLBuilder.BuildCloudTelemetryProviderURL(Registry.App.Cloud.GenericStatsURL);
            statsURL = URLBuilder.AddQueryParam(statsURL, "reportType", ((int)ReportType.ScanReport).ToString());

            statsURL = URLBuilder.AddVersionString(statsURL);
            statsURL = URLBuilder.AddIsPremium(statsURL);
            statsURL = URLBuilder.AddIsPortable(statsURL);
            statsURL = URLBuilder.AddIsBeta(statsURL);
            statsURL = URLBuilder.AddIsLicensed(statsURL);
            statsURL = URLBuilder.AddLicense(statsURL);
            statsURL = URLBuilder.AddLicenseRemaining(statsURL);
            statsURL = URLBuilder.AddOS(statsURL);

            // A null report returns before any request is made, and the URL built above is
            // discarded.
            if (scanReport.IsNull())
            {
                Logger.Debug("Scan report model is empty. Ignoring process...");
                return;
            }

            // The payload copies the report's fields and adds the e-mail held in the app's
            // registry settings.
            var reportDataModel = new Domain.Models.ScanReportModel()
            {
                Id = scanReport.Id,
                ReportDate = scanReport.ReportDate,
                ReportVersion = scanReport.ReportVersion,
                Duration = scanReport.Duration,
                ScanInfo = scanReport.ScanInfo,
                DetectionObjects = scanReport.DetectionObjects,
                EMail = Registry.App.User.Email,
            };

            // Json.NET serializes the model; the string is then encoded as UTF-8 and gzipped
            // before upload.
            var jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(reportDataModel);

            var jsonDataBytes = Encoding.UTF8.GetBytes(jsonData);

            var compressionUtils = new CompressionUtils();
            // The form file part named sr holds the compressed JSON and is the only content sent.
            var reportDataList = new Dictionary<string, byte[]>()
            {   // "sr" : means scan report
                {"sr", compressionUtils.GzipCompress(jsonDataBytes) }
            };

            try
            {
                using (WebClient httpClient = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        httpClient.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug("Sending scan reports to cloud... Url: {0}", statsURL);

                    // No ordinary form fields are sent; the empty dictionary lets PostForm carry
                    // just the file part.
                    var postData = new Dictionary<string, string>();
                    HttpResponse response = httpClient.PostForm(statsURL, postData, reportDataList);

                    Logger.Debug("Response received from scan reporting cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while sending scan reports to cloud");
            }
        }

        /// <summary>
        /// Follows the scan-report flow with a smaller model, holding only the report version, the
        /// detections and the user e-mail, and a form part named rt.
        /// </summary>
        public void SendRTDetectionStats(RealtimeReport realtimeReport)
        {
            var statsURL = URLBuilder.BuildCloudTelemetryProviderURL(Registry.App.Cloud.GenericStatsURL);
            statsURL = URLBuilder.AddQueryParam(statsURL, "reportType", ((int)ReportType.RealtimeDetection).ToString());

            statsURL = URLBuilder.AddVersionString(statsURL);
            statsURL = URLBuilder.AddIsPremium(statsURL);
            statsURL = URLBuilder.AddIsPortable(statsURL);
            statsURL = URLBuilder.AddIsBeta(statsURL);
            statsURL = URLBuilder.AddIsLicensed(statsURL);
            statsURL = URLBuilder.AddLicense(statsURL);
            statsURL = URLBuilder.AddLicenseRemaining(statsURL);
            statsURL = URLBuilder.AddOS(statsURL);

            if (realtimeReport.IsNull())
            {
                Logger.Debug("Realtime report model is empty. Ignoring process...");
                return;
            }

            var reportDataModel = new Domain.Models.RTReportModel()
            {
                ReportVersion = realtimeReport.ReportVersion,
                DetectionObjects = realtimeReport.DetectionObjects,
                EMail = Registry.App.User.Email,
            };

            var jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(reportDataModel);

            var jsonDataBytes = Encoding.UTF8.GetBytes(jsonData);

            var compressionUtils = new CompressionUtils();
            var reportDataList = new Dictionary<string, byte[]>()
            {   // "rt" : means realtime report
                {"rt", compressionUtils.GzipCompress(jsonDataBytes) }
            };

            try
            {
                using (WebClient httpClient = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        httpClient.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug("Sending realtime reports to cloud... Url: {0}", statsURL);

                    var postData = new Dictionary<string, string>();
                    // As with scan reports, the response status is only logged, and errors are
                    // swallowed by the catch below.
                    HttpResponse response = httpClient.PostForm(statsURL, postData, reportDataList);

                    Logger.Debug("Response received from realtime reporting cloud. HttpStatusCode: {0} Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while sending realtime report to cloud");
            }
        }
    }
}
