// A stand-in for the vendor's servers: cloud config, licence manager, connectivity check, telemetry,
// support desk, false-positive and error-report uploads, the update download and analytics. Written from
// the product's callers; it listens on 127.0.0.1 only and computes each answer from the request and its
// settings.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;

namespace TORRAREL.StandIn
{
    /// <summary>
    /// Settings of the stand-in; every field can be given on the command line.
    /// </summary>
    public class StandInSettings
    {
        public int Port = 8780;
        /// <summary>
        /// Each received upload is kept under DataDir/uploads/NNNN-name/.
        /// </summary>
        public string DataDir = Path.Combine(Path.GetTempPath(), "torrarel-standin");
        /// <summary>
        /// The latest version announced; by default none above a running build.
        /// </summary>
        public string LatestVersion = "0.0.0.0";
        /// <summary>
        /// The update file offered in the config; without one the config names none and gives no token.
        /// </summary>
        public string SetupFile;
        public string SetupParams = "/VERYSILENT";
        public bool ForcedUpdate;
        /// <summary>
        /// Intervals in milliseconds, as ConfigPullTask and LicenseCheckTask wait them.
        /// </summary>
        public int ConfigPullInterval = 900000;
        public int LicenseCheckInterval = 86400000;
        public int LicenseCheckIntervalOnBuy = 300000;
    }

    /// <summary>
    /// HttpListener on 127.0.0.1 answering as the product's callers expect.
    /// </summary>
    public class StandInServer : IDisposable
    {
        /// <summary>
        /// The lines WebClient's connectivity probes compare exactly; the product's own is copied from
        /// 004_TORRARELDomain/src/Http/WebClient.cs.
        /// </summary>
        public const string ProductMarker = "<HTML><HEAD><TITLE>Success</TITLE></HEAD><BODY>Watchdog-e23f4d3c-db34-4f4f-8242-4354a4769bbb</BODY></HTML>";
        public const string CaptiveMarker = "<HTML><HEAD><TITLE>Success</TITLE></HEAD><BODY>Success</BODY></HTML>";

        /// <summary>
        /// Endpoints that only receive: each body is kept and answered with 200.
        /// </summary>
        private static readonly HashSet<string> UploadEndpoints = new HashSet<string> { "stats", "support", "fp", "error", "upload", "analytics" };

        private readonly StandInSettings settings;
        private readonly HttpListener listener = new HttpListener();
        private int uploadCount;

        public StandInServer(StandInSettings settings)
        {
            this.settings = settings;
            listener.Prefixes.Add("http://127.0.0.1:" + settings.Port + "/");
        }

        public string BaseUrl => "http://127.0.0.1:" + settings.Port;

        public string UploadsDir => Path.Combine(settings.DataDir, "uploads");

        public void Start()
        {
            Directory.CreateDirectory(UploadsDir);
            uploadCount = Directory.GetDirectories(UploadsDir).Length;
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                byte[] body;
                using (var memory = new MemoryStream())
                {
                    request.InputStream.CopyTo(memory);
                    body = memory.ToArray();
                }

                var baseUrl = request.Url.GetLeftPart(UriPartial.Authority);
                var segments = request.Url.AbsolutePath.Trim('/').Split('/');
                var endpoint = segments[0].ToLowerInvariant();
                Console.WriteLine("{0} {1} {2}", request.HttpMethod, request.RawUrl, body.Length);

                if (endpoint == "config")
                    Reply(response, 200, "application/json", JsonConvert.SerializeObject(BuildConfig(baseUrl, request.Url.GetLeftPart(UriPartial.Path))));
                else if (endpoint == "license")
                    Reply(response, 200, "application/json", JsonConvert.SerializeObject(BuildRefusal(request.QueryString)));
                else if (endpoint == "check")
                    Reply(response, 200, "text/html", ProductMarker + "\n");
                else if (endpoint == "hotspot-detect.html")
                    Reply(response, 200, "text/html", CaptiveMarker + "\n");
                else if (endpoint == "generate_204")
                    Reply(response, 204, null, null);
                else if (endpoint == "update" && segments.Length == 2 && SetupFileName() == segments[1])
                    Reply(response, 200, "application/octet-stream", File.ReadAllBytes(settings.SetupFile));
                else if (UploadEndpoints.Contains(endpoint))
                {
                    // URLBuilder.BuildCloudURL puts the MD5 of the attached parts, in order, in "md5".
                    var id = Keep(endpoint, request, body, out var filesMD5);
                    var md5 = request.QueryString["md5"];
                    if (md5 != null && md5 != filesMD5)
                        Reply(response, 400, "text/plain", "md5 " + md5 + " does not match the attached parts (" + filesMD5 + "); kept as " + id);
                    else
                        Reply(response, 200, "application/json", JsonConvert.SerializeObject(new { id }));
                }
                else
                    Reply(response, 404, "text/plain", "Not found: " + request.Url.AbsolutePath);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Reply(response, 500, "text/plain", ex.Message);
            }
        }

        /// <summary>
        /// The ConfigModel payload: every URL points back at the address this request came to, and
        /// "su" is the config URL itself, so ConfigService does not fetch again.
        /// </summary>
        private object BuildConfig(string baseUrl, string configUrl)
        {
            var setupName = SetupFileName();
            var token = setupName == null ? null : ComputeMD5(File.ReadAllBytes(settings.SetupFile));

