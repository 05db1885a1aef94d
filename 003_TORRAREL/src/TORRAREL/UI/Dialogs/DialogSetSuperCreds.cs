/*
 * Collects a supervisor username, password and password confirmation in a fixed-size borderless
 * dialog and, when the input checks pass, hands them to MonoController. The constructor builds the
 * controls, applies the rebrand icon and colours (plus text and background colours when the theme
 * setting is on), then translates every child control's text. OK rejects an empty username or
 * password and mismatched passwords by showing a translated warning and leaving the dialog open.
 * On success it calls MonoController.Init, then MonoController.StSv with the joined credentials,
 * logs, and sets the OK result.
 */
using System;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants;
using System.Drawing;
using TORRAREL.Shared.Logging;
using TORRAREL.Domain.Localization;
using TORRAREL.UI.Services;
using TORRAREL.Shared.Extensions;

namespace TORRAREL.UI.Dialogs
{
    public class DialogSetSuperCreds : Form
    {
        /// <summary>
        /// TORRAREL.Domain.Localization.ITranslator interface.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        public DialogSetSuperCreds()
        {
            InitializeComponent();
            // The rebrand FormColor assigned a few lines below replaces this colour, so only that
            // one is shown.
            this.BackColor = TORRAREL.Shared.Constants.UI.Dialog.DEFAULT_INFO_COLOR;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;
            ButtonOK.Select();
            ButtonOK.Focus();
            this.Icon = RebrandManager.Design.Icon;
            this.BackColor = RebrandManager.Design.FormColor;
            // Set after ButtonOK is selected, so the username box is the control holding focus
            // when the dialog opens.
            this.ActiveControl = TextUsername;
            ButtonOK.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonCancel.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
            // When the setting is off, the designer's black text and default backgrounds stay in
            // place.
            if (Registry.App.Settings.Theme)
            {
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                GroupLogin.ForeColor = RebrandManager.Design.TextColor;
                LabelUsername.ForeColor = RebrandManager.Design.TextColor;
                LabelPassword.ForeColor = RebrandManager.Design.TextColor;
                LabelPasswordConf.ForeColor = RebrandManager.Design.TextColor;
                TextUsername.ForeColor = RebrandManager.Design.TextColor;
                TextPassword.ForeColor = RebrandManager.Design.TextColor;
                TextPasswordConf.ForeColor = RebrandManager.Design.TextColor;
                ButtonOK.ForeColor = RebrandManager.Design.TextColor;
                ButtonCancel.ForeColor = RebrandManager.Design.TextColor;
                ButtonExit.BackColor = RebrandManager.Design.FormColor;
                TextUsername.BackColor = RebrandManager.Design.FormColor;
                TextPassword.BackColor = RebrandManager.Design.FormColor;
                TextPasswordConf.BackColor = RebrandManager.Design.FormColor;
                ButtonOK.BackColor = RebrandManager.Design.FormColor;
                ButtonCancel.BackColor = RebrandManager.Design.FormColor;
            }

            // Runs last so the English texts set by InitializeComponent are still in place to
            // serve as translation keys.
            ApplyLocalization(this);
        }
        private void ButtonOK_Click(object sender, System.EventArgs e)
        {
            if (!this.Validate()) DialogResult = DialogResult.OK;
            // The confirmation box is not checked for emptiness here. A filled password with an
            // empty confirmation is caught by the mismatch check below.
            if (TextUsername.Text.IsNullOrEmpty() || TextPassword.Text.IsNullOrEmpty())
            {
                ShowValidationMessage("Username or password cannot be empty");
                return;
            }
            // The comparison is ordinal and case-sensitive, so "Secret" and "secret" count as a
            // mismatch.
            if(TextPassword.Text != TextPasswordConf.Text)
{
                ShowValidationMessage("Password and password confirmation do not match");
                return;
            }
            // Init is called before StSv on every successful OK. With username "admin" and
            // password "pw1", StSv receives "admin:pw1".
            MonoController.Init();
            MonoController.StSv($"{TextUsername.Text}:{TextPassword.Text}");
            Logger.Info("Supervisor credentials has ben set.");
            // Set only once the checks pass, since Mono closes a modal form as soon as its
            // DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            Logger.Info("User clicked cancel button on proxy authentication required dialog.");
            if (!this.Validate()) DialogResult = DialogResult.Cancel;
            // Close raises FormClosing, which runs DialogSupervisor_FormClosing.
            Close();
        }

