/*
 * Hosts a WebView2 browser in a fixed dialog that shows either an HTML string or a URI. Every
 * public constructor chains to the title constructor, which starts browser initialization that
 * turns off context menus and developer tools. The first completed navigation hides the page's
 * scrollbars and sets a flag, and ShowAsync waits for that flag before showing the form modally.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using TORRAREL.Domain.Rebrands;

namespace TORRAREL.UI.Dialogs
{
    public class DialogWebView : Form
    {
        private bool documentCompleted;
        private IContainer components = null;
        private WebView2 webView;

        public DialogWebView(string title)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            Icon = RebrandManager.Design.Icon;
            Text = title;
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            InitializeWebView();
        }

        public DialogWebView(string html, string title, Size? size = null) : this(title)
        {
            // The browser core is null until initialization finishes, so the page waits for it.
            webView.EnsureCoreWebView2Async().ContinueWith(t => webView.NavigateToString(html), TaskScheduler.FromCurrentSynchronizationContext());

            // A given size replaces the form size set by the designer, while the form minimum of
            // 600 by 450 still applies.
            if (size != null)
            {
                Size = (Size)size;
            }
        }

        public DialogWebView(Uri uri, string title, Size? size = null) : this(title)
        {
            webView.Source = uri;

            if (size != null)
            {
                Size = (Size)size;
            }
        }

        /// <summary>
        /// Started without awaiting from the constructor; the settings apply once the browser core
        /// exists.
        /// </summary>
        private async void InitializeWebView()
        {
            await webView.EnsureCoreWebView2Async();

            webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }

        private async void webView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!documentCompleted)
            {
                await webView.ExecuteScriptAsync("document.body.style.overflow = 'hidden';");
                // Set only after the script finishes, so ShowAsync does not show the page before
                // the overflow style is applied; later navigations skip the script.
                documentCompleted = true;
            }
        }

        public async Task<DialogResult> ShowAsync()
        {
            if (!documentCompleted)
            {
                // Polls every 50 ms; awaiting on the UI thread keeps messages flowing so the
                // navigation event can arrive and set the flag.
                while (!documentCompleted)
                {
                    await Task.Delay(50);
                }
            }

            return ShowDialog();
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
            var resources = new ComponentResourceManager(typeof(DialogWebView));
            webView = new WebView2();
            ((ISupportInitialize)webView).BeginInit();
            SuspendLayout();

            webView.AllowExternalDrop = true;
            webView.CreationProperties = null;
            webView.DefaultBackgroundColor = Color.White;
            webView.Dock = DockStyle.Fill;
            webView.Location = new Point(0, 0);
            webView.Name = "webView";
            webView.Size = new Size(584, 411);
            webView.TabIndex = 0;
            webView.ZoomFactor = 1D;
            webView.NavigationCompleted += webView_NavigationCompleted;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            AutoSize = true;
            BackColor = Color.White;
            ClientSize = new Size(584, 411);
            Controls.Add(webView);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimizeBox = false;
            MinimumSize = new Size(600, 450);
            Name = "DialogWebView";
            Text = "Notification";
            TopMost = true;
            ((ISupportInitialize)webView).EndInit();
            ResumeLayout(false);
        }
    }
}
