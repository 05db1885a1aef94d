/*
 * Sends four kinds of usage reports to the cloud stats endpoint, and each one is tagged by the
 * integer value of a StatsReportType in the reportType query field. Installation and
 * uninstallation stats are plain GET requests, with every value carried in the query string. Scan
 * and realtime reports are serialized to JSON, encoded as UTF-8, gzipped and posted as a byte
 * payload under "sr" or "rt". Each request gets a new RequestManager from
 * ConnectionChecker.Connect, and the constructor's proxy callback is added to it. Exceptions
 * thrown inside the request block are logged and not rethrown.
 */
using Common.Extensions;
using Common.Logging;
using Domain.Configuration;
using Domain.Http;
using Domain.Models;
using Domain.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace UI.Services
{
    internal class CloudTelemetryService
    {
        // OnProxyAuthenticationRequired
        private readonly Func<bool> onProxyAuthRequired;

        /// <summary>
        /// The handler is combined into a field that starts as null, so afterwards the field holds
        /// just this handler. A null argument leaves the field null, and every send method then
        /// skips subscribing it.
        /// </summary>
        public CloudTelemetryService(Func<bool> ProxyAuthRequiredEventHandler)
        {
            onProxyAuthRequired += ProxyAuthRequiredEventHandler;
        }

        public void SendInstallationStats()
        {
            // URLBuilder's chained Add* calls append the shared fields after reportType. Each
            // report kind picks its own set and order: installation stats include no license
            // fields.
            var sendStatsURL = URLBuilder
                .AddQueryParam(URLBuilder.BuildCloudTelemetryProviderURL(AppConfig.Cloud.GenericStatsURL), "reportType", ((int)StatsReportType.Installation).ToString())
                .AddVersionString()
                .AddIsPortable()
                .AddIsBeta()
                .AddIsPremium()
                .AddOS();

            try
            {
                // The using block disposes the manager after one request, so no connection state
                // carries over between calls. Connect has already subscribed its own proxy
                // handler, and this class's callback is added to the same event after it.
                using (var manager = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        manager.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug($"Sending installation stats to cloud... Url: {sendStatsURL}");
                    // The response is only logged. A non-success status code counts as a completed
                    // send, and only an exception reaches the catch.
                    var response = manager.GetData(sendStatsURL);
                    Logger.Debug($"Response received from installation stats cloud. HttpStatusCode: {response.StatusCode} Response: {response.StringResponseAsUTF8}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while sending installation statistics");
            }
        }

        public void SendUninstallationStats()
        {
            // Uninstallation is the only report here that adds license state, license value and
            // remaining-license fields to the query.
            var sendStatsURL = URLBuilder
               .AddQueryParam(URLBuilder.BuildCloudTelemetryProviderURL(AppConfig.Cloud.GenericStatsURL), "reportType", ((int)StatsReportType.Uninstallation).ToString())
               .AddVersionString()
               .AddIsPremium()
               .AddIsPortable()
               .AddIsBeta()
               .AddIsLicensed()
               .AddLicense()
               .AddLicenseRemaining()
               .AddOS();

            try
            {
                using (var manager = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        manager.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug("Sending uninstallation stats to cloud...");
                    var response = manager.GetData(sendStatsURL);
                    Logger.Debug($"Response received from uninstallation stats cloud. HttpStatusCode: {response.StatusCode} Response: {response.StringResponseAsUTF8}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while sending uninstallation statistics");
            }
        }

        public void SendScanReportStats(Domain.Reporting.ScanReport scanReport)
        {
            var sendReportURL = URLBuilder
                .AddQueryParam(URLBuilder.BuildCloudTelemetryProviderURL(AppConfig.Cloud.GenericStatsURL), "reportType", ((int)StatsReportType.ScanReport).ToString())
                .AddVersionString()
                .AddIsLicensed()
                .AddIsPremium()
                .AddIsPortable()
                .AddIsBeta()
                .AddOS();

            // The URL is already built at this point. A null report returns before any
            // serialization or network work happens.
            if (scanReport.IsNull())
            {
                Logger.Debug("Scan report model is empty. Ignoring process...");
                return;
            }

            // Copies the report's own fields into the upload model and adds the user email taken
            // from settings.
            var scanReportModel = new ScanReportModel
            {
                Id = scanReport.Id,
                ReportDate = scanReport.ReportDate,
                ReportVersion = scanReport.ReportVersion,
                Duration = scanReport.Duration,
                ScanInfo = scanReport.ScanInfo,
                DetectionObjects = scanReport.DetectionObjects,
                EMail = AppConfig.Settings.UserEmail

            };

            var jsonResult = JsonConvert.SerializeObject(scanReportModel);
            // The JSON string becomes UTF-8 bytes and is then gzipped. The dictionary key "sr" is
            // the name the compressed bytes are posted under.
            byte[] jsonByteResult = Encoding.UTF8.GetBytes(jsonResult);
            var compressionUtils = new CompressionUtils();
            var gzipScanResult = new Dictionary<string, byte[]> { { "sr", compressionUtils.GzipCompress(jsonByteResult) } };

            try
            {
                using (var manager = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        manager.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug($"Sending scan reports to cloud... Url: {sendReportURL}");
                    // The string form fields are empty, so the gzipped report is the only data in
                    // the body. Report kind and client details travel in the URL.
                    var response = manager.PostForm(sendReportURL, new Dictionary<string, string>(), gzipScanResult);
                    Logger.Debug($"Response received from scan reporting cloud. HttpStatusCode: {response.StatusCode} Response: {response.StringResponseAsUTF8}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while sending scan reports to cloud");
            }
        }

        public void SendRTDetectionStats(Domain.Reporting.RealtimeReport realtimeReport)
        {
            var sendReportURL = URLBuilder
                .AddQueryParam(URLBuilder.BuildCloudTelemetryProviderURL(AppConfig.Cloud.GenericStatsURL), "reportType", ((int)StatsReportType.RealtimeReport).ToString())
                .AddVersionString()
                .AddIsLicensed()
                .AddIsPremium()
                .AddIsPortable()
                .AddIsBeta()
                .AddOS();

            if (realtimeReport.IsNull())
            {
                Logger.Debug("Realtime report model is empty. Ignoring process...");
                return;
            }

            // The realtime model carries only the version, the detections and the email. It has no
            // id, date or duration, unlike the scan model.
            var realtimeReportModel = new RTReportModel
            {

                ReportVersion = realtimeReport.ReportVersion,
                DetectionObjects = realtimeReport.DetectionObjects,
                EMail = AppConfig.Settings.UserEmail

            };

            var jsonResult = JsonConvert.SerializeObject(realtimeReportModel);
            byte[] jsonByteResult = Encoding.UTF8.GetBytes(jsonResult);
            var compressionUtils = new CompressionUtils();
            // Same pipeline as the scan report, but the payload goes under the key "rt".
            var gzipScanResult = new Dictionary<string, byte[]> { { "rt", compressionUtils.GzipCompress(jsonByteResult) } };

            try
            {
                using (var manager = ConnectionChecker.Connect())
                {
                    if (onProxyAuthRequired != null)
                    {
                        manager.ProxyAuthRequired += onProxyAuthRequired;
                    }

                    Logger.Debug($"Sending realtime reports to cloud... Url: {sendReportURL}");
                    var response = manager.PostForm(sendReportURL, new Dictionary<string, string>(), gzipScanResult);
                    Logger.Debug($"Response received from realtime reporting cloud. HttpStatusCode: {response.StatusCode} Response: {response.StringResponseAsUTF8}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while sending realtime report to cloud");
            }

        } 
    }
}
