/*
 * Runs one SDK maintenance operation against an IMaintenancePlatform, wrapping each platform call
 * as a logged step whose message is appended to the result's evidence. Execute dispatches to
 * install, repair, uninstall, finalize or diagnose. The three mutating operations share Mutate: it
 * validates, stops and snapshots, stages rollback, removes the SDK, then either reinstalls or
 * deletes tasks. Every path ends in Finish, which writes the exit code, status, cause, reboot flag
 * and the platform's state description onto the one result object. The stopped field and
 * result.MutationStarted decide how a failure unwinds: before mutation, tasks are restored and
 * staging cleared; after it, platform.Rollback runs.
 */
using System;

namespace TORRAREL.Maint
{
    public sealed class MaintenanceService
    {
        /// <summary>
        /// Source of every side-effecting step and of the final state text; the constructor rejects
        /// null, so it is never null afterwards.
        /// </summary>
        readonly IMaintenancePlatform platform;
        /// <summary>
        /// Set only by Preflight, once stop-and-snapshot succeeds, and never reset; Execute's catch
        /// reads it to know whether stopped tasks must be restored.
        /// </summary>
        bool stopped;
        public MaintenanceService(IMaintenancePlatform platform)
        {
            this.platform = platform ?? throw new ArgumentNullException(nameof(platform));
        }

        /// <summary>
        /// Exceptions from any step are caught here: before mutation the result is a plain failure
        /// with code 23, once stopped tasks are restored and staging cleared; after MutationStarted
        /// is set a rollback is attempted first.
        /// </summary>
        public MaintenanceResult Execute(MaintenanceOperation operation, bool requireSignedWorker)
        {
            // Created before the switch so the catch can still read MutationStarted and the
            // evidence gathered so far; every branch finishes and returns this same object.
            MaintenanceResult result = MaintenanceResult.Create(operation);
            TORRAREL.Shared.Logging.Logger.Info("Maintenance operation started. Operation={0}; RequireSignedWorker={1}", operation, requireSignedWorker);
            try
            {
                // InstallSdk and Repair both reinstall, but only InstallSdk accepts an already
                // healthy installed state. Repair passes acceptHealthyInstalledState false, so a
                // healthy SDK is still removed and reinstalled.
                switch (operation)
                {
                    case MaintenanceOperation.InstallSdk: result = Mutate(result, requireSignedWorker, true, true); break;
                    case MaintenanceOperation.FinalizeInstall: result = FinalizeInstall(result, requireSignedWorker); break;
                    case MaintenanceOperation.UninstallSdk: result = Mutate(result, requireSignedWorker, false, false); break;
                    case MaintenanceOperation.Diagnose: result = Diagnose(result, requireSignedWorker); break;
                    case MaintenanceOperation.Repair: result = Mutate(result, requireSignedWorker, true, false); break;
                    // Reached for an enum value outside the five handled cases; no platform step
                    // runs, although Finish still queries DescribeState.
                    default: result = Finish(result, MaintenanceExitCode.InvalidArguments, "invalid-arguments", "Unsupported operation."); break;
                }
            }
            catch (Exception exception)
            {
                TORRAREL.Shared.Logging.Logger.Error(exception, "Maintenance operation raised an unexpected exception. Operation={0}; MutationStarted={1}", operation, result.MutationStarted);
                // Stopped but unmutated means processes and tasks are halted and nothing has been
                // removed, so restoring tasks and clearing staging replaces a rollback; an
                // exception from either step propagates out of Execute.
                if (stopped && !result.MutationStarted)
                {
                    RunStep(result, "restore-tasks-after-failure", platform.RestoreTasks);
                    RunStep(result, "clear-rollback-state-after-failure", platform.ClearRollbackState);
                }
                // Passing UnexpectedFailure with cancellation false means a successful rollback
                // reports RollbackComplete, and a failed one reports RollbackFailed.
                result = result.MutationStarted
                    ? RollBack(result, MaintenanceExitCode.UnexpectedFailure, "Unexpected failure: " + exception.Message, false)
                    : Finish(result, MaintenanceExitCode.UnexpectedFailure, "unexpected-failure", exception.Message);
            }
            TORRAREL.Shared.Logging.Logger.Info("Maintenance operation completed. Operation={0}; ExitCode={1}; Status={2}; Cause={3}; RollbackAttempted={4}; RollbackSucceeded={5}; FinalState={6}", operation, result.ExitCode, result.Status, result.Cause, result.RollbackAttempted, result.RollbackSucceeded, result.FinalState);
            return result;
        }

