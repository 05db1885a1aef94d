/*
 * Loops forever, pulling cloud settings through ConfigService and passing the returned update data
 * to UpdateHandler after each successful pull. The constructor attaches the caller's
 * pull-completed and proxy-authentication handlers to the service, so they fire from inside Pull.
 * A ConnectingToCloud notice is shown while each attempt runs, and every pass ends with a wait,
 * whether it succeeded or not.
 */
using System;
using System.Threading;
using Config = TORRAREL.Domain.Config.Registry.App;
using ProcessLogger = TORRAREL.Shared.Logging.Logger;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Update;
using TORRAREL.UI.Services;

namespace TORRAREL.UI.Tasks
{
    /// <summary>
    ///     Sends cloud request to pull cloud settings.
    /// </summary>
    public class ConfigPullTask
    {
        /// <summary>
        /// 900000 ms is 15 minutes, used when the cloud setting has no pull interval.
        /// </summary>
        private const int DefaultInterval = 900000;
        private readonly ConfigService _configService = new ConfigService();
        private readonly UpdateHandler _updateHandler;
        private readonly AutoResetEvent _waiter = new AutoResetEvent(false);

        public ConfigPullTask(EventHandler configPulledEventHandler,
            Func<bool> proxyAuthenticationRequiredEventHandler, UpdateHandler updateManager)
        {
            _configService.ConfigPullCompleted += configPulledEventHandler;
            _configService.ProxyAuthRequired += proxyAuthenticationRequiredEventHandler;

            _updateHandler = updateManager;
        }

        public void Run()
        {
            ProcessLogger.Info("Running settings fetcher job...");
            while (true)
            {
                var waitTime = DefaultInterval;
                try
                {
                    // The interval is read on each pass, so a changed value applies from the next
                    // wait.
                    if (Config.Cloud.ConfigPullInterval.HasValue)
                    {
                        waitTime = Config.Cloud.ConfigPullInterval.Value;
                    }

                    Notifier.Add(NotifyType.ConnectingToCloud);

                    var isConfigPulled = _configService.Pull(out var model);

                    if (isConfigPulled)
                    {
                        Notifier.Remove(NotifyType.ConnectingToCloud);

                        _updateHandler.CheckUpdate(model.Update);
                    }
                    else
                    {
                        ProcessLogger.Info("Cannot fetch cloud settings. Ignored check update.");
                    }
                }
                catch (ThreadAbortException ex)
                {
                    ProcessLogger.Error(ex, "SettingsFetcherJob aborted.");
                }
                catch (Exception ex)
                {
                    ProcessLogger.Error(ex, "An error occurred while fetching settings from cloud.");
                }
                finally
                {
                    // Removing the notice again here clears it when Pull fails or throws, not only
                    // on success.
                    Notifier.Remove(NotifyType.ConnectingToCloud);

                    // This is the pause between pulls: it blocks for up to waitTime ms unless the
                    // event is signalled.
                    _waiter.WaitOne(waitTime);
                }
            }
        }
    }
}
