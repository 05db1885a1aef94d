/*
 * Shows a small borderless notice in the bottom-right corner of the screen for a blocked file,
 * with its name, its clickable path and a button that raises GoToQuarantine. Callers fill in the
 * file details through SetDetectionProps. Both buttons hide the window rather than close it, so
 * the same instance stays alive and can be updated and shown again. Clicking the path opens its
 * folder in Explorer, and argument errors from that are logged and reported.
 */
namespace UI.Dialogs
{
    #region DialogRealtime

    #region Using Directives

    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Common.Helpers;

    using Domain;
    using Domain.Localization;
    using Domain.Rebrands;
    using UI.Common;
    using Domain.Configuration;
    using Common.Logging;
    using Common.Extensions;
    #endregion

    /// <summary>
    /// Dialog notifying the user about a blocked file.
    /// </summary>
    public class DialogRealtime : Form
    {
        #region Private Declarations

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LabelRealtime;
        private System.Windows.Forms.Label LabelRealtimePath;
        private System.Windows.Forms.Button ButtonRealtimeQuarantine;
        private System.Windows.Forms.PictureBox PicBoxRealtime;
        private System.Windows.Forms.ToolTip ToolTipRealtime;
        private System.Windows.Forms.Label LabelRealtimeFileName;
        private System.Windows.Forms.Button ButtonExit;

        /// <summary>
        /// Used only in the constructor, for the headline and the quarantine button text.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogRealtime"/> class.
        /// </summary>
        public DialogRealtime()
        {
            this.InitializeComponent();
            this.BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
            this.TopLevel = true;
            this.TopMost = true;
            this.Icon = RebrandManager.Design.Icon;
            this.ShowInTaskbar = false;
            // Places the window flush with the bottom-right corner of the working area, above the
            // taskbar. Example: a 1920x1040 working area and a 370x162 form give a location of
            // (1550, 878).
            Rectangle workingArea = Screen.GetWorkingArea(this);
            this.Location = new Point(workingArea.Right - Size.Width,
                                       workingArea.Bottom - Size.Height);

            this.BackColor = RebrandManager.Design.FormColor;
            
            // The product name fills the {0} placeholder, so each brand gets its own headline from
            // a single translation key.
            this.LabelRealtime.Text = translator.Translate("{0} blocked a harmful file!", RebrandManager.BrandInfo.FullProductName);
            
            // Translates the designer's English caption, which serves as the lookup key.
            this.ButtonRealtimeQuarantine.Text = this.translator.Translate(this.ButtonRealtimeQuarantine.Text);

            if (AppConfig.Settings.Theme)
            {
                this.ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                this.LabelRealtime.ForeColor = RebrandManager.Design.TextColor;
                this.LabelRealtimeFileName.ForeColor = RebrandManager.Design.TextColor;
                this.LabelRealtimePath.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonRealtimeQuarantine.ForeColor = RebrandManager.Design.TextColor;

                this.ButtonExit.BackColor = RebrandManager.Design.FormColor;
                this.ButtonRealtimeQuarantine.BackColor = RebrandManager.Design.FormColor;

                this.ButtonExit.FlatAppearance.BorderColor = RebrandManager.Design.LightButtonColor;
            }
        }
        #endregion

        #region Private Event Handlers
        #region Event Defenitions
        /// <summary>
        /// Raised when the user asks to see the quarantine; the subscriber decides what that opens.
        /// </summary>
        public event EventHandler GoToQuarantine;
        #endregion

        /// <summary>
        /// Go to Quarantine button event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonRealtimeQuarantine_Click(object sender, EventArgs e)
        {
            // The event is raised before hiding, so subscribers run while the notice is still on
            // screen.
            this.OnGoToQuarantine();
            this.Hide();
        }

        /// <summary>
        /// Label Realtime Path Click event handler.
        /// Opens the file location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelRealtimePath_Click(object sender, EventArgs e)
        {
            Logger.Info(@"Opening realtime detection item file location...");

            string directoryPath = string.Empty;

            try
            {
                // The directory comes from the label text, so it reflects the path passed last to
                // SetDetectionProps.
                directoryPath = Path.GetDirectoryName(this.LabelRealtimePath.Text);

                if (System.IO.Directory.Exists(directoryPath))
                {
                    // The exit code is not checked; a failed Explorer launch is neither logged nor
                    // reported.
                    int exitCode = 1;
                    // The path is quoted so Explorer receives a directory with spaces as one
                    // argument.
                    string fileDirectory = "\"" + directoryPath + "\"";
                    Utils.RunProcess("explorer.exe", fileDirectory, out exitCode);
                }
            }
            catch (ArgumentException ex)
            {
                // Argument errors, such as from a malformed path, are logged and reported instead
                // of reaching the UI thread.
                Logger.ErrorAndSend(ex, @"Reported Error: An argument exception occured while trying to open file location for realtime detection. FilePath: {0}", directoryPath);
            }
        }

        /// <summary>
        /// Replaces the file name and path shown; the path label's text is also what
        /// LabelRealtimePath_Click later opens.
        /// </summary>
        internal void SetDetectionProps(string name, string path)
        {
            this.LabelRealtimeFileName.Text = name;
            this.LabelRealtimePath.Text = path;
        }