        /// <summary>
        /// The install flag selects reinstall or uninstall; acceptHealthyInstalledState lets an
        /// install stop early when the current SDK already verifies.
        /// </summary>
        MaintenanceResult Mutate(MaintenanceResult result, bool requireSignedWorker, bool install, bool acceptHealthyInstalledState)
        {
            // A non-null preflight result is already finished; null means processes and tasks are
            // stopped and snapshotted.
            MaintenanceResult preflight = Preflight(result, requireSignedWorker, install);
            if (preflight != null) return preflight;
            // Staging comes after stopping but before MutationStarted, so a staging failure only
            // restores tasks and clears staging, with no rollback call.
            MaintenanceStepResult rollback = RunStep(result, "stage-rollback", platform.StageRollback);
            if (!rollback.Succeeded) return RestoreBeforeMutation(result, rollback, "Rollback state could not be staged before SDK mutation.");
            // Cancellation is checked twice: here, where unwinding needs only task restoration,
            // and after removal, where it needs a full rollback.
            if (platform.CancellationRequested) return CancelBeforeMutation(result);
            // Short-circuits, so VerifyInstalled runs only for InstallSdk. If it passes, the
            // existing SDK is kept, tasks are restored and MutationStarted stays false; if it
            // fails, execution falls through to removal.
            if (install && acceptHealthyInstalledState && RunStep(result, "verify-installed-existing", platform.VerifyInstalled).Succeeded)
            {
                MaintenanceStepResult restoringHealthyExistingState = RunStep(result, "restore-tasks-existing", platform.RestoreTasks);
                return restoringHealthyExistingState.Succeeded
                    ? Finish(result, MaintenanceExitCode.Success, "success", "The copied SDK and installed driver already form a verified healthy pair; native driver replacement was not required.")
                    : Failure(result, restoringHealthyExistingState, "The SDK and driver are healthy, but scheduled-task restoration failed.");
            }
            // Set before the first destructive call so that any later failure or exception goes
            // through RollBack rather than plain task restoration.
            result.MutationStarted = true;
            MaintenanceStepResult removal = RunStep(result, "remove-sdk", platform.RemoveSdk);
            if (!removal.Succeeded)
            {
                // On a reboot-required removal, install keeps the staging and asks for a rerun
                // after restart, while uninstall deletes tasks, clears staging and ends as
                // reboot-required; neither path rolls back.
                if (removal.Status == MaintenanceStepStatus.RebootRequired)
                {
                    return install ? RebootToContinue(result, removal.Message) : CompleteUninstallForReboot(result, removal.Message);
                }
                // RebootRequired was handled above, so a successful rollback here always reports
                // RollbackComplete.
                return RollBack(result, ExitCodeFor(removal), removal.Message, false);
            }
            // Called with false here, and with true only after tasks are deleted in
            // RemoveTasksAndVerify.
            MaintenanceStepResult removedVerification = RunStep(result, "verify-removed", () => platform.VerifyRemoved(false));
            if (!removedVerification.Succeeded)
            {
                if (removedVerification.Status == MaintenanceStepStatus.RebootRequired)
                {
                    return install ? RebootToContinue(result, removedVerification.Message) : CompleteUninstallForReboot(result, removedVerification.Message);
                }
                return RollBack(result, ExitCodeFor(removedVerification), removedVerification.Message, false);
            }
            // Passing cancellation true makes a successful rollback report Canceled instead of
            // RollbackComplete.
            if (platform.CancellationRequested) return RollBack(result, MaintenanceExitCode.Canceled, "Cancellation requested after SDK removal.", true);
            return install ? InstallAndVerify(result) : RemoveTasksAndVerify(result);
        }

