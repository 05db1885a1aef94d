using System;
using System.Globalization;
using System.IO;
using System.Threading;
using TORRAREL.Shared.Extensions;

namespace TORRAREL.Shared.Logging
{
    /// <summary>
    /// Process-wide log. Each line carries a timestamp, the level and the thread id, and is appended
    /// to the file given to <see cref="Initialize"/>. Before Initialize nothing is written. Messages
    /// are composite formats: they always go through string.Format, so literal braces in a message
    /// must be doubled. A message that does not format is written as it is. Logging never throws.
    /// </summary>
    public static class Logger
    {
        private static readonly object syncRoot = new object();
        private static string logFilePath;
        private static bool debugEnabled;

        /// <summary>
        /// Sets the log file that every later line is appended to; its folder is created.
        /// </summary>
        /// <param name="path">Log file path.</param>
        /// <param name="logDebug">When false, Debug lines are left out.</param>
        public static void Initialize(string path, bool logDebug)
        {
            lock (syncRoot)
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(path));
                if (!string.IsNullOrEmpty(directory))
                    Directory.CreateDirectory(directory);

                logFilePath = path;
                debugEnabled = logDebug;
            }
        }

        public static void Debug(string format, params object[] args)
        {
            if (debugEnabled)
                Write("DEBUG", null, format, args);
        }

        public static void Debug(Exception exception, string format, params object[] args)
        {
            if (debugEnabled)
                Write("DEBUG", exception, format, args);
        }

        public static void Info(string format, params object[] args)
        {
            Write("INFO", null, format, args);
        }

        public static void Warn(string format, params object[] args)
        {
            Write("WARN", null, format, args);
        }

        public static void Warn(Exception exception, string format, params object[] args)
        {
            Write("WARN", exception, format, args);
        }

        public static void Error(string format, params object[] args)
        {
            Write("ERROR", null, format, args);
        }

        public static void Error(Exception exception, string format, params object[] args)
        {
            Write("ERROR", exception, format, args);
        }

        public static void Fatal(Exception exception, string format, params object[] args)
        {
            Write("FATAL", exception, format, args);
        }

        public static void ErrorAndSend(Exception exception, string format, params object[] args)
        {
            Write("ERROR", exception, format, args);
        }

        private static void Write(string level, Exception exception, string format, params object[] args)
        {
            var path = logFilePath;
            if (path == null)
                return;

            string message;
            try
            {
                message = string.Format(CultureInfo.InvariantCulture, format ?? string.Empty, args ?? new object[0]);
            }
            catch (FormatException)
            {
                message = format;
            }

            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] {3}",
                DateTime.Now, level, Thread.CurrentThread.ManagedThreadId, message);
            if (exception != null)
                line += Environment.NewLine + exception.TraceDetailedInformation();

            try
            {
                lock (syncRoot)
                    File.AppendAllText(path, line + Environment.NewLine);
            }
            catch (Exception)
            {
                // A log line that cannot be written is dropped; logging never breaks the caller.
            }
        }
    }
}
