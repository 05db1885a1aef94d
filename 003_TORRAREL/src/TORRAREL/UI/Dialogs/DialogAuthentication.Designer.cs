using System;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.UI.Properties;

namespace TORRAREL.UI.Dialogs
{
    public partial class DialogAuthentication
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

        private PictureBox PicBoxIcon;

        private Button ButtonExit;

        private Label LabelWarning;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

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
            this.PicBoxIcon = new System.Windows.Forms.PictureBox();
            this.ButtonExit = new System.Windows.Forms.Button();
            this.LabelWarning = new System.Windows.Forms.Label();
            this.GroupLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIcon)).BeginInit();
            this.SuspendLayout();
            this.LabelMessage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelMessage.ForeColor = System.Drawing.Color.Black;
            this.LabelMessage.Location = new System.Drawing.Point(70, 55);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new System.Drawing.Size(345, 35);
            this.LabelMessage.TabIndex = 0;
            this.LabelMessage.Text = "Please enter supervisor username and password to authenticate this action.";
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
            this.TextPassword.Location = new System.Drawing.Point(120, 65);
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.PasswordChar = '•';
            this.TextPassword.Size = new System.Drawing.Size(190, 21);
            this.TextPassword.TabIndex = 8;
            this.TextUsername.Location = new System.Drawing.Point(120, 35);
            this.TextUsername.Name = "TextUsername";
            this.TextUsername.Size = new System.Drawing.Size(190, 21);
            this.TextUsername.TabIndex = 7;
            this.LabelPassword.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelPassword.ForeColor = System.Drawing.Color.Black;
            this.LabelPassword.Location = new System.Drawing.Point(30, 65);
            this.LabelPassword.Name = "LabelPassword";
            this.LabelPassword.Size = new System.Drawing.Size(85, 20);
            this.LabelPassword.TabIndex = 6;
            this.LabelPassword.Text = "Password";
            this.LabelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelUsername.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelUsername.ForeColor = System.Drawing.Color.Black;
            this.LabelUsername.Location = new System.Drawing.Point(30, 35);
            this.LabelUsername.Name = "LabelUsername";
            this.LabelUsername.Size = new System.Drawing.Size(85, 20);
            this.LabelUsername.TabIndex = 5;
            this.LabelUsername.Text = "Username";
            this.LabelUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(70, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(345, 20);
            this.LabelTitle.TabIndex = 13;
            this.LabelTitle.Text = "Authentication Required";
            this.PicBoxIcon.Image = Resources.imgInfo;
            this.PicBoxIcon.Location = new System.Drawing.Point(15, 30);
            this.PicBoxIcon.Name = "PicBoxIcon";
            this.PicBoxIcon.Size = new System.Drawing.Size(42, 42);
            this.PicBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicBoxIcon.TabIndex = 14;
            this.PicBoxIcon.TabStop = false;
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
            this.LabelWarning.AutoSize = true;
            this.LabelWarning.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelWarning.ForeColor = System.Drawing.Color.Black;
            this.LabelWarning.Location = new System.Drawing.Point(70, 90);
            this.LabelWarning.Name = "LabelWarning";
            this.LabelWarning.Size = new System.Drawing.Size(76, 13);
            this.LabelWarning.TabIndex = 8;
            this.LabelWarning.Text = "LabelWarning";
            this.LabelWarning.Visible = false;
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 280);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.PicBoxIcon);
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
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
