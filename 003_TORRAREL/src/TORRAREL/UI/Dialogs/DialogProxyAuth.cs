/*
 * Collects a proxy username and password in a borderless, always-on-top dialog and saves them to
 * Registry.App.Proxy. The constructor builds the controls and applies rebrand colors, plus text
 * colors when Registry.App.Settings.Theme is on. It then translates the child controls' text.
 * ButtonOK_Click keeps the form open with a warning while either field is empty; otherwise it
 * writes both values and calls Registry.Save. Cancel and the X button both close the form, which
 * runs the FormClosing handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;
using TORRAREL.Shared.Constants;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using TORRAREL.UI.Properties;
using TORRAREL.Domain.Localization;

namespace TORRAREL.UI.Dialogs
{
    public class DialogProxyAuth : Form
    {
        public DialogProxyAuth()
        {
            InitializeComponent();
            // Replaced by the rebrand FormColor a few lines below, which is the color actually
            // shown.
            BackColor = TORRAREL.Shared.Constants.UI.Dialog.DEFAULT_INFO_COLOR;
            StartPosition = FormStartPosition.CenterScreen;
            // Enter triggers ButtonOK_Click, and Escape triggers ButtonCancel, whose designer
            // DialogResult is Cancel.
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;
            ButtonOK.Select();
            ButtonOK.Focus();
            TopMost = true;

            // Apply Rebrands
            Icon = RebrandManager.Design.Icon;
            BackColor = RebrandManager.Design.FormColor;
            ButtonOK.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonCancel.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;

            // With the theme setting on, every label, text box and button also gets the rebrand
            // text color, and the inputs and buttons get FormColor as background.
            if (Registry.App.Settings.Theme)
            {
                // Apply Rebrands
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                LabelWarning.ForeColor = RebrandManager.Design.TextColor;
                GroupLogin.ForeColor = RebrandManager.Design.TextColor;
                LabelUsername.ForeColor = RebrandManager.Design.TextColor;
                LabelPassword.ForeColor = RebrandManager.Design.TextColor;
                TextUsername.ForeColor = RebrandManager.Design.TextColor;
                TextPassword.ForeColor = RebrandManager.Design.TextColor;
                ButtonOK.ForeColor = RebrandManager.Design.TextColor;
                ButtonCancel.ForeColor = RebrandManager.Design.TextColor;
                ButtonExit.BackColor = RebrandManager.Design.FormColor;
                TextUsername.BackColor = RebrandManager.Design.FormColor;
                TextPassword.BackColor = RebrandManager.Design.FormColor;
                ButtonOK.BackColor = RebrandManager.Design.FormColor;
                ButtonCancel.BackColor = RebrandManager.Design.FormColor;
            }
            // Runs after all colors are set and translates the form's child controls, not the
            // form's own Text.
            ApplyLocalization(this);
        }
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (!Validate()) DialogResult = DialogResult.OK;

            // One empty field is enough to block saving.
            if (TextUsername.Text.IsNullOrEmpty() || TextPassword.Text.IsNullOrEmpty())
            {
                LabelWarning.Visible = true;
                LabelWarning.Text = translator.Translate("Username or password cannot be empty.");
                // The old font is disposed after the bold copy replaces it, so repeated failed
                // clicks don't pile up Font objects.
                using (var previous = LabelWarning.Font)
                    LabelWarning.Font = new Font(previous, FontStyle.Bold);
                // Overrides the theme text color set in the constructor with plain white or black.
                LabelWarning.ForeColor = Registry.App.Settings.Theme ? Color.White : Color.Black;
                // None keeps the dialog open and nothing is saved.
                DialogResult = DialogResult.None;
                return;
            }

            // Reached only when both fields are filled; the two values are then persisted together
            // by Registry.Save.
            Registry.App.Proxy.UserName = TextUsername.Text;
            Registry.App.Proxy.Password = TextPassword.Text;

            Registry.Save();
            // Set only once the checks pass, since Mono closes a modal form as soon as its
            // DialogResult is set.
            DialogResult = DialogResult.OK;
        }
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Logger.Info("User clicked cancel button on proxy authentication required dialog.");
            if (!Validate()) DialogResult = DialogResult.Cancel;

            Close();
        }
        /// <summary>
        /// Runs on every close, including those started by ButtonCancel_Click and ButtonExit_Click.
        /// </summary>
        private void DialogProxyAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Validate()) DialogResult = DialogResult.Cancel;
        }
        private void DialogProxyAuth_Paint(object sender, PaintEventArgs e)
        {
            // The form has FormBorderStyle.None, so this one-pixel LightBorderColor rectangle is
            // its only outline.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // left
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // top
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid, // right
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid   // bottom
            );
        }
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Depth-first: children are translated before their parent, so the GroupLogin labels are
        /// done before its "Login" caption. Each control's current Text is the lookup key.
        /// </summary>
        private void ApplyLocalization(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                ApplyLocalization(c);
                c.Text = translator.Translate(c.Text);
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this is ready when the
        /// constructor calls ApplyLocalization.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        private IContainer components;
        private Label LabelMessage;
        private Button ButtonCancel;
        private Button ButtonOK;
        private GroupBox GroupLogin;
        private TextBox TextPassword;
        private TextBox TextUsername;
        private Label LabelPassword;
        private Label LabelUsername;
        private Label LabelWarning;
        private Label LabelTitle;
        private PictureBox PicBoxProxy;
        private Button ButtonExit;

        /// <summary>
        /// components is disposed only on an explicit dispose and only if it exists. The base call
        /// then disposes the form and its child controls.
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
        /// Builds the fixed 425x270 layout with layout suspended until every control is added.
        /// Equal MinimumSize and MaximumSize prevent resizing, and the password box masks input.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DialogProxyAuth));
            LabelMessage = new Label();
            ButtonCancel = new Button();
            ButtonOK = new Button();
            GroupLogin = new GroupBox();
            TextPassword = new TextBox();
            TextUsername = new TextBox();
            LabelPassword = new Label();
            LabelUsername = new Label();
            LabelWarning = new Label();
            LabelTitle = new Label();
            PicBoxProxy = new PictureBox();
            ButtonExit = new Button();
            GroupLogin.SuspendLayout();
            ((ISupportInitialize)PicBoxProxy).BeginInit();
            SuspendLayout();

            // LabelMessage
            LabelMessage.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelMessage.ForeColor = Color.Black;
            LabelMessage.Location = new Point(70, 55);
            LabelMessage.Name = "LabelMessage";
            LabelMessage.Size = new Size(345, 20);
            LabelMessage.TabIndex = 0;
            LabelMessage.Text = "Please enter username and password to authenticate on the proxy.";

            // ButtonCancel
            ButtonCancel.Cursor = Cursors.Hand;
            ButtonCancel.DialogResult = DialogResult.Cancel;
            ButtonCancel.FlatAppearance.BorderColor = SystemColors.ScrollBar;
            ButtonCancel.FlatStyle = FlatStyle.Flat;
            ButtonCancel.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            ButtonCancel.ForeColor = Color.Black;
            ButtonCancel.Location = new Point(320, 225);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new Size(90, 30);
            ButtonCancel.TabIndex = 5;
            ButtonCancel.Text = "Cancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            ButtonCancel.Click += ButtonCancel_Click;

            // ButtonOK
            ButtonOK.Cursor = Cursors.Hand;
            ButtonOK.FlatAppearance.BorderColor = SystemColors.ScrollBar;
            ButtonOK.FlatStyle = FlatStyle.Flat;
            ButtonOK.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            ButtonOK.ForeColor = Color.Black;
            ButtonOK.Location = new Point(225, 225);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new Size(90, 30);
            ButtonOK.TabIndex = 6;
            ButtonOK.Text = "OK";
            ButtonOK.UseVisualStyleBackColor = true;
            ButtonOK.Click += ButtonOK_Click;

            // GroupLogin
            GroupLogin.Controls.Add(TextPassword);
            GroupLogin.Controls.Add(TextUsername);
            GroupLogin.Controls.Add(LabelPassword);
            GroupLogin.Controls.Add(LabelUsername);
            GroupLogin.FlatStyle = FlatStyle.Flat;
            GroupLogin.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            GroupLogin.ForeColor = Color.Black;
            GroupLogin.Location = new Point(70, 100);
            GroupLogin.Name = "GroupLogin";
            GroupLogin.Size = new Size(340, 110);
            GroupLogin.TabIndex = 7;
            GroupLogin.TabStop = false;
            GroupLogin.Text = "Login";

            // TextPassword
            TextPassword.Location = new Point(120, 65);
            TextPassword.Name = "TextPassword";
            TextPassword.PasswordChar = '•';
            TextPassword.Size = new Size(190, 21);
            TextPassword.TabIndex = 8;

            // TextUsername
            TextUsername.Location = new Point(120, 35);
            TextUsername.Name = "TextUsername";
            TextUsername.Size = new Size(190, 21);
            TextUsername.TabIndex = 7;

            // LabelPassword
            LabelPassword.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelPassword.ForeColor = Color.Black;
            LabelPassword.Location = new Point(30, 65);
            LabelPassword.Name = "LabelPassword";
            LabelPassword.Size = new Size(85, 20);
            LabelPassword.TabIndex = 6;
            LabelPassword.Text = "Password";
            LabelPassword.TextAlign = ContentAlignment.MiddleLeft;

            // LabelUsername
            LabelUsername.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelUsername.ForeColor = Color.Black;
            LabelUsername.Location = new Point(30, 35);
            LabelUsername.Name = "LabelUsername";
            LabelUsername.Size = new Size(85, 20);
            LabelUsername.TabIndex = 5;
            LabelUsername.Text = "Username";
            LabelUsername.TextAlign = ContentAlignment.MiddleLeft;

            // LabelWarning
            LabelWarning.AutoSize = true;
            LabelWarning.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            LabelWarning.ForeColor = Color.Black;
            LabelWarning.Location = new Point(70, 80);
            LabelWarning.Name = "LabelWarning";
            LabelWarning.Size = new Size(76, 13);
            LabelWarning.TabIndex = 8;
            LabelWarning.Text = "LabelWarning";
            LabelWarning.Visible = false;

            // LabelTitle
            LabelTitle.Font = new Font("Lato", 11.25F, FontStyle.Bold);
            LabelTitle.ForeColor = Color.Black;
            LabelTitle.Location = new Point(70, 30);
            LabelTitle.Name = "LabelTitle";
            LabelTitle.Size = new Size(345, 20);
            LabelTitle.TabIndex = 13;
            LabelTitle.Text = "Proxy authentication required";

            // PicBoxProxy
            PicBoxProxy.Image = Resources.imgInfo;
            PicBoxProxy.Location = new Point(15, 30);
            PicBoxProxy.Name = "PicBoxProxy";
            PicBoxProxy.Size = new Size(42, 42);
            PicBoxProxy.SizeMode = PictureBoxSizeMode.AutoSize;
            PicBoxProxy.TabIndex = 14;
            PicBoxProxy.TabStop = false;

            // ButtonExit
            ButtonExit.Cursor = Cursors.Hand;
            ButtonExit.FlatAppearance.BorderSize = 0;
            ButtonExit.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
            ButtonExit.FlatStyle = FlatStyle.Flat;
            ButtonExit.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ButtonExit.Location = new Point(395, 4);
            ButtonExit.Name = "ButtonExit";
            ButtonExit.Size = new Size(25, 25);
            ButtonExit.TabIndex = 66;
            ButtonExit.Text = "X";
            ButtonExit.TextAlign = ContentAlignment.TopLeft;
            ButtonExit.UseVisualStyleBackColor = true;
            ButtonExit.Click += ButtonExit_Click;

            // DialogProxyAuth
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(425, 270);
            Controls.Add(ButtonExit);
            Controls.Add(PicBoxProxy);
            Controls.Add(LabelTitle);
            Controls.Add(LabelWarning);
            Controls.Add(GroupLogin);
            Controls.Add(ButtonOK);
            Controls.Add(ButtonCancel);
            Controls.Add(LabelMessage);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(425, 270);
            MinimumSize = new Size(425, 270);
            Name = "DialogProxyAuth";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Authentication Required";
            FormClosing += DialogProxyAuth_FormClosing;
            Paint += DialogProxyAuth_Paint;
            GroupLogin.ResumeLayout(false);
            GroupLogin.PerformLayout();
            ((ISupportInitialize)PicBoxProxy).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
