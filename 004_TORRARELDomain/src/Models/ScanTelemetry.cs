/*
 * Three integer counts for a scan: scanned, detected and clean objects.
 */
namespace TORRAREL.Domain.Models
{
    public class ScanTelemetry
    {
        public int ScannedObjectCount { get; set; }
        public int DetectedObjectCount { get; set; }
        public int CleanObjectCount { get; set; }
    }
}
