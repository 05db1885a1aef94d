/*
 * Creates RequestManager instances that already have connectivity and proxy handlers attached.
 * Losing connectivity queues a ConnectionCheckTask on the background worker and starts the worker,
 * while regaining it removes that work. Callers own the returned manager and dispose it.
 */
using Common.Helpers;
using Common.Logging;
using Domain.Http;
using System;

namespace UI.Services
{
    public static class ConnectionChecker
    {
        public static RequestManager Connect()
        {
            var manager = new RequestManager();
            manager.InternetConnection += OnConnection;
            manager.NoInternetConnection += OnNoConnection;
            manager.ProxyAuthRequired += GetProxyConfig;
            return manager;
        }

        // Runs a child process inside current UI instance.
        private static bool GetProxyConfig()
        {
            int exitCode = 1;

            var status = Common.Helpers.Utils.RunProcess("TORRAREL.exe", "/PROXY", out exitCode);

            if (status)
                Logger.Debug($"GetProxyConfig succeeded. ExitCode: {exitCode}");
            else
                Logger.Debug($"GetProxyConfig failed. ExitCode: {exitCode}");

            return status;
        }

        static void OnConnection(object sender, EventArgs args)
        {
            BackgroundTasks.BackgroundWorker.RemoveWork(new BackgroundTasks.ConnectionCheckTask().Run);
        }

        static void OnNoConnection(object sender, EventArgs args)
        {
            BackgroundTasks.BackgroundWorker.AddWork(new BackgroundTasks.ConnectionCheckTask().Run);
            BackgroundTasks.BackgroundWorker.Start();
        }
    }
}
