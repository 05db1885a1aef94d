using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TORRAREL.Domain.Config;
using TORRAREL.StandIn;
using TORRAREL.Tests.Domain;

namespace TORRAREL.Tests.Server
{
    /// <summary>
    /// The vendor servers' stand-in on a free port, and fresh starts of the program against it, each
    /// in its own AppDomain over one registry store (see Isolated).
    /// </summary>
    internal sealed class StandInRun : IDisposable
    {
        public readonly StandInSettings Settings;
        private readonly string store = Isolated.NewDir();
        private StandInServer server;

        public StandInRun(Action<StandInSettings> configure = null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Settings = new StandInSettings { Port = port, DataDir = Isolated.NewDir() };
            configure?.Invoke(Settings);
            server = new StandInServer(Settings);
            server.Start();
        }

        public string Url(string path)
        {
            return "http://127.0.0.1:" + Settings.Port + path;
        }

        public void Stop()
        {
            server.Dispose();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Runs callback as a start of the program; it gets the stand-in's address as In[0], then args.
        /// </summary>
        public object[] Run(CrossAppDomainDelegate callback, params object[] args)
        {
            return Isolated.Run(store, callback, new object[] { Url("") }.Concat(args).ToArray());
        }

        /// <summary>
        /// Inside a run: the engine's values, the settings a first start needs pointed at the stand-in
        /// (as its --seed does), and the fixed outside hosts pointed at it, as every run sets them.
        /// Returns the stand-in's address.
        /// </summary>
        public static string Seed()
        {
            var baseUrl = (string)Isolated.In[0];
            Isolated.SeedSdk(186, "C-1");
            Environment.SetEnvironmentVariable("TORRAREL_PING_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("TORRAREL_CAPTIVE_CHECK_URL", baseUrl + "/hotspot-detect.html");
            Environment.SetEnvironmentVariable("TORRAREL_204_CHECK_URL", baseUrl + "/generate_204");
            Environment.SetEnvironmentVariable("TORRAREL_ANALYTICS_URL", baseUrl + "/analytics");
            Registry.App.Cloud.ConfigURL = baseUrl + "/config";
            Registry.App.Cloud.ConnectionCheckURL = baseUrl + "/check";
            Registry.App.Cloud.LicenceManagerURL = baseUrl + "/license";
            Registry.Save();
            return baseUrl;
        }

        /// <summary>
        /// The parts of the last upload the stand-in kept for an endpoint.
        /// </summary>
        public string LastUpload(string endpoint)
        {
            return Path.Combine(Directory.GetDirectories(Path.Combine(Settings.DataDir, "uploads"), "*-" + endpoint).Max(), "parts");
        }

        public static string Gunzip(string path)
        {
            using (var gzip = new GZipStream(File.OpenRead(path), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
                return reader.ReadToEnd();
        }
    }
}
