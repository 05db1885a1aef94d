/*
 * Shows a borderless, always-on-top dialog that asks for proxy credentials and, when OK is pressed
 * with both fields filled, stores them in AppConfig.Proxy and saves the configuration. The
 * constructor builds the designer layout first, then applies brand colors, the optional theme and
 * translation in that order. Empty fields keep the dialog open and show a bold warning, because
 * the OK button's own dialog result would otherwise close it. The Paint handler draws the
 * one-pixel frame the borderless form lacks.
 */
namespace UI.Dialogs
{
    #region DialogProxyAuth

    #region Using Directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Domain;
    using Domain.Localization;
    using Domain.Rebrands;
    using UI.Common;
    using Common.Extensions;
    using Domain.Configuration;
    using Common.Logging;

    #endregion

    /// <summary>
    /// Dialog asking the user for proxy credentials.
    /// </summary>
    public class DialogProxyAuth : Form
    {
        #region Private Declarations

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LabelMessage;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox GroupLogin;
        private System.Windows.Forms.TextBox TextPassword;
        private System.Windows.Forms.TextBox TextUsername;
        private System.Windows.Forms.Label LabelPassword;
        private System.Windows.Forms.Label LabelUsername;
        private System.Windows.Forms.Label LabelWarning;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.PictureBox PicBoxProxy;
        private System.Windows.Forms.Button ButtonExit;

        /// <summary>
        /// Looks up display strings in the brand's language files; shared by ApplyLocalization and
        /// the empty-field warning.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogProxyAuth"/> class.
        /// </summary>
        public DialogProxyAuth()
        {
            // Must run first: every statement below uses controls this call creates, and
            // ApplyLocalization needs the designer's English texts as lookup keys.
            this.InitializeComponent();
            this.BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
            this.StartPosition = FormStartPosition.CenterScreen;
            // With this set, clicking OK closes the modal dialog with OK unless ButtonOK_Click
            // sets the result back to None first.
            this.ButtonOK.DialogResult = DialogResult.OK;
            // Enter clicks OK and Escape clicks Cancel, so keyboard use runs the same handlers as
            // the mouse.
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ButtonOK.Select();
            this.ButtonOK.Focus();
            this.TopMost = true;
            this.Icon = RebrandManager.Design.Icon;
            this.BackColor = RebrandManager.Design.FormColor;

            // The themed palette recolors text and input backgrounds; without the theme the
            // designer's black text on the brand form color stays.
            if (AppConfig.Settings.Theme)
            {
                this.ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                this.LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                this.LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                this.LabelWarning.ForeColor = RebrandManager.Design.TextColor;
                this.GroupLogin.ForeColor = RebrandManager.Design.TextColor;
                this.LabelUsername.ForeColor = RebrandManager.Design.TextColor;
                this.LabelPassword.ForeColor = RebrandManager.Design.TextColor;
                this.TextUsername.ForeColor = RebrandManager.Design.TextColor;
                this.TextPassword.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonOK.ForeColor = RebrandManager.Design.TextColor;
                this.ButtonCancel.ForeColor = RebrandManager.Design.TextColor;

                this.ButtonExit.BackColor = RebrandManager.Design.FormColor;
                this.TextUsername.BackColor = RebrandManager.Design.FormColor;
                this.TextPassword.BackColor = RebrandManager.Design.FormColor;
                this.ButtonOK.BackColor = RebrandManager.Design.FormColor;
                this.ButtonCancel.BackColor = RebrandManager.Design.FormColor;

                this.ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
            }

            // Runs once, after all text is in place; a second call would feed already translated
            // text back in as keys.
            ApplyLocalization(this);
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Saves the credentials only when neither field is empty; otherwise the dialog stays open
        /// with a warning.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (Validate() == false)
            {
                this.DialogResult = DialogResult.OK;
            }

            if (this.TextUsername.Text.IsNullOrEmpty() ||
                this.TextPassword.Text.IsNullOrEmpty())
            {
                this.LabelWarning.Visible = true;
                // The warning stays bold, and is white only on the themed form; otherwise it keeps
                // the designer's black.
                this.LabelWarning.Text = translator.Translate("Username or password cannot be empty.");
                if (!this.LabelWarning.Font.Bold) this.LabelWarning.Font = new Font(this.LabelWarning.Font, FontStyle.Bold);
                this.LabelWarning.ForeColor = AppConfig.Settings.Theme ? Color.White : Color.Black;
                // Overrides the OK set by the button's DialogResult, so the form does not close
                // and the user can correct the input.
                this.DialogResult = DialogResult.None;
                return;
            }

            // Both values are written before Save, so the saved configuration never holds a new
            // username with an old password from this dialog.
            AppConfig.Proxy.UserName = TextUsername.Text;
            AppConfig.Proxy.Password = TextPassword.Text;
            AppConfig.Save();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Only logs and closes; credentials already stored in AppConfig.Proxy are left
            // unchanged.
            Logger.Info(@"User clicked cancel button on proxy authentication required dialog.");
            
            if (Validate() == false)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            this.Close();
        }

