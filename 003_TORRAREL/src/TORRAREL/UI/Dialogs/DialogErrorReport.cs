/*
 * Shows a borderless, always-on-top dialog for a fatal error and offers to send a bug report. The
 * constructor keeps the FatalErrorArgs, applies brand colors and the theme, and fills in the
 * translated message. Clicking Send copies the error details to the clipboard and starts a timer
 * that steps a progress bar; when the bar is full, the dialog hides and returns OK. Cancel and X
 * stop the timer, hide the dialog and return Cancel. SendBugReport is a separate public step that
 * gathers machine, user, version and evidence data and submits it through ErrorReporter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Properties;
using TORRAREL.UI.Services;

namespace TORRAREL.UI.Dialogs
{
    public partial class DialogErrorReport : Form
    {
        /// <summary>
        /// Supplied by the constructor and read by both CopyErrorDetails and SendBugReport;
        /// CopyErrorDetails dereferences its Exception.
        /// </summary>
        private FatalErrorArgs args;

        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so Timer_Tick can update
        /// ProgressReport and DialogResult directly.
        /// </summary>
        private System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Read only when SendBugReport runs and handed unchanged to ErrorReporter, so assign it
        /// before that call.
        /// </summary>
        public Func<bool> OnProxyAuthenticationRequired;

        public DialogErrorReport(FatalErrorArgs args)
        {
            this.args = args;

            InitializeComponent();

            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterParent;

            this.BackColor = RebrandManager.Design.FormColor;
            ButtonSend.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonCancel.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;

            ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;

            if (Registry.App.Settings.Theme)
            {
                this.ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                ButtonSend.ForeColor = RebrandManager.Design.TextColor;
                ButtonCancel.ForeColor = RebrandManager.Design.TextColor;
            }

            // The message comes from resources, replacing the designer's placeholder text, and is
            // translated once here.
            LabelMessage.Text = translator.Translate(Resources.ErrorReportMessage);
        }

        public void SendBugReport()
        {
            // The cloud setting gates sending entirely: when it is false, only a log line is
            // written and nothing is collected.
            if (Registry.App.Cloud.IsAllowedErrorReport == false)
            {
                Logger.Info("Error report sending is not allowed");
                return;
            }

            try
            {
                // Email falls back to an empty string when no user email is stored, and every
                // Include flag is set, so all kinds of evidence are requested.
                var formData = new ErrorReportFormData()
                {
                    FatalErrorArgs = args,
                    ComputerName = Environment.MachineName,
                    Email = Registry.App.User.Email ?? string.Empty,
                    UserMessage = string.Empty,
                    OS = Utils.GetOSVersion(),
                    ProductName = RebrandManager.BrandInfo.FullProductName,
                    Version = Utils.GetVersionString(),
                    SDKVersion = Utils.GetSDKVersionString(),
                    IncludeRegistryFiles = true,
                    IncludeScanReports = true,
                    IncludeClientInfo = true,
                    IncludeSetupLogs = true,
                    IncludeSDKLogs = true,
                    IncludeUILogs = true,
                };

                EvidenceCollector customEvidenceCollector = new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, Sdk.TracerPath, RebrandManager.Paths.ReportFilesDir);
                ErrorReporter errorReporter = new ErrorReporter(OnProxyAuthenticationRequired, formData, customEvidenceCollector);

                // Any exception from building or submitting the report is logged and swallowed, so
                // callers get no signal of failure.
                errorReporter.Submit();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occured while sending bug report");
            }
        }

        private void SimulateProgress()
        {
            ProgressReport.Show();

            Timer.Enabled = true;
            Timer.Start();
            // With Maximum 50 and a 40 ms interval, a bar starting at 0 reaches 50 on tick 50, and
            // the dialog closes on tick 51, about 2 seconds after the click.
            Timer.Interval = 40;
            ProgressReport.Maximum = 50;
            Timer.Tick += new EventHandler(Timer_Tick);
        }

        private void ButtonSend_Click(object sender, EventArgs e)
        {
            CopyErrorDetails();
            SimulateProgress();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Timer.Stop();
            this.Hide();
            DialogResult = DialogResult.Cancel;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Compares against 50, the Maximum set in SimulateProgress, so change both values
            // together.
            if (ProgressReport.Value != 50)
            {
                ProgressReport.Value += 1;
                return;
            }

            Timer.Stop();

            this.Hide();
            DialogResult = DialogResult.OK;
        }

        private void DialogErrorReport_Shown(object sender, EventArgs e)
        {
        }

        private void DialogErrorReport_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Ends the same way as Cancel; stopping the timer first keeps a later Tick from
        /// overwriting the Cancel result with OK.
        /// </summary>
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Timer.Stop();
            this.Hide();
            DialogResult = DialogResult.Cancel;
        }

        private void CopyErrorDetails()
        {
            // The text is the custom message, a blank line, the CUID, then the detailed exception
            // trace; the line breaks keep it non-empty, as Clipboard.SetText requires.
            var bugReportContent = $"{args.CustomMessage}\r\n\r\n{Registry.SDK.CUID}\r\n{args.Exception.TraceDetailedInformation()}";
            Clipboard.SetText(bugReportContent);
        }
    }
}
