/*
 * Gathers diagnostic files for the anti-malware application and its SDK into memory, then writes
 * them as one zip archive on the desktop. Main runs the collectors in a fixed order. Each
 * collector reads files by path and adds their bytes to one shared dictionary keyed by file name.
 * CreateZipFile runs last and turns that dictionary into archive entries. Files at the fixed paths
 * that don't exist are skipped, and files that fail to read are stored as null and left out of the
 * zip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ionic.Zip;
using Environment = System.Environment;

namespace TORRAREL.Diag
{
    class Program
    {
        static readonly string LOCAL_APP_DATA_DIR = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        static readonly string APP_LOG_PATH = LOCAL_APP_DATA_DIR + "\\Watchdog Anti-Malware\\app.log";
        static readonly string APP_SCAN_REPORT_DIR = LOCAL_APP_DATA_DIR + "\\Watchdog Anti-Malware\\reports";
        static readonly string APP_REG_CU_APP_PATH = LOCAL_APP_DATA_DIR + "\\Watchdog Anti-Malware\\cu_app.reg";
        static readonly string APP_REG_CU_GLB_PATH = LOCAL_APP_DATA_DIR + "\\Watchdog Anti-Malware\\cu_glb.reg";
        static readonly string APP_REG_LM_GLB_PATH = LOCAL_APP_DATA_DIR + "\\Watchdog Anti-Malware\\lm_glb.reg";

        static readonly string SDK_LOG_PATH = LOCAL_APP_DATA_DIR + "\\WAMSDK\\TORRAREL.trace";
        static readonly string SDK_SETUP_LOG_PATH = LOCAL_APP_DATA_DIR + "\\WAMSDK\\TORRAREL_Setup.trace";

        /// <summary>
        /// Keys are bare file names, so Add throws if two collected files share a name, for example
        /// a scan report also called app.log. Nothing catches that exception, so the run would end
        /// before the zip is written.
        /// </summary>
        static Dictionary<string, byte[]> LOG_COLLECTION = new Dictionary<string, byte[]>();

        /// <summary>
        /// Chunk size used by ReadFile: 16384 bytes per read.
        /// </summary>
        static readonly int BUFFER_SIZE = 1024 * 16;

        static void Main(string[] args)
        {
            Console.WriteLine("Watchdog Anti-Malware Diagnostic Tool");
            Console.WriteLine("===================================");

            Console.Write("- Collecting application logs... ");
            CollectAppLogs();
            Console.WriteLine("DONE");

            Console.Write("- Collecting SDK logs... ");
            CollectSdkLogs();
            Console.WriteLine("DONE");

            Console.Write("- Collecting setup logs... ");
            CollectSetupLogs();
            Console.WriteLine("DONE");

            Console.Write("- Collecting registry keys... ");
            CollectAppRegistry();
            Console.WriteLine("DONE");

            Console.Write("- Collecting scan reports... ");
            // Passing 3 takes the three most recently written reports. CollectSetupLogs is called
            // with its default of 1.
            CollectScanReports(3);
            Console.WriteLine("DONE");

            Console.Write("- Creating zip file on user's desktop directory... ");
            // Must come after every collector, because it only zips what LOG_COLLECTION holds at
            // this point.
            CreateZipFile();
            Console.WriteLine("DONE");

            Console.WriteLine("===================================");
            Console.WriteLine("Completed" + Environment.NewLine + Environment.NewLine);

            // Keeps the console output on screen for three seconds before the process exits.
            System.Threading.Thread.Sleep(3000);
        }

        static void CollectAppLogs()
        {
            if (File.Exists(APP_LOG_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(APP_LOG_PATH), ReadFile(APP_LOG_PATH));
            }
        }

        static void CollectAppRegistry()
        {
            if (File.Exists(APP_REG_CU_APP_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(APP_REG_CU_APP_PATH), ReadFile(APP_REG_CU_APP_PATH));
            }

            if (File.Exists(APP_REG_CU_GLB_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(APP_REG_CU_GLB_PATH), ReadFile(APP_REG_CU_GLB_PATH));
            }

            if (File.Exists(APP_REG_LM_GLB_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(APP_REG_LM_GLB_PATH), ReadFile(APP_REG_LM_GLB_PATH));
            }
        }

        static void CollectSdkLogs()
        {
            if (File.Exists(SDK_LOG_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(SDK_LOG_PATH), ReadFile(SDK_LOG_PATH));
            }

            if (File.Exists(SDK_SETUP_LOG_PATH))
            {
                LOG_COLLECTION.Add(Path.GetFileName(SDK_SETUP_LOG_PATH), ReadFile(SDK_SETUP_LOG_PATH));
            }
        }

        static void CollectScanReports(int count = 1)
        {
            // A missing report folder just means no reports are added, not an error.
            if (!Directory.Exists(APP_SCAN_REPORT_DIR)) return;

            // Sorting newest first and taking count picks the newest reports. If the folder holds
            // fewer files than count, all of them are taken. GetFiles without arguments lists only
            // the top folder, not subfolders.
            foreach (var log in new DirectoryInfo(APP_SCAN_REPORT_DIR).GetFiles().OrderByDescending(f=>f.LastWriteTime).Take(count).Select(f=>f.FullName).ToList())
            {
                LOG_COLLECTION.Add(Path.GetFileName(log), ReadFile(log));
            }
        }

        static void CollectSetupLogs(int count = 1)
        {
            // Lists the top level of the temp folder for files named like "Setup Log 20….txt",
            // keeping the newest count by write time. Unlike CollectScanReports, there is no
            // existence check on the folder first.
            var logs = new DirectoryInfo(System.IO.Path.GetTempPath()).GetFiles().Where(f=>f.Name.StartsWith("Setup Log 20") && f.Name.EndsWith(".txt")).OrderByDescending(f=>f.LastWriteTime).Take(count).Select(f=>f.FullName).ToList();
            if (logs == null) return;

            foreach (var log in logs)
            {
                LOG_COLLECTION.Add(Path.GetFileName(log), ReadFile(log));
            }
        }

        /// <summary>
        /// Copies the whole file into memory in BUFFER_SIZE chunks. On any failure it prints the
        /// path and error and returns null instead of throwing; the zip leaves such an entry out.
        /// </summary>
        public static byte[] ReadFile(string path)
        {
            byte[] data = null;
            try
            {
                // FileShare.ReadWrite allows the read even while the application still has the
                // file open for writing.
                using (FileStream fsSource = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] bytes = new byte[BUFFER_SIZE];

                    using (MemoryStream ms = new MemoryStream())
                    {
                        int NoOfBytes;
                        // Read returns 0 only at end of file, and a shorter read writes just that
                        // many bytes. A 40000-byte file reads as 16384, 16384 and 7232 bytes, then
                        // 0.
                        while ((NoOfBytes = fsSource.Read(bytes, 0, bytes.Length)) > 0)
                        {
                            ms.Write(bytes, 0, NoOfBytes);
                        }

                        // ToArray returns exactly the bytes written, not the stream's larger
                        // internal capacity.
                        data = ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                // The message says "application log" whatever kind of file the path points to.
                Console.WriteLine("An error occurred while reading application log." + Environment.NewLine + " Path: " + path + Environment.NewLine + String.Format("Error: {0}", e));
            }

            return data;
        }

        public static void CreateZipFile()
        {
            using (ZipFile zip = new ZipFile())
            {
                foreach (KeyValuePair<string, byte[]> log in LOG_COLLECTION)
                {
                    if (log.Value == null) continue;
                    // The dictionary key becomes the entry name, so every file sits at the root of
                    // the archive.
                    zip.AddEntry(log.Key, log.Value);
                }

                // The archive always gets the fixed name TORRAREL-logs.zip in the user's desktop
                // folder.
                zip.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "TORRAREL-logs.zip"));
            }
        }
    }
}
