using System;
using System.Threading;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Dialogs;
using TORRAREL.UI.Services;

namespace TORRAREL.UI
{
    /// <summary>
    /// Entry point of TORRAREL.exe: routes the command line to its operation in CmdParamHandler.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Logger.Initialize(RebrandManager.Paths.LogFilePath, Registry.App.DebugMode);

            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            new Translator(RebrandManager.Paths.LanguageFilesDir).Init();

            if (CmdParamHandler.HasCmdLineArg("/PROXY"))
                CmdParamHandler.EnableProxy();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_SCAN1) || CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_SCAN2))
                CmdParamHandler.CliScanner();
            else if (CmdParamHandler.HasCmdLineArg("/MINIMIZE"))
                CmdParamHandler.Minimize();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_KILL))
                CmdParamHandler.KillAllInstances();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_UPDATE))
                ExitProcess((uint)CmdParamHandler.RunUpdater());
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_SKIPUAC))
                CmdParamHandler.SkipUAC();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_POSTINSTALL))
                CmdParamHandler.RunPostInstallProcess();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_POSTUNINSTALL))
                CmdParamHandler.RunPostUninstallProcess();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_LANGUAGE))
                CmdParamHandler.SwitchLanguage();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_THEME))
                CmdParamHandler.SwitchTheme();
            else if (CmdParamHandler.HasCmdLineArg("/GTSVCRD"))
                CmdParamHandler.StMono();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_ENBSV))
                CmdParamHandler.EnbMono();
            else if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_DSBSV))
                CmdParamHandler.DsbMono();
            else
                CmdParamHandler.ReviveUI();
        }

        /// <summary>
        /// Ends the process at once with the given exit code.
        /// </summary>
        public static void ExitProcess(uint exitCode)
        {
            Environment.Exit((int)exitCode);
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "Unhandled exception on UI thread");

            DialogErrorReport errDlg = new DialogErrorReport(new FatalErrorArgs("Unhandled exception", e.Exception));
            errDlg.StartPosition = FormStartPosition.CenterScreen;
            errDlg.ShowDialog();
            if (errDlg.DialogResult != DialogResult.None)
            {
                errDlg.SendBugReport();
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Error(e.ExceptionObject as Exception, "Unhandled exception");
        }
    }
}