        /// <summary>
        /// Runs after removal has been verified, and every failure rolls back to the staged state.
        /// Staging is not cleared on success; FinalizeInstall clears it once post-launch readiness
        /// passes.
        /// </summary>
        MaintenanceResult InstallAndVerify(MaintenanceResult result)
        {
            MaintenanceStepResult install = RunStep(result, "install-sdk", platform.InstallSdk);
            if (!install.Succeeded) return RollBack(result, ExitCodeFor(install), install.Message, false);
            MaintenanceStepResult installed = RunStep(result, "verify-installed", platform.VerifyInstalled);
            if (!installed.Succeeded) return RollBack(result, ExitCodeFor(installed), installed.Message, false);
            MaintenanceStepResult tasks = RunStep(result, "restore-tasks", platform.RestoreTasks);
            // Even though the SDK itself verified, a task restoration failure still triggers the
            // full platform rollback.
            if (!tasks.Succeeded) return RollBack(result, ExitCodeFor(tasks), "SDK replacement succeeded but scheduled-task restoration failed: " + tasks.Message, false);
            return Finish(result, MaintenanceExitCode.Success, "success", "SDK installation and readiness verification succeeded; post-launch TORRAREL and SDK readiness must still be finalized after TORRAREL launches.");
        }

        /// <summary>
        /// Uninstall tail. Tasks are deleted before the stricter removal check and staging is
        /// cleared last, so a cleanup failure still rolls back a completed removal.
        /// </summary>
        MaintenanceResult RemoveTasksAndVerify(MaintenanceResult result)
        {
            MaintenanceStepResult deletion = RunStep(result, "delete-tasks", platform.DeleteTasks);
            if (!deletion.Succeeded) return RollBack(result, ExitCodeFor(deletion), deletion.Message, false);
            MaintenanceStepResult verification = RunStep(result, "verify-removed-without-tasks", () => platform.VerifyRemoved(true));
            if (!verification.Succeeded) return RollBack(result, ExitCodeFor(verification), verification.Message, false);
            MaintenanceStepResult cleanup = RunStep(result, "clear-rollback-state", platform.ClearRollbackState);
            if (!cleanup.Succeeded) return RollBack(result, ExitCodeFor(cleanup), "SDK removal succeeded but rollback cleanup failed: " + cleanup.Message, false);
            return Finish(result, MaintenanceExitCode.Success, "success", "SDK removal completed; driver service, driver file, and TORRAREL tasks are absent.");
        }

        /// <summary>
        /// MutationStarted is already true here, but failures report through Failure instead of
        /// RollBack, so no rollback is attempted on this path.
        /// </summary>
        MaintenanceResult CompleteUninstallForReboot(MaintenanceResult result, string cause)
        {
            MaintenanceStepResult deleteTasks = RunStep(result, "delete-tasks-before-reboot", platform.DeleteTasks);
            if (!deleteTasks.Succeeded) return Failure(result, deleteTasks, cause + " TORRAREL task removal failed before restart: " + deleteTasks.Message);
            MaintenanceStepResult cleanup = RunStep(result, "clear-rollback-state-before-reboot", platform.ClearRollbackState);
            if (!cleanup.Succeeded) return Failure(result, cleanup, cause + " Rollback cleanup failed before restart: " + cleanup.Message);
            return Finish(result, MaintenanceExitCode.RebootRequired, "reboot-required", cause + " TORRAREL tasks were removed; restart Windows to complete driver removal.", true);
        }

