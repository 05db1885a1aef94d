namespace UI.Dialogs
{
    partial class DialogMessageBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogMessageBox));
            this.ButtonReject = new System.Windows.Forms.Button();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.ButtonAccept = new System.Windows.Forms.Button();
            this.LabelMessage = new System.Windows.Forms.Label();
            this.PicBoxProxy = new System.Windows.Forms.PictureBox();
            this.LinkUrl = new System.Windows.Forms.LinkLabel();
            this.ButtonExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxProxy)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonReject
            // 
            this.ButtonReject.BackColor = System.Drawing.Color.White;
            this.ButtonReject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReject.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonReject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonReject.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonReject.ForeColor = System.Drawing.Color.Black;
            this.ButtonReject.Location = new System.Drawing.Point(415, 205);
            this.ButtonReject.Name = "ButtonReject";
            this.ButtonReject.Size = new System.Drawing.Size(90, 30);
            this.ButtonReject.TabIndex = 5;
            this.ButtonReject.Text = "Cancel";
            this.ButtonReject.UseVisualStyleBackColor = false;
            this.ButtonReject.Click += new System.EventHandler(this.ButtonReject_Click);
            // 
            // LabelTitle
            // 
            this.LabelTitle.BackColor = System.Drawing.Color.White;
            this.LabelTitle.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTitle.Location = new System.Drawing.Point(70, 30);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(435, 25);
            this.LabelTitle.TabIndex = 4;
            this.LabelTitle.Text = "LabelTitle";
            // 
            // ButtonAccept
            // 
            this.ButtonAccept.BackColor = System.Drawing.Color.White;
            this.ButtonAccept.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonAccept.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAccept.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonAccept.ForeColor = System.Drawing.Color.Black;
            this.ButtonAccept.Location = new System.Drawing.Point(320, 205);
            this.ButtonAccept.Name = "ButtonAccept";
            this.ButtonAccept.Size = new System.Drawing.Size(90, 30);
            this.ButtonAccept.TabIndex = 7;
            this.ButtonAccept.Text = "OK";
            this.ButtonAccept.UseVisualStyleBackColor = false;
            this.ButtonAccept.Click += new System.EventHandler(this.ButtonAccept_Click);
            // 
            // LabelMessage
            // 
            this.LabelMessage.AutoSize = true;
            this.LabelMessage.BackColor = System.Drawing.Color.White;
            this.LabelMessage.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelMessage.ForeColor = System.Drawing.Color.Black;
            this.LabelMessage.Location = new System.Drawing.Point(70, 60);
            this.LabelMessage.MaximumSize = new System.Drawing.Size(435, 135);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Size = new System.Drawing.Size(80, 15);
            this.LabelMessage.TabIndex = 9;
            this.LabelMessage.Text = "LabelMessage";
            // 
            // PicBoxProxy
            // 
            this.PicBoxProxy.Location = new System.Drawing.Point(15, 30);
            this.PicBoxProxy.Name = "PicBoxProxy";
            this.PicBoxProxy.Size = new System.Drawing.Size(40, 40);
            this.PicBoxProxy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicBoxProxy.TabIndex = 10;
            this.PicBoxProxy.TabStop = false;
            // 
            // LinkUrl
            // 
            this.LinkUrl.AutoSize = true;
            this.LinkUrl.BackColor = System.Drawing.Color.White;
            this.LinkUrl.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LinkUrl.ForeColor = System.Drawing.Color.Black;
            this.LinkUrl.LinkColor = System.Drawing.Color.Blue;
            this.LinkUrl.Location = new System.Drawing.Point(70, 80);
            this.LinkUrl.MaximumSize = new System.Drawing.Size(435, 13);
            this.LinkUrl.Name = "LinkUrl";
            this.LinkUrl.Size = new System.Drawing.Size(45, 13);
            this.LinkUrl.TabIndex = 11;
            this.LinkUrl.TabStop = true;
            this.LinkUrl.Text = "LinkUrl";
            this.LinkUrl.Visible = false;
            this.LinkUrl.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.LinkUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkUrl_LinkClicked);
            // 
            // ButtonExit
            // 
            this.ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExit.FlatAppearance.BorderSize = 0;
            this.ButtonExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonExit.Location = new System.Drawing.Point(491, 4);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(25, 26);
            this.ButtonExit.TabIndex = 66;
            this.ButtonExit.Text = "X";
            this.ButtonExit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ButtonExit.UseVisualStyleBackColor = true;
            this.ButtonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // DialogMessageBox
            // 
            this.AcceptButton = this.ButtonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(520, 250);
            this.Controls.Add(this.ButtonExit);
            this.Controls.Add(this.LinkUrl);
            this.Controls.Add(this.PicBoxProxy);
            this.Controls.Add(this.LabelMessage);
            this.Controls.Add(this.ButtonAccept);
            this.Controls.Add(this.ButtonReject);
            this.Controls.Add(this.LabelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(520, 250);
            this.MinimumSize = new System.Drawing.Size(520, 250);
            this.Name = "DialogMessageBox";
            this.Text = "AntiMalware";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogMessageBox_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DialogMessageBox_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxProxy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Button ButtonReject;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Button ButtonAccept;
        private System.Windows.Forms.Label LabelMessage;
        private System.Windows.Forms.PictureBox PicBoxProxy;
        private System.Windows.Forms.LinkLabel LinkUrl;
        private System.Windows.Forms.Button ButtonExit;
        private Domain.Localization.ITranslator translator = new Domain.Localization.Translator(Domain.Rebrands.RebrandManager.Paths.LanguageFilesDir);
    }
}
