using Common.Helpers;
using Common.Logging;
using System;
using System.Threading;
using Utils = Common.Helpers.Utils;

namespace UI.Services
{
    /// <summary>
    /// Process-wide kill switch built on a named global event, so any process can tell every
    /// instance that registered here to run its handlers and exit.
    /// </summary>
    public class InstanceKiller
    {
        // Must be the same with the kill event at task schedular of GUI instance. Constant.cs: KillScheduledTaskEventName.
        private static EventWaitHandle _event = Utils.CreateOrOpenGlobalEvent(EventResetMode.ManualReset, "Global\\02D2DCD8-EB1E-46E8-8156-70420FB4E271");
        /// <summary>
        /// Multicast delegate; each Register call with a handler appends to it, and duplicates run
        /// twice.
        /// </summary>
        private static Action _handlers = null;
        // Hold the track of kill thread.
        private static Thread _killerThread = null;
        /// <summary>
        /// The first call starts the single background watcher thread; later calls only add
        /// handlers. The check is not locked, so concurrent first calls could start two threads.
        /// </summary>
        public static void Register(Action onKill = null)
        {
            if(onKill!=null)
            {
                _handlers += onKill;
            }

            if (_killerThread == null)
            {
                // A background thread, so it never keeps the process alive on its own.
                _killerThread = new Thread(ThreadFunc);
                _killerThread.IsBackground = true;
                _killerThread.Start();
            }
        }

        public static void KillAllInstances()
        {
            // Manual-reset event: it stays signalled, releasing every waiting instance, and any
            // instance that registers later exits at once.
            _event.Set();
        }

        static void ThreadFunc()
        {
            // Keep track of killer thread status forever.
            // If stopped, server side cannot execute kill routines.
            while (true)
            {
                // Block the execution of this thread until event singaled.
                try
                {
                    // Infinite wait; it returns false only in exceptional cases, which end the
                    // loop without exiting the process.
                    var result = _event.WaitOne();
                    if (!result)
                    {
                        Logger.Info("WaitOne returned false");
                        break;
                    }

                    Logger.Info("Kill event triggered");
                }
                catch (Exception ex)
                {
                    // After a wait error the kill routine still runs and the process exits.
                    Logger.Fatal(ex, "Wait returned error");
                }
                
                // Kill routine.
                if (_handlers != null)
                {
                    Logger.Info("Running kill handlers");
                    _handlers();
                }

                // We have killed all instances. We can terminate us()
                Program.ExitProcess(0);
            }

        }
    }
}
