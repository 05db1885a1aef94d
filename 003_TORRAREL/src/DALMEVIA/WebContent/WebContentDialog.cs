using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace DALMEVIA.WebContent
{
    /// <summary>
    /// The dialog's outcome, distinct from whatever the HTML asked for. The host
    /// learns about the HTML's choice through <see cref="WebContentResult.Action"/>.
    /// </summary>
    public sealed class WebContentResult
    {
        /// <summary>The outcome, distinct from whatever the HTML asked for.</summary>
        public WebContentOutcome Outcome { get; internal set; }

        /// <summary>The close action the HTML reported, verbatim; otherwise null.</summary>
        public string Action { get; internal set; }

        /// <summary>The close data, serialized to JSON text, verbatim; otherwise null.</summary>
        public string DataJson { get; internal set; }
    }

    /// <summary>
    /// Everything one dialog invocation needs. Content is exactly one of a URL or
    /// inline HTML - the two are never combined.
    /// </summary>
    public sealed class WebContentOptions
    {
        /// <summary>HTTPS content to navigate to.</summary>
        public Uri Url { get; set; }

        /// <summary>Inline HTML.</summary>
        public string Html { get; set; }

        /// <summary>Dialog title; defaults to the host application's product name.</summary>
        public string Title { get; set; }

        /// <summary>
        /// Hosts (exact match) navigation may stay on. Defaults to the URL host plus
        /// one www. variant, and to none for inline HTML.
        /// </summary>
        public IEnumerable<string> AllowedHosts { get; set; }

        /// <summary>The owner window handle.</summary>
        public IntPtr Owner { get; set; }

        /// <summary>Where WebView2 keeps its files. Required.</summary>
        public string UserDataFolder { get; set; }

        /// <summary>Dark dialog frame.</summary>
        public bool DarkMode { get; set; }

        /// <summary>Caption frame color, left unset when null.</summary>
        public Color? CaptionColor { get; set; }

        /// <summary>Developer tools and the default context menu.</summary>
        public bool Debug { get; set; }

        /// <summary>Upper bound for the initial load, milliseconds.</summary>
        public int LoadTimeoutMilliseconds { get; set; } = 15000;

        /// <summary>Initial client width, pixels.</summary>
        public int Width { get; set; } = 600;

        /// <summary>Initial client height, pixels.</summary>
        public int Height { get; set; } = 450;

        /// <summary>
        /// Runs once the first navigation has completed and the dialog is shown.
        /// </summary>
        public Action Shown { get; set; }
    }

    /// <summary>
    /// A WebView2 dialog showing an HTTPS page or inline HTML. The HTML asks to
    /// close by posting {type:"close","action":...,"data":...}; host objects are
    /// not allowed.
    /// </summary>
    public static class WebContentDialog
    {
        /// <summary>Opens the dialog and waits for it to close.</summary>
        public static async Task<WebContentResult> ShowAsync(WebContentOptions options)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            // Comparing the two null checks rejects both the case where neither is set and the
            // case where both are set.
            if ((options.Url == null) == (options.Html == null))
                throw new ArgumentException("Set exactly one of Url and Html.", nameof(options));
            if (options.Url != null &&
                (!options.Url.IsAbsoluteUri || options.Url.Scheme != Uri.UriSchemeHttps))
                throw new ArgumentException("Url must be an absolute https URL.", nameof(options));
            if (string.IsNullOrEmpty(options.UserDataFolder))
                throw new ArgumentException("UserDataFolder is required.", nameof(options));

            bool isHtml = options.Html != null;
            var allowedHosts = new HashSet<string>(
                options.AllowedHosts ?? (isHtml ? Enumerable.Empty<string>()
                                                : WebContentPolicy.DefaultAllowedHosts(options.Url)),
                StringComparer.OrdinalIgnoreCase);

            WebContentWindow window = null;
            CoreWebView2Controller controller = null;

            try
            {
                string title = string.IsNullOrWhiteSpace(options.Title) ? ProductName() : options.Title;
                window = new WebContentWindow(
                    title, options.Width, options.Height, options.Owner,
                    options.DarkMode, options.CaptionColor);

                var finished = new TaskCompletionSource<WebContentResult>();
                WebContentResult pending = null;
                bool settled = false;
                long firstNavigationId = -1;

                // Records how the dialog ended, and asks the frame to close.
                void Finish(WebContentOutcome outcome, string action = null, string dataJson = null)
                {
                    // The first ending wins: a timeout, a close message and a user close can race,
                    // and later calls must not overwrite the recorded outcome or post a second
                    // close to the frame.
                    if (pending != null) return;
                    pending = new WebContentResult
                    {
                        Outcome = outcome, Action = action, DataJson = dataJson
                    };
                    window.Post();
                }

                // Completion is deferred until the frame reports the post, so Finish only records
                // the result and the task resolves from the window's own event.
                window.Posted += () => finished.TrySetResult(pending);
                window.CloseRequested += () => Finish(WebContentOutcome.Closed);

                // If the window goes away without any recorded outcome, the dialog still resolves
                // as Closed, so the awaiting caller is never left hanging.
                window.Destroyed += () =>
                {
                    if (pending == null)
                        pending = new WebContentResult { Outcome = WebContentOutcome.Closed };
                    finished.TrySetResult(pending);
                };

                window.TimerElapsed += () =>
                {
                    window.StopTimer();
                    // Once the first navigation has completed, the timer no longer matters; a late
                    // tick cannot turn a page that has already loaded into a timeout.
                    if (!settled) Finish(WebContentOutcome.Timeout);
                };

                window.StartTimer(options.LoadTimeoutMilliseconds);

                Task<CoreWebView2Controller> creation =
                    CreateControllerAsync(options.UserDataFolder, window.Handle);

                // If the dialog ends (for example by timeout or a user close) before the
                // controller exists, setup is skipped and the recorded outcome is returned. Any
                // controller that is still being created is not awaited in that case; it is closed
                // once created, and a failure to create it is observed.
                if (await Task.WhenAny(creation, finished.Task) != finished.Task)
                {
                    controller = await creation;
                    controller.Bounds = window.ClientBounds;
                    controller.AllowExternalDrop = false;

                    CoreWebView2 web = controller.CoreWebView2;
                    web.Settings.AreHostObjectsAllowed = false;
                    web.Settings.IsGeneralAutofillEnabled = false;
                    web.Settings.IsPasswordAutosaveEnabled = false;
                    web.Settings.IsStatusBarEnabled = false;
                    web.Settings.AreDevToolsEnabled = options.Debug;
                    web.Settings.AreDefaultContextMenusEnabled = options.Debug;

                    // No permission is ever handed over.
                    web.PermissionRequested += (s, e) => e.State = CoreWebView2PermissionState.Deny;

                    // Downloads are cancelled.
                    web.DownloadStarting += (s, e) => e.Cancel = true;

                    // External protocol handlers are never launched.
                    web.LaunchingExternalUriScheme += (s, e) => e.Cancel = true;

                    web.NavigationStarting += (s, e) =>
                    {
                        // The first NavigationStarting fixes the id. Redirects of that navigation
                        // share it, so they still count as first but not as the document itself,
                        // which means data: and about: are permitted only for the initial request.
                        if (firstNavigationId < 0) firstNavigationId = (long)e.NavigationId;
                        var first = (long)e.NavigationId == firstNavigationId;
                        var document = first && !e.IsRedirected;
                        Uri uri = TryUri(e.Uri);

                        NavigationDecision decision =
                            WebContentPolicy.Decide(uri, document, allowedHosts);

                        if (decision == NavigationDecision.Allow) return;

                        e.Cancel = true;

                        // Only a user's own click on a link ever leaves the app.
                        if (decision == NavigationDecision.OpenExternal
                            && e.IsUserInitiated && !first)
                            OpenInBrowser(uri.AbsoluteUri);
                    };

                    // Nothing spawns a window: a new window is a navigation the
                    // destination of which stays here or goes to the browser.
                    web.NewWindowRequested += (s, e) =>
                    {
                        e.Handled = true;
                        Uri uri = TryUri(e.Uri);
                        // A new-window target is never treated as the initial document, so data:
                        // and about: targets are blocked here.
                        NavigationDecision d = WebContentPolicy.Decide(uri, false, allowedHosts);

                        if (d == NavigationDecision.Allow)
                            web.Navigate(uri.AbsoluteUri);
                        else if (d == NavigationDecision.OpenExternal && e.IsUserInitiated)
                            OpenInBrowser(uri.AbsoluteUri);
                    };

                    web.WebMessageReceived += (s, e) =>
                    {
                        // Messages from any origin other than the content's own are ignored, and
                        // so are messages from a page that has moved elsewhere.
                        if (!WebContentPolicy.IsAllowedOrigin(TryUri(e.Source), isHtml, allowedHosts))
                            return;

                        if (!WebContentPolicy.TryParseClose(e.WebMessageAsJson,
                                out string action, out string dataJson))
                            return;

                        Finish(WebContentOutcome.Closed, action, dataJson);
                    };

                    web.NavigationCompleted += (s, e) =>
                    {
                        // Only the first completed navigation decides whether the load succeeded
                        // or failed. Later in-dialog navigations change neither the outcome nor
                        // the visibility.
                        if (settled) return;
                        settled = true;

                        window.StopTimer();

                        // An HTTP error page loads successfully from WebView2's point of view, so
                        // status 400 and above is treated as a failure too.
                        if (!e.IsSuccess || e.HttpStatusCode >= 400)
                        {
                            Finish(WebContentOutcome.LoadFailed);
                            return;
                        }

                        // The window is shown only if nothing has ended the dialog already, for
                        // example a close message posted during load.
                        if (pending == null)
                        {
                            window.Show();
                            controller.IsVisible = true;
                            controller.NotifyParentWindowPositionChanged();

                            // Exceptions from the caller's callback are swallowed so they cannot
                            // fault the dialog.
                            try { options.Shown?.Invoke(); }
                            catch (Exception) { }
                        }
                    };

                    if (isHtml) web.NavigateToString(options.Html);
                    else web.Navigate(options.Url.AbsoluteUri);
                }
                else
                    _ = creation.ContinueWith(t => { if (t.Exception == null && !t.IsCanceled) t.Result.Close(); },
                        TaskScheduler.FromCurrentSynchronizationContext());

                return await finished.Task;
            }
            catch (Exception)
            {
                // WebView2 absent or failing.
                return new WebContentResult { Outcome = WebContentOutcome.Unavailable };
            }
            finally
            {
                // The controller is closed before the window is destroyed because the window is
                // its parent. A failure to close must not stop the window from being destroyed.
                try { controller?.Close(); } catch (Exception) { /* best effort */ }
                window?.Destroy();
            }
        }

        private static async Task<CoreWebView2Controller> CreateControllerAsync(
            string userDataFolder, IntPtr parent)
        {
            CoreWebView2Environment environment =
                await CoreWebView2Environment.CreateAsync(null, userDataFolder);
            return await environment.CreateCoreWebView2ControllerAsync(parent);
        }

        /// <summary>The host application's product name, for an untitled dialog.</summary>
        private static string ProductName()
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(WebContentWindow.ExecutablePath()).ProductName ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static Uri TryUri(string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out Uri uri) ? uri : null;
        }

        private static void OpenInBrowser(string url)
        {
            try { Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }); }
            catch (Exception) { /* best effort */ }
        }
    }

    /// <summary>
    /// The dialog's decisions and parsing, free of WebView2 so they test alone.
    /// </summary>
    public static class WebContentPolicy
    {
        /// <summary>A close message longer than this is refused outright.</summary>
        public const int MaxMessageLength = 32768;
        private static readonly Regex ActionName =
            new Regex(@"^[a-z0-9_]{1,64}\z", RegexOptions.Compiled);

        /// <summary>What a navigation, the first one included, is permitted to be.</summary>
        public static NavigationDecision Decide(
            Uri uri, bool isInitialNavigation, ISet<string> allowedHosts)
        {
            // A null here means the URL could not be parsed, and such a target is blocked.
            if (uri == null || !uri.IsAbsoluteUri) return NavigationDecision.Block;

            // Host matching is exact and uses the caller's set. ShowAsync builds that set ignoring
            // case, so "Example.com" matches "example.com".
            if (uri.Scheme == Uri.UriSchemeHttps && allowedHosts.Contains(uri.Host))
                return NavigationDecision.Allow;

            if (isInitialNavigation)
            {
                if (uri.Scheme == "data" || uri.Scheme == "about")
                    return NavigationDecision.Allow;
            }

            // HTTP is never loaded inside the dialog; at most it goes to the system browser.
            if (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
                return NavigationDecision.OpenExternal;

            return NavigationDecision.Block;
        }

        /// <summary>
        /// A URL's host plus its www. variant; only the host itself when it is not
        /// a dotted DNS name.
        /// </summary>
        public static string[] DefaultAllowedHosts(Uri url)
        {
            var host = url.Host;

            if (Uri.CheckHostName(host) != UriHostNameType.Dns || host.IndexOf('.') < 0)
                return new[] { host };

            var variant = host.StartsWith("www.", StringComparison.OrdinalIgnoreCase)
                ? host.Substring(4)
                : "www." + host;

            return new[] { host, variant };
        }

        /// <summary>Whether a posted message's origin is the content's own.</summary>
        public static bool IsAllowedOrigin(Uri source, bool isInlineHtml, ISet<string> allowedHosts)
        {
            if (source == null || !source.IsAbsoluteUri) return false;
            if (source.Scheme == Uri.UriSchemeHttps) return allowedHosts.Contains(source.Host);
            // For inline HTML, the source of the content reports a data: or about: origin. For URL
            // content those schemes never count as its own.
            return isInlineHtml && (source.Scheme == "data" || source.Scheme == "about");
        }

        /// <summary>Decodes a close message; false for everything not exactly it.</summary>
        public static bool TryParseClose(string json, out string action, out string dataJson)
        {
            action = null;
            dataJson = null;

            // A message longer than the cap is refused before any parsing, which bounds the work
            // spent on a single message.
            if (string.IsNullOrEmpty(json) || json.Length > MaxMessageLength) return false;

            try
            {
                var message = JToken.Parse(json) as JObject;

                // "type" must be the string "close"; a number, object or differently cased value
                // is rejected.
                if (!(message?["type"] is JValue type) || type.Type != JTokenType.String
                    || (string)type != "close") return false;

                // A missing or null action leaves Action null. Otherwise it must be 1 to 64
                // characters drawn from lowercase letters, digits and underscores.
                if (message["action"] is JToken actionToken
                    && actionToken.Type != JTokenType.Null)
                {
                    if (actionToken.Type != JTokenType.String
                        || !ActionName.IsMatch((string)actionToken)) return false;

                    action = (string)actionToken;
                }

                if (message["data"] is JToken data && data.Type != JTokenType.Null)
                {
                    if (data.Type != JTokenType.Object)
                    {
                        // The action is cleared so that a false return never leaves a partial
                        // result in the out parameters.
                        action = null;
                        return false;
                    }

                    // Data is re-serialized compactly, so the caller receives normalized JSON
                    // rather than the page's original text.
                    dataJson = data.ToString(Formatting.None);
                }
            }
            catch (JsonException)
            {
                action = null;
                return false;
            }

            return true;
        }
    }
}
