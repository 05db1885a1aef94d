/*
 * Sends GET requests for raw bytes and POST requests with a JSON body through a
 * System.Net.Http.HttpClient, and returns every outcome as an HttpResponse instead of letting
 * exceptions escape. A success status reads the whole body and raises InternetConnection. A
 * non-success status returns an error with that status code and the reason phrase, and raises
 * neither event. An HttpRequestException goes to HandleWebExceptionAsync, which may ask
 * ProxyAuthRequired and rerun the same request, and otherwise pings a host to choose which
 * connection event to raise. Any other exception becomes an error marked HttpStatusCode.Unused.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Http
{
    public class HttpClient : IDisposable
    {
       /// <summary>
       /// This is either passed to the constructor or created there, and Dispose disposes it in
       /// both cases, so a caller that passes one also hands over its disposal.
       /// </summary>
       private readonly System.Net.Http.HttpClient _httpClient;
        private bool _disposed;

        public event EventHandler InternetConnection;
        public event EventHandler NoInternetConnection;
        /// <summary>
        /// Consulted after a failed request. Returning true reruns that request, and leaving it
        /// null turns the retry path off.
        /// </summary>
        public Func<bool> ProxyAuthRequired;

        public HttpClient(System.Net.Http.HttpClient httpClient = null)
        {
            _httpClient = httpClient ?? new System.Net.Http.HttpClient();
        }

        public async Task<HttpResponse> GetDataAsync(string address)
        {
            try
            {
                Logger.Debug("Getting data from: " + address);

                var response = await _httpClient.GetAsync(address);

                if (response.IsSuccessStatusCode)
                {
                    OnInternetConnection();
                    var responseData = await response.Content.ReadAsByteArrayAsync();
                    return HttpResponse.CreateSuccess(responseData);
                }

                // For example, a 404 reply returns CreateError(NotFound, ...) with the reason
                // phrase as the exception message.
                return HttpResponse.CreateError(response.StatusCode, new Exception(response.ReasonPhrase));
            }
            catch (HttpRequestException ex)
            {
                // The lambda captures the address so the handler can run this same method again,
                // and a rerun that fails comes back through the same handler.
                return await HandleWebExceptionAsync(ex, address, "An error occurred while getting data from address: " + address,
                    () => GetDataAsync(address));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while getting data from address: " + address);
                // Unused marks failures that have no HTTP status of their own.
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        public async Task<HttpResponse> PostJSONAsync(string address, string json)
        {
            try
            {
                Logger.Debug("Posting JSON to: " + address);

                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(address, content);

                if (response.IsSuccessStatusCode)
                {
                    OnInternetConnection();
                    var responseData = await response.Content.ReadAsByteArrayAsync();
                    return HttpResponse.CreateSuccess(responseData);
                }

                return HttpResponse.CreateError(response.StatusCode, new Exception(response.ReasonPhrase));
            }
            catch (HttpRequestException ex)
            {
                return await HandleWebExceptionAsync(ex, address, "An error occurred while posting JSON to address: " + address,
                    () => PostJSONAsync(address, json));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while posting JSON to address: " + address);
                return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
            }
        }

        private async Task<HttpResponse> HandleWebExceptionAsync(HttpRequestException ex, string address, string errorLogMsg, Func<Task<HttpResponse>> retryAction)
        {
            Logger.Error(ex, errorLogMsg);

            // The callback is asked only when the inner exception is a WebException with
            // ProxyNameResolutionFailure. A true answer returns the rerun's result and skips the
            // connectivity check.
            if (ProxyAuthRequired != null)
            {
                var webEx = ex.InnerException as WebException;
                if (webEx != null && webEx.Status == WebExceptionStatus.ProxyNameResolutionFailure)
                {
                    Logger.Info("Proxy authentication required. Retrying...");
                    if (ProxyAuthRequired())
                    {
                        return await retryAction();
                    }
                }
            }

            // This runs when no retry happened or the callback returned false. The ping only
            // decides which event fires, and the result is an error either way.
            if (!CheckInternetConnection())
            {
                OnNoInternetConnection();
            }
            else
            {
                OnInternetConnection();
            }

            return HttpResponse.CreateError(HttpStatusCode.Unused, ex);
        }

        private bool CheckInternetConnection()
        {
            try
            {
                using (var ping = new Ping())
                {
                    // The host comes from TORRAREL_PING_HOST when that is set, otherwise from the
                    // fixed fallback, with a 1000 ms timeout. The call is synchronous and blocks
                    // the async method's thread while it waits.
                    var reply = ping.Send(Environment.GetEnvironmentVariable("TORRAREL_PING_HOST") ?? "8.8.8.8", 1000);
                    return reply != null && reply.Status == IPStatus.Success;
                }
            }
            catch
            {
                // Any ping failure, such as a bad host name or blocked echo requests, counts as no
                // connection.
                return false;
            }
        }

        private void OnInternetConnection()
        {
            InternetConnection?.Invoke(this, EventArgs.Empty);
        }

        private void OnNoInternetConnection()
        {
            NoInternetConnection?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _httpClient?.Dispose();
                _disposed = true;
            }
        }
    }
}
