/*
 * Maintenance actions; InstallSdk is zero and the later members count up from it.
 */
namespace TORRAREL.Maint
{
    public enum MaintenanceOperation
    {
        InstallSdk = 0,
        FinalizeInstall,
        UninstallSdk,
        Diagnose,
        Repair
    }
}
