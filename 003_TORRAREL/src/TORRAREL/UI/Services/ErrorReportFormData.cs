/*
 * Holds one error report: the fatal error, plus user and machine details that ErrorReporter sends
 * as form values. Its switches choose which collected files ErrorReporter attaches; every switch
 * defaults to true, so all file types are included unless turned off.
 */
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    /// <summary>
    /// Model for generating and sending an error report
    /// </summary>
    public class ErrorReportFormData
    {
        // Required

        public FatalErrorArgs FatalErrorArgs { get; set; }

        public string ComputerName { get; set; }

        public string Email { get; set; }

        public string UserMessage { get; set; }

        public string OS { get; set; }

        public string ProductName { get; set; }

        public string Version { get; set; }

        public string SDKVersion { get; set; }

        // Optional
        public bool IncludeUILogs { get; set; } = true;

        // Optional
        public bool IncludeSDKLogs { get; set; } = true;

        // Optional
        public bool IncludeClientInfo { get; set; } = true;

        // Optional
        public bool IncludeScanReports { get; set; } = true;

        // Optional
        public bool IncludeRegistryFiles { get; set; } = true;

        // Optional
        public bool IncludeSetupLogs { get; set; } = true;
    }
}
