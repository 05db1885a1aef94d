using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Encryption;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Update;
using TORRAREL.Shared;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Dialogs;
using static TORRAREL.Shared.Helpers.Win32;

namespace TORRAREL.UI.Services
{
    public class CmdParamHandler
    {
        public static bool UIMode { get; private set; }

        #region SWITCHES

        // Console scanner: a long and a short form each; they differ from the shell's /SCAN.
        public const string PARAM_SCAN1 = "--scan";
        public const string PARAM_SCAN2 = "-s";
        public const string PARAM_LOG1 = "--log";
        public const string PARAM_LOG2 = "-l";
        public const string PARAM_BRWCLEANUP1 = "--browser-cleanup";
        public const string PARAM_BRWCLEANUP2 = "-b";
        public const string PARAM_AUTOUPLOAD1 = "--auto-upload";
        public const string PARAM_AUTOUPLOAD2 = "-u";

        public const string PARAM_KILL = "/KILL";
        public const string PARAM_UPDATE = "/UPDATE";
        public const string PARAM_SKIPUAC = "/SKIPUAC";
        public const string PARAM_POSTINSTALL = "/POSTINSTALL";
        public const string PARAM_POSTUNINSTALL = "/POSTUNINSTALL";
        public const string PARAM_LANGUAGE = "/LANGUAGE";
        public const string PARAM_THEME = "/THEME";
        public const string PARAM_ENBSV = "/ENBSV";
        public const string PARAM_DSBSV = "/DSBSV";

        #endregion

        #region NON UI INSTANCE OPERATIONS

        public static void EnableProxy()
        {
            Logger.Info("================= Running command {0} =================", GetAllCmdLineArgsInOneString());

            DialogProxyAuth proxyAuthDlg = new DialogProxyAuth();
            proxyAuthDlg.ShowDialog();
            if (proxyAuthDlg.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Program.ExitProcess(0u);
            }
            else
            {
                Program.ExitProcess(1u);
            }
        }

        public static int RunUpdater()
        {
            Logger.Info("================= Running command {0} =================", GetAllCmdLineArgsInOneString());

            var updateHandler = new UpdateHandler();
            updateHandler.ProxyAuthRequired += OnProxyAuthRequired;
            AnalyticsService.GetInstance().SendEventAsync("torrarel_app_update_started", new
            {
                PreviousVersion = Utils.GetVersionString(),
                NewVersion = Registry.App.Update.LatestVersion
            });
            return updateHandler.Update(false);
        }

        public static void Minimize()
        {
            CreateOrShowRunningUIInstance(GetAllCmdLineArgsInOneString());

            UIMode = true;
        }

        public static void KillAllInstances()
        {
            Logger.Info("================= Running command {0} =================", GetAllCmdLineArgsInOneString());

            InstanceKiller.KillAllInstances();
        }

        #endregion
        #region UI INSTANCE OPERATIONS

        public static void SwitchLanguage()
        {
            CreateNewUIInstance();
            Program.ExitProcess(0u);
        }

        public static void SwitchTheme()
        {
            CreateNewUIInstance();
            Program.ExitProcess(0u);
        }

        public static void RunPostInstallProcess()
        {
            CreateOrShowRunningUIInstance(GetAllCmdLineArgsInOneString());
        }

        public static void ReviveUI()
        {
            CreateOrShowRunningUIInstance("UI");

            UIMode = true;
        }

