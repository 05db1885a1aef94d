/*
 * Lets any instance close every running instance through one machine-wide named event in
 * manual-reset mode. Register adds optional kill handlers and starts a single background thread
 * that waits on the event. KillAllInstances sets the event, which wakes the waiting thread in
 * every process that called Register, this one included. A manual-reset event stays signaled, so
 * every waiter is released; each runs its handlers, then calls Program.ExitProcess(0).
 */
using System;
using System.Threading;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Services
{
    public class InstanceKiller
    {
        private static EventWaitHandle _event = Utils.CreateOrOpenGlobalEvent(EventResetMode.ManualReset, "Global\\A23EB0B0-4EFB-4FDA-904E-169EE340927C", true);
        private static Action _handlers = null;
        private static Thread _killerThread = null;

        /// <summary>
        /// Hooks process termination event for terminating whole running instances.
        /// </summary>
        public static void Register(Action onKill = null)
        {
            if (onKill != null)
                _handlers += onKill;

            if (_killerThread == null)
            {
                _killerThread = new Thread(ThreadFunc);
                _killerThread.IsBackground = true;
                _killerThread.Start();
            }
        }

        public static void KillAllInstances()
        {
            // Terminate this instance
            // Terminate other available instances
            _event.Set();
        }

        private static void ThreadFunc()
        {
            while (true)
            {
                try
                {
                    if (!_event.WaitOne())
                    {
                        Logger.Info("WaitOne returned false");
                        break;
                    }

                    Logger.Info("Kill event triggered");
                }
                catch (Exception ex)
                {
                    // A failed wait is logged as fatal, but control still falls through to the
                    // handlers and the exit call.
                    Logger.Fatal(ex, "Wait returned error");
                }

                if (_handlers != null)
                {
                    Logger.Info("Running kill handlers");
                    _handlers.Invoke();
                }

                // Exit current process
                Program.ExitProcess(0);
            }
        }

    }
}
