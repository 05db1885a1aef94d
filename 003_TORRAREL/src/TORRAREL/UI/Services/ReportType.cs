/*
 * Lists the kinds of report with fixed numeric values 0 to 4. Unknown is 0, which is the default
 * value of an unset field of this type.
 */
using Newtonsoft.Json;
using System.Net.Http;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Models;

namespace TORRAREL.UI.Services
{
    public enum ReportType
    {
        Unknown = 0,
        InstallationReport = 1,
        ScanReport = 2,
        UninstallationReport = 3,
        RealtimeDetection = 4
    }
}