        /// <summary>
        /// Second install phase, run after launch. It re-validates worker and payload, re-verifies
        /// the installed SDK and checks active protection, then commits by clearing staging.
        /// Preflight is never called, so stopped and MutationStarted stay false until a failure
        /// rolls back.
        /// </summary>
        MaintenanceResult FinalizeInstall(MaintenanceResult result, bool requireSignedWorker)
        {
            MaintenanceStepResult validation = RunStep(result, "validate-worker-and-payload", () => platform.ValidateWorkerAndPayload(requireSignedWorker));
            if (!validation.Succeeded) return RollBackAfterFinalizeFailure(result, validation);
            MaintenanceStepResult installed = RunStep(result, "verify-installed-finalize", platform.VerifyInstalled);
            if (!installed.Succeeded) return RollBackAfterFinalizeFailure(result, installed);
            MaintenanceStepResult readiness = RunStep(result, "verify-post-launch-readiness", platform.VerifyActiveProtection);
            if (!readiness.Succeeded) return RollBackAfterFinalizeFailure(result, readiness);
            MaintenanceStepResult cleanup = RunStep(result, "clear-rollback-state-finalize", platform.ClearRollbackState);
            // Reported without rollback because every health check has already passed.
            if (!cleanup.Succeeded) return Failure(result, cleanup, "Post-launch TORRAREL and SDK readiness were healthy but rollback staging could not be finalized.");
            return Finish(result, MaintenanceExitCode.Success, "success", requireSignedWorker ? "TORRAREL is running with SDK initialization verified and the SDK replacement is committed." : "TORRAREL is running, the local-test SDK installation is healthy, and the SDK replacement is committed.");
        }

        /// <summary>
        /// TORRAREL is running at this point, so it must be stopped before rollback. StageRollback
        /// reloads the saved state, and MutationStarted is set so any later exception also rolls
        /// back.
        /// </summary>
        MaintenanceResult RollBackAfterFinalizeFailure(MaintenanceResult result, MaintenanceStepResult failure)
        {
            MaintenanceStepResult stop = RunStep(result, "stop-and-snapshot-after-finalize-failure", platform.StopAndSnapshot);
            // If TORRAREL cannot be stopped, rollback is skipped and the install is left as it was.
            if (!stop.Succeeded) return Failure(result, stop, "Post-launch readiness finalization failed and TORRAREL could not be stopped. Original cause: " + failure.Message);
            MaintenanceStepResult snapshot = RunStep(result, "stage-rollback-after-finalize-failure", platform.StageRollback);
            if (!snapshot.Succeeded) return Failure(result, snapshot, "Post-launch readiness finalization failed and rollback state could not be loaded. Original cause: " + failure.Message);
            result.MutationStarted = true;
            // ExitCodeFor(failure) matters only when the failed check reported RebootRequired; a
            // successful rollback then ends as reboot-required with the flag set.
            return RollBack(result, ExitCodeFor(failure), "Post-launch readiness finalization failed: " + failure.Message, false);
        }

        /// <summary>
        /// Read-only counterpart of FinalizeInstall. It runs the same three checks, but every
        /// failure goes through Failure, with no stop, staging or rollback.
        /// </summary>
        MaintenanceResult Diagnose(MaintenanceResult result, bool requireSignedWorker)
        {
            MaintenanceStepResult validation = RunStep(result, "validate-worker-and-payload-diagnose", () => platform.ValidateWorkerAndPayload(requireSignedWorker));
            if (!validation.Succeeded) return Failure(result, validation, "Diagnosis found an untrusted worker or payload.");
            MaintenanceStepResult installed = RunStep(result, "verify-installed-diagnose", platform.VerifyInstalled);
            if (!installed.Succeeded) return Failure(result, installed, "Diagnosis found an unhealthy TORRAREL SDK state.");
            MaintenanceStepResult readiness = RunStep(result, "verify-post-launch-readiness-diagnose", platform.VerifyActiveProtection);
            if (!readiness.Succeeded) return Failure(result, readiness, "Diagnosis found unhealthy TORRAREL application or SDK readiness.");
            return Finish(result, MaintenanceExitCode.Success, "success", "TORRAREL SDK and application readiness are healthy.");
        }

