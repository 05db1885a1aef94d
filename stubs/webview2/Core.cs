// A stand-in for Microsoft.Web.WebView2.Core: WebView2's browser runtime cannot run here, so a
// "browser" fetches the page (or takes the inline HTML) and shows its text in a read-only text box.
// Only the members the program calls are here; no script runs and pages post no messages.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2PermissionState
    {
        Default,
        Allow,
        Deny
    }

    public class CoreWebView2CreationProperties
    {
    }

    public class CoreWebView2Settings
    {
        public bool AreHostObjectsAllowed { get; set; } = true;
        public bool IsGeneralAutofillEnabled { get; set; } = true;
        public bool IsPasswordAutosaveEnabled { get; set; }
        public bool IsStatusBarEnabled { get; set; } = true;
        public bool AreDevToolsEnabled { get; set; } = true;
        public bool AreDefaultContextMenusEnabled { get; set; } = true;
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public ulong NavigationId { get; internal set; }
        public string Uri { get; internal set; }
        public bool IsRedirected { get; internal set; }
        public bool IsUserInitiated { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public ulong NavigationId { get; internal set; }
        public bool IsSuccess { get; internal set; }
        public int HttpStatusCode { get; internal set; }
    }

    public class CoreWebView2PermissionRequestedEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public CoreWebView2PermissionState State { get; set; }
    }

    public class CoreWebView2DownloadStartingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class CoreWebView2LaunchingExternalUriSchemeEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool IsUserInitiated { get; internal set; }
        public bool Handled { get; set; }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        public string Source { get; internal set; }
        public string WebMessageAsJson { get; internal set; }
    }

    public class CoreWebView2Environment
    {
        private CoreWebView2Environment(string userDataFolder)
        {
            UserDataFolder = userDataFolder;
        }

        public string UserDataFolder { get; }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, object options = null)
        {
            if (!string.IsNullOrEmpty(userDataFolder))
                Directory.CreateDirectory(userDataFolder);

            return Task.FromResult(new CoreWebView2Environment(userDataFolder));
        }

        /// <summary>
        /// The browser is placed in the window whose handle is given, which must be one of this
        /// program's WinForms controls.
        /// </summary>
        public Task<CoreWebView2Controller> CreateCoreWebView2ControllerAsync(IntPtr parentWindow)
        {
            var parent = Control.FromHandle(parentWindow);
            if (parent == null)
                throw new ArgumentException("The parent window is not a window of this program.", nameof(parentWindow));

            return Task.FromResult(new CoreWebView2Controller(new CoreWebView2(parent, false)));
        }
    }

    public class CoreWebView2Controller
    {
        internal CoreWebView2Controller(CoreWebView2 core)
        {
            CoreWebView2 = core;
        }

        public CoreWebView2 CoreWebView2 { get; }

        public bool AllowExternalDrop { get; set; }

        public Rectangle Bounds
        {
            get => CoreWebView2.View.Bounds;
            set => CoreWebView2.View.Bounds = value;
        }

        public bool IsVisible
        {
            get => CoreWebView2.View.Visible;
            set => CoreWebView2.View.Visible = value;
        }

        public void NotifyParentWindowPositionChanged()
        {
            CoreWebView2.View.Invalidate();
        }

        public void Close()
        {
            CoreWebView2.View.Dispose();
        }
    }

    /// <summary>
    /// Navigations fetch the page on a worker thread and raise NavigationCompleted on the thread
    /// that asked for them; redirects raise NavigationStarting again with IsRedirected.
    /// </summary>
    public class CoreWebView2
    {
        private const int MaxRedirects = 10;
        private ulong lastNavigationId;

        internal CoreWebView2(Control host, bool visible)
        {
            View = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BorderStyle = BorderStyle.None,
                BackColor = Color.White,
                Dock = visible ? DockStyle.Fill : DockStyle.None,
                Visible = visible
            };
            host.Controls.Add(View);
        }

        internal TextBox View { get; }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        public string Source { get; private set; } = "about:blank";

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
#pragma warning disable CS0067 // raised by a page's script or links, which this stand-in does not run
        public event EventHandler<CoreWebView2PermissionRequestedEventArgs> PermissionRequested;
        public event EventHandler<CoreWebView2DownloadStartingEventArgs> DownloadStarting;
        public event EventHandler<CoreWebView2LaunchingExternalUriSchemeEventArgs> LaunchingExternalUriScheme;
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
#pragma warning restore CS0067

        public void Navigate(string uri)
        {
            var id = ++lastNavigationId;
            if (!Start(id, uri, false))
                return;

            var context = SynchronizationContext.Current;
            Task.Run(() => Fetch(id, uri, context));
        }

        public void NavigateToString(string htmlContent)
        {
            var id = ++lastNavigationId;
            var uri = "data:text/html;charset=utf-8;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(htmlContent ?? string.Empty));
            if (!Start(id, uri, false))
                return;

            var context = SynchronizationContext.Current;
            Task.Run(() => Complete(context, id, uri, true, 0, htmlContent));
        }

        /// <summary>
        /// No script engine: a script's result is JSON null.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            return Task.FromResult("null");
        }

        private bool Start(ulong id, string uri, bool isRedirected)
        {
            var args = new CoreWebView2NavigationStartingEventArgs { NavigationId = id, Uri = uri, IsRedirected = isRedirected };
            NavigationStarting?.Invoke(this, args);
            if (args.Cancel)
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { NavigationId = id, IsSuccess = false });

            return !args.Cancel;
        }

        private void Fetch(ulong id, string uri, SynchronizationContext context)
        {
            try
            {
                for (var hop = 0; hop <= MaxRedirects; hop++)
                {
                    var target = new Uri(uri);
                    if (target.Scheme == "about")
                    {
                        Complete(context, id, uri, true, 0, string.Empty);
                        return;
                    }

                    if (target.IsFile)
                    {
                        Complete(context, id, uri, true, 0, File.ReadAllText(target.LocalPath));
                        return;
                    }

                    var request = (HttpWebRequest)WebRequest.Create(target);
                    request.AllowAutoRedirect = false;
                    request.Timeout = 15000;

                    HttpWebResponse response;
                    try
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
                    {
                        response = errorResponse;
                    }

                    using (response)
                    {
                        var status = (int)response.StatusCode;
                        var location = response.Headers[HttpResponseHeader.Location];
                        if (status >= 300 && status < 400 && !string.IsNullOrEmpty(location))
                        {
                            uri = new Uri(target, location).AbsoluteUri;
                            var proceed = false;
                            Run(context, () => proceed = Start(id, uri, true));
                            if (!proceed)
                                return;
                            continue;
                        }

                        using (var reader = new StreamReader(response.GetResponseStream()))
                            Complete(context, id, uri, status < 400, status, reader.ReadToEnd());
                        return;
                    }
                }

                Complete(context, id, uri, false, 0, null);
            }
            catch (Exception ex)
            {
                Complete(context, id, uri, false, 0, ex.Message);
            }
        }

        private void Complete(SynchronizationContext context, ulong id, string uri, bool success, int status, string html)
        {
            Run(context, () =>
            {
                if (View.IsDisposed)
                    return;

                Source = uri;
                View.Text = PageText(html);
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { NavigationId = id, IsSuccess = success, HttpStatusCode = status });
            });
        }

        private static void Run(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
                return;
            }

            context.Send(_ => action(), null);
        }

        /// <summary>
        /// The page's readable text: scripts and styles dropped, block ends as line breaks, tags
        /// removed and entities decoded.
        /// </summary>
        internal static string PageText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;

            var text = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<(br|/p|/div|/h[1-6]|/li|/tr|/title)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t]+", " ");
            text = Regex.Replace(text, @"\s*(\r?\n\s*)+", "\r\n");
            return text.Trim();
        }
    }
}
