/*
 * Wraps the outcome of an HTTP call: raw body bytes, a status code and any exception, built only
 * through the two factory methods. The body is decoded as UTF-8 with a leading byte-order mark
 * removed, and GetObject parses that text as JSON.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Text;

namespace TORRAREL.Domain.Http
{
    public sealed class HttpResponse
    {
        public static HttpResponse CreateSuccess(byte[] rawResponse)
        {
            return new HttpResponse(rawResponse,  HttpStatusCode.OK, null);
        }

        public static HttpResponse CreateError(
            HttpStatusCode statusCode,
            Exception error,
            byte[] rawResponse = null)
        {
            return new HttpResponse(rawResponse, statusCode, error);
        }

        public HttpStatusCode StatusCode { get; private set; } = HttpStatusCode.OK;

        public bool IsSuccessStatusCode { get; private set; } = true;

        private HttpResponse(byte[] rawResponse,HttpStatusCode statusCode,
            Exception error)
        {
            RawResponse = rawResponse;
            StatusCode = statusCode;
            Error = error;
            // Success means exactly 200 OK, so 201 or 204 count as unsuccessful, and CreateError
            // given OK still reports success.
            IsSuccessStatusCode = StatusCode == HttpStatusCode.OK;
        }

        public byte[] RawResponse { get; private set; }

        public string StringResponseAsUTF8
        {
            get
            {
                if (RawResponse == null)
                    return String.Empty;

                var preamble = Encoding.UTF8.GetPreamble();

                // A body shorter than the 3-byte mark cannot carry it, so it is decoded whole.
                if (preamble.Length == 0 || RawResponse.Length < preamble.Length)
                    return Encoding.UTF8.GetString(RawResponse);

                for (var i = 0; i < preamble.Length; i++)
                {
                    if (RawResponse[i] != preamble[i])
                        return Encoding.UTF8.GetString(RawResponse);
                }
                
                // Skipping the mark keeps the text from starting with U+FEFF before JSON parsing.
                return Encoding.UTF8.GetString(RawResponse, preamble.Length, RawResponse.Length - preamble.Length);
            }
        }

        public T GetObject<T>()
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(StringResponseAsUTF8);
            }
            catch
            {
                // Any parse failure yields null or zero, just like a JSON literal null would.
                return default(T);
            }
        }

        public Exception Error { get; private set; }
    }
}
