/*
 * Notification kinds numbered 0 to 17 explicitly, with None as -1; because None is not 0, a
 * default NotifyType is NoInternet.
 */
namespace TORRAREL.Domain.Notification
{
    public enum NotifyType
    {
        None = -1,
        NoInternet = 0,
        ProxyAuthenticationRequired = 1,
        ConnectingToCloud = 2,
        UpdateAvailable = 3,
        UpdateFailed = 4,
        UpdateSucceeded = 5,
        AppRunning = 6,
        LicenseRemaining = 7,
        LicenseExpired = 8,
        RealTimeOff = 9,
        Detection = 10,
        ScanCompleted = 11,
        ProtectionStarted = 12,
        TrialFinished = 13,
        TrialRemaining = 14,
        FeedbackSending = 15,
        FeedbackSent = 16,
        TrialLicense = 17
    }
}