        /// <summary>
        /// Returns null to mean proceed. Validation runs when installing or when a signed worker is
        /// required: UninstallSdk with requireSignedWorker false passes validatePayload false, so
        /// it goes straight to the cancellation check.
        /// </summary>
        MaintenanceResult Preflight(MaintenanceResult result, bool requireSignedWorker, bool validatePayload)
        {
            if (validatePayload || requireSignedWorker)
            {
                MaintenanceStepResult validation = RunStep(result, "validate-worker-and-payload-preflight", () => platform.ValidateWorkerAndPayload(requireSignedWorker));
                if (!validation.Succeeded) return Failure(result, validation, "Worker or SDK payload validation failed before mutation.");
            }
            // Nothing has been stopped yet, so cancelling here needs no restore.
            if (platform.CancellationRequested) return Finish(result, MaintenanceExitCode.Canceled, "canceled", "Cancellation requested before SDK mutation.");
            MaintenanceStepResult stop = RunStep(result, "stop-and-snapshot", platform.StopAndSnapshot);
            if (!stop.Succeeded) return Failure(result, stop, "TORRAREL processes or tasks could not be stopped and verified.");
            // Recorded only after the stop succeeds, so Execute's catch restores tasks only when
            // something was actually stopped.
            stopped = true;
            return null;
        }

        /// <summary>
        /// Unwinds a stopped but unmodified system. A restore or cleanup failure supplies the
        /// reported status and exit code; otherwise the original failed step does.
        /// </summary>
        MaintenanceResult RestoreBeforeMutation(MaintenanceResult result, MaintenanceStepResult failure, string cause)
        {
            MaintenanceStepResult restore = RunStep(result, "restore-tasks-before-mutation", platform.RestoreTasks);
            if (!restore.Succeeded) return Failure(result, restore, cause + " Scheduled-task restoration failed: " + restore.Message);
            MaintenanceStepResult cleanup = RunStep(result, "clear-rollback-state-before-mutation", platform.ClearRollbackState);
            if (!cleanup.Succeeded) return Failure(result, cleanup, cause + " Rollback cleanup failed: " + cleanup.Message);
            return Failure(result, failure, cause);
        }

        /// <summary>
        /// Unwinds like RestoreBeforeMutation, but ends as Canceled when both steps succeed.
        /// </summary>
        MaintenanceResult CancelBeforeMutation(MaintenanceResult result)
        {
            MaintenanceStepResult tasks = RunStep(result, "restore-tasks-after-cancellation", platform.RestoreTasks);
            if (!tasks.Succeeded) return Failure(result, tasks, "Cancellation was requested before SDK mutation, but stopped task/process state could not be restored.");
            MaintenanceStepResult cleanup = RunStep(result, "clear-rollback-state-after-cancellation", platform.ClearRollbackState);
            if (!cleanup.Succeeded) return Failure(result, cleanup, "Cancellation was requested before SDK mutation, but rollback cleanup failed.");
            return Finish(result, MaintenanceExitCode.Canceled, "canceled", "Cancellation requested before SDK mutation; TORRAREL task state was restored.");
        }

        /// <summary>
        /// Records the attempt and its outcome before choosing a code, with precedence rollback
        /// failure, cancellation, reboot-required, then RollbackComplete. For example, originalCode
        /// RebootRequired plus a successful rollback yields RebootRequired with the reboot flag
        /// set.
        /// </summary>
        MaintenanceResult RollBack(MaintenanceResult result, int originalCode, string cause, bool cancellation)
        {
            result.RollbackAttempted = true;
            MaintenanceStepResult rollback = RunStep(result, "rollback", platform.Rollback);
            result.RollbackSucceeded = rollback.Succeeded;
            if (!rollback.Succeeded) return Finish(result, MaintenanceExitCode.RollbackFailed, "rollback-failed", cause + " Rollback failed: " + rollback.Message);
            if (cancellation) return Finish(result, MaintenanceExitCode.Canceled, "canceled", cause + " The prior verified state was restored.");
            if (originalCode == MaintenanceExitCode.RebootRequired) return Finish(result, MaintenanceExitCode.RebootRequired, "reboot-required", cause + " The prior verified state was restored.", true);
            return Finish(result, MaintenanceExitCode.RollbackComplete, "rollback-complete", cause + " The prior verified state was restored.");
        }

