/*
 * Outcomes of one step; Success is zero, the enum's default value.
 */
namespace TORRAREL.Maint
{
    public enum MaintenanceStepStatus
    {
        Success = 0,
        NativeFailure,
        VerificationFailure,
        RebootRequired
    }
}
