/*
 * Static entry points for the command-line modes of TORRAREL.exe. Most of them log the full
 * argument line first. They then either run one job (proxy dialog, updater, kill signal, uninstall
 * telemetry, mono controller calls) or start the UI through CreateOrShowRunningUIInstance. That
 * method uses a machine-wide named mutex so the first launch runs the form, while later launches
 * post WM_SHOWME and exit. Argument lookups compare case-insensitively against
 * Environment.GetCommandLineArgs. Proxy prompts start the executable again with /PROXY, and
 * EnableProxy reports its dialog result as exit code 0 or 1, the same code OnProxyAuthRequired
 * tests.
 */
using Common.Helpers;
using Common.Logging;
using Domain.Configuration;
using Domain.Encryption;
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using UI.Dialogs;
using UI.Forms;
using Domain.Rebrands;
using Microsoft.Win32;
using System.Collections.Generic;
using Common.Extensions;
using Common.Utils;
using Domain.Notification;
using UI.Services;
using Domain.Utils;

namespace UI.Services
{
    public class CmdParamHandler
    {
        public static void EnableProxy()
        {
            Logger.Info("================= Running command {0} =================", GetAllCommandArgsInOneString());

            // The dialog is modal. Its result becomes the process exit code: 0 when OK was
            // pressed, 1 for any other outcome.
            var dialog = new DialogProxyAuth();
            dialog.ShowDialog();

            if (dialog.DialogResult == DialogResult.OK)
            {
                Program.ExitProcess(0);
            }
            Program.ExitProcess(1);
        }

        public static int RunUpdater()
        {
            Logger.Info("================= Running command {0} =================", GetAllCommandArgsInOneString());
            // The updater's proxy prompts are routed to OnProxyAuthRequired. The integer that
            // Update(false) returns is passed straight back as this mode's result.
            var updateHandler = new Domain.Update.UpdateHandler();
            updateHandler.ProxyAuthRequired += OnProxyAuthRequired;
            return updateHandler.Update(false); 
        }

        public static void Minimize()
        {
            CreateOrShowRunningUIInstance(GetAllCommandArgsInOneString());
        }

        public static void KillAllInstances()
        {
            Logger.Info("================= Running command {0} =================", GetAllCommandArgsInOneString());
            InstanceKiller.KillAllInstances();
        }

        public static void SwitchLanguage()
        {
            //// Do not pass existing instance for language change.
            //// The original text can be assigned by WinForm resource assembly.
            CreateNewUIInstance();
        }

        public static void RunPostInstallProcess()
        {
            CreateOrShowRunningUIInstance(GetAllCommandArgsInOneString());
        }

        public static void ReviveUI()
        {
            // nameof(UI) is just the string "UI". In CreateOrShowRunningUIInstance it only appears
            // in the log line and plays no part in the mutex or instance decision.
            CreateOrShowRunningUIInstance(nameof(UI));
        }

