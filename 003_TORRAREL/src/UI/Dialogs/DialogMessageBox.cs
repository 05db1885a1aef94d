using Common.Helpers;
using Domain.Configuration;
using Domain.Localization;
using Domain.Notification;
using Domain.Rebrands;
using System;
using System.Drawing;
using System.Windows.Forms;
using UI.Common;
using UI.Properties;

namespace UI.Dialogs
{
    public partial class DialogMessageBox : Form
    {
        /// <summary>
        /// Creates a Dialog with the given pair of buttons
        /// </summary>
        /// <param name="title">Title of the window</param>
        /// <param name="text">Body of the window</param>
        /// <param name="messageType">To know which image and color to use for the header</param>
        public DialogMessageBox(string title, string text, MsgType messageType, MessageBoxButtonPair buttons, bool topMost, bool btnExitVisible = true)
        {
            InitializeComponent();
            // Title and text are passed as keys and translated here, so callers should not
            // pre-translate them.
            LabelTitle.Text = translator.Translate(title);
            LabelMessage.Text = translator.Translate(text);
            SetMessageType(messageType);

            SetButtons(buttons);

            // Accept starts with focus, so a key press confirms without a mouse click.
            ButtonAccept.Select();
            ButtonAccept.Focus();
            StartPosition = FormStartPosition.CenterParent;
            TopMost = topMost;
            TopLevel = true;
            this.Icon = RebrandManager.Design.Icon;
            ButtonExit.Visible = btnExitVisible;
            // This replaces the form colour that SetMessageType chose, so the message type only
            // tints the buttons, and only when the theme is off.
            this.BackColor = RebrandManager.Design.FormColor;
            // With the theme on, the branded colours also replace the type colours on both
            // buttons.
            if (AppConfig.Settings.Theme)
            {
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
                LabelTitle.BackColor = RebrandManager.Design.FormColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.BackColor = RebrandManager.Design.FormColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                ButtonAccept.BackColor = RebrandManager.Design.FormColor;
                ButtonAccept.ForeColor = RebrandManager.Design.TextColor;
                ButtonAccept.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
                ButtonReject.BackColor = RebrandManager.Design.FormColor;
                ButtonReject.ForeColor = RebrandManager.Design.TextColor;
                ButtonReject.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            }
        }

        /// <summary>
        /// Sets a Url
        /// </summary>
        /// <param name="url">Url For browse</param>
        public void SetLinkLabel(string text, string url)
        {
            LinkUrl.Visible = true;
            // LabelMessage auto-sizes, so its Height depends on the translated text set in the
            // constructor. For example, a 15 px high message puts the link at Y = 60 + 15 + 10 =
            // 85. At the 135 px maximum height, the link lands at Y 205, level with the buttons.
            LinkUrl.Location = new Point(LabelMessage.Location.X, LabelMessage.Location.Y + LabelMessage.Height + 10);
            LinkUrl.Text = text;
            LinkUrl.Tag = url;
        }

        /// <summary>
        /// Sets a custom Icon for the messagebox
        /// </summary>
        public void SetCustomIcon(Image image)
        {
            // This replaces the type icon set in the constructor, so call it after construction.
            // The picture box auto-sizes to the image.
            PicBoxProxy.Image = image;
        }

        /// <summary>
        /// Selects the image and the color of the header
        /// for a particular MessageType
        /// </summary>
        /// <param name="messageType">Messagebox type</param>
        private void SetMessageType(MsgType messageType)
        {
            // Any other value leaves the icon empty and keeps the designer colours.
            switch (messageType)
            {
                case MsgType.SUCCESS: 
                    PicBoxProxy.Image = Resources.imgSuccess;
                    BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    ButtonAccept.BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    ButtonReject.BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    break;

                case MsgType.INFORMATION:

                    PicBoxProxy.Image = Resources.imgInfo;
                    BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    ButtonAccept.BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    ButtonReject.BackColor = UIConstants.Dialog.DEFAULT_INFO_COLOR;
                    break;

                case MsgType.WARNING:
                    PicBoxProxy.Image = Resources.imgWarning;
                    BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    ButtonAccept.BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    ButtonReject.BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    break;

                case MsgType.ERROR:
                    PicBoxProxy.Image = Resources.imgError;
                    BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    ButtonAccept.BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    ButtonReject.BackColor = UIConstants.Dialog.DEFAULT_ERROR_COLOR;
                    break;
            }
        }

        /// <summary>
        /// Sets the button labels for the chosen pair of buttons
        /// </summary>
        /// <param name="buttons">Set of buttons to view</param>
        private void SetButtons(MessageBoxButtonPair buttons)
        {
            // Any other value keeps the untranslated designer texts "OK" and "Cancel" with both
            // buttons shown.
            switch (buttons)
            {
                case MessageBoxButtonPair.OK:
                    ButtonReject.Hide();
                    ButtonAccept.Text = translator.Translate("OK");
                    // With only one button, Accept takes Reject's slot at the right edge instead
                    // of leaving a gap there.
                    ButtonAccept.Location = ButtonReject.Location;
                    break;

                case MessageBoxButtonPair.OKCancel:
                    ButtonAccept.Text = translator.Translate("OK");
                    ButtonReject.Text = translator.Translate("Cancel");
                    break;

                case MessageBoxButtonPair.ApplyNo:
                    ButtonAccept.Text = translator.Translate("Apply");
                    ButtonReject.Text = translator.Translate("No");
                    break;

                case MessageBoxButtonPair.YesNo:
                    ButtonAccept.Text = translator.Translate("Yes");
                    ButtonReject.Text = translator.Translate("No");
                    break;

                case MessageBoxButtonPair.DownloadCancel:
                    ButtonAccept.Text = translator.Translate("Download");
                    ButtonReject.Text = translator.Translate("Cancel");
                    break;

                case MessageBoxButtonPair.ReviewNo:
                    ButtonAccept.Text = translator.Translate("Review Now");
                    ButtonReject.Text = translator.Translate("No, Thanks");
                    break;
            }
        }

        /// <summary>
        /// Changes DialogResult to OK when press Accept Button
        /// </summary>
        private void ButtonAccept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Changes DialogResult to Cancel when press Reject Button
        /// </summary>
        private void ButtonReject_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Browses an URL when the Link is clicked
        /// </summary>
        private void LinkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag holds the url stored by SetLinkLabel, and the link stays hidden until that call.
            Utils.OpenURL(LinkUrl.Tag.ToString());
        }

        /// <summary>
        /// Only presses on the form's own surface start a drag, because child controls do not raise
        /// this handler.
        /// </summary>
        private void DialogMessageBox_MouseDown(object sender, MouseEventArgs e)
        {
            // If the left mouse button is pressed,
            // release the capture so the window does not trap clicks
            // and send a message to drag the window
            if (e.Button == MouseButtons.Left)
            {
                Win32.ReleaseCapture();
                // HTCAPTION makes Windows treat the press as a title bar press, which lets this
                // borderless form be moved.
                Win32.SendMessage(this.Handle, Win32.WM_NCLBUTTONDOWN, Win32.HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Draws a border around the form in the branded border color
        /// </summary>
        private void DialogMessageBox_Paint(object sender, PaintEventArgs e)
        {
            // The form has no border style, so this 1 px line on each side is its only frame.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid, RebrandManager.Design.BorderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Closes the window
        /// </summary>
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Abort lets callers tell closing with X apart from the Cancel that the Reject button
            // returns.
            DialogResult = DialogResult.Abort;
            Close();
        }
    }
}
