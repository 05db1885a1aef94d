/*
 * Plain data holder describing one scan: product, type, status, date, duration text, object counts
 * and machine details. ScanReport keeps one, and ScanReporter reads its scan type and counts when
 * it lists reports and sums stats.
 */
using System;
using TORRAREL.Domain.Models;
using TORRAREL.SDK;

namespace TORRAREL.Domain.Reporting
{
    public class ScanInfo
    {
        public string ProductName { get; set; }
        public SCAN_TYPE ScanType { get; set; }
        public SCAN_STATUS ScanStatus { get; set; }
        public DateTime ScanDate { get; set; }
        public string ScanDuration { get; set; }

        public uint ScannedObjects { get; set; }
        public uint DetectedObjects { get; set; }
        public uint ExcludedObjects { get; set; }

        public bool AutoUpload { get; set; }
        public string OS { get; set; }
        public string Processor { get; set; }
        public string BIOSMode { get; set; }
        public string DomainInfo { get; set; }
        public string CUID { get; set; }

        public ScanInfo()
        {
        }
    }
}
