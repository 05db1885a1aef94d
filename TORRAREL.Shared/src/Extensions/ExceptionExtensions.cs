using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

namespace TORRAREL.Shared.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// A response stream reads once, so each exception's body is kept after its first read.
        /// </summary>
        private static readonly ConditionalWeakTable<WebException, byte[]> responseBodies = new ConditionalWeakTable<WebException, byte[]>();

        /// <summary>
        /// The exception and each inner exception in turn: type, message and stack trace.
        /// </summary>
        public static string TraceDetailedInformation(this Exception exception)
        {
            var builder = new StringBuilder();
            var depth = 0;
            for (var current = exception; current != null; current = current.InnerException, depth++)
            {
                if (depth > 0)
                    builder.AppendLine("---> Inner exception:");

                builder.AppendFormat("Type: {0}", current.GetType().FullName).AppendLine();
                builder.AppendFormat("Message: {0}", current.Message).AppendLine();
                builder.AppendFormat("StackTrace: {0}", current.StackTrace).AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// The HTTP status code of the response the exception carries; 0 when it carries none.
        /// </summary>
        public static HttpStatusCode GetHttpStatusCode(this WebException exception)
        {
            var response = exception.Response as HttpWebResponse;
            return response == null ? 0 : response.StatusCode;
        }

        /// <summary>
        /// The body of the response the exception carries; null when it carries none.
        /// </summary>
        public static byte[] GetRawResponse(this WebException exception)
        {
            if (exception.Response == null)
                return null;

            return responseBodies.GetValue(exception, ReadResponse);
        }

        private static byte[] ReadResponse(WebException exception)
        {
            try
            {
                using (var stream = exception.Response.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    if (stream == null)
                        return null;

                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The body of the response the exception carries as UTF-8 text; empty when it carries none.
        /// </summary>
        public static string GetStringResponse(this WebException exception)
        {
            var raw = exception.GetRawResponse();
            return raw == null ? string.Empty : Encoding.UTF8.GetString(raw);
        }
    }
}
