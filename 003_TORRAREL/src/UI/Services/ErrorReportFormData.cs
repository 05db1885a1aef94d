/*
 * Carries what an error report needs: the fatal error, text fields sent as form values, and six
 * Include flags that decide which evidence ErrorReporter collects. Every flag defaults to true, so
 * all evidence is gathered unless a flag is cleared.
 */
using Common.Logging;

namespace UI.Services
{
    public class ErrorReportFormData
    {
        public FatalErrorArgs FatalErrorArgs { get; set; }
        public string ComputerName { get; set; }
        public string Email { get; set; }
        public string UserMessage { get; set; }
        public string OS { get; set; }
        public string ProductName { get; set; }
        public string Version { get; set; }
        public string SDKVersion { get; set; }
        public bool IncludeUILogs { get; set; } = true;
        public bool IncludeSDKLogs { get; set; } = true;
        public bool IncludeClientInfo { get; set; } = true;
        public bool IncludeScanReports { get; set; } = true;
        public bool IncludeRegistryFiles { get; set; } = true;
        public bool IncludeSetupLogs { get; set; } = true;

    }
}
