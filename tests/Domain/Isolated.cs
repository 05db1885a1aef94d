using System;
using System.IO;

namespace TORRAREL.Tests.Domain
{
    /// <summary>
    /// Runs a callback in a fresh AppDomain, as a new start of the program would: Domain's statics
    /// (RebrandManager, ScanReporter, Translator, unsaved settings) start empty there, and Mono
    /// reads its file-backed registry anew from the store given as MONO_REGISTRY_PATH.
    /// </summary>
    internal static class Isolated
    {
        internal static readonly object Gate = new object();

        public static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "domain-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Hands args to the callback as the domain data "in" and returns what it stored as "out".
        /// </summary>
        public static object[] Run(string registryStore, CrossAppDomainDelegate callback, params object[] args)
        {
            lock (Gate)
            {
                var previous = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryStore);
                var domain = AppDomain.CreateDomain("isolated-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    domain.SetData("in", args);
                    domain.DoCallBack(callback);
                    return (object[])domain.GetData("out");
                }
                finally
                {
                    AppDomain.Unload(domain);
                    Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", previous);
                }
            }
        }

        public static object[] In => (object[])AppDomain.CurrentDomain.GetData("in");

        public static void Out(params object[] values) => AppDomain.CurrentDomain.SetData("out", values);

        /// <summary>
        /// Writes the engine's values as its setup would.
        /// </summary>
        public static void SeedSdk(int partnerId, string cuid)
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WAMSDK"))
            {
                key.SetValue("PartnerId", partnerId, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("ProductId", 7, Microsoft.Win32.RegistryValueKind.DWord);
                if (cuid != null)
                    key.SetValue("CUID", cuid);
            }
        }
    }
}
