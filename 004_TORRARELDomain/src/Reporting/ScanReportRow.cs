/*
 * Flat text row that GetScanReports builds from each saved report file.
 */
namespace TORRAREL.Domain.Reporting
{
    public class ScanReportRow
    {
        public string Id { get; set; }
        public string DateTime { get; set; }
        public string Type { get; set; }
        public string Result { get; set; }
    }
}
