/*
 * Runs a command-line scan: the constructor attaches to or creates a console, starts the SDK and
 * gives the shared scan service the same SDK settings the main form builds. HandleArgs then reads
 * the scan, browser-cleanup, auto-upload and log switches and calls Scan. Scan prints a header and
 * passes ScanSettings callbacks that redraw two progress lines in place, collect detections and,
 * on completion, print a summary, write the log and wait for a key. Output goes through
 * ConsoleWrite, which also builds the log text when logging is on; only text written with skip
 * false reaches the log.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.SDK;
using TORRAREL.Shared.Exceptions;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using static TORRAREL.UI.Services.ScanService;

namespace TORRAREL.UI.Services
{
    internal class CliApplication
    {
        /// <summary>
        /// Obtained from ScanService.GetInstance with the initialized SDK manager; the completion
        /// callback also reads its AnyDetection flag.
        /// </summary>
        private ScanService _scanner;

        /// <summary>
        /// True when either spelling of the log switch is present; it decides whether ConsoleWrite
        /// records text and whether the completion callback writes the log file.
        /// </summary>
        private bool _log;
        /// <summary>
        /// Console text gathered for the log file; it starts null, and in C# appending to null
        /// yields just the appended text.
        /// </summary>
        private string _output;

        public CliApplication()
        {
            _log = CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_LOG1) || CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_LOG2);

            // In Win32, -1 means attach to the parent process's console, so output shows in the
            // shell that launched the program; when that fails, a new console window is allocated.
            if (!Win32.AttachConsole(-1))
                Win32.AllocConsole();
            // UTF-8 output lets characters such as the bullet in the detection list print
            // correctly.
            Console.OutputEncoding = Encoding.UTF8;

            ConsoleWrite($"\nHarbor Antivirus CLI Scanner v{Utils.GetVersionString()}\n© 2025 Harbor Labs - www.harbor.example\n", false);

            // Init SDK
            var sdkMgr = SDKManager.Instance;
            // The SDK is initialized first; the exception handler, scan service and settings below
            // are all attached to this same manager afterwards.
            sdkMgr.Init();
            sdkMgr.SetExceptionHandler(new Action<string>((errMsg) =>
            {
                // SDK errors arrive as plain strings and are wrapped in SDKException so the fatal
                // log entry carries an exception object.
                Logger.Fatal(new SDKException(errMsg), "An unexpected error occurred on SDK");
            }));

            _scanner = ScanService.GetInstance(sdkMgr);

            Logger.Info("Setting SDK settings on startup...");
            _scanner.SetSDKSettings(MainForm.BuildSDKSettings());
        }

        public void HandleArgs()
        {
            // Nothing happens unless a scan switch is given. The value of the first spelling is
            // used, and the second is read only when the first gives no usable path string.
            if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_SCAN1) || CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_SCAN2))
            {
                var scanPaths = CmdParamHandler.GetCmdLineArgValue(CmdParamHandler.PARAM_SCAN1);
                if (scanPaths.IsNullOrWhiteSpace())
                    scanPaths = CmdParamHandler.GetCmdLineArgValue(CmdParamHandler.PARAM_SCAN2);

                var browserCleanup = CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_BRWCLEANUP1) || CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_BRWCLEANUP2);
                var autoUpload = CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_AUTOUPLOAD1) || CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_AUTOUPLOAD2);

                // A scan switch with no paths prints the usage text instead of scanning, then
                // returns after the key press.
                if (scanPaths.IsNullOrWhiteSpace())
                {
                    ConsoleWrite("\nApplication parameters (can be used together):\n" +
                             $"\n\t{CmdParamHandler.PARAM_SCAN1}, {CmdParamHandler.PARAM_SCAN2} [path1|path2|...]\tScan given files in order. Full path to file or folder required." +
                             $"\n\t{CmdParamHandler.PARAM_BRWCLEANUP1}, {CmdParamHandler.PARAM_BRWCLEANUP2}\t\tEnables browser cleanup feature." +
                             $"\n\t{CmdParamHandler.PARAM_AUTOUPLOAD1}, {CmdParamHandler.PARAM_AUTOUPLOAD2}\t\tEnables auto upload feature." +
                             $"\n\t{CmdParamHandler.PARAM_LOG1}, {CmdParamHandler.PARAM_LOG2} [path]\t\tSaves a log file in Unicode format. Full path to log file to be written." +
                             $"\n\n", false);
                    PressAnyKeyToExit();
                    return;
                }

                Scan(scanPaths, browserCleanup, autoUpload);
            }
        }

        public void Scan(string paths, bool browserCleanup, bool autoUpload)
        {
            ConsoleWrite($"\n" +
                $"\tScan type:\t\tCustom Scan\n" +
                $"\tBrowser cleanup:\t{(browserCleanup ? "Enabled" : "Disabled")}\n" +
                $"\tAuto upload:\t\t{(autoUpload ? "Enabled" : "Disabled")}\n" +
                $"\tScan start:\t\t{DateTime.UtcNow}\n", false);

            // Taken before the two progress lines are written, so each later redraw starts at this
            // row and overwrites them instead of scrolling.
            var originalConsoleTop = Console.CursorTop;
            // Written with skip true: the changing progress lines appear on screen but never in
            // the log.
            ConsoleWrite($"\tCurrent progress:\t0 %\n", true);
            ConsoleWrite($"\tCurrent path:\t\n", true);

            Logger.Info("Custom scan is starting...");

            string detectionsStr = $"\n\tDetections:\n";

            var progressPerc = 0d;
            // Paths are split on '|' without trimming: "C:\a|D:\b" gives two paths, and
            // "C:\a||D:\b" gives three, the middle one empty.
            _scanner.StartPathScan(paths.Split('|'), new ScanSettings()
            {
                UploadEnabled = autoUpload,
                BrowserCleanupEnabled = browserCleanup,
                OnDetection = new DetectionEventHandler((Detection detection) =>
                {
                    // Each detection adds a bullet line with its path and the detection's own
                    // text; the list is printed only after the scan completes.
                    detectionsStr += $"\t  • {detection.FilePath}\n\t\t{detection}\n";
                }),
                OnProgressChanged = new ScanProgressChangedEventHandler((float progress) =>
                {
                    // The value is only stored here. It is shown the next time a file is reported,
                    // so the display refreshes per scanned file, not per progress event.
                    progressPerc = progress;
                }),
                OnScan = new ScanEventHandler((string currentFile, uint totalCount) =>
                {
                    ClearDynamicConsoleLines(originalConsoleTop);

                    // The cast truncates instead of rounding: 57.9 shows as 57 %.
                    ConsoleWrite($"\tCurrent progress:\t{(int)progressPerc} %\n", true);
                    ConsoleWrite($"\tCurrent file:\t\t{currentFile}\n", true);
                }),
                OnScanCompleted = new ScanCompletedHandler((scanInfo) =>
                {
                    // The summary overwrites the progress lines from the remembered row and,
                    // unlike them, is logged.
                    ClearDynamicConsoleLines(originalConsoleTop);

                    ConsoleWrite($"\tScan end:\t\t{DateTime.UtcNow}\n" +
                            $"\tCurrent progress:\t100 %\n" +
                            $"\tScan result:\t\t{(_scanner.AnyDetection ? "Infected" : "Clean")}\n", false);

                    if (_scanner.AnyDetection) ConsoleWrite(detectionsStr + "\n", false);
                    // The log is written after the summary and detections have been recorded, so
                    // the file contains them.
                    if (_log) WriteOutputToLogFile();

                    PressAnyKeyToExit();
                }),
                OnScanStarted = new ScanStartedEventHandler(() =>
                {
                }),
                OnScanDurationChanged = new ScanDurationChangedEventHandler((timespan) =>
                {
                }),
                OnScanObjectFailed = new ScanObjectFailedEventHandler((objName, path) =>
                {
                }),
                IsBackgroundScan = false
            }
            );
        }

        /// <summary>
        /// Blanks the row the cursor is on and the two rows above it, then moves the cursor to
        /// orgTop. Example: with orgTop 10 and two lines written since, the cursor is at 12; rows
        /// 12, 11 and 10 are blanked and writing resumes at row 10.
        /// </summary>
        private static void ClearDynamicConsoleLines(int orgTop)
        {
            var currentLine = Console.CursorTop;

            // Clearing line currentLine
            Console.SetCursorPosition(0, currentLine);
            Console.Write(new string(' ', Console.WindowWidth));

            // Clearing line currentLine - 1
            Console.SetCursorPosition(0, currentLine - 1);
            Console.Write(new string(' ', Console.WindowWidth));

            // Clearing line currentLine - 2
            Console.SetCursorPosition(0, currentLine - 2);
            Console.Write(new string(' ', Console.WindowWidth));

            Console.SetCursorPosition(0, orgTop);
        }

        private void WriteOutputToLogFile()
        {
            // log file path parameter
            var logFilePath = CmdParamHandler.GetCmdLineArgValue(CmdParamHandler.PARAM_LOG1);
            if (logFilePath.IsNullOrWhiteSpace())
                logFilePath = CmdParamHandler.GetCmdLineArgValue(CmdParamHandler.PARAM_LOG2);

            // If given path is empty generate a temp location
            if (logFilePath.IsNullOrWhiteSpace())
            {
                // With no path given, the log goes to the temp folder under a name holding the UTC
                // time to the millisecond (yyyyMMddHHmmssfff), so separate runs get separate
                // files.
                logFilePath = Path.Combine(Path.GetTempPath(), $"torrarel_cli_log_{DateTime.UtcNow:yyyyMMddHHmmssfff}.txt");
            }

            // This goes through ConsoleWrite before the file is saved, so the log file also
            // records its own path.
            ConsoleWrite($"\tLog file:\t\t{logFilePath}\n\n", false);

            try
            {
                FileInfo logFileInfo = new FileInfo(logFilePath);
                // Creates any missing folders on the path and does nothing when the folder already
                // exists.
                logFileInfo.Directory.Create();
                File.WriteAllText(logFileInfo.FullName, _output);
            }
            catch (Exception ex)
            {
                // A write failure goes only to the application log; the console still shows the
                // path but no error.
                Logger.Error(ex, $"Failed to write to log file. Path: {logFilePath}");
            }
        }

        /// <summary>
        /// skip keeps transient text out of the log while still showing it on screen.
        /// </summary>
        private void ConsoleWrite(string text, bool skip = false)
        {
            Console.Write(text);
            if (_log && !skip)
                _output += text;
        }

        private void PressAnyKeyToExit()
        {
            Console.WriteLine($"\nPress any key to exit...");
            Console.ReadKey();
            // Detaches from the console after the key press; this method does not end the process
            // itself.
            Win32.FreeConsole();
        }
    }
}
