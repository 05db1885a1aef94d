/*
 * Shows a borderless, fixed-size modal message dialog whose title, message and button captions all
 * pass through the translator. The constructor builds the controls and sets the icon and colors
 * from the message type. It then sets captions and layout from the button pair, applies the
 * rebrand design and, with the theme setting on, text colors. Callers may add a link or replace
 * the icon before showing it. Accept, reject and X each close it with a different DialogResult,
 * and pressing anywhere on the form drags it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants.UI;
using TORRAREL.Shared.Helpers;
using TORRAREL.UI.Properties;

namespace TORRAREL.UI.Dialogs
{
    public class DialogMessageBox : Form
    {
        /// <summary>
        /// Window message and hit-test code that make a mouse press count as a press on the title
        /// bar, used by the MouseDown handler to drag the borderless form.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        private IContainer components = null;
        private Button ButtonReject;
        private Label LabelTitle;
        private Button ButtonAccept;
        private Label LabelMessage;
        private PictureBox PicBoxIcon;
        private LinkLabel LinkUrl;
        private Button ButtonExit;

        private readonly ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        public DialogMessageBox(string title, string text, MsgType messageType,
            MessageBoxButtonPair buttons, bool topMost, bool btnExitVisible = true)
        {
            InitializeComponent();
            // Title and text go through the translator, so callers hand in the source strings
            // rather than already translated ones.
            LabelTitle.Text = translator.Translate(title);
            LabelMessage.Text = translator.Translate(text);
            SetMessageType(messageType);
            SetButtons(buttons);
            // Gives the accept button the initial focus, and Enter is also routed to it through
            // AcceptButton.
            ButtonAccept.Select();
            ButtonAccept.Focus();
            StartPosition = FormStartPosition.CenterParent;
            TopMost = topMost;
            TopLevel = true;
            Icon = RebrandManager.Design.Icon;
            ButtonExit.Visible = btnExitVisible;
            BackColor = RebrandManager.Design.FormColor;
            ButtonAccept.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonReject.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
            ButtonExit.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;

            // Runs after SetMessageType, so with the theme setting on, the form-colored buttons
            // replace the per-type button backgrounds.
            if (TORRAREL.Domain.Config.Registry.App.Settings.Theme)
            {
                ButtonExit.ForeColor = RebrandManager.Design.TextColor;
                LabelTitle.BackColor = RebrandManager.Design.FormColor;
                LabelTitle.ForeColor = RebrandManager.Design.TextColor;
                LabelMessage.BackColor = RebrandManager.Design.FormColor;
                LabelMessage.ForeColor = RebrandManager.Design.TextColor;
                ButtonAccept.BackColor = RebrandManager.Design.FormColor;
                ButtonAccept.ForeColor = RebrandManager.Design.TextColor;
                ButtonReject.BackColor = RebrandManager.Design.FormColor;
                ButtonReject.ForeColor = RebrandManager.Design.TextColor;
            }
        }

        public void SetLinkLabel(string text, string url)
        {
            LinkUrl.Visible = true;
            // Places the link 10 pixels under the message label's current bottom edge. The label
            // auto-sizes, so with the designer values of Y 60 and height 15 the link lands at Y
            // 85, and a taller message pushes it down.
            LinkUrl.Location = new Point(LabelMessage.Location.X, LabelMessage.Location.Y + LabelMessage.Height + 10);
            LinkUrl.Text = text;
            // The URL is kept in Tag and read back when the link is clicked; the link stays hidden
            // until this method runs.
            LinkUrl.Tag = url;
        }

        public void SetCustomIcon(Image image)
        {
            PicBoxIcon.Image = image;
        }

        /// <summary>
        /// Success and Information share the info color, and Warning and Error share the error
        /// color, differing only in icon; any other value leaves the designer defaults.
        /// </summary>
        private void SetMessageType(MsgType messageType)
        {
            switch (messageType)
            {
                case MsgType.Success:
                    PicBoxIcon.Image = Resources.imgSuccess;
                    BackColor = Dialog.DEFAULT_INFO_COLOR;
                    ButtonAccept.BackColor = Dialog.DEFAULT_INFO_COLOR;
                    ButtonReject.BackColor = Dialog.DEFAULT_INFO_COLOR;
                    break;

                case MsgType.Information:
                    PicBoxIcon.Image = Resources.imgInfo;
                    BackColor = Dialog.DEFAULT_INFO_COLOR;
                    ButtonAccept.BackColor = Dialog.DEFAULT_INFO_COLOR;
                    ButtonReject.BackColor = Dialog.DEFAULT_INFO_COLOR;
                    break;

                case MsgType.Warning:
                    PicBoxIcon.Image = Resources.imgWarning;
                    BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    ButtonAccept.BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    ButtonReject.BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    break;

                case MsgType.Error:
                    PicBoxIcon.Image = Resources.imgError;
                    BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    ButtonAccept.BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    ButtonReject.BackColor = Dialog.DEFAULT_ERROR_COLOR;
                    break;
            }
        }

        /// <summary>
        /// An unlisted pair keeps the designer captions OK and Cancel.
        /// </summary>
        private void SetButtons(MessageBoxButtonPair buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtonPair.OK:
                    ButtonReject.Hide();
                    ButtonAccept.Text = translator.Translate("OK");
                    // With only one button, accept moves into the reject button's slot at X 415,
                    // so the lone button sits at the right edge.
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

        private void ButtonAccept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonReject_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void LinkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag is the URL stored by SetLinkLabel, which is the only code that makes the link
            // visible.
            Utils.OpenURL(LinkUrl.Tag.ToString());
        }

        private void DialogMessageBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the mouse capture first lets the window manager take over the press,
                // which then drags the form as if its title bar had been grabbed.
                Win32.ReleaseCapture();
                Win32.SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private void DialogMessageBox_Paint(object sender, PaintEventArgs e)
        {
            // With FormBorderStyle None there is no frame, so a one-pixel line in the design
            // border color is drawn on all four sides.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid,
                RebrandManager.Design.LightBorderColor, 1, ButtonBorderStyle.Solid);
        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            // Abort lets callers tell closing with X apart from the reject button, which returns
            // Cancel.
            DialogResult = DialogResult.Abort;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum and maximum size of 520 by 250 pin the form size, the message label wraps within
        /// 435 by 135, and the link label starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DialogMessageBox));
            ButtonReject = new Button();
            LabelTitle = new Label();
            ButtonAccept = new Button();
            LabelMessage = new Label();
            PicBoxIcon = new PictureBox();
            LinkUrl = new LinkLabel();
            ButtonExit = new Button();
            ((ISupportInitialize)PicBoxIcon).BeginInit();
            SuspendLayout();

            ButtonReject.BackColor = Color.White;
            ButtonReject.Cursor = Cursors.Hand;
            ButtonReject.FlatAppearance.BorderColor = Color.FromArgb(227, 227, 227);
            ButtonReject.FlatStyle = FlatStyle.Flat;
            ButtonReject.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            ButtonReject.ForeColor = Color.Black;
            ButtonReject.Location = new Point(415, 205);
            ButtonReject.Name = "ButtonReject";
            ButtonReject.Size = new Size(90, 30);
            ButtonReject.TabIndex = 5;
            ButtonReject.Text = "Cancel";
            ButtonReject.UseVisualStyleBackColor = false;
            ButtonReject.Click += ButtonReject_Click;

            LabelTitle.BackColor = Color.White;
            LabelTitle.Font = new Font("Lato", 11.25F, FontStyle.Bold);
            LabelTitle.ForeColor = Color.Black;
            LabelTitle.Location = new Point(70, 30);
            LabelTitle.Name = "LabelTitle";
            LabelTitle.Size = new Size(435, 25);
            LabelTitle.TabIndex = 4;
            LabelTitle.Text = "LabelTitle";

            ButtonAccept.BackColor = Color.White;
            ButtonAccept.Cursor = Cursors.Hand;
            ButtonAccept.FlatAppearance.BorderColor = Color.FromArgb(227, 227, 227);
            ButtonAccept.FlatStyle = FlatStyle.Flat;
            ButtonAccept.Font = new Font("Lato", 8.25F, FontStyle.Bold);
            ButtonAccept.ForeColor = Color.Black;
            ButtonAccept.Location = new Point(320, 205);
            ButtonAccept.Name = "ButtonAccept";
            ButtonAccept.Size = new Size(90, 30);
            ButtonAccept.TabIndex = 7;
            ButtonAccept.Text = "OK";
            ButtonAccept.UseVisualStyleBackColor = false;
            ButtonAccept.Click += ButtonAccept_Click;

            LabelMessage.AutoSize = true;
            LabelMessage.BackColor = Color.White;
            LabelMessage.Font = new Font("Lato", 9F, FontStyle.Bold);
            LabelMessage.ForeColor = Color.Black;
            LabelMessage.Location = new Point(70, 60);
            LabelMessage.MaximumSize = new Size(435, 135);
            LabelMessage.Name = "LabelMessage";
            LabelMessage.Size = new Size(80, 15);
            LabelMessage.TabIndex = 9;
            LabelMessage.Text = "LabelMessage";

            PicBoxIcon.Location = new Point(15, 30);
            PicBoxIcon.Name = "PicBoxIcon";
            PicBoxIcon.Size = new Size(40, 40);
            PicBoxIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            PicBoxIcon.TabIndex = 10;
            PicBoxIcon.TabStop = false;

            LinkUrl.AutoSize = true;
            LinkUrl.BackColor = Color.White;
            LinkUrl.Font = new Font("Lato", 9F, FontStyle.Bold);
            LinkUrl.ForeColor = Color.Black;
            LinkUrl.LinkColor = Color.Blue;
            LinkUrl.Location = new Point(70, 80);
            LinkUrl.MaximumSize = new Size(435, 13);
            LinkUrl.Name = "LinkUrl";
            LinkUrl.Size = new Size(47, 13);
            LinkUrl.TabIndex = 11;
            LinkUrl.TabStop = true;
            LinkUrl.Text = "LinkUrl";
            LinkUrl.Visible = false;
            LinkUrl.VisitedLinkColor = Color.FromArgb(224, 224, 224);
            LinkUrl.LinkClicked += LinkUrl_LinkClicked;

            ButtonExit.Cursor = Cursors.Hand;
            ButtonExit.FlatAppearance.BorderSize = 0;
            ButtonExit.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
            ButtonExit.FlatStyle = FlatStyle.Flat;
            ButtonExit.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ButtonExit.Location = new Point(491, 4);
            ButtonExit.Name = "ButtonExit";
            ButtonExit.Size = new Size(25, 26);
            ButtonExit.TabIndex = 66;
            ButtonExit.Text = "X";
            ButtonExit.TextAlign = ContentAlignment.TopLeft;
            ButtonExit.UseVisualStyleBackColor = true;
            ButtonExit.Click += ButtonExit_Click;

            AcceptButton = ButtonAccept;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.White;
            ClientSize = new Size(520, 250);
            Controls.Add(ButtonExit);
            Controls.Add(LinkUrl);
            Controls.Add(PicBoxIcon);
            Controls.Add(LabelMessage);
            Controls.Add(ButtonAccept);
            Controls.Add(ButtonReject);
            Controls.Add(LabelTitle);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(520, 250);
            MinimumSize = new Size(520, 250);
            Name = "DialogMessageBox";
            Text = "AntiMalware";
            Paint += DialogMessageBox_Paint;
            MouseDown += DialogMessageBox_MouseDown;
            ((ISupportInitialize)PicBoxIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
