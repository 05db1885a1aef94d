/*
 * Declares the disposable contract that a maintenance platform implements. It has one method per
 * maintenance step, and each returns a MaintenanceStepResult. It also exposes a cancellation flag
 * that callers can read between steps, and a text description of the current state.
 */
using System;

namespace TORRAREL.Maint
{
    public interface IMaintenancePlatform : IDisposable
    {
        bool CancellationRequested { get; }

        MaintenanceStepResult ValidateWorkerAndPayload(bool requireSignedWorker);
        MaintenanceStepResult StopAndSnapshot();
        MaintenanceStepResult StageRollback();
        MaintenanceStepResult RemoveSdk();
        MaintenanceStepResult InstallSdk();
        MaintenanceStepResult VerifyInstalled();
        MaintenanceStepResult VerifyActiveProtection();
        MaintenanceStepResult VerifyRemoved(bool requireTasksAbsent);
        MaintenanceStepResult DeleteTasks();
        MaintenanceStepResult RestoreTasks();
        MaintenanceStepResult ClearRollbackState();
        MaintenanceStepResult Rollback();
        string DescribeState();
    }
}
