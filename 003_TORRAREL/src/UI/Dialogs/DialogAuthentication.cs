/*
 * Shows a borderless, fixed-size modal form that asks for a supervisor username and password and
 * checks them with MonoController.ChkSv. The OK button carries DialogResult.OK, so a click ends
 * the dialog with OK unless the click handler resets the result to None through
 * ShowValidationMessage. That reset keeps the form open and shows a translated warning. The
 * constructor first builds the layout, then applies rebrand and optional theme colors, and finally
 * translates the child control texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Logging;
using UI.Common;
using UI.Services;
using Common.Extensions;
using Domain.Localization;
using Domain.Rebrands;
using Domain.Configuration;

namespace UI.Dialogs
{
    public class DialogAuthentication : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label LabelMessage;
        private Button ButtonCancel;
        private Button ButtonOK;
        private GroupBox GroupLogin;
        private TextBox TextPassword;
        private TextBox TextUsername;
        private Label LabelPassword;
        private Label LabelUsername;
        private Label LabelTitle;
        private PictureBox PicBoxProxy;
        private Button ButtonExit;
        private Label LabelWarning;

        /// <summary>
        /// Shared by ApplyLocalization and ShowValidationMessage; the English control texts and
        /// warning strings are the lookup keys.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        public DialogAuthentication()
        {
            InitializeComponent();
            BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
            StartPosition = FormStartPosition.CenterScreen;
            ButtonOK.DialogResult = DialogResult.OK;
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;
            ButtonOK.Select();
            ButtonOK.Focus();

            Icon = RebrandManager.Design.Icon;
            BackColor = RebrandManager.Design.FormColor;

            // Set after ButtonOK.Focus, so the username box is the control focused when the form
            // first appears.
            ActiveControl = TextUsername;

            // Theme mode recolors text to the rebrand text color and backgrounds to the form
            // color; otherwise the controls keep the designer's black text.
            if (AppConfig.Settings.Theme)
            {
                //Form controls
                //Buttons
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;

                //Labels
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;

                //GroupBox
                GroupLogin.ForeColor = RebrandManager.Design.TextColor;

                //Labels
                LabelUsername.ForeColor = RebrandManager.Design.TextColor;
                LabelPassword.ForeColor = RebrandManager.Design.TextColor;

                //Textfields
                TextUsername.ForeColor = RebrandManager.Design.TextColor;
                TextPassword.ForeColor = RebrandManager.Design.TextColor;


                //Buttons
                ButtonOK.ForeColor = RebrandManager.Design.TextColor;
                ButtonCancel.ForeColor = RebrandManager.Design.TextColor;


                //Form Controls
                //Buttons
                ButtonExit.BackColor = RebrandManager.Design.FormColor; 

                //Textfields
                TextUsername.BackColor = RebrandManager.Design.FormColor; 
                TextPassword.BackColor = RebrandManager.Design.FormColor; 


                //Buttons
                ButtonOK.BackColor = RebrandManager.Design.FormColor; 
                ButtonCancel.BackColor = RebrandManager.Design.FormColor;

                ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
            }

            // Runs last so it sees the finished control tree; it translates child controls only,
            // not the form's own caption.
            ApplyLocalization(this);
        }

        /// <summary>
        /// The button sets the form's DialogResult to OK before this Click handler runs, so each
        /// failure path must call ShowValidationMessage to reset it to None. Returning from the end
        /// leaves OK in place and closes the dialog. Empty fields are rejected before
        /// MonoController is called.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {

            if (!Validate())
            {
                this.DialogResult = DialogResult.OK;
            }

            if (TextUsername.Text.IsNullOrEmpty() || TextPassword.Text.IsNullOrEmpty())
            {
                ShowValidationMessage("Username or password cannot be empty");
                return;
            }

            MonoController.Init();
            var authorized = MonoController.ChkSv(TextUsername.Text, TextPassword.Text);
            if (authorized == false)
            {
                ShowValidationMessage("Incorrect username or password");
                return;
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Logger.Info("User clicked cancel button on proxy authentication required dialog.");

            if (!Validate())
            {
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        private void DialogSupervisor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Validate())
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void DialogSupervisor_Paint(object sender, PaintEventArgs e)
        {
            // The form has no system border, so a one-pixel line in the rebrand border color is
            // drawn on all four edges of the client area on each repaint.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid,
                                RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowValidationMessage(string message)
        {
            LabelWarning.Visible = true;
            LabelWarning.Text = translator.Translate(message);
            // The bold check stops repeated failures from creating a new Font each time; after the
            // first failure the bold font is reused.
            if (!LabelWarning.Font.Bold) LabelWarning.Font = new Font(LabelWarning.Font, FontStyle.Bold);
            LabelWarning.ForeColor = AppConfig.Settings.Theme ? Color.White : Color.Black;
            this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Depth-first: a child's own children are translated before the child itself, so the
        /// labels and text boxes inside GroupLogin are reached too.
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
        /// MinimumSize and MaximumSize are both 425 by 280, which pins the size.
        /// FormBorderStyle.None removes the title bar, so ButtonExit in the top-right corner takes
        /// the place of a close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelMessage = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.GroupLogin = new System.Windows.Forms.GroupBox();
            this.TextPassword = new System.Windows.Forms.TextBox();
            this.TextUsername = new System.Windows.Forms.TextBox();
            this.LabelPassword = new System.Windows.Forms.Label();
            this.LabelUsername = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PicBoxProxy = new System.Windows.Forms.PictureBox();
            this.ButtonExit = new System.Windows.Forms.Button();
            this.LabelWarning = new System.Windows.Forms.Label();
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
            this.LabelMessage.Size = new System.Drawing.Size(345, 35);
            this.LabelMessage.TabIndex = 0;
            this.LabelMessage.Text = "Please enter supervisor username and password to authenticate this action.";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCancel.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.ButtonCancel.Location = new System.Drawing.Point(320, 235);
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
            this.ButtonOK.Location = new System.Drawing.Point(225, 235);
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
            this.GroupLogin.Location = new System.Drawing.Point(70, 110);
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
            // LabelTitle
            // 
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(70, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(345, 20);
            this.LabelTitle.TabIndex = 13;
            this.LabelTitle.Text = "Authentication Required";
            // 
            // PicBoxProxy
            // 
            this.PicBoxProxy.Image = UI.Properties.Resources.imgInfo;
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
            // LabelWarning
            // 
            this.LabelWarning.AutoSize = true;
            this.LabelWarning.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelWarning.ForeColor = System.Drawing.Color.Black;
            this.LabelWarning.Location = new System.Drawing.Point(70, 90);
            this.LabelWarning.Name = "LabelWarning";
            this.LabelWarning.Size = new System.Drawing.Size(76, 13);
            this.LabelWarning.TabIndex = 8;
            this.LabelWarning.Text = "LabelWarning";
            this.LabelWarning.Visible = false;
            // 
            // DialogSupervisor
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 280);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.PicBoxProxy);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.LabelWarning);
            this.Controls.Add(this.GroupLogin);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.LabelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(425, 280);
            this.MinimumSize = new System.Drawing.Size(425, 280);
            this.Name = "DialogSupervisor";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Authentication Required";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSupervisor_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogSupervisor_Paint);
            this.GroupLogin.ResumeLayout(false);
            this.GroupLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxProxy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
