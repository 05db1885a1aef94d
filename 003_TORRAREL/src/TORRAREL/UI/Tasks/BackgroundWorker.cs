/*
 * Keeps one shared list of background threads, keyed by job name, and starts or aborts them on
 * request. AddWork registers a thread without starting it, Start launches the registered threads,
 * and RemoveWork drops and aborts the thread whose name matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TORRAREL.Shared.Logging;

namespace TORRAREL.UI.Tasks
{
    public class BackgroundWorker
    {
        private static readonly List<Thread> Threads = new List<Thread>();


        private BackgroundWorker()
        {
        }

        /// <summary>
        ///     Start listed job from application
        /// </summary>
        public static void Start()
        {
            // Threads that are still running are skipped.
            foreach (var thread in Threads.Where(thread => !thread.IsAlive))
            {
                thread.Start();
            }
        }

        /// <summary>
        ///     Add a new background worker from action
        /// </summary>
        /// <param name="job">Job action</param>
        public static void AddWork(Action job)
        {
            // The key comes from the delegate's target object, not from the method, so job must be
            // bound to an instance. With the default ToString, two instances of one class get the
            // same key and the second is ignored.
            var currentJobName = job.Target.ToString();

            var exists = Threads.Any(t => t.Name == currentJobName);

            if (exists)
            {
                return;
            }

            var thread = new Thread(job.Invoke)
            {
                IsBackground = true
            };

            // Apartment state is set here because it can only be changed before the thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = currentJobName;

            Threads.Add(thread);
        }

        /// <summary>
        ///     Remove an undesired background worker from action
        /// </summary>
        /// <param name="job">Job action</param>
        public static void RemoveWork(Action job)
        {
            var jobName = job.Target.ToString();

            foreach (var thread in Threads.Where(thread => thread.Name == jobName))
            {
                try
                {
                    Threads.Remove(thread);
                    // When this runs on the job's own thread, as from ConnectionCheckTask, Abort
                    // raises ThreadAbortException in the caller, and the next catch logs it.
                    thread.Abort();
                    return;
                }
                catch (ThreadAbortException ex)
                {
                    Logger.Debug(ex, "Thread is removed from background workers and has been aborted: {0}",
                        jobName);
                    return;
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex, "An exception occurred while aborting thread.");
                    return;
                }
            }
        }
    }
}
