/*
 * Extends ScanReport with one extra field, an e-mail address string.
 */
using TORRAREL.Domain.Reporting;

namespace TORRAREL.Domain.Models
{
    public class ScanReportModel : ScanReport
    {
        public string EMail { get; set; }
    }
}
