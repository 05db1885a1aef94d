/*
 * Collects the results of one scan for JSON storage: summary info, duration and the detections
 * found. A new report takes its Id from its creation time. The caller then adds scan info and
 * detections, and later updates each detection's action and clean result by its numeric Id.
 * ScanReporter writes the finished object to a file named after that Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TORRAREL.Domain.Models;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Reporting
{
    public class ScanReport
    {
        /// <summary>
        /// Day comes before an unpadded month, so Ids do not sort by date; the milliseconds keep
        /// two reports made in the same second apart.
        /// </summary>
        public const string ID_FORMAT = "yyyy-dd-M--HH-mm-ss-fff";

        public ScanReport()
        {
            // Id is formatted from this same ReportDate value, so both name the same instant.
            ReportDate = DateTime.Now;
            Id = ReportDate.ToString(ID_FORMAT);
            ReportVersion = 1;
            ScanInfo = new ScanInfo();
            DetectionObjects = new List<DetectionObject>();
        }

        
        public string Id { get; set; }

        public DateTime ReportDate { get; set; }
        public int ReportVersion { get; set; }

        public ScanInfo ScanInfo { get; set; }
        public TimeSpan Duration { get; set; }

        public List<DetectionObject> DetectionObjects { get; set; }


        public void AddScanInfo(ScanInfo scanInfo)
        {
            ScanInfo = scanInfo;

            Logger.Debug("ScanInfo added to report. ScanInfo: {0}", JsonConvert.SerializeObject(scanInfo));
        }

        public void AddDetection(DetectionObject detectionObject)
        {
            DetectionObjects.Add(detectionObject);

            Logger.Debug("DetectionObject added to report. DetectionObject: {0}", JsonConvert.SerializeObject(detectionObject));
        }

        public void UpdateDetectionAction(uint detectionId, string action)
        {
            Logger.Info("Updating scan action for detection... DetectionId: {0}", detectionId);

            // The id must match a detection already added; with no match, detection is null and
            // the next line throws.
            var detection = DetectionObjects.FirstOrDefault(d => d.Id == detectionId);
            // The old action is read before it is overwritten, so repeating Exclude on the same
            // detection adds nothing: a second call finds excluded already true.
            var excluded = detection.Action == "Exclude";
            detection.Action = action;

            // Only the exact string "Exclude" counts, once per detection.
            if(action == "Exclude" && !excluded)
                ScanInfo.ExcludedObjects++;
        }

        public void UpdateCleanResult(uint detectionId, string result)
        {
            Logger.Info("Updating clean result for detection... DetectionId: {0}", detectionId);

            var detection = DetectionObjects.FirstOrDefault(d => d.Id == detectionId);
            detection.CleanResult = result;
        }

        public void SetDuration(TimeSpan duration)
        {
            Duration = duration;
        }
    }
}
