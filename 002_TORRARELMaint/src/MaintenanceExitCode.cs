/*
 * Named process exit codes: zero for success, values 20 to 26 for failure, cancellation and
 * rollback outcomes, and 3010 when a reboot is required.
 */
namespace TORRAREL.Maint
{
    public static class MaintenanceExitCode
    {
        public const int Success = 0;
        public const int InvalidArguments = 20;
        public const int NativeOperationFailure = 21;
        public const int VerificationFailure = 22;
        public const int UnexpectedFailure = 23;
        public const int Canceled = 24;
        public const int RollbackComplete = 25;
        public const int RollbackFailed = 26;
        public const int RebootRequired = 3010;
    }
}
