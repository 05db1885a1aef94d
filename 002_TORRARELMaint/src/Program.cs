/*
 * Entry point of the maintenance worker. It opens a log file under local application data, parses
 * arguments, runs MaintenanceService on a platform built from the options, and writes the result
 * as JSON when a report path is given. The process exit code is the result's ExitCode. Run takes
 * the platform factory and report writer as parameters; Main passes the Windows platform and the
 * JSON writer.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace TORRAREL.Maint
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            InitializeLogger();
            TORRAREL.Shared.Logging.Logger.Info("Maintenance worker process started. Arguments={0}", args == null ? "<null>" : string.Join(" ", args));
            return Run(args, options => new WindowsMaintenancePlatform(options), WriteReport);
        }

        public static int Run(string[] args, Func<CommandLineOptions, IMaintenancePlatform> platformFactory, Action<string, MaintenanceResult> reportWriter)
        {
            CommandLineOptions options;
            if (!CommandLineOptions.TryParse(args, out options))
            {
                TORRAREL.Shared.Logging.Logger.Warn("Maintenance worker received invalid command-line arguments.");
                // Diagnose only seeds Create; Operation is then overwritten with "invalid".
                MaintenanceResult invalid = MaintenanceResult.Create(MaintenanceOperation.Diagnose);
                invalid.Operation = "invalid";
                invalid.ExitCode = MaintenanceExitCode.InvalidArguments;
                invalid.Status = "invalid-arguments";
                invalid.Cause = "Command-line arguments are invalid.";
                invalid.FinalState = "State unchanged.";
                // With parsing failed, the report path is recovered by scanning the raw arguments;
                // if there is no --report-file value, nothing is written.
                TryWrite(FindArgumentValue(args, "--report-file"), () => reportWriter(FindArgumentValue(args, "--report-file"), invalid));
                return invalid.ExitCode;
            }
            MaintenanceResult result;
            // The platform is disposed before the report is written, after FinalState has already
            // been captured in the result.
            using (IMaintenancePlatform platform = platformFactory(options))
            {
                TORRAREL.Shared.Logging.Logger.Info("Maintenance worker executing. Operation={0}; InstallDirectory={1}; RollbackDirectory={2}; RequireSignedWorker={3}; AllowUnsignedTestPackage={4}", options.Operation, options.InstallDirectory, options.RollbackDirectory, options.RequireSignedWorker, options.AllowUnsignedTestPackage);
                result = new MaintenanceService(platform).Execute(options.Operation, options.RequireSignedWorker);
            }
            TryWrite(options.ReportFile, () => reportWriter(options.ReportFile, result));
            TORRAREL.Shared.Logging.Logger.Info("Maintenance report write requested. ReportFile={0}", options.ReportFile ?? "<none>");
            return result.ExitCode;
        }

        static void InitializeLogger()
        {
            string application = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Watchdog Anti-Malware");
            Directory.CreateDirectory(application);
            TORRAREL.Shared.Logging.Logger.Initialize(Path.Combine(application, "app.log"), false);
        }

        static void TryWrite(string path, Action writer)
        {
            // Report writing never throws: a blank path skips it and any exception becomes a
            // warning, so the exit code still comes from the result.
            if (string.IsNullOrWhiteSpace(path) || writer == null) return;
            try
            {
                string directory = Path.GetDirectoryName(Path.GetFullPath(path));
                if (!string.IsNullOrWhiteSpace(directory)) Directory.CreateDirectory(directory);
                writer();
            }
            catch { TORRAREL.Shared.Logging.Logger.Warn("Maintenance report could not be written. ReportFile={0}", path ?? "<none>"); }
        }

        static void WriteReport(string path, MaintenanceResult result)
        {
            using (FileStream stream = File.Create(path)) new DataContractJsonSerializer(typeof(MaintenanceResult)).WriteObject(stream, result);
        }

        static string FindArgumentValue(string[] args, string name)
        {
            if (args == null) return null;
            // Matching ignores case and takes the following argument, so {"--REPORT-FILE",
            // "r.json"} gives r.json. A trailing flag with no value, or a blank value, is skipped.
            for (int i = 0; i + 1 < args.Length; i++) if (string.Equals(args[i], name, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(args[i + 1])) return args[i + 1];
            return null;
        }
    }
}