        /// <summary>
        /// Makes no platform call, so staged rollback state and the stopped tasks stay as they are
        /// for the rerun after restart.
        /// </summary>
        MaintenanceResult RebootToContinue(MaintenanceResult result, string cause)
        {
            return Finish(result, MaintenanceExitCode.RebootRequired, "reboot-required", cause + " Rollback state is preserved; restart Windows and run the operation again.", true);
        }

        /// <summary>
        /// The status text takes only two values: native-failure for NativeFailure,
        /// verification-failure for anything else. RebootRequired additionally sets the reboot flag
        /// and its own exit code.
        /// </summary>
        MaintenanceResult Failure(MaintenanceResult result, MaintenanceStepResult step, string cause)
        {
            return Finish(result, ExitCodeFor(step), step.Status == MaintenanceStepStatus.NativeFailure ? "native-failure" : "verification-failure", cause + " " + step.Message, step.Status == MaintenanceStepStatus.RebootRequired);
        }

        static int ExitCodeFor(MaintenanceStepResult step)
        {
            return step.Status == MaintenanceStepStatus.RebootRequired ? MaintenanceExitCode.RebootRequired : (step.Status == MaintenanceStepStatus.NativeFailure ? MaintenanceExitCode.NativeOperationFailure : MaintenanceExitCode.VerificationFailure);
        }

        /// <summary>
        /// Exceptions are logged with the step name and rethrown, leaving Execute's catch to choose
        /// between restoring and rolling back. A null step result is logged as &lt;null&gt; and
        /// adds no evidence.
        /// </summary>
        static MaintenanceStepResult RunStep(MaintenanceResult result, string stepName, Func<MaintenanceStepResult> action)
        {
            TORRAREL.Shared.Logging.Logger.Info("Maintenance step started. Operation={0}; Step={1}", result.Operation, stepName);
            try
            {
                MaintenanceStepResult stepResult = action();
                AddEvidence(result, stepResult);
                TORRAREL.Shared.Logging.Logger.Info("Maintenance step completed. Operation={0}; Step={1}; Status={2}; Message={3}", result.Operation, stepName, stepResult == null ? "<null>" : stepResult.Status.ToString(), stepResult == null ? "<null>" : stepResult.Message);
                return stepResult;
            }
            catch (Exception exception)
            {
                TORRAREL.Shared.Logging.Logger.Error(exception, "Maintenance step raised an exception. Operation={0}; Step={1}", result.Operation, stepName);
                throw;
            }
        }

        static void AddEvidence(MaintenanceResult result, MaintenanceStepResult step)
        {
            // Entries read as status then message: a NativeFailure step with message X adds
            // "NativeFailure: X". Blank messages are dropped.
            if (step != null && !string.IsNullOrWhiteSpace(step.Message)) result.Evidence.Add(step.Status + ": " + step.Message);
        }

        /// <summary>
        /// Each call overwrites code, status and cause, while evidence and the rollback flags
        /// accumulate. FinalState comes from DescribeState after whatever steps ran, and
        /// rebootRequired defaults to false.
        /// </summary>
        MaintenanceResult Finish(MaintenanceResult result, int code, string status, string cause, bool rebootRequired = false)
        {
            result.ExitCode = code;
            result.Status = status;
            result.Cause = cause;
            result.FinalState = platform.DescribeState();
            result.RebootRequired = rebootRequired;
            return result;
        }
    }
}
