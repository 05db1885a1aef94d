/*
 * Pops up a borderless, always-on-top notice in the bottom-right corner when a harmful file is
 * blocked, showing the file's name and path. A caller fills the labels through SetDetectionProps
 * and then shows the form. Clicking the path opens its folder in Explorer. The quarantine button
 * raises GoToQuarantine and hides the form, and the X button also only hides it, so one instance
 * can be reused for later detections.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Logging;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using TORRAREL.UI.Properties;
using TORRAREL.Domain.Localization;

namespace TORRAREL.UI.Dialogs
{
    public class DialogRealtime : Form
    {
        public DialogRealtime()
        {
            InitializeComponent();
            // Replaced by the rebrand FormColor set below.
            BackColor = TORRAREL.Shared.Constants.UI.Dialog.DEFAULT_ERROR_COLOR;
            TopLevel = true;
            TopMost = true;
            Icon = RebrandManager.Design.Icon;

            ShowInTaskbar = false;
            // Places the form flush with the bottom-right corner of its screen's working area.
            // With a 1920x1040 area and the fixed 370x162 size, Location is (1550, 878).
            var workingArea = Screen.GetWorkingArea(this);
            Location = new Point(workingArea.Right - Size.Width,
                              workingArea.Bottom - Size.Height);
            BackColor = RebrandManager.Design.FormColor;
            // The product name fills the {0} placeholder. Only this label and the quarantine
            // button are translated here.
            LabelRealtime.Text = translator.Translate("{0} blocked a harmful file!", RebrandManager.BrandInfo.FullProductName);
            ButtonRealtimeQuarantine.Text = translator.Translate(ButtonRealtimeQuarantine.Text);
            ButtonRealtimeQuarantine.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonExit.FlatAppearance.BorderColor = RebrandManager.Design.LightButtonColor;

            if (Registry.App.Settings.Theme)
            {
                // Apply Rebrands
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                LabelRealtime.ForeColor = RebrandManager.Design.TextColor;
                LabelRealtimeFileName.ForeColor = RebrandManager.Design.TextColor;
                LabelRealtimePath.ForeColor = RebrandManager.Design.TextColor;
                ButtonRealtimeQuarantine.ForeColor = RebrandManager.Design.TextColor;
                ButtonExit.BackColor = RebrandManager.Design.FormColor;
                ButtonRealtimeQuarantine.BackColor = RebrandManager.Design.FormColor;
            }
        }

        public event EventHandler GoToQuarantine;
        /// <summary>
        /// Handlers run synchronously, so they finish before the form hides.
        /// </summary>
        private void ButtonRealtimeQuarantine_Click(object sender, EventArgs e)
        {
            OnGoToQuarantine();
            Hide();
        }
        private void LabelRealtimePath_Click(object sender, EventArgs e)
        {
            Logger.Info("Opening realtime detection item file location...");
            string folderPath = string.Empty;
            try
            {
                // For C:\Scans\bad.exe this gives C:\Scans. The quotes keep folders with spaces as
                // a single Explorer argument, and a path with no directory part fails the Exists
                // check.
                folderPath = Path.GetDirectoryName(LabelRealtimePath.Text);
                if (Directory.Exists(folderPath))
                {
                    int result = 1;
                    string argument = "\"" + folderPath + "\"";
                    Utils.RunProcess("explorer.exe", argument, out result);
                }
            }
            catch (ArgumentException ex)
            {
                // folderPath is still empty here if GetDirectoryName itself threw on an invalid
                // path.
                Logger.ErrorAndSend(ex, "Reported Error: An argument exception occured while trying to open file location for realtime detection. FilePath: {0}", folderPath);
            }
        }
        /// <summary>
        /// Long values are cut with an ellipsis because both labels use AutoEllipsis.
        /// </summary>
        internal void SetDetectionProps(string name, string path)
        {
            LabelRealtimeFileName.Text = name;
            LabelRealtimePath.Text = path;
        }
        protected virtual void OnGoToQuarantine()
        {
            // Does nothing when there are no subscribers, and passes null rather than
            // EventArgs.Empty.
            GoToQuarantine?.Invoke(this, null);
        }

        private void DialogRealtime_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // left
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // top
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // right
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid   // bottom
            );
        }
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Hide, unlike Close, keeps the instance alive so it can be shown again with new
            // detection details.
            Hide();
        }
        /// <summary>
        /// Initialized before the constructor body, which uses it to build LabelRealtime's text.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        private IContainer components;
        private Label LabelRealtime;
        private Label LabelRealtimePath;
        private Button ButtonRealtimeQuarantine;
        private PictureBox PicBoxRealtime;
        private ToolTip ToolTipRealtime;
        private Label LabelRealtimeFileName;
        private Button ButtonExit;

        /// <summary>
        /// Here components owns ToolTipRealtime, so disposing it releases the tooltip too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 370x162 borderless layout and attaches the "Go to Path" tooltip to the
        /// path label.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DialogRealtime));
            LabelRealtime = new Label();
            LabelRealtimePath = new Label();
            ButtonRealtimeQuarantine = new Button();
            PicBoxRealtime = new PictureBox();
            ToolTipRealtime = new ToolTip(components);
            LabelRealtimeFileName = new Label();
            ButtonExit = new Button();
            ((ISupportInitialize)PicBoxRealtime).BeginInit();
            SuspendLayout();

            // LabelRealtime
            LabelRealtime.Font = new Font("Lato", 10.25F, FontStyle.Bold);
            LabelRealtime.ForeColor = Color.Black;
            LabelRealtime.Location = new Point(60, 25);
            LabelRealtime.Name = "LabelRealtime";
            LabelRealtime.Size = new Size(300, 50);
            LabelRealtime.TabIndex = 25;
            LabelRealtime.TextAlign = ContentAlignment.MiddleLeft;

            // LabelRealtimePath
            LabelRealtimePath.AutoEllipsis = true;
            LabelRealtimePath.Cursor = Cursors.Hand;
            LabelRealtimePath.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelRealtimePath.ForeColor = Color.Black;
            LabelRealtimePath.Location = new Point(60, 94);
            LabelRealtimePath.Name = "LabelRealtimePath";
            LabelRealtimePath.Size = new Size(300, 20);
            LabelRealtimePath.TabIndex = 26;
            ToolTipRealtime.SetToolTip(LabelRealtimePath, "Go to Path");
            LabelRealtimePath.Click += LabelRealtimePath_Click;

            // ButtonRealtimeQuarantine
            ButtonRealtimeQuarantine.BackColor = Color.White;
            ButtonRealtimeQuarantine.Cursor = Cursors.Hand;
            ButtonRealtimeQuarantine.FlatAppearance.BorderColor = Color.FromArgb(227, 227, 227);
            ButtonRealtimeQuarantine.FlatStyle = FlatStyle.Flat;
            ButtonRealtimeQuarantine.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            ButtonRealtimeQuarantine.ForeColor = Color.Black;
            ButtonRealtimeQuarantine.Location = new Point(240, 120);
            ButtonRealtimeQuarantine.Name = "ButtonRealtimeQuarantine";
            ButtonRealtimeQuarantine.Size = new Size(115, 30);
            ButtonRealtimeQuarantine.TabIndex = 27;
            ButtonRealtimeQuarantine.Text = "Go to Quarantine";
            ButtonRealtimeQuarantine.UseVisualStyleBackColor = false;
            ButtonRealtimeQuarantine.Click += ButtonRealtimeQuarantine_Click;

            // PicBoxRealtime
            PicBoxRealtime.Image = Resources.imgWarning;
            PicBoxRealtime.Location = new Point(10, 30);
            PicBoxRealtime.Name = "PicBoxRealtime";
            PicBoxRealtime.Size = new Size(40, 40);
            PicBoxRealtime.SizeMode = PictureBoxSizeMode.Zoom;
            PicBoxRealtime.TabIndex = 28;
            PicBoxRealtime.TabStop = false;

            // LabelRealtimeFileName
            LabelRealtimeFileName.AutoEllipsis = true;
            LabelRealtimeFileName.Cursor = Cursors.Default;
            LabelRealtimeFileName.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelRealtimeFileName.ForeColor = Color.Black;
            LabelRealtimeFileName.Location = new Point(60, 75);
            LabelRealtimeFileName.Name = "LabelRealtimeFileName";
            LabelRealtimeFileName.Size = new Size(300, 20);
            LabelRealtimeFileName.TabIndex = 29;

            // ButtonExit
            ButtonExit.Cursor = Cursors.Hand;
            ButtonExit.FlatAppearance.BorderSize = 0;
            ButtonExit.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
            ButtonExit.FlatStyle = FlatStyle.Flat;
            ButtonExit.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ButtonExit.Location = new Point(340, 4);
            ButtonExit.Name = "ButtonExit";
            ButtonExit.Size = new Size(25, 25);
            ButtonExit.TabIndex = 66;
            ButtonExit.Text = "X";
            ButtonExit.TextAlign = ContentAlignment.TopLeft;
            ButtonExit.UseVisualStyleBackColor = true;
            ButtonExit.Click += ButtonExit_Click;

            // DialogRealtime
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(370, 162);
            Controls.Add(ButtonExit);
            Controls.Add(LabelRealtimeFileName);
            Controls.Add(PicBoxRealtime);
            Controls.Add(ButtonRealtimeQuarantine);
            Controls.Add(LabelRealtimePath);
            Controls.Add(LabelRealtime);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(370, 162);
            MinimumSize = new Size(370, 162);
            Name = "DialogRealtime";
            Text = "An object has been blocked!";
            Paint += DialogRealtime_Paint;
            ((ISupportInitialize)PicBoxRealtime).EndInit();
            ResumeLayout(false);
        }
    }
}
