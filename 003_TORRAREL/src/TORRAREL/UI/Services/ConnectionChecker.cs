using System;
using TORRAREL.Domain.Http;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Services;
using TORRAREL.UI.Tasks;

namespace TORRAREL.UI.Services
{
    public static class ConnectionChecker
    {
        public static WebClient Connect()
        {
            var connectionChecker = new WebClient();
            connectionChecker.InternetConnection += OnConnection;
            connectionChecker.NoInternetConnection += OnNoConnection;
            connectionChecker.ProxyAuthRequired += GetProxyConfig;

            return connectionChecker;
        }

        private static bool GetProxyConfig()
        {
            int exitCode = 1;
            bool isProcessSuccessful = Utils.RunProcess("TORRAREL.exe", "/PROXY", out exitCode);

            if (isProcessSuccessful)
            {
                Logger.Debug("GetProxyConfig succeeded. ExitCode: {0}", exitCode);
                return true;
            }

            Logger.Debug("GetProxyConfig failed. ExitCode: {0}", exitCode);
            return false;
        }

        private static void OnConnection(object sender, EventArgs args)
        {
            BackgroundWorker.RemoveWork(new ConnectionCheckTask().Run);
        }

        private static void OnNoConnection(object sender, EventArgs args)
        {
            BackgroundWorker.AddWork(new ConnectionCheckTask().Run);
            BackgroundWorker.Start();
        }
    }
}
