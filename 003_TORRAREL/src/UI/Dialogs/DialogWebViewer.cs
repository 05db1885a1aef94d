/*
 * Hosts a WebBrowser in a fixed-size dialog that stays hidden until its first page finishes
 * loading, then shows itself modally from inside that DocumentCompleted event. After that load,
 * each navigation is cancelled and, unless it targets about:blank, passed to Utils.OpenURL, so
 * links open outside the dialog.
 */
using Common.Helpers;
using Domain.Rebrands;
using System;
using System.Windows.Forms;

namespace UI.Dialogs
{
    public class DialogWebViewer : Form
    {
        bool documentCompleted = false;

        private System.ComponentModel.IContainer components = null;
        private WebBrowser WebBrowser;

        /// <summary>
        /// Replaces the designer's AutoSize and sizing; with the designer's 600 by 450 minimum and
        /// this 600 by 500 maximum, the width is held at 600.
        /// </summary>
        public DialogWebViewer(string title)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent ;
            Icon = RebrandManager.Design.Icon;
            Text = title;
            AutoSize = false;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(600, 500);
            SizeGripStyle = SizeGripStyle.Hide;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            TopLevel = true;
        }

        /// <summary>
        /// Setting DocumentText starts the load, and the dialog appears when that load completes.
        /// </summary>
        public DialogWebViewer(string html, string title) : this(title)
        {
            WebBrowser.DocumentText = html;
        }

        public DialogWebViewer(Uri uri, string title) : this(title)
        {
                WebBrowser.Navigate(uri);
        }

        public void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Frames and redirects complete again while the dialog is shown; it opens only once.
            if (documentCompleted) return;
            documentCompleted = true;
            ShowDialog();
        }

        /// <summary>
        /// Until the first load completes, navigations go through so the initial document can
        /// arrive.
        /// </summary>
        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (documentCompleted == true)
            {
                e.Cancel = true;
                if (e.Url.AbsoluteUri != "about:blank")
                {
                    Utils.OpenURL(e.Url.ToString());
                }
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogWebViewer));
            this.WebBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // WebBrowser
            // 
            this.WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebBrowser.Location = new System.Drawing.Point(0, 0);
            this.WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBrowser.Name = "WebBrowser";
            this.WebBrowser.ScriptErrorsSuppressed = true;
            this.WebBrowser.Size = new System.Drawing.Size(584, 411);
            this.WebBrowser.TabIndex = 1;
            this.WebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBrowser_DocumentCompleted);
            this.WebBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.WebBrowser_Navigating);
            // 
            // DialogWebViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(584, 411);
            this.Controls.Add(this.WebBrowser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "DialogWebViewer";
            this.Text = "Notification";
            this.ResumeLayout(false);
        }
    }
}