        public static void RunPostUninstallProcess()
        {
            try
            {
                Logger.Debug($"Sending uninstallation stats...");

                // Sending telemetry swallows its own request errors. The surrounding catch
                // therefore mainly covers telemetry setup and the opening of the uninstall page.
                var telemetryService = new CloudTelemetryService(OnProxyAuthRequired);
                telemetryService.SendUninstallationStats();

                // The browser is opened only when the brand defines a non-empty uninstall URL, and
                // that URL is first passed through BuildCloudQueryUrl.
                if (RebrandManager.BrandInfo.UninstallUrl.IsNotNullOrEmpty())
                {
                    Logger.Debug($"Opening uninstallation url on user's browser...");
                    Common.Helpers.Utils.OpenURL(URLBuilder.BuildCloudQueryUrl(RebrandManager.BrandInfo.UninstallUrl));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while uninstalling application");
            }
        }

        public static void SkipUAC()
        {
            Logger.Info("================= Running command {0} =================", GetAllCommandArgsInOneString());
            
            // Build UI path and command line arguments
            var uiPath = Path.Combine(Common.Constants.Application.BaseDirectoryPath, "TORRAREL.exe");
            // /FORCEINSTANCE lets the started UI run even when another process holds the
            // single-instance mutex. /MINIMIZE is the command that routes it into
            // CreateOrShowRunningUIInstance.
            var args = string.Format("{0} {1}", "/MINIMIZE", "/FORCEINSTANCE");

            // Run TORRAREL process as a regular user.
            Common.Helpers.Utils.RunProcess(uiPath, args);
            Logger.Info("Scheduled task is running application...");
        }

        internal static void StMono()
        {
            //// First check the purpose.
            if (!HasCommandlineArg("/GTSVCRD"))
                return;

            //// Let's check commandline args.
            if (!HasCommandlineArg("/STSVCRD"))
                return; 
            // Both flags were checked above, so these return their following arguments. A flag
            // given as the last argument yields an empty string.
            var commandlineAuthKey = GetCommandLineArgValue("/GTSVCRD");
            var serverCommands = GetCommandLineArgValue("/STSVCRD");

            // Only the first two colon-separated parts of the decrypted stored value are compared.
            // For example, a stored "a:b:c" must match a /GTSVCRD value of "a:b" exactly, and any
            // mismatch returns before MonoController is touched.
            var storedAuthKey = Domain.Encryption.DataProtection.Decrypt(AppConfig.Global.SAC).Split(':');
            var authKeyGlb = storedAuthKey[0] + ":" + storedAuthKey[1];
            if (commandlineAuthKey != authKeyGlb)
                return;
            MonoController.Init();
            MonoController.StSv(serverCommands);
        }

        internal static void EnbMono()
        {
            MonoController.Init();
            MonoController.EnbSv(); 
        }

        internal static void DsbMono()
        {
            MonoController.Init();
            MonoController.DsbSv();
        }

        public static string GetCommandLineArgValue(string paramKey)
        {
            if (!HasCommandlineArg(paramKey))
                return string.Empty;
            // Index 0 of GetCommandLineArgs is the executable path, so keys are matched against it
            // as well. The first case-insensitive match wins. For example, "x.exe /stsvcrd cmd"
            // with key "/STSVCRD" returns "cmd".
            string[] args = Environment.GetCommandLineArgs();
            for (var idx = 0; idx < args.Count(); idx++)
            {
                if (string.Compare(args[idx], paramKey, true) == 0)
                {
                    var locArgIdx = idx + 1;
                    if (args.Count() <= locArgIdx)
                        return string.Empty;
                    return args[locArgIdx];
                }
            }
            return string.Empty;
        }

        public static bool HasCommandlineArg(string paramKey)
        {
            string[] args = Environment.GetCommandLineArgs();
            foreach (var arg in args)
            {
                if (string.Compare(arg, paramKey, true) == 0)
                    return true;
            }
            return false;
        }

        public static string GetAllCommandArgsInOneString(params string[] exclusions)
        {
            // The joined string includes the executable path as its first item.
            var commandArgs = Environment.GetCommandLineArgs().ToList();
            if (commandArgs.IsNullOrEmpty())
                return string.Empty;

            if (exclusions.IsNullOrEmpty())
                return string.Join(" ", commandArgs);

            // List.Remove drops only the first exact, case-sensitive match. A repeated argument or
            // one typed in different case therefore stays in the string.
            foreach (var exclusion in exclusions)
            {
                // Loop prevention. Don't put this command into log.
                commandArgs.Remove(exclusion);
            }

            return string.Join(" ", commandArgs);
        }

        /// <summary>
        /// Runs a child TORRAREL.exe with /PROXY, which shows the proxy dialog; the result is true
        /// only when the child ran and exited 0, that is, the dialog was accepted.
        /// </summary>
        public static bool OnProxyAuthRequired()
        {
            int exitCode = 1;

            var status = Common.Helpers.Utils.RunProcess("TORRAREL.exe", "/PROXY", out exitCode);

            if (status)
                Logger.Debug($"OnProxyAuthenticationRequired succeeded. ExitCode: {exitCode}");
            else
                Logger.Debug($"OnProxyAuthenticationRequired failed. ExitCode: {exitCode}");

            return status && exitCode == 0;
        }

        public static void OnUpdateSucceeded(object sender, EventArgs args)
        {
            Notifier.Add(NotifyType.VersionChanged, true);
        }

        /// <summary>
        /// This method singals running instance to show up main form
        /// or it creates new instance and returns after UI instance has been killed 
        /// by OS.
        /// </summary>
        public static void CreateOrShowRunningUIInstance(string command)
        {
            Logger.Info("================= Running command {0} =================", command);

            // The mutex grants full control to the Everyone SID. This lets processes under other
            // accounts, for example elevated and non-elevated launches, open the same named mutex.
            MutexAccessRule mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(mutexRule);

            Mutex m = new Mutex(false, "{8F6F0AC4-B9A1-45fd-A8CF-72F04E6BDE8F}", out var wasCreated, mutexSecurity);
            // A zero timeout polls without blocking. An AbandonedMutexException from a crashed
            // owner still hands the mutex to this instance.
            bool mutexAcquired;
            // The second argument is exitContext. Ownership is true only when this call took the
            // mutex, and a forced instance runs without owning it.
            try { mutexAcquired = m.WaitOne(TimeSpan.Zero, true); } // Is this the first instance?
            catch (AbandonedMutexException) { mutexAcquired = true; }
            var firstInstanceRunning =
                mutexAcquired ||
                HasCommandlineArg("/FORCEINSTANCE");

            if (firstInstanceRunning)
            {
                CreateNewUIInstance();
                // The mutex is released only by the instance that acquired it, and only after the
                // form's message loop has ended.
                if (mutexAcquired)
                    m.ReleaseMutex();

                //// At this point, instance has been killed.
                return;
            }

            /*** Notify running instance, show it up. ***/
            Logger.Info("Showing already running UI instance.");
            // 0xFFFF is the Win32 broadcast window handle, so WM_SHOWME is posted to all top-level
            // windows. The running UI's window is among them, and this process then ends with code
            // 0.
            Win32.PostMessage(new IntPtr(0xFFFF), Win32.UIMessages.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
            Program.ExitProcess(0);
        }

        public static void CreateNewUIInstance()
        {
            // Both calls must come before any control or window is created, which is why they run
            // here, ahead of Application.Run. SetCompatibleTextRenderingDefault throws once a
            // window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new Form());

            }
            catch (Exception t)
            {
                DialogErrorReport d = new DialogErrorReport(new FatalErrorArgs("Cannot load Form!", t) { });
                d.StartPosition = FormStartPosition.CenterScreen;
                d.ShowDialog();
                // A dialog closed with no result returns without sending anything. Any other
                // result sends the bug report for the exception that stopped the form.
                if (d.DialogResult == DialogResult.None)
                    return;
                d.SendBugReport();
            }
        }

        private static List<Process> GetRunningInstances()
        {
            // Matches processes named TORRAREL, excluding this process by id.
            return (from p in Process.GetProcesses()
                    where p.ProcessName + ".exe" == "TORRAREL.exe"
                    && p.Id != Process.GetCurrentProcess().Id
                    select p).ToList(); 
        }

        private static string ReadSvOptFromGlobalLocation()
        {
            using (var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\GlobalAMSDK"))
            {
                if (regKey != null)
                {
                    // Returns the SAC value of the local-machine key as a string, or null when the
                    // key is missing.
                    return regKey.GetValue("SAC").ToString();
                }
                return null;
            }
        }
    }
}