        public static void RunPostUninstallProcess()
        {
            try
            {
                Logger.Debug("Sending uninstallation stats...");
                var telemetryService = new CloudTelemetryService(OnProxyAuthRequired);
                telemetryService.SendUninstallationStats();

                if (RebrandManager.BrandInfo.UninstallUrl.IsNotNullOrEmpty())
                {
                    Logger.Debug("Opening uninstallation url on user's browser...");
                    Utils.OpenURL(Domain.Utils.URLBuilder.BuildCloudQueryUrl(RebrandManager.BrandInfo.UninstallUrl));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while uninstalling application");
            }
        }

        #endregion
        #region APP INTERNAL OPERATIONS

        public static void SkipUAC()
        {
            Logger.Info("================= Running command {0} =================", GetAllCmdLineArgsInOneString());

            var path = System.IO.Path.Combine(Shared.Constants.App.BaseDirectoryPath, "TORRAREL.exe");
            var param = string.Format("{0} {1}", "/MINIMIZE", "/FORCEINSTANCE");

            Utils.RunProcess(path, param);

            Logger.Info("Scheduled task is running application...");

            UIMode = true;
        }

        internal static void StMono()
        {
            if (!HasCmdLineArg("/GTSVCRD"))
            {
                return;
            }

            if (!HasCmdLineArg("/STSVCRD"))
            {
                return;
            }

            string inputGtSvCrd = GetCmdLineArgValue("/GTSVCRD");
            string inputStSvCrd = GetCmdLineArgValue("/STSVCRD");
            string[] svCrd = DataProtection.Decrypt(Registry.App.SAC).Split(':');
            string getSvCrd = $"{svCrd[0]}:{svCrd[1]}";

            if (inputGtSvCrd != getSvCrd)
            {
                return;
            }

            MonoController.Init();
            MonoController.StSv(inputStSvCrd);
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

        internal static void CliScanner()
        {
            Logger.Info("================= Running command {0} =================", GetAllCmdLineArgsInOneString());
            Logger.Info("Running application in CLI mode");

            var app = new CliApplication();
            app.HandleArgs();
        }

        #endregion

        #region Helpers

        public static string GetCmdLineArgValue(string paramKey)
        {
            if (!HasCmdLineArg(paramKey))
            {
                return string.Empty;
            }

            string[] args = Environment.GetCommandLineArgs();
            var count = args.Count();

            for (int i = 0; i < count; i++)
            {
                if (string.Compare(args[i], paramKey, true) == 0)
                {
                    var currentIndex = i + 1;

                    if (count <= currentIndex)
                    {
                        return string.Empty;
                    }

                    return args[currentIndex];
                }
            }

            return string.Empty;
        }

        public static bool HasCmdLineArg(string paramKey)
        {
            string[] args = Environment.GetCommandLineArgs();

            foreach (var arg in args)
            {
                if (string.Compare(arg, paramKey, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public static string GetAllCmdLineArgsInOneString(params string[] exclusions)
        {
            var args = Environment.GetCommandLineArgs().ToList();

            if (args.IsNullOrEmpty())
            {
                return string.Empty;
            }

            if (exclusions.IsNullOrEmpty())
            {
                return string.Join(" ", args);
            }

            foreach (var exclusion in exclusions)
            {
                args.Remove(exclusion);
            }

            return string.Join(" ", args);
        }

        public static bool OnProxyAuthRequired()
        {
            int exitCode = 1;
            bool isProcessSuccessful = Utils.RunProcess("TORRAREL.exe", "/PROXY", out exitCode);

            if (isProcessSuccessful && exitCode == 0)
            {
                Logger.Debug("OnProxyAuthenticationRequired succeeded. ExitCode: {0}", exitCode);
                return true;
            }

            Logger.Debug("OnProxyAuthenticationRequired failed. ExitCode: {0}", exitCode);
            return false;
        }

        public static void CreateOrShowRunningUIInstance(string command)
        {
            Logger.Info("================= Running command {0} =================", command);

            var allowEveryoneRule = new MutexAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);

            var securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(allowEveryoneRule);

            bool createdNew;
            var mtx = new Mutex(false, "{A23EB0B0-4EFB-4FDA-904E-169EE340927C}", out createdNew, securitySettings);

            //Wait Zero is retrieving true if current process is the only instance that has pemission to run;
            //a mutex left by a crashed instance is handed to this one
            bool acquired;
            try { acquired = mtx.WaitOne(TimeSpan.Zero, true); }
            catch (AbandonedMutexException) { acquired = true; }
            if (acquired || CmdParamHandler.HasCmdLineArg("/FORCEINSTANCE"))
            {
                CreateNewUIInstance();
                mtx.ReleaseMutex();
                // The window has closed: the process ends here, not when Mono has waited for the
                // background tasks (ConfigPullTask waits in a finally).
                Program.ExitProcess(0u);
            }
            else
            {
                if (CmdParamHandler.HasCmdLineArg("/SCAN"))
                {
                    Logger.Info("Showing already running UI instance for scan.");
                    Registry.App.ShellScanPath = CmdParamHandler.GetCmdLineArgValue("/SCAN");
                    Registry.Save();

                    PostMessage((IntPtr)HWND_BROADCAST, UIMessages.WM_SCAN, IntPtr.Zero, IntPtr.Zero);
                }
                else
                {
                    Logger.Info("Showing already running UI instance.");
                    PostMessage((IntPtr)HWND_BROADCAST, UIMessages.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                }

                Program.ExitProcess(0u);
            }
        }

        public static void CreateNewUIInstance()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                System.Windows.Forms.Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                DialogErrorReport errDlg = new DialogErrorReport(new FatalErrorArgs("Cannot load Form!", ex));
                errDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                errDlg.ShowDialog();
                if (errDlg.DialogResult != System.Windows.Forms.DialogResult.None)
                {
                    errDlg.SendBugReport();
                }
            }
        }

        #endregion
        #region INSTANCE GETTERS

        private static List<Process> GetRunningInstances()
        {
            return Process.GetProcesses()
                .Where(p => p.ProcessName + ".exe" == "TORRAREL.exe" && p.Id != Process.GetCurrentProcess().Id).ToList();
        }

        private static string ReadSvOptFromGlobalLocation()
        {
            using (var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\WAMSDK"))
            {
                if (registryKey != null)
                {
                    return registryKey.GetValue("SAC").ToString();
                }
            }

            return null;
        }

        #endregion
    }
}
