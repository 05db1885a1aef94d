// A stand-in for Microsoft.Web.WebView2.WinForms' WebView2 control: WebView2's browser runtime
// cannot run here, so the control hosts the stand-in CoreWebView2, which shows the page's text.
// Only the members the program calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private CoreWebView2 coreWebView2;

        public bool AllowExternalDrop { get; set; }

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor { get; set; } = Color.White;

        public double ZoomFactor { get; set; } = 1D;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Created with the control's first use; there is no browser process to wait for.
        /// </summary>
        public CoreWebView2 CoreWebView2
        {
            get
            {
                if (coreWebView2 == null)
                {
                    coreWebView2 = new CoreWebView2(this, true);
                    coreWebView2.View.BackColor = DefaultBackgroundColor;
                    coreWebView2.NavigationCompleted += (s, e) => NavigationCompleted?.Invoke(this, e);
                }

                return coreWebView2;
            }
        }

        public Uri Source
        {
            get => new Uri(CoreWebView2.Source);
            set => CoreWebView2.Navigate(value.AbsoluteUri);
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            return Task.FromResult(CoreWebView2);
        }

        public void NavigateToString(string htmlContent)
        {
            CoreWebView2.NavigateToString(htmlContent);
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            return CoreWebView2.ExecuteScriptAsync(script);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
