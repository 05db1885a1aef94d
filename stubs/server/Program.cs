// A stand-in for the vendor's servers: starts StandInServer with settings from the command line.
using System;
using System.Threading;

namespace TORRAREL.StandIn
{
    /// <summary>
    /// mono TORRAREL.StandIn.exe [--port N] [--dir DIR] [--latest VERSION] [--setup FILE] [--params ARGS] [--forced] [--seed KEY]
    /// The port may also come from TORRAREL_STANDIN_PORT. --seed writes the settings a first start of
    /// the product needs (ConfigURL, ConnectionCheckURL, LicenceManagerURL) under HKLM\SOFTWARE\KEY\Cloud,
    /// KEY being the brand's DefaultDirName; under Mono, into the registry store MONO_REGISTRY_PATH names.
    /// Runs until stopped (Ctrl+C or kill).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = new StandInSettings();
            string seedKey = null;
            var port = Environment.GetEnvironmentVariable("TORRAREL_STANDIN_PORT");
            if (!string.IsNullOrEmpty(port))
                settings.Port = int.Parse(port);

            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": settings.Port = int.Parse(args[++i]); break;
                    case "--dir": settings.DataDir = args[++i]; break;
                    case "--latest": settings.LatestVersion = args[++i]; break;
                    case "--setup": settings.SetupFile = args[++i]; break;
                    case "--params": settings.SetupParams = args[++i]; break;
                    case "--forced": settings.ForcedUpdate = true; break;
                    case "--seed": seedKey = args[++i]; break;
                    default:
                        Console.Error.WriteLine("Unknown argument: " + args[i]);
                        return 2;
                }
            }

            using (var server = new StandInServer(settings))
            {
                server.Start();
                if (seedKey != null)
                {
                    using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\" + seedKey + @"\Cloud"))
                    {
                        key.SetValue("ConfigURL", server.BaseUrl + "/config");
                        key.SetValue("ConnectionCheckURL", server.BaseUrl + "/check");
                        key.SetValue("LicenceManagerURL", server.BaseUrl + "/license");
                    }
                }
                Console.WriteLine("Stand-in listening on {0}; config at {0}/config, uploads kept in {1}", server.BaseUrl, server.UploadsDir);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