        /// <summary>
        /// Runs on every close path, including the Cancel and X buttons.
        /// </summary>
        private void DialogSupervisor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.Validate()) DialogResult = DialogResult.Cancel;
        }

        private void DialogSupervisor_Paint(object sender, PaintEventArgs e)
        {
            // The form has no window border, so a one-pixel line in the rebrand border colour is
            // drawn around the whole client area.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
            RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,  // left
            RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,  // top
            RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,  // right
            RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid); // bottom
        }

        private void ButtonExit_Click(object sender, System.EventArgs e)
        {
            // Leaves DialogResult untouched. WinForms reports Cancel for a modal dialog closed
            // this way.
            Close();
        }
        /// <summary>
        /// Translates the English message before showing it, so the translator's language files
        /// must use that exact text as the key.
        /// </summary>
        private void ShowValidationMessage(string message)
        {
            LabelWarning.Visible = true;
            LabelWarning.Text = translator.Translate(message);
            // Disposes the old font once the bold copy replaces it. Repeated failed attempts
            // therefore don't pile up fonts, and the label stays bold.
            using (var previous = LabelWarning.Font)
                LabelWarning.Font = new Font(previous, FontStyle.Bold);
            LabelWarning.ForeColor = Registry.App.Settings.Theme ? Color.White : Color.Black;
            // None keeps the modal dialog open and lets the user correct the input.
            DialogResult = DialogResult.None;
        }
        /// <summary>
        /// Depth-first: each child's own children are translated before the child itself. Only
        /// children of the passed control are visited, so the form's own Text is never translated.
        /// </summary>
        private void ApplyLocalization(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                ApplyLocalization(c);
                c.Text = translator.Translate(c.Text);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MinimumSize and MaximumSize are both 425x270, so the dialog cannot be resized. With
        /// FormBorderStyle None, ButtonExit stands in for the window's close box.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelMessage = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.GroupLogin = new System.Windows.Forms.GroupBox();
            this.TextPasswordConf = new System.Windows.Forms.TextBox();
            this.LabelPasswordConf = new System.Windows.Forms.Label();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.TextUsername = new System.Windows.Forms.TextBox();
            this.LabelPassword = new System.Windows.Forms.Label();
            this.LabelUsername = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PicBoxIcon = new System.Windows.Forms.PictureBox();
            this.ButtonExit = new System.Windows.Forms.Button();
            this.LabelWarning = new System.Windows.Forms.Label();
            this.GroupLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelMessage
            // 
            this.LabelMessage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelMessage.ForeColor = System.Drawing.Color.Black;
            this.LabelMessage.Location = new System.Drawing.Point(70, 55);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new System.Drawing.Size(345, 35);
            this.LabelMessage.TabIndex = 0;
            this.LabelMessage.Text = "Please set a supervisor username and password.";
            //
            // ButtonCancel
            // 
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCancel.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.ButtonCancel.Location = new System.Drawing.Point(320, 227);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(90, 30);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonOK.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonOK.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonOK.ForeColor = System.Drawing.Color.Black;
            this.ButtonOK.Location = new System.Drawing.Point(225, 227);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 30);
            this.ButtonOK.TabIndex = 6;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // GroupLogin
            // 
            this.GroupLogin.Controls.Add(this.TextPasswordConf);
            this.GroupLogin.Controls.Add(this.LabelPasswordConf);
            this.GroupLogin.Controls.Add(this.TextPassword);
            this.GroupLogin.Controls.Add(this.TextUsername);
            this.GroupLogin.Controls.Add(this.LabelPassword);
            this.GroupLogin.Controls.Add(this.LabelUsername);
            this.GroupLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GroupLogin.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.GroupLogin.ForeColor = System.Drawing.Color.Black;
            this.GroupLogin.Location = new System.Drawing.Point(70, 100);
            this.GroupLogin.Name = "GroupLogin";
            this.GroupLogin.Size = new System.Drawing.Size(340, 115);
            this.GroupLogin.TabIndex = 7;
            this.GroupLogin.TabStop = false;
            this.GroupLogin.Text = "Set Credentials";
            // 
            // TextPasswordConf
            // 
            this.TextPasswordConf.Location = new System.Drawing.Point(140, 80);
            this.TextPasswordConf.Name = "TextPasswordConf";
            this.TextPasswordConf.PasswordChar = '•';
            this.TextPasswordConf.Size = new System.Drawing.Size(170, 21);
            this.TextPasswordConf.TabIndex = 10;
            // 
            // LabelPasswordConf
            // 
            this.LabelPasswordConf.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelPasswordConf.ForeColor = System.Drawing.Color.Black;
            this.LabelPasswordConf.Location = new System.Drawing.Point(30, 80);
            this.LabelPasswordConf.Name = "LabelPasswordConf";
            this.LabelPasswordConf.Size = new System.Drawing.Size(100, 20);
            this.LabelPasswordConf.TabIndex = 9;
            this.LabelPasswordConf.Text = "Confirm Password";
            this.LabelPasswordConf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextPassword
            // 
            this.TextPassword.Location = new System.Drawing.Point(140, 50);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.PasswordChar = '•';
            this.TextPassword.Size = new System.Drawing.Size(170, 21);
            this.TextPassword.TabIndex = 8;
            // 
            // TextUsername
            // 
            this.TextUsername.Location = new System.Drawing.Point(140, 20);
            this.TextUsername.Name = "TextUsername";
            this.TextUsername.Size = new System.Drawing.Size(170, 21);
            this.TextUsername.TabIndex = 7;
            // 
            // LabelPassword
            // 
            this.LabelPassword.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelPassword.ForeColor = System.Drawing.Color.Black;
            this.LabelPassword.Location = new System.Drawing.Point(30, 50);
            this.LabelPassword.Name = "LabelPassword";
            this.LabelPassword.Size = new System.Drawing.Size(85, 20);
            this.LabelPassword.TabIndex = 6;
            this.LabelPassword.Text = "Password";
            this.LabelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUsername
            // 
            this.LabelUsername.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelUsername.ForeColor = System.Drawing.Color.Black;
            this.LabelUsername.Location = new System.Drawing.Point(30, 20);
            this.LabelUsername.Name = "LabelUsername";
            this.LabelUsername.Size = new System.Drawing.Size(85, 20);
            this.LabelUsername.TabIndex = 5;
            this.LabelUsername.Text = "Username";
            this.LabelUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelTitle
            // 
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(70, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(345, 20);
            this.LabelTitle.TabIndex = 13;
            this.LabelTitle.Text = "Set Supervisor Credentials";
            // 
            // PicBoxIcon
            // 
            this.PicBoxIcon.Image = global::TORRAREL.UI.Properties.Resources.imgInfo;
            this.PicBoxIcon.Location = new System.Drawing.Point(15, 30);
            this.PicBoxIcon.Name = "PicBoxIcon";
            this.PicBoxIcon.Size = new System.Drawing.Size(42, 42);
            this.PicBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicBoxIcon.TabIndex = 14;
            this.PicBoxIcon.TabStop = false;
            // 
            // ButtonExit
            // 
            this.ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExit.FlatAppearance.BorderSize = 0;
            this.ButtonExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonExit.Location = new System.Drawing.Point(395, 4);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(25, 25);
            this.ButtonExit.TabIndex = 66;
            this.ButtonExit.Text = "X";
            this.ButtonExit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ButtonExit.UseVisualStyleBackColor = true;
            this.ButtonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // LabelWarning
            // 
            this.LabelWarning.AutoSize = true;
            this.LabelWarning.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelWarning.ForeColor = System.Drawing.Color.Black;
            this.LabelWarning.Location = new System.Drawing.Point(70, 80);
            this.LabelWarning.Name = "LabelWarning";
            this.LabelWarning.Size = new System.Drawing.Size(76, 13);
            this.LabelWarning.TabIndex = 8;
            this.LabelWarning.Text = "LabelWarning";
            this.LabelWarning.Visible = false;
            // 
            // DialogSetSuperCreds
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 270);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.PicBoxIcon);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.LabelWarning);
            this.Controls.Add(this.GroupLogin);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.LabelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(425, 270);
            this.MinimumSize = new System.Drawing.Size(425, 270);
            this.Name = "DialogSetSuperCreds";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Authentication Required";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSupervisor_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogSupervisor_Paint);
            this.GroupLogin.ResumeLayout(false);
            this.GroupLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Forms vars
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelMessage;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox GroupLogin;
        private System.Windows.Forms.TextBox TextPassword;
        private System.Windows.Forms.TextBox TextUsername;
        private System.Windows.Forms.Label LabelPassword;
        private System.Windows.Forms.Label LabelUsername;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.PictureBox PicBoxIcon;
        private System.Windows.Forms.Button ButtonExit;
        private System.Windows.Forms.Label LabelWarning;
        private System.Windows.Forms.TextBox TextPasswordConf;
        private System.Windows.Forms.Label LabelPasswordConf;
        #endregion
    }
}
