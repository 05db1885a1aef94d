/*
 * Checks the internet connection through RequestManager every 10 seconds and shows an
 * INTERNET_CONNECTION notification while the check fails. Once a check succeeds, it clears the
 * notification, removes its own thread from BackgroundWorker and leaves the loop.
 */
using System;
using System.Threading;
using Common.Logging;
using Domain.Http;
using Domain.Notification;

namespace UI.BackgroundTasks
{
    public class ConnectionCheckTask
    {
        #region Background Worker

        private const int DEFAULT_INTERVAL = 10000;
        private readonly AutoResetEvent waiter = new AutoResetEvent(false);
        private readonly RequestManager cloudConnector = new RequestManager();

        public void Run()
        {
            while (true)
            {
                int interval = DEFAULT_INTERVAL;
                try
                {
                    if (cloudConnector.CheckInternetConnection())
                    {
                        Notifier.Remove(NotifyType.INTERNET_CONNECTION);
                        // This runs on the job's own thread, so if a thread is found under this
                        // instance's name, the thread being aborted is the current one.
                        BackgroundWorker.RemoveWork(Run);
                        break;
                    }
                    else
                        Notifier.Add(NotifyType.INTERNET_CONNECTION, true);
                }
                catch (ThreadAbortException tex)
                {
                    Logger.Error(tex, "ConnectionCheckerJob aborted.");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while checking the internet connection.");

                }
                finally
                {
                    // The wait sits in finally, so a check that throws still pauses 10 seconds
                    // before retrying, and a break also waits once more before Run returns.
                    waiter.WaitOne(interval);
                }
            }
        }
    }
    #endregion
}