        protected virtual void OnGoToQuarantine()
        {
            // EventArgs are passed as null, so handlers must not read e; with no subscribers
            // nothing happens.
            this.GoToQuarantine?.Invoke(this, null);
        }

        private void DialogRealtime_Paint(object sender, PaintEventArgs e)
        {
            // The form has no border, so this draws a one-pixel solid frame on all four sides in
            // the brand's border color.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, keeping the instance reusable, like the quarantine button.
            this.Hide();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true
                && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The ToolTip is created with the components container, so Dispose releases it along with
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogRealtime));
            this.LabelRealtime = new System.Windows.Forms.Label();
            this.LabelRealtimePath = new System.Windows.Forms.Label();
            this.ButtonRealtimeQuarantine = new System.Windows.Forms.Button();
            this.PicBoxRealtime = new System.Windows.Forms.PictureBox();
            this.ToolTipRealtime = new System.Windows.Forms.ToolTip(this.components);
            this.LabelRealtimeFileName = new System.Windows.Forms.Label();
            this.ButtonExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxRealtime)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelRealtime
            // 
            this.LabelRealtime.Font = new System.Drawing.Font("Lato", 10.25F, System.Drawing.FontStyle.Bold);
            this.LabelRealtime.ForeColor = System.Drawing.Color.Black;
            this.LabelRealtime.Location = new System.Drawing.Point(60, 25);
            this.LabelRealtime.Name = "LabelRealtime";
            this.LabelRealtime.Size = new System.Drawing.Size(300, 50);
            this.LabelRealtime.TabIndex = 25;
            this.LabelRealtime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelRealtimePath
            // 
            this.LabelRealtimePath.AutoEllipsis = true;
            this.LabelRealtimePath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelRealtimePath.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelRealtimePath.ForeColor = System.Drawing.Color.Black;
            this.LabelRealtimePath.Location = new System.Drawing.Point(60, 94);
            this.LabelRealtimePath.Name = "LabelRealtimePath";
            this.LabelRealtimePath.Size = new System.Drawing.Size(300, 20);
            this.LabelRealtimePath.TabIndex = 26;
            this.ToolTipRealtime.SetToolTip(this.LabelRealtimePath, "Go to Path");
            this.LabelRealtimePath.Click += new System.EventHandler(this.LabelRealtimePath_Click);
            // 
            // ButtonRealtimeQuarantine
            // 
            this.ButtonRealtimeQuarantine.BackColor = System.Drawing.Color.White;
            this.ButtonRealtimeQuarantine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonRealtimeQuarantine.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonRealtimeQuarantine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRealtimeQuarantine.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonRealtimeQuarantine.ForeColor = System.Drawing.Color.Black;
            this.ButtonRealtimeQuarantine.Location = new System.Drawing.Point(240, 120);
            this.ButtonRealtimeQuarantine.Name = "ButtonRealtimeQuarantine";
            this.ButtonRealtimeQuarantine.Size = new System.Drawing.Size(115, 30);
            this.ButtonRealtimeQuarantine.TabIndex = 27;
            this.ButtonRealtimeQuarantine.Text = "Go to Quarantine";
            this.ButtonRealtimeQuarantine.UseVisualStyleBackColor = false;
            this.ButtonRealtimeQuarantine.Click += new System.EventHandler(this.ButtonRealtimeQuarantine_Click);
            // 
            // PicBoxRealtime
            // 
            this.PicBoxRealtime.Image = global::UI.Properties.Resources.imgWarning;
            this.PicBoxRealtime.Location = new System.Drawing.Point(10, 30);
            this.PicBoxRealtime.Name = "PicBoxRealtime";
            this.PicBoxRealtime.Size = new System.Drawing.Size(40, 40);
            this.PicBoxRealtime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxRealtime.TabIndex = 28;
            this.PicBoxRealtime.TabStop = false;
            // 
            // LabelRealtimeFileName
            // 
            this.LabelRealtimeFileName.AutoEllipsis = true;
            this.LabelRealtimeFileName.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelRealtimeFileName.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelRealtimeFileName.ForeColor = System.Drawing.Color.Black;
            this.LabelRealtimeFileName.Location = new System.Drawing.Point(60, 75);
            this.LabelRealtimeFileName.Name = "LabelRealtimeFileName";
            this.LabelRealtimeFileName.Size = new System.Drawing.Size(300, 20);
            this.LabelRealtimeFileName.TabIndex = 29;
            // 
            // ButtonExit
            // 
            this.ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExit.FlatAppearance.BorderSize = 0;
            this.ButtonExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonExit.Location = new System.Drawing.Point(340, 4);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(25, 25);
            this.ButtonExit.TabIndex = 66;
            this.ButtonExit.Text = "X";
            this.ButtonExit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ButtonExit.UseVisualStyleBackColor = true;
            this.ButtonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // DialogRealtime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(370, 162);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.LabelRealtimeFileName);
            this.Controls.Add(this.PicBoxRealtime);
            this.Controls.Add(this.ButtonRealtimeQuarantine);
            this.Controls.Add(this.LabelRealtimePath);
            this.Controls.Add(this.LabelRealtime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(370, 162);
            this.MinimumSize = new System.Drawing.Size(370, 162);
            this.Name = "DialogRealtime";
            this.Text = "An object has been blocked!";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogRealtime_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxRealtime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
    #endregion
}
