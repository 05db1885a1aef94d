/*
 * Performs synchronous HTTP calls through a customized System.Net.WebClient and wraps each result
 * or failure in an HttpResponse. WebClientDecorator applies the same settings to every request,
 * including keep-alive, decompression, cache bypass and a user agent read from the registry. All
 * public request methods of WebClient share one decorator instance, so headers and proxy set by
 * one call stay in place for the next. A WebException goes to HandleWebException: on a 407 it
 * moves through the system proxy, then the saved settings proxy, then a process-wide
 * ProxyAuthRequired prompt, rerunning the request after each change. Other failures probe
 * connectivity and raise InternetConnection or NoInternetConnection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;
using TORRAREL.Domain.Config;

namespace TORRAREL.Domain.Http
{
    public class WebClientDecorator : System.Net.WebClient
    {
        public WebClientDecorator()
        {
        }

        private bool disposed;

        /// <summary>
        /// The base class calls this for each request. The cast to HttpWebRequest means only http
        /// and https addresses can be used here.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            Logger.Debug("Default WebRequest settings is setting for WebClientDecorator...");
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest httpWebRequest = (HttpWebRequest)request;
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Accept = "*/*";
            // The registry is read again on every request; the value is not cached.
            httpWebRequest.UserAgent = ReadSystemUserAgent();
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            httpWebRequest.AllowAutoRedirect = true;
            // Bypassing the cache makes every call go to the server.
            httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
            httpWebRequest.UseDefaultCredentials = true;
            // Clearing Expect and turning off Expect100Continue sends a POST body at once instead
            // of first waiting for a 100 Continue reply. The ServicePoint setting applies to every
            // request to the same endpoint, not only this one.
            httpWebRequest.Expect = "";
            httpWebRequest.ServicePoint.Expect100Continue = false;
            return request;
        }

        /// <summary>
        /// Tries HKCU, then HKLM, then a fixed string. Registry.GetValue returns the supplied
        /// default when the value is missing under an existing key, but null when the key itself is
        /// missing, and the empty checks below catch that null.
        /// </summary>
        private string ReadSystemUserAgent()
        {
            Logger.Debug("Trying to read system user agent from HKEY_CURRENT_USER...");
            string systemUserAgent = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings", "User Agent", "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:5.0) Gecko/20100101 Firefox/5.0");
            if (String.IsNullOrEmpty(systemUserAgent))
            {
                Logger.Debug("System user agent was not found in HKEY_CURRENT_USER. Trying to read it from HKEY_LOCAL_MACHINE...");
                systemUserAgent = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Internet Settings", "User Agent", "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:5.0) Gecko/20100101 Firefox/5.0");
            }
            if (String.IsNullOrEmpty(systemUserAgent))
            {
                Logger.Debug("System user agent was not found in HKEY_LOCAL_MACHINE. Default user agent {0} is setting...", "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:5.0) Gecko/20100101 Firefox/5.0");
                systemUserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:5.0) Gecko/20100101 Firefox/5.0";
            }

            Logger.Debug("Request user agent: {0}", systemUserAgent);
            return systemUserAgent;
        }
        private static bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
        {
            return policyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// The flag stops a second pass when both an explicit Dispose and the finalizer reach this
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            base.Dispose(disposing);
        }
        ~WebClientDecorator()
        {
            Dispose(false);
        }
    }

    public class WebClient : IDisposable
    {
        /// <summary>
        /// These are static, so they apply across every WebClient in the process: once the prompt
        /// has been answered, no instance asks again.
        /// </summary>
        private static bool proxyDialogCancelled = false;
        private static bool proxyDialogAccepted = false;
        private bool disposed;
        /// <summary>
        /// Per instance, each of the first two proxy fallbacks is tried once and then stays in
        /// effect for the rest of the instance's life.
        /// </summary>
        private bool systemProxySet;
        private bool settingsProxySet;
        private readonly WebClientDecorator webClient;
        /// <summary>
        /// Shared lock so that simultaneous 407 failures, even in different instances, call
        /// ProxyAuthRequired at most once.
        /// </summary>
        private static object syncLock = new object();

        public event EventHandler InternetConnection;
        public event EventHandler NoInternetConnection;
        public Func<bool> ProxyAuthRequired;

        /// <summary>
        /// These hold the callbacks and result of the current DownloadData call. The completion
        /// handler stores downloadedDataResponse before it releases the waiting thread.
        /// </summary>
        private Action<bool> DownloadCompleted;
        private Action<int> DownloadProgressChanged;
        private HttpResponse downloadedDataResponse;

        public WebClient()
        {
            this.webClient = new WebClientDecorator();
        }

        public HttpResponse GetData(string address)
        {
            try
            {
                Logger.Debug("Getting data from: {0}", address);
                // Blocks until the whole body has arrived.
                byte[] result = webClient.DownloadData(new Uri(address));
                this.OnInternetConnection();
                HttpResponse response = HttpResponse.CreateSuccess(result);
                // The body is decoded as UTF-8 only so it can be written to the debug log.
                string strResult = response.StringResponseAsUTF8;
                Logger.Debug("Data is received from address: {0}, ResponseAsString: {1}", address, strResult);
                return response;
            }
            catch (WebException ex)
            {
                // HandleWebException calls this delegate only after it changes the proxy, so the
                // rerun goes out with different proxy settings.
                return this.HandleWebException(ex, address, String.Format("An error occurred while getting string from address: {0}", address), delegate
                {
                    return this.GetData(address);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while getting string from address: {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        public HttpResponse PostData(string address, byte[] data)
        {
            byte[] response = null;
            try
            {
                // The content type is set before each upload because every method here uses the
                // same decorator and its headers.
                this.webClient.Headers[HttpRequestHeader.ContentType] = "application/octet-stream";
                // If data is null, reading its Length throws, and the general catch turns that
                // into an Unused error.
                Logger.Debug("Data is posting to {0}. Data length: {1}", address, data.Length);
                response = webClient.UploadData(address, data);
                this.OnInternetConnection();
                Logger.Debug("Data is posted to {0}. Response length: {1}", address, response.Length);
                return HttpResponse.CreateSuccess(response);
            }
            catch (WebException ex)
            {
                return this.HandleWebException(ex, address, String.Format("An error occurred while posting data. Address: {0}", address), delegate
                {
                    return this.PostData(address, data);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while posting data to {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        public HttpResponse PostJSON(string address, string json)
        {
            byte[] response = null;
            try
            {
                this.webClient.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                Logger.Debug("JSON is posting to {0}. JSON: {1}", address, json);
                // The text is encoded as UTF-8 to match the charset given in the header above.
                response = webClient.UploadData(address, Encoding.UTF8.GetBytes(json));
                this.OnInternetConnection();
                Logger.Debug("JSON is posted to {0}.", address);
                return HttpResponse.CreateSuccess(response);
            }
            catch (WebException ex)
            {
                return this.HandleWebException(ex, address, String.Format("An error occurred while posting json. Address: {0}", address), delegate
                {
                    return this.PostJSON(address, json);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while posting json to {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        public HttpResponse PostObject<T>(string address, T obj) where T : new()
        {
            // Serializes with Json.NET's default settings and hands off to PostJSON, so errors and
            // retries follow that method's path.
            return this.PostJSON(address, JsonConvert.SerializeObject(obj));
        }

        public HttpResponse PostForm(string address, Dictionary<string, string> formData, Dictionary<string, byte[]> fileData = null)
        {
            byte[] response = null;
            try
            {
                // GetMultipartFormData writes this same boundary inside the body with two extra
                // leading hyphens, as multipart framing requires, so the two places must stay in
                // step.
                this.webClient.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=----------ZAM-MULTIPARTBOUNDARYSTRING";
                // The whole body is built in memory before the upload starts.
                byte[] data = this.GetMultipartFormData(formData, fileData);
                Logger.Debug("Form data is posting {0}.", address);
                response = webClient.UploadData(address, data);
                this.OnInternetConnection();
                Logger.Debug("Form data is posted {0}.", address);
                return HttpResponse.CreateSuccess(response);
            }
            catch (WebException ex)
            {
                return this.HandleWebException(ex, address, String.Format("An error occurred while posting form data. Address: {0}", address), delegate
                {
                    return this.PostForm(address, formData, fileData);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while posting form data to {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        /// <summary>
        /// Starts the event-based download and blocks the caller on a wait handle until
        /// DownloadDataCompleted signals it, so the method is synchronous. Progress callbacks
        /// arrive while the caller waits.
        /// </summary>
        public HttpResponse DownloadData(string address, Action<int> onDownloadDataProgressChanged, Action<bool> onDownloadDataCompleted)
        {
            try
            {
                AutoResetEvent waitHandle = new AutoResetEvent(false);
                Logger.Debug("Getting data from: {0}", address);
                DownloadCompleted = onDownloadDataCompleted;
                DownloadProgressChanged = onDownloadDataProgressChanged;
                // Handlers from an earlier call are removed first, so each fires once per download.
                webClient.DownloadDataCompleted -= new DownloadDataCompletedEventHandler(DownloadDataCompleted);
                webClient.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(DownloadDataProgressChanged);
                webClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(DownloadDataCompleted);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadDataProgressChanged);
                // The anonymous state object carries the address and the wait handle to the
                // completion handler, which reads them late-bound.
                webClient.DownloadDataAsync(new Uri(address), new { Address = address, Waiter = waitHandle });
                waitHandle.WaitOne();
                waitHandle.Dispose();
                // This event fires once the wait ends, whichever response the handler stored.
                this.OnInternetConnection();
                return downloadedDataResponse;
            }
            catch (WebException ex)
            {
                Logger.Error(ex, "An error occurred while downloading data from address: {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while downloading data from address: {0}", address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        /// <summary>
        /// The header stays on the shared decorator for every later request from this instance.
        /// </summary>
        public void SetCustomRequestHeader(string key, string value)
        {
            webClient.Headers[key] = value;
        }

        /// <summary>
        /// Host and port come from the given proxy URI and the credentials from saved app settings.
        /// Local addresses go around the proxy.
        /// </summary>
        private IWebProxy GetProxyFromSettings(Uri proxyUri)
        {
            return new WebProxy(proxyUri.Host, proxyUri.Port)
            {
                BypassProxyOnLocal = true,
                Credentials = new NetworkCredential(Registry.App.Proxy.UserName, Registry.App.Proxy.Password)
            };
        }

        /// <summary>
        /// Each text field becomes a part header, its UTF-8 value and a CRLF. Each file uses its
        /// key as both field name and filename. A closing boundary ends the body. For example,
        /// formData {"a": "1"} with no files gives one part named a with value 1, then the closing
        /// line. A null formData throws in the loop, and the caller turns that into an Unused
        /// error.
        /// </summary>
        private byte[] GetMultipartFormData(Dictionary<string, string> formData, Dictionary<string, byte[]> fileData)
        {
            using (Stream stream = new MemoryStream())
            {
                foreach (var item in formData)
                {
                    string text = "------------ZAM-MULTIPARTBOUNDARYSTRING\r\nContent-Disposition: form-data; name=\"" + item.Key + "\"\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\n\r\n";
                    stream.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                    stream.Write(Encoding.UTF8.GetBytes(item.Value), 0, Encoding.UTF8.GetByteCount(item.Value));
                    stream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, Encoding.UTF8.GetByteCount("\r\n"));
                }

                // Files are optional, and this section is skipped when the check fails.
                if (fileData.IsNotNullOrEmpty())
                {
                    foreach (var item in fileData)
                    {
                        var fileDataBytes = item.Value;
                        string text = "------------ZAM-MULTIPARTBOUNDARYSTRING\r\nContent-Disposition: form-data; name=\"" + item.Key + "\"; filename=\"" + item.Key + "\"\r\nContent-Type: application/octet-stream\r\n\r\n";
                        stream.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                        stream.Write(fileDataBytes, 0, fileDataBytes.Length);
                        stream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, Encoding.UTF8.GetByteCount("\r\n"));
                    }
                }

                string lastString = "------------ZAM-MULTIPARTBOUNDARYSTRING--\r\n";
                stream.Write(Encoding.UTF8.GetBytes(lastString), 0, Encoding.UTF8.GetByteCount(lastString));
                // Rewinds so the read copies from the start. A MemoryStream returns its whole
                // length in one Read call.
                stream.Position = 0;
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                return buffer;
            }
        }

        private HttpResponse HandleWebException(WebException ex, string address, string errorLogMsg, Func<HttpResponse> action)
        {
            HttpStatusCode httpStatusCode = ex.GetHttpStatusCode();

            // Only a 407 changes the proxy. A 407 that keeps coming back moves down the chain,
            // because each rerun that fails returns here: first the system proxy with default
            // credentials, then the settings proxy, then the prompt.
            if (httpStatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                Logger.Info("Proxy authentication is required.");
                IWebProxy defaultWebProxy = WebRequest.GetSystemWebProxy();
                defaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                // The proxy URI the system would pick for this address also supplies the host and
                // port for the settings proxy.
                Uri systemProxyUri = defaultWebProxy.GetProxy(new Uri(address));

                if (!systemProxySet)
                {
                    this.webClient.Proxy = defaultWebProxy;
                    systemProxySet = true;
                    Logger.Info("Trying to reach internet with system proxy settings. Address: {0}, Port: {1}", systemProxyUri.Host, systemProxyUri.Port);
                    return action();
                }

                if (!settingsProxySet)
                {
                    this.webClient.Proxy = this.GetProxyFromSettings(systemProxyUri);
                    settingsProxySet = true;
                    Logger.Info("Trying to reach internet with proxy saved in settings. Address: {0}, Port: {1}, UserName: {2}",
                        systemProxyUri.Host, systemProxyUri.Port, Registry.App.Proxy.UserName);
                    return action();
                }

                // The flags are checked before the lock and again inside it, so only the first
                // thread to get in calls the prompt, and threads that were waiting see the stored
                // answer.
                if (!proxyDialogCancelled && !proxyDialogAccepted)
                {
                    lock (syncLock)
                    {
                        if (!proxyDialogCancelled && !proxyDialogAccepted && this.ProxyAuthRequired != null)
                        {
                            Logger.Info("Proxy configurations are being waited from OnProxyAuthenticationRequired...");
                            // The answer is stored statically. Accepted means a later 407 in any
                            // instance reapplies the settings proxy and reruns. Declined means no
                            // instance prompts again.
                            proxyDialogAccepted = this.ProxyAuthRequired();
                            proxyDialogCancelled = !proxyDialogAccepted;
                        }
                    }

                    // With no callback attached, both flags stay false, and control falls through
                    // to the error below without raising either connection event.
                    if (proxyDialogAccepted)
                    {
                        // The settings are read here, after the prompt has returned, so whatever
                        // it saved is used.
                        this.webClient.Proxy = this.GetProxyFromSettings(systemProxyUri);
                        Logger.Info("Proxy configurations are applied. UserName: {0}", Registry.App.Proxy.UserName);
                        return action();
                    }
                    else if (proxyDialogCancelled)
                    {
                        Logger.Info("Proxy configurations are declined.");
                    }
                }
            }
            else if (!CheckInternetConnection())
            {
                this.OnNoInternetConnection();
            }
            else
            {
                this.OnInternetConnection();
            }

            // On every path that reaches here, the error carries the status code and the raw body
            // taken from the exception.
            byte[] rawResponse = ex.GetRawResponse();
            Logger.Error(ex, String.Format("{0}. HttpStatusCode: {1}, HttpResponse: {2}", errorLogMsg, httpStatusCode, ex.GetStringResponse()));
            return HttpResponse.CreateError(httpStatusCode, ex, rawResponse);
        }

        /// <summary>
        /// Runs three probes in order and stops at the first one that returns true. A false result
        /// is treated as inconclusive, and the next probe runs. Each probe returns true only when
        /// it has also set isConnected to true, so the result is true exactly when some probe
        /// succeeded.
        /// </summary>
        public bool CheckInternetConnection()
        {
            bool isConnected = false;
            if (this.TryCheckConnectionToWatchdog(out isConnected))
            {
                return isConnected;
            }

            if (this.TryCheckConnectionToApple(out isConnected))
            {
                return isConnected;
            }

            if (this.TryCheckConnectionToGoogle(out isConnected))
            {
                return isConnected;
            }

            return isConnected;
        }

        private bool TryCheckConnectionToWatchdog(out bool isConnected)
        {
            isConnected = false;
            try
            {
                // The URL comes from app settings. The response must contain one exact marker
                // line, and any other page, such as a login portal, leaves the result false. Only
                // WebException is caught here, and any other exception passes to
                // CheckInternetConnection's caller.
                Stream stream = webClient.OpenRead(Registry.App.Cloud.ConnectionCheckURL);
                if (stream != null)
                {
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8, false))
                    {
                        string line = null;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line == "<HTML><HEAD><TITLE>Success</TITLE></HEAD><BODY>Watchdog-e23f4d3c-db34-4f4f-8242-4354a4769bbb</BODY></HTML>")
                            {
                                Logger.Info("Internet connectivity to Watchdog has been checked successfully.");
                                isConnected = true;
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch (WebException ex)
            {
                Logger.Warn("An error occurred while trying to check for internet form Watchdog. ErrorMsg: {0}, WebExceptionStatus: {1}, HttpStatusCode: {2}",
                    ex.Message, ex.Status, ex.GetHttpStatusCode());
            }
            return false;
        }
        private bool TryCheckConnectionToApple(out bool isConnected)
        {
            isConnected = false;
            try
            {
                // The URL comes from TORRAREL_CAPTIVE_CHECK_URL or the fixed default, and the
                // exact-line match works the same as in the Watchdog probe. An IOException, such
                // as one caused by the 1000 ms read timeout, is also caught and counted as
                // inconclusive.
                Stream stream = webClient.OpenRead(Environment.GetEnvironmentVariable("TORRAREL_CAPTIVE_CHECK_URL") ?? "http://captive.apple.com/hotspot-detect.html");
                if (stream != null)
                {
                    stream.ReadTimeout = 1000;
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8, false))
                    {
                        string line = null;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line == "<HTML><HEAD><TITLE>Success</TITLE></HEAD><BODY>Success</BODY></HTML>")
                            {
                                Logger.Info("Internet connectivity has been checked from Apple successfully.");
                                isConnected = true;
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch (WebException ex)
            {
                Logger.Warn("An error occurred while trying to check for internet form Apple. ErrorMsg: {0}, WebExceptionStatus: {1}, HttpStatusCode: {2}", ex.Message, ex.Status, ex.GetHttpStatusCode());
            }
            catch (IOException ex)
            {
                Logger.Warn("An error occurred while trying to check for internet form Apple. ErrorMsg: {0}", ex.Message);
            }
            return false;
        }
        private bool TryCheckConnectionToGoogle(out bool isConnected)
        {
            isConnected = false;
            try
            {
                // This probe builds its own HttpWebRequest so it can set a 1500 ms timeout, while
                // still using the decorator's current proxy. The URL comes from
                // TORRAREL_204_CHECK_URL or the fixed default.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Environment.GetEnvironmentVariable("TORRAREL_204_CHECK_URL") ?? "http://g.cn/generate_204");
                request.Proxy = webClient.Proxy;
                request.UserAgent = "Android";
                request.KeepAlive = false;
                request.Timeout = 1500;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Success needs both a 204 status and an empty body. Any other reply counts as
                    // inconclusive.
                    if (response.ContentLength == 0 && response.StatusCode == HttpStatusCode.NoContent)
                    {
                        Logger.Info("Internet connectivity has been checked from Google successfully.");
                        isConnected = true;
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                Logger.Warn("An error occurred while trying to check for internet form Google. ErrorMsg: {0}, WebExceptionStatus: {1}, HttpStatusCode: {2}",
                    ex.Message, ex.Status, ex.GetHttpStatusCode());
            }
            return false;
        }

        private void OnInternetConnection()
        {
            if (this.InternetConnection != null)
            {
                this.InternetConnection(this, EventArgs.Empty);
            }
        }
        private void OnNoInternetConnection()
        {
            if (this.NoInternetConnection != null)
            {
                this.NoInternetConnection(this, EventArgs.Empty);
            }
        }

        private void DownloadDataProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            DownloadProgressChanged?.Invoke(e.ProgressPercentage);
        }

        /// <summary>
        /// Runs when the event-based download ends. Whichever branch returns, the finally block
        /// releases the waiting DownloadData call, then reports 100 percent and the success flag.
        /// </summary>
        private void DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            bool success = false;
            // Reads the anonymous state from DownloadData late-bound, so these member names must
            // match the ones given there.
            dynamic downloaderState = e.UserState;
            string address = downloaderState.Address;
            AutoResetEvent waiter = (AutoResetEvent)downloaderState.Waiter;
            try
            {
                // Nothing is stored on cancellation, so DownloadData returns whatever
                // downloadedDataResponse last held, or null on first use.
                if (e.Cancelled)
                {
                    success = false;
                    Logger.Debug("Download data cancelled.");
                    return;
                }

                if (e.Error != null)
                {
                    success = false;
                    Logger.Error(e.Error, "Cannot download data asynchronous.");
                    if (e.Error is WebException)
                    {
                        // A WebException goes through the same proxy logic. The retry action is a
                        // synchronous GetData for the same address, and its bytes become the
                        // stored result when that call succeeds.
                        var response = HandleWebException(e.Error as WebException, address, String.Format("Cannot download data asynchronous from address: {0}", address), () => GetData(address));
                        if (response.IsSuccessStatusCode)
                        {
                            success = true;
                            downloadedDataResponse = HttpResponse.CreateSuccess(response.RawResponse);
                        }
                        else
                        {
                            downloadedDataResponse = response;
                            success = false;
                            Logger.Error(response.Error, "Tried to download data asynchronous but again failed. HttpStatusCode: {0} - Response: {1}", response.StatusCode, response.StringResponseAsUTF8);
                        }
                        return;
                    }

                    // Failures that are not WebExceptions are stored as Unused errors without any
                    // retry.
                    downloadedDataResponse = HttpResponse.CreateError(HttpStatusCode.Unused, e.Error);
                    return;
                }

                downloadedDataResponse = HttpResponse.CreateSuccess(e.Result);
                success = true;
            }
            finally
            {
                Logger.Debug("Asynchronous download completed.");
                // The waiter is released before the callbacks run, so DownloadData may already
                // have returned when DownloadCompleted fires.
                waiter.Set();

                DownloadProgressChanged?.Invoke(100);
                DownloadCompleted?.Invoke(success);
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose releases the decorator. The flag makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing && webClient != null)
            {
                webClient.Dispose();
            }
            this.disposed = true;
        }
        #endregion
    }
}
