/*
 * Extends RealtimeReport with one extra field, an e-mail address string.
 */
using TORRAREL.Domain.Reporting;

namespace TORRAREL.Domain.Models
{
    public class RTReportModel : RealtimeReport
    {
        public string EMail { get; set; }
    }
}