        private void DialogProxyAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This sets only the result; the close goes ahead because e.Cancel is never touched.
            if (Validate() == false)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
        }

        private void DialogProxyAuth_Paint(object sender, PaintEventArgs e)
        {
            // FormBorderStyle is None, so this draws a one-pixel solid frame on all four sides in
            // the brand's border color.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Closes without saving; the FormClosing handler still runs.
            this.Close();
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProxyAuth));
            this.LabelMessage = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.GroupLogin = new System.Windows.Forms.GroupBox();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.TextUsername = new System.Windows.Forms.TextBox();
            this.LabelPassword = new System.Windows.Forms.Label();
            this.LabelUsername = new System.Windows.Forms.Label();
            this.LabelWarning = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PicBoxProxy = new System.Windows.Forms.PictureBox();
            this.ButtonExit = new System.Windows.Forms.Button();
            this.GroupLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxProxy)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelMessage
            // 
            this.LabelMessage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelMessage.ForeColor = System.Drawing.Color.Black;
            this.LabelMessage.Location = new System.Drawing.Point(70, 55);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new System.Drawing.Size(345, 20);
            this.LabelMessage.TabIndex = 0;
            this.LabelMessage.Text = "Please enter username and password to authenticate on the proxy.";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCancel.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.ButtonCancel.Location = new System.Drawing.Point(320, 225);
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
            this.ButtonOK.Location = new System.Drawing.Point(225, 225);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 30);
            this.ButtonOK.TabIndex = 6;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // GroupLogin
            // 
            this.GroupLogin.Controls.Add(this.TextPassword);
            this.GroupLogin.Controls.Add(this.TextUsername);
            this.GroupLogin.Controls.Add(this.LabelPassword);
            this.GroupLogin.Controls.Add(this.LabelUsername);
            this.GroupLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GroupLogin.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.GroupLogin.ForeColor = System.Drawing.Color.Black;
            this.GroupLogin.Location = new System.Drawing.Point(70, 100);
            this.GroupLogin.Name = "GroupLogin";
            this.GroupLogin.Size = new System.Drawing.Size(340, 110);
            this.GroupLogin.TabIndex = 7;
            this.GroupLogin.TabStop = false;
            this.GroupLogin.Text = "Login";
            // 
            // TextPassword
            // 
            this.TextPassword.Location = new System.Drawing.Point(120, 65);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.PasswordChar = '•';
            this.TextPassword.Size = new System.Drawing.Size(190, 21);
            this.TextPassword.TabIndex = 8;
            // 
            // TextUsername
            // 
            this.TextUsername.Location = new System.Drawing.Point(120, 35);
            this.TextUsername.Name = "TextUsername";
            this.TextUsername.Size = new System.Drawing.Size(190, 21);
            this.TextUsername.TabIndex = 7;
            // 
            // LabelPassword
            // 
            this.LabelPassword.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelPassword.ForeColor = System.Drawing.Color.Black;
            this.LabelPassword.Location = new System.Drawing.Point(30, 65);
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
            this.LabelUsername.Location = new System.Drawing.Point(30, 35);
            this.LabelUsername.Name = "LabelUsername";
            this.LabelUsername.Size = new System.Drawing.Size(85, 20);
            this.LabelUsername.TabIndex = 5;
            this.LabelUsername.Text = "Username";
            this.LabelUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // LabelTitle
            // 
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(70, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(345, 20);
            this.LabelTitle.TabIndex = 13;
            this.LabelTitle.Text = "Proxy authentication required";
            // 
            // PicBoxProxy
            // 
            this.PicBoxProxy.Image = global::UI.Properties.Resources.imgInfo;
            this.PicBoxProxy.Location = new System.Drawing.Point(15, 30);
            this.PicBoxProxy.Name = "PicBoxProxy";
            this.PicBoxProxy.Size = new System.Drawing.Size(42, 42);
            this.PicBoxProxy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicBoxProxy.TabIndex = 14;
            this.PicBoxProxy.TabStop = false;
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
            // DialogProxyAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 270);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.PicBoxProxy);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.LabelWarning);
            this.Controls.Add(this.GroupLogin);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.LabelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(425, 270);
            this.MinimumSize = new System.Drawing.Size(425, 270);
            this.Name = "DialogProxyAuth";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Authentication Required";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogProxyAuth_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogProxyAuth_Paint);
            this.GroupLogin.ResumeLayout(false);
            this.GroupLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxProxy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Applies the localization of the current language.
        /// </summary>
        /// <param name="parentControl">The parent control.</param>
        private void ApplyLocalization(Control parentControl)
        {
            // Depth first: each control's children are translated before its own Text. The form's
            // own Text is not translated, because only child controls are visited.
            foreach (Control control in parentControl.Controls)
            {
                // Let's get the nested controls in case we have any
                this.ApplyLocalization(control); 
                // translate the text of the control
                control.Text = this.translator.Translate(control.Text);
            }
        }
        #endregion        
    }
    #endregion
}
