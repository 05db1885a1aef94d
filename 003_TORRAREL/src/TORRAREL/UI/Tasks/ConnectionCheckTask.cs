/*
 * Probes connectivity through WebClient on a background loop and reflects the result in the
 * NoInternet notification. It is tied to BackgroundWorker because it is keyed there by this
 * instance, so on success it removes its own thread.
 */
using System;
using System.Threading;
using TORRAREL.Domain.Http;
using TORRAREL.Domain.Notification;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Tasks
{
    /// <summary>
    /// Polls connectivity every DefaultInterval (10000 ms = 10 s) and shows NoInternet while
    /// it fails; on the first success it clears the warning and unregisters itself.
    /// </summary>
    public class ConnectionCheckTask
    {
        private const int DefaultInterval = 10000;
        private readonly AutoResetEvent _waiter = new AutoResetEvent(false);
        private readonly WebClient _cloudConnector = new WebClient();

        public void Run()
        {
            while (true)
            {
                try
                {
                    var status = _cloudConnector.CheckInternetConnection();

                    if (!status)
                    {
                        Notifier.Add(NotifyType.NoInternet);
                        // continue still passes through finally, so a failed check waits 10 s
                        // before the next try.
                        continue;
                    }

                    Notifier.Remove(NotifyType.NoInternet);
                    // Run's target is this instance, so this looks up the thread registered for
                    // it; when that is the current thread, the abort ends the loop here.
                    BackgroundWorker.RemoveWork(Run);
                    break;
                }
                catch (ThreadAbortException ex)
                {
                    Logger.Error(ex, "ConnectionCheckerJob aborted.");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while checking the internet connection.");
                }
                finally
                {
                    _waiter.WaitOne(DefaultInterval);
                }
            }
        }
    }
}
