namespace UI.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Domain.Configuration;
    using Domain.Localization;

    using global::Common.Extensions;
    using global::Common.Logging;

    using UI.Services;
    using UI.Properties;
    using UI.Common;
    using Domain.Rebrands;
    using global::Common.Helpers;
    using global::Common.Constants;

    public class DialogErrorReport : Form
    {
        private FatalErrorArgs args;

        public Func<bool> OnProxyAuthenticationRequired;

        #region Component Vars

        private System.ComponentModel.IContainer components = null;

        private Label LabelMessage;

        private Button ButtonSend;

        private Button ButtonCancel;

        private PictureBox PicBoxError;

        private Label LabelTitle;

        private System.Windows.Forms.ProgressBar ProgressReport;

        private System.Windows.Forms.Button ButtonExit;

            #endregion
        
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        private Timer Timer = new Timer();

        public DialogErrorReport(FatalErrorArgs args)
        {
            this.args = args;
            this.InitializeComponent();
            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.BackColor = RebrandManager.Design.FormColor;

            if (AppConfig.Settings.Theme)
            {
                // Exit Button
                this.ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;

                // Label Title
                this.LabelTitle.ForeColor = RebrandManager.Design.TextColor;

                // Label Message
                this.LabelMessage.ForeColor = RebrandManager.Design.TextColor;

                // Report Bug Button
                this.ButtonSend.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonSend.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;

                // Cancel Button
                this.ButtonCancel.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonCancel.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            }

            this.LabelMessage.Text = translator.Translate(Resources.ErrorReportMessage);
        }

        public void SendBugReport()
        {
            if (AppConfig.Cloud.IsAllowedErrorReport == false)
            {
                Logger.Info("Error report sending is not allowed");
                return;
            }

            try
            {
                var errorReportData = new ErrorReportFormData()
                {
                    FatalErrorArgs = args,
                    ComputerName = Environment.MachineName,
                    Email = AppConfig.Settings.UserEmail ?? string.Empty,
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
                    IncludeUILogs = true
                };

                var evidenceCollector = new EvidenceCollector(
                    RebrandManager.Paths.LocalAppDataPath,
                    RebrandManager.Paths.LogFilePath,
                    SDK.TracerPath,
                    RebrandManager.Paths.ReportFilesDir);

                var errorReporter = new Services.ErrorReporter(this.OnProxyAuthenticationRequired, errorReportData, evidenceCollector);
                errorReporter.Submit();
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured while sending bug report");
            }
        }

        private void SimulateProgress()
        {
            this.ProgressReport.Show();
            this.Timer.Enabled = true;
            this.Timer.Start();
            this.Timer.Interval = 40;
            this.ProgressReport.Maximum = 50;
            this.Timer.Tick += new EventHandler(this.Timer_Tick);
        }

        #region Control Button Methods

        private void ButtonSend_Click(object sender, EventArgs e)
        {
            this.CopyErrorDetails();
            this.SimulateProgress();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Timer.Stop();
            Hide();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {

            if (this.ProgressReport.Value != 50)
            {
                ProgressReport.Value++;
            }
            else
            {
                Timer.Stop();
                Hide();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        #endregion

        #region Form Control Methods

        private void DialogErrorReport_Shown(object sender, EventArgs e)
        {
        }

        private void DialogErrorReport_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(
                            e.Graphics,
                            this.ClientRectangle,
                            RebrandManager.Design.BorderColor,
                            1,
                            ButtonBorderStyle.Solid,
                            RebrandManager.Design.BorderColor,
                            1,
                            ButtonBorderStyle.Solid,
                            RebrandManager.Design.BorderColor,
                            1,
                            ButtonBorderStyle.Solid,
                            RebrandManager.Design.BorderColor,
                            1,
                            ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            this.Timer.Stop();
            this.Hide();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion

        private void CopyErrorDetails()
        {
            var errorDetails = this.args.CustomMessage + "\r\n\r\n" + AppConfig.Global.CUID + "\r\n" + this.args.Exception.TraceDetailedInformation();
            Clipboard.SetText(errorDetails);
        }

        #region Windows Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogErrorReport));
            this.LabelMessage = new System.Windows.Forms.Label();
            this.ButtonSend = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.PicBoxError = new System.Windows.Forms.PictureBox();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.ProgressReport = new System.Windows.Forms.ProgressBar();
            this.ButtonExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxError)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelMessage
            // 
            this.LabelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelMessage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelMessage.ForeColor = System.Drawing.Color.Black;
            this.LabelMessage.Location = new System.Drawing.Point(65, 60);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new System.Drawing.Size(425, 50);
            this.LabelMessage.TabIndex = 0;
            this.LabelMessage.Text = "LabelMessage";
            // 
            // ButtonSend
            // 
            this.ButtonSend.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSend.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSend.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSend.ForeColor = System.Drawing.Color.Black;
            this.ButtonSend.Location = new System.Drawing.Point(270, 149);
            this.ButtonSend.Name = "ButtonSend";
            this.ButtonSend.Size = new System.Drawing.Size(120, 30);
            this.ButtonSend.TabIndex = 1;
            this.ButtonSend.Text = "Send Bug Report";
            this.ButtonSend.UseVisualStyleBackColor = true;
            this.ButtonSend.Click += new System.EventHandler(this.ButtonSend_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCancel.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.ButtonCancel.Location = new System.Drawing.Point(400, 149);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(90, 30);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // PicBoxError
            // 
            this.PicBoxError.Image = global::UI.Properties.Resources.imgError;
            this.PicBoxError.Location = new System.Drawing.Point(15, 30);
            this.PicBoxError.Name = "PicBoxError";
            this.PicBoxError.Size = new System.Drawing.Size(40, 40);
            this.PicBoxError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxError.TabIndex = 11;
            this.PicBoxError.TabStop = false;
            // 
            // LabelTitle
            // 
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(65, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(425, 25);
            this.LabelTitle.TabIndex = 12;
            this.LabelTitle.Text = "An unexpected error occured";
            // 
            // ProgressReport
            // 
            this.ProgressReport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ProgressReport.Location = new System.Drawing.Point(65, 119);
            this.ProgressReport.MarqueeAnimationSpeed = 10;
            this.ProgressReport.Name = "ProgressReport";
            this.ProgressReport.Size = new System.Drawing.Size(425, 20);
            this.ProgressReport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ProgressReport.TabIndex = 17;
            this.ProgressReport.Visible = false;
            // 
            // ButtonExit
            // 
            this.ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExit.FlatAppearance.BorderSize = 0;
            this.ButtonExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonExit.Location = new System.Drawing.Point(475, 4);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(25, 25);
            this.ButtonExit.TabIndex = 66;
            this.ButtonExit.Text = "X";
            this.ButtonExit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ButtonExit.UseVisualStyleBackColor = true;
            this.ButtonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // DialogErrorReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(504, 191);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.ProgressReport);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.PicBoxError);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonSend);
            this.Controls.Add(this.LabelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogErrorReport";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Unexpected Error";
            this.Shown += new System.EventHandler(this.DialogErrorReport_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogErrorReport_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxError)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
