/*
 * Keeps a static list of threads, one per job, each named by the string its delegate's target
 * object gives. AddWork wraps an Action in a background STA thread and stores it unless a thread
 * with that name is already stored. Start then calls Start on each stored thread that is not
 * alive, so jobs must be added before Start to be launched. RemoveWork takes the thread with the
 * matching name out of the list and aborts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Logging;

namespace UI.BackgroundTasks
{
    public class BackgroundWorker
    {
        #region Definitions
        /// <summary>
        /// The private constructor leaves the static members as the only way to use the class.
        /// </summary>
        private BackgroundWorker() { }

        private static readonly List<Thread> threads = new List<Thread>();

        public static void Start()
        {
            foreach (Thread job in threads)
            {
                if (!job.IsAlive)
                {
                    job.Start();
                }
            }
        }

        public static void AddWork(System.Action job)
        {
            string currentJobName = job.Target.ToString();

            // Two jobs whose targets give the same string count as one job, so a second AddWork
            // for that name does nothing.
            if (threads.Any(t => t.Name == currentJobName))
                return;

            // Initialize thread
            Thread backgroundThread = new Thread(job.Invoke);

            // Set thread properties
            backgroundThread.IsBackground = true;
            // The apartment state has to be set before the thread is started, which is why it is
            // set here rather than in Start.
            backgroundThread.SetApartmentState(ApartmentState.STA);

            backgroundThread.Name = job.Target.ToString();

            // Add to background thread storage
            threads.Add(backgroundThread);
        }

        public static void RemoveWork(System.Action job)
        {
            string currentJobName = job.Target.ToString();

            foreach (Thread backgroundThread in threads)
            {
                if (backgroundThread.Name == currentJobName)
                {
                    // Each branch returns straight after Remove, so the foreach never moves on
                    // over the list it has just changed.
                    try
                    {
                        // Remove thread from background thread storage
                        threads.Remove(backgroundThread);

                        // Abort
                        backgroundThread.Abort();
                        return;
                    }
                    catch (ThreadAbortException taex)
                    {
                        // When a job calls RemoveWork from its own thread, as ConnectionCheckTask
                        // does, Abort targets the current thread and the abort is caught and
                        // logged here.
                        Logger.Debug(taex, "Thread is removed from background workers and has been aborted: {0}", currentJobName);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Logger.Debug(ex, "An exception occured while aborting thread.");
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
