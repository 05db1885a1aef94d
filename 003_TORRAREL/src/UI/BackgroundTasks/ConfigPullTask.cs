/*
 * Runs an endless loop, meant for a background thread, that pulls the cloud configuration through
 * ConfigService and passes its update section to the UpdateHandler. Each pass shows an
 * UPDATE_CHECK notification while the pull runs and clears it afterwards. It then sleeps by
 * waiting on an AutoResetEvent for the configured interval, or 900000 ms when none is set. Errors
 * are logged, and the loop carries on. The constructor hooks the caller's handlers onto the
 * service's completion and proxy-authentication events and swaps the default UpdateHandler for the
 * one passed in.
 */
using System;
using Common.Logging;
using Domain.Configuration;
using Domain.Models;
using Domain.Update;
using UI.Services;
using System.Threading;
using Domain.Notification;

namespace UI.BackgroundTasks
{
    public class ConfigPullTask
    {
        #region Background Worker

        // Constants
        private const int DEFAULT_INTERVAL = 900000; // 15min

        private readonly ConfigService configService = new ConfigService();
        /// <summary>
        /// The constructor replaces this default instance with the handler it is given.
        /// </summary>
        private readonly UpdateHandler updateHandler = new UpdateHandler();
        /// <summary>
        /// WaitOne with a timeout on this event acts as the pause between passes, and a Set call
        /// would end a wait early.
        /// </summary>
        private readonly AutoResetEvent waiter = new AutoResetEvent(false);

        public ConfigPullTask(EventHandler ConfigPulledEventHandler, Func<bool> ProxyAuthenticationRequiredEventHandler, UpdateHandler _updateManager)
        {
            configService.ConfigPullCompleted += ConfigPulledEventHandler;
            configService.ProxyAuthRequired += ProxyAuthenticationRequiredEventHandler;
            updateHandler = _updateManager;
        }

        public void Run()
        {
            Logger.Info("Running settings fetcher job...");

            while (true)
            {
                // The interval is reset on every pass, so a changed ConfigPullInterval is picked
                // up on the next pass, and a null value keeps 900000 ms (15 minutes).
                int interval = DEFAULT_INTERVAL;

                try
                {
                    if (AppConfig.Cloud.ConfigPullInterval != null)
                    {
                        // The value is used as milliseconds, because it goes straight to WaitOne.
                        interval = (int)AppConfig.Cloud.ConfigPullInterval;
                    }

                    Notifier.Add(NotifyType.UPDATE_CHECK, true);

                    ConfigModel cloudConfig;

                    // Pull reports success through its return value, and cloudConfig is used only
                    // when it returns true.
                    if (configService.Pull(out cloudConfig))
                    {
                        // The notification is cleared here and again in finally, so it never stays
                        // up after a pass, whether the pass succeeds or fails.
                        Notifier.Remove(NotifyType.UPDATE_CHECK);

                        updateHandler.CheckUpdate(cloudConfig.Update);
                    }
                    else
                    {
                        Logger.Info("Cannot fetch cloud settings. Ignred check update.");
                    }
                }
                catch (ThreadAbortException tex)
                {
                    Logger.Error(tex, "SettingsFetcherJob aborted.");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while fetching settings from cloud.");
                }
                finally
                {
                    // Remove any errors related to config update
                    Notifier.Remove(NotifyType.UPDATE_CHECK);

                    // Wait is in `finally` block to use `continue` for breaking current loop.
                    // Wait for until `interval`
                    waiter.WaitOne(interval);
                }
            }
        }
    }
    #endregion
}