            return new
            {
                c = new
                {
                    su = configUrl,
                    feu = baseUrl + "/hash",
                    fuu = baseUrl + "/upload",
                    fpu = baseUrl + "/fp",
                    lmu = baseUrl + "/license",
                    mhrpc = 100,
                    msl = "52428800",
                    mcu = 2,
                    stats = baseUrl + "/stats",
                    er = true,
                    eru = baseUrl + "/error",
                    si = settings.ConfigPullInterval,
                    ccu = baseUrl + "/check",
                    dtp = 0,
                    fbu = baseUrl + "/support",
                    usbu = baseUrl + "/update/",
                    dm = false,
                },
                l = new
                {
                    lci = settings.LicenseCheckInterval,
                    lci_buy = settings.LicenseCheckIntervalOnBuy,
                    lcri = new[] { 30, 14, 7, 3, 1 },
                },
                u = new
                {
                    fUp = settings.ForcedUpdate,
                    lVer = settings.LatestVersion,
                    sUrl = setupName == null ? null : baseUrl + "/update/" + setupName,
                    sTk = token,
                    iPrm = settings.SetupParams,
                },
            };
        }

        /// <summary>
        /// The licence manager refuses every key: the key asked about was never activated.
        /// </summary>
        private static object BuildRefusal(NameValueCollection query)
        {
            return new
            {
                lkey = query["activationKey"],
                ls = "NotFound",
                lrd = 0,
                nurl = (string)null,
                lt = "Unknown",
                lp = 0,
                lmp = 0,
                llt = false,
                sp = (string)null,
                lad = (DateTime?)null,
                led = (DateTime?)null,
                ledt = 0L,
            };
        }

        private string SetupFileName()
        {
            return settings.SetupFile != null && File.Exists(settings.SetupFile) ? Path.GetFileName(settings.SetupFile) : null;
        }

        /// <summary>
        /// Keeps the request line and body in UploadsDir/NNNN-endpoint/, and each multipart part in
        /// parts/ under its name. filesMD5 is the MD5 of the parts sent as files, in order.
        /// </summary>
        private string Keep(string endpoint, HttpListenerRequest request, byte[] body, out string filesMD5)
        {
            var id = Interlocked.Increment(ref uploadCount).ToString("D4") + "-" + endpoint;
            var dir = Directory.CreateDirectory(Path.Combine(UploadsDir, id)).FullName;
            File.WriteAllText(Path.Combine(dir, "request.txt"), request.HttpMethod + " " + request.RawUrl + "\n" + request.ContentType + "\n");
            File.WriteAllBytes(Path.Combine(dir, "body"), body);
            filesMD5 = null;

            var boundary = Regex.Match(request.ContentType ?? "", "multipart/form-data; *boundary=\"?([^\";]+)");
            if (boundary.Success)
            {
                var files = new MemoryStream();
                Directory.CreateDirectory(Path.Combine(dir, "parts"));
                foreach (var part in SplitMultipart(body, boundary.Groups[1].Value))
                {
                    File.WriteAllBytes(Path.Combine(dir, "parts", Path.GetFileName(part.Item1)), part.Item3);
                    if (part.Item2)
                        files.Write(part.Item3, 0, part.Item3.Length);
                }
                filesMD5 = ComputeMD5(files.ToArray());
            }
            return id;
        }

        /// <summary>
        /// The parts of a multipart/form-data body: name, whether it was sent as a file, and value.
        /// </summary>
        private static IEnumerable<Tuple<string, bool, byte[]>> SplitMultipart(byte[] body, string boundary)
        {
            var delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
            var headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            // A leading CRLF lets the first delimiter match like the others.
            var data = new byte[body.Length + 2];
            data[0] = (byte)'\r';
            data[1] = (byte)'\n';
            Buffer.BlockCopy(body, 0, data, 2, body.Length);

            var position = IndexOf(data, delimiter, 0);
            while (position >= 0)
            {
                var start = position + delimiter.Length;
                if (start + 1 < data.Length && data[start] == '-' && data[start + 1] == '-')
                    yield break;
                var next = IndexOf(data, delimiter, start);
                var headersEnd = IndexOf(data, headerEnd, start);
                if (next < 0 || headersEnd < 0 || headersEnd > next)
                    yield break;
                var headers = Encoding.UTF8.GetString(data, start, headersEnd - start);
                var value = new byte[next - headersEnd - headerEnd.Length];
                Buffer.BlockCopy(data, headersEnd + headerEnd.Length, value, 0, value.Length);
                yield return Tuple.Create(Regex.Match(headers, " name=\"([^\"]*)\"").Groups[1].Value, headers.Contains("filename="), value);
                position = next;
            }
        }

        private static string ComputeMD5(byte[] data)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, object content)
        {
            try
            {
                var bytes = content as byte[] ?? (content == null ? new byte[0] : Encoding.UTF8.GetBytes((string)content));
                response.StatusCode = status;
                if (contentType != null)
                    response.ContentType = contentType;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    }
}
