/*
 * Gathers one product's diagnostic files into memory and writes them to a single zip archive on
 * the user's desktop. Main walks a table of labelled paths and reads each existing file, or the
 * three newest files of the reports directory, through ReadFile into the shared LOG_COLLECTION. It
 * then adds the three newest setup logs from the temp folder. CreateZipFile runs last and writes
 * every collected entry, so all collecting must finish before it is called. Missing files and
 * directories are skipped without any message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.IO.Compression;

namespace PRIBETIX.Diag
{
    class Program
    {
        private static readonly String LOCAL_APP_DATA_DIR       = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// Each key is a label printed to the console. Each value is a file path, except "scan
        /// reports", which names a directory that Main handles separately.
        /// </summary>
        private static readonly Dictionary<String, String> PRIBETIXLogPaths = new Dictionary<String, String>
        {
            { "app logs", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Virus\app.log" },
            { "app registry", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Virus\lm_app.reg" },
            { "sdk logs", LOCAL_APP_DATA_DIR + @"\WSDK\Logs\w.log" },
            { "sdk registry", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Virus\lm_sdk.reg" },
            { "sdk update logs", LOCAL_APP_DATA_DIR + @"\WSDK\Logs\update.log" },
            { "sdk driver logs", Path.GetPathRoot(Environment.SystemDirectory) + @"\Windows\WSDK-driver.log" },
            { "scan reports", LOCAL_APP_DATA_DIR + @"\WSDK\Reports\" }
        };

        private static readonly Dictionary<String, String> TORRARELLogPaths = new Dictionary<String, String>
        {
            { "app logs", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Malware\app.log" },
            { "app registry", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Virus\lm_app.reg" },
            { "sdk logs", LOCAL_APP_DATA_DIR + @"\WAMSDK\TORRAREL.trace" },
            { "sdk registry", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Virus\lm_sdk.reg" },
            { "sdk setup logs", LOCAL_APP_DATA_DIR + @"\WAMSDK\TORRAREL_Setup.trace" },
            { "scan reports", LOCAL_APP_DATA_DIR + @"\Watchdog Anti-Malware\reports" }
        };

        /// <summary>
        /// Shared by Main and CreateZipFile. It is keyed by bare file name, which becomes the zip
        /// entry name, so names taken from different folders must not repeat: Dictionary.Add throws
        /// on a repeated key.
        /// </summary>
        private static Dictionary<String, Byte[]> LOG_COLLECTION = new Dictionary<String, Byte[]>();

        /// <summary>
        /// 16384 bytes per read chunk.
        /// </summary>
        private static readonly Int32 BUFFER_SIZE = (1024 * 16);

        static void Main(String[] args)
        {
            // This selects which product's path table and archive name the run uses;
            // PRIBETIXLogPaths is not read here.
            var log_paths = TORRARELLogPaths.ToDictionary(p => p.Key, p => p.Value.Replace('\\', Path.DirectorySeparatorChar));
            var output_file_name = "TORRAREL-logs.zip";
            
            Console.WriteLine("Watchdog Anti-Malware Diagnostic Tool");
            Console.WriteLine("===================================");

            foreach(var path_record in log_paths)
            {
                Console.Write($"- Collecting {path_record.Key}... ");

                // This entry is a directory, so it is matched by its label rather than checked
                // with File.Exists.
                if(path_record.Key == "scan reports")
                {
                    if(Directory.Exists(path_record.Value))
                    {
                        var directory = new DirectoryInfo(path_record.Value);
                        // Sorts newest first by last write time and keeps at most three. A folder
                        // with fewer files yields fewer entries, and an empty folder yields none.
                        var report_files = directory
                            .GetFiles()
                            .OrderByDescending(f => f.LastWriteTime)
                            .Take(3)
                            .Select(f => f.FullName)
                            .ToList();

                        foreach(var report_file in report_files)
                        {
                            LOG_COLLECTION.Add(Path.GetFileName(report_file), ReadFile(report_file));
                        }
                    }
                }
                else
                {
                    if(File.Exists(path_record.Value))
                    {
                        LOG_COLLECTION.Add(Path.GetFileName(path_record.Value), ReadFile(path_record.Value));
                    }
                }

                Console.WriteLine("DONE");
            }

            Console.Write("- Collecting setup logs... ");
            // Only temp-folder files whose names start with "Setup Log 20" and end in ".txt"
            // qualify. As with reports, the three most recently written are kept.
            var setup_logs = new DirectoryInfo(Path.GetTempPath())
                .GetFiles()
                .Where(f => 
                    f.Name.StartsWith("Setup Log 20") && f.Name.EndsWith(".txt"))
                .OrderByDescending(f => f.LastWriteTime)
                .Take(3)
                .Select(f => f.FullName)
                .ToList();

            if(setup_logs != null)
            {
                foreach(var setup_log_path in setup_logs)
                {
                    LOG_COLLECTION.Add(Path.GetFileName(setup_log_path), ReadFile(setup_log_path));
                }
            }

            Console.WriteLine("DONE");

            Console.Write("- Creating zip file on user's desktop directory... ");
            CreateZipFile(output_file_name);
            Console.WriteLine("DONE");
            
            Console.WriteLine("===================================");
            Console.WriteLine($"Completed{Environment.NewLine}{Environment.NewLine}");
            // Waits three seconds so the console output stays readable before the process exits.
            Thread.Sleep(3000);
        }

        /// <summary>
        /// Reads the whole file into a byte array in 16 KB chunks. FileShare.ReadWrite lets it open
        /// logs that another process still has open for writing. On any exception it prints the
        /// path and error and returns null instead of throwing.
        /// </summary>
        public static Byte[] ReadFile(String path)
        {
            try
            {
                using(var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var buffer = new byte[BUFFER_SIZE];

                    using(MemoryStream ms = new MemoryStream())
                    {
                        int read;

                        // Read returns 0 only at end of stream. Each pass copies only the bytes
                        // actually read, so a final partial chunk of 100 bytes adds 100 bytes, not
                        // 16384.
                        while((read = fs.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                        }

                        return ms.ToArray();
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine($"An error occurred while reading application log." +
                    $"{Environment.NewLine} Path: {path}" +
                    $"{Environment.NewLine}Error: {ex}");
            }

            return null;
        }

        /// <summary>
        /// Builds the archive in memory first, then writes it to the desktop under outputFileName,
        /// replacing any existing file of that name.
        /// </summary>
        public static void CreateZipFile(String outputFileName)
        {
            using(var mem_stream_output = new MemoryStream())
            {
                // Passing true for leaveOpen keeps the memory stream usable after the archive is
                // disposed. Disposing the archive is what writes the zip's central directory, so
                // the copy to disk must come after this block.
                using(var archive = new ZipArchive(mem_stream_output, ZipArchiveMode.Create, true))
                {
                    foreach(var file in LOG_COLLECTION)
                    {
                        // Fastest compression trades archive size for speed.
                        using(var entry = archive
                            .CreateEntry(file.Key, CompressionLevel.Fastest)
                            .Open())
                        {
                            entry.Write(file.Value);
                        }
                    }
                }

                using(var fs = new FileStream(
                    Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), outputFileName),
                    FileMode.Create,
                    FileAccess.Write))
                {
                    mem_stream_output.WriteTo(fs);
                }
            }
        }
    }
}
