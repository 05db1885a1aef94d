/*
 * Shows a borderless modal prompt that asks for a supervisor username and password and reports the
 * outcome through DialogResult. The constructor styles the designer-built controls from
 * RebrandManager.Design, applies theme colors when the Theme setting is on, and then translates
 * the text of every child control. OK checks for empty fields and then asks MonoController to
 * check the pair. Each failure shows a translated warning and resets DialogResult to None so the
 * form stays open. Cancel, the X button and closing the form end the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Services;

namespace TORRAREL.UI.Dialogs
{
    public partial class DialogAuthentication : Form
    {
        /// <summary>
        /// Built per dialog from the brand's language files and used both by ApplyLocalization and
        /// for the warning messages.
        /// </summary>
        private ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        public DialogAuthentication()
        {
            InitializeComponent();

            this.BackColor = TORRAREL.Shared.Constants.UI.Dialog.DEFAULT_INFO_COLOR;
            this.StartPosition = FormStartPosition.CenterScreen;

            // Enter now clicks OK and Esc clicks Cancel, so keyboard use goes through the same
            // handlers as the mouse.
            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;
            this.ButtonOK.Select();
            this.ButtonOK.Focus();

            this.Icon = RebrandManager.Design.Icon;
            this.BackColor = RebrandManager.Design.FormColor;
            // Assigned after OK is selected, so this later choice is the control the form keeps as
            // active, and the user can type the username at once.
            this.ActiveControl = this.TextUsername;
            ButtonOK.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonCancel.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;

            ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;

            // When the Theme setting is on, text and input colors come from the brand design
            // instead of the designer's black text on white.
            if (TORRAREL.Domain.Config.Registry.App.Settings.Theme)
            {
                this.ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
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

            // Runs last so it translates the final designer texts; it walks children only, so the
            // form's own Text is left as the designer set it.
            ApplyLocalization(this);
        }

        /// <summary>
        /// Empty fields are rejected before MonoController is consulted. Any failure leaves the
        /// dialog open with a warning; passing both checks sets the OK result, which closes it.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (!Validate())
                DialogResult = DialogResult.OK;

            if (TextUsername.Text.IsNullOrEmpty() || TextPassword.Text.IsNullOrEmpty())
            {
                ShowValidationMessage("Username or password cannot be empty");
                return;
            }

            // Init runs before every ChkSv call on each OK click, and ChkSv receives both fields
            // exactly as typed.
            MonoController.Init();
            if (!MonoController.ChkSv(TextUsername.Text, TextPassword.Text))
            {
                ShowValidationMessage("Incorrect username or password");
                return;
            }

            // Set only once the checks pass, since Mono closes a modal form as soon as its
            // DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Logger.Info("User clicked cancel button on proxy authentication required dialog.");

            // ButtonCancel also carries DialogResult.Cancel from the designer, so the result is
            // Cancel before Close ends the dialog.
            if (!Validate())
                DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Forces a Cancel result when form validation fails while the dialog is closing.
        /// </summary>
        private void DialogSupervisor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Validate())
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The designer removes the window frame, so a one-pixel solid border in LightBorderColor
        /// is drawn on all four sides of the client area.
        /// </summary>
        private void DialogSupervisor_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                                    RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowValidationMessage(string message)
        {
            LabelWarning.Visible = true;
            LabelWarning.Text = translator.Translate(message);

            // The old Font is disposed once its bold copy is assigned, so showing several warnings
            // frees each font that gets replaced.
            using (var previous = LabelWarning.Font)
                LabelWarning.Font = new Font(previous, FontStyle.Bold);
            // The warning color follows the Theme setting: white text when it is on, black
            // otherwise.
            LabelWarning.ForeColor = TORRAREL.Domain.Config.Registry.App.Settings.Theme ? Color.White : Color.Black;
            // Resetting to None undoes any result set earlier in the same click, which keeps the
            // modal dialog open for another attempt.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Recurses depth-first, so a container's children, such as the fields inside GroupLogin,
        /// are translated before the container's own caption.
        /// </summary>
        private void ApplyLocalization(Control parentControl)
        {
            foreach (Control control in parentControl.Controls)
            {
                ApplyLocalization(control);

                // Text-based controls should be translated.
                control.Text = translator.Translate(control.Text);
            }
        }
    }
}
