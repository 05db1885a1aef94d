/*
 * Displays HTML or a URI in the WinForms WebBrowser control inside a fixed-border dialog, with the
 * first completed document triggering the modal display. Once that flag is set, every navigation
 * inside the control is canceled and, unless it targets about:blank, handed to Utils.OpenURL
 * instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Helpers;

namespace TORRAREL.UI.Dialogs
{
    public class DialogWebViewer : Form
    {
        private bool documentCompleted;
        private IContainer components = null;
        private WebBrowser WebBrowser;

        public DialogWebViewer(string title)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            Icon = RebrandManager.Design.Icon;
            Text = title;
            AutoSize = false;
            MaximizeBox = false;
            // Caps the size at 876 by 632 while the designer minimum of 593 by 441 stays in force.
            MaximumSize = new Size(876, 632);
            SizeGripStyle = SizeGripStyle.Hide;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            TopLevel = true;
        }

        public DialogWebViewer(string html, string title) : this(title)
        {
            WebBrowser.DocumentText = html;
        }

        public DialogWebViewer(Uri uri, string title) : this(title)
        {
            WebBrowser.Navigate(uri);
        }

        /// <summary>
        /// The form shows itself modally once the document completes, so callers only construct it.
        /// This handler blocks until the dialog closes; a later completion, as of a frame, does
        /// nothing.
        /// </summary>
        public void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (documentCompleted)
                return;

            documentCompleted = true;
            ShowDialog();
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Before the first document completes, navigation proceeds so the initial page can
            // load.
            if (documentCompleted)
            {
                e.Cancel = true;

                // A navigation to about:blank is canceled without being handed on.
                if (e.Url.AbsoluteUri != "about:blank")
                {
                    Utils.OpenURL(e.Url.ToString());
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DialogWebViewer));
            WebBrowser = new WebBrowser();
            SuspendLayout();

            WebBrowser.Dock = DockStyle.Fill;
            WebBrowser.Location = new Point(0, 0);
            WebBrowser.Margin = new Padding(3, 3, 3, 3);
            WebBrowser.MinimumSize = new Size(20, 21);
            WebBrowser.Name = "WebBrowser";
            WebBrowser.ScriptErrorsSuppressed = true;
            WebBrowser.Size = new Size(584, 421);
            WebBrowser.TabIndex = 1;
            WebBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
            WebBrowser.Navigating += WebBrowser_Navigating;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            AutoSize = true;
            BackColor = Color.White;
            ClientSize = new Size(584, 421);
            Controls.Add(WebBrowser);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 3, 3, 3);
            MinimizeBox = false;
            MinimumSize = new Size(593, 441);
            Name = "DialogWebViewer";
            Text = "Notification";
            ResumeLayout(false);
        }
    }
}
