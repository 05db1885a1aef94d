using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TORRAREL.Shared.Exceptions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.SDK
{
    /// <summary>
    /// Implementation of singleton pattern.
    /// </summary>
    public class SDKManager
    {
        /// <summary>
        /// Implementation of singleton pattern.
        /// </summary>
        private SDKManager()
        {
            // Disable constructor.
        }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static SDKManager Instance
        {
            // Double-checked locking. The outer test skips the lock once the instance exists. The
            // inner test stops two threads that both passed the outer test from each building an
            // instance.
            get
            {
                if (_sdkManager == null)
                {
                    lock (_lock)
                    {
                        if (_sdkManager == null)
                        {
                            _sdkManager = new SDKManager();
                        }
                    }
                }

                return _sdkManager;
            }
        }

        /// <summary>
        /// Run AV SDK initialization.
        /// </summary>
        /// <return>Returns values on if initialization was successful or not.</return>
        public bool Init()
        {
            // Only the first successful call after a start or a Destroy reaches the native InitSDK.
            // Later calls return true without touching the engine. A failed call leaves the flag
            // false, so the next call tries again.
            if (!isInitialized)
            {
                lock (_lock)
                {
                    if (!isInitialized)
                    {
                        if (SDKMethods.InitSDK())
                        {
                            isInitialized = true;
                        }
                        else
                        {
                            // The error code is read straight after InitSDK, which is declared
                            // with SetLastError, and before any other interop call can overwrite
                            // it.
                            throw new SDKException("InitSDK failed.", new Win32Exception(Marshal.GetLastWin32Error()));
                        }
                    }
                }
            }

            // Every path that does not throw ends here, so the method never returns false.
            return true;
        }

        /// <summary>
        /// Destroying SDK.
        /// </summary>
        public void Destroy()
        {
            Logger.Debug("Destroying SDK...");

            // The isInitialized flag is cleared here, so a later Init calls InitSDK again.
            SDKMethods.DestroySDK();
            isInitialized = false;
        }

        /// <summary>
        /// Checking if SDK has been initialized.
        /// </summary>
        /// <return>Returns value if AV is initialized.</return>
        public bool IsInitialized()
        {
            Logger.Debug("Checking SDK initialization...");

            // This asks the native engine, not the cached flag that Init uses, so the two can
            // disagree.
            return SDKMethods.IsInitialized();
        }

        /// <summary>
        /// Getting SDK version.
        /// </summary>
        /// <return>Returns SDK version.</return>
        public VERSIONS GetVersion()
        {
            Logger.Debug("Getting SDK version...");

            return SDKMethods.GetSDKVersion();
        }

        /// <summary>
        /// Setting SDK settings.
        /// </summary>
        /// <param name="settings">SDK settings.</param>
        /// <return>Returns values on if setting SDK settings were successful or not.</return>
        public bool SetSettings(SDK_SETTINGS settings)
        {
            Logger.Debug("Setting SDK settings...");

            // Settings go by reference so the native side reads the struct in place. Only this
            // method's local copy could see a write-back, never the caller's.
            if (!SDKMethods.SetSDKSettings(ref settings))
            {
                // Failure throws, so callers see either true or an SDKException.
                throw new SDKException($"SetSDKSettings failed.", new Win32Exception(Marshal.GetLastWin32Error()));
            }

            return true;
        }

        /// <summary>
        /// Run command line.
        /// </summary>
        /// <param name="commandLine">Command line.</param>
        /// <returns><c>true</c> if run command line was successful.</returns>
        public bool RunAsUser(string commandLine)
        {
            try
            {
                // Exceptions from loading or marshalling are logged and turned into false instead
                // of reaching the caller.
                return SDKMethods.RunAsUser(commandLine);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "RunAsUser failed.");
            }

            return false;
        }

        /// <summary>
        /// Sets exception handler.
        /// </summary>
        /// <param name="handler">Exception handler.</param>
        public void SetExceptionHandler(Action<string> handler)
        {
            // Kept in a static field so the garbage collector does not collect the delegate while
            // native code holds a pointer to it. Setting a new handler releases the previous one.
            exCallback = new SDKMethods.ExceptionCallback(handler);
            SDKMethods.SetSDKExceptionHandler(exCallback);
        }

        /// <summary>
        /// Scan callback event.
        /// </summary>
        public delegate void ScanCallbackEvent(
            uint status,
            string current_file,
            uint total_count,
            uint scanned_count,
            float percentage,
            uint clean_count,
            uint detected_count,
            uint start_time,
            uint duration);

        /// <summary>
        /// Detection callback event.
        /// </summary>
        public delegate void DetectionCallbackEvent(
            uint id,
            string path,
            uint file_type,
            string md5,
            string detection_name,
            uint detection_type);

        /// <summary>
        /// Starts the scan with user-defined settings.
        /// </summary>
        /// <param name="type">Scan type.</param>
        /// <param name="settings">Scan settings.</param>
        /// <param name="scanCallbackEvt">Scan callback delegate.</param>
        /// <param name="detectionCallbackEvt">Detection callback delegate.</param>
        /// <returns><c>true</c> if StartScan succeeds.</returns>
        public bool StartScan(SCAN_TYPE type, SCAN_SETTINGS settings,
            ScanCallbackEvent scanCallbackEvt, DetectionCallbackEvent detectionCallbackEvt)
        {
            Logger.Debug("Scan is starting...");

            // The public delegate types are wrapped in the interop delegate types, whose
            // parameters carry the marshalling attributes.
            var scanCallback = new SDKMethods.ScanCallback(scanCallbackEvt);
            var detectCallback = new SDKMethods.DetectionCallback(detectionCallbackEvt);
            if (!SDKMethods.StartScan(type, settings, scanCallback, detectCallback))
            {
                throw new SDKException(
                    $"StartScan failed. Type: {type}, " +
                    $"UploadEnabled: {settings.UploadEnabled}",
                    new Win32Exception(Marshal.GetLastWin32Error()));
            }

            return true;
        }

        /// <summary>
        /// Starts the scan with user-defined settings.
        /// </summary>
        /// <param name="pathList">Path list.</param>
        /// <param name="settings">Scan settings.</param>
        /// <param name="scanCallbackEvt">Scan callback delegate.</param>
        /// <param name="detectionCallbackEvt">Detection callback delegate.</param>
        /// <returns><c>true</c> if StartScan succeeds.</returns>
        public bool StartPathScan(
            string[] pathList,
            SCAN_SETTINGS settings,
            ScanCallbackEvent scanCallbackEvt,
            DetectionCallbackEvent detectionCallbackEvt)
        {
            // A null pathList throws here, in string.Join, before the native call.
            Logger.Debug($"Path scan is being started... Paths: {string.Join(" | ", pathList)}");

            var scanCallback = new SDKMethods.ScanCallback(scanCallbackEvt);
            var detectCallback = new SDKMethods.DetectionCallback(detectionCallbackEvt);
            // The count is passed on its own because native code receives only a pointer to the
            // array of string pointers.
            if (!SDKMethods.StartPathScan(pathList, pathList.Length, settings, scanCallback, detectCallback))
            {
                throw new SDKException(
                    $"StartScan failed. Type: {pathList}, " +
                    $"UploadEnabled: {settings.UploadEnabled}",
                    new Win32Exception(Marshal.GetLastWin32Error()));
            }

            return true;
        }

        /// <summary>
        /// Stops scan.
        /// </summary>
        public void StopScan()
        {
            Logger.Debug("Stopping scan...");

            SDKMethods.StopScan();
        }

        /// <summary>
        /// Cleans the detected threat.
        /// </summary>
        /// <param name="detectionId">Detection ID that needs to be cleaned.</param>
        /// <returns><c>clean_status</c> depending on how the threat was cleaned.</returns>
        public CLEAN_RESULT CleanThreat(uint detectionId)
        {
            Logger.Debug("Cleaning threat {0}...", detectionId);

            var result = SDKMethods.CleanThreat(detectionId);
            // Only CLEAN_FAILED is logged. CLEAN_REBOOT_REQUIRED is handed back to the caller as a
            // non-failure.
            if (result == CLEAN_RESULT.CLEAN_FAILED)
            {
                Logger.ErrorAndSend(
                    new SDKException("CleanThread failed."),
                    $"Failed to clean threat. " +
                    $"DetectionId: {detectionId}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Adds exclusion.
        /// </summary>
        /// <param name="detectionId">Detection ID that needs to be excluded.</param>
        /// <returns><c>true</c> if AddExclusion succeeds.</returns>
        public bool AddExclusion(uint detectionId)
        {
            Logger.Debug("Adding exclusion '{0}'...", detectionId);

            var result = true;

            if (!SDKMethods.AddExclusion(detectionId))
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("AddExclusion failed."),
                    $"Failed to add exclusion. " +
                    $"DetectionId: {detectionId}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Adds exclusion path.
        /// </summary>
        /// <param name="path">Detection path that needs to be excluded.</param>
        /// <returns><c>true</c> if AddExclusionPath succeeds.</returns>
        public bool AddExclusionPath(string path)
        {
            Logger.Debug("Adding exclusion path '{0}'...", path);

            var result = true;

            if (!SDKMethods.AddExclusionPath(path))
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("AddExclusionPath failed."),
                    $"Failed to add exclusion path. " +
                    $"Path: {path}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Removes exclusion path.
        /// </summary>
        /// <param name="path">Detection path that needs to be removed from excluded list.</param>
        /// <returns><c>true</c> if RemoveExclusionPath succeeds.</returns>
        public bool RemoveExclusionPath(string path)
        {
            Logger.Debug("Removing exclusion path '{0}'...", path);

            var result = true;

            if (!SDKMethods.RemoveExclusionPath(path))
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("RemoveExclusionPath failed."),
                    $"Failed to remove exclusion path. " +
                    $"Path: {path}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Lists exclusion.
        /// </summary>
        /// <returns>List of excluded items.</returns>
        public List<EXCLUSION_ITEM> GetExclusionList()
        {
            uint length = default;
            IntPtr ptr = IntPtr.Zero;
            var exclusionList = new List<EXCLUSION_ITEM>();

            // Two-call pattern. The first call, with a zero pointer, reports the item count in
            // length. The buffer is sized from that count, and the second call fills it.
            if (!SDKMethods.ListExclusions(ptr, ref length))
            {
                Logger.ErrorAndSend(
                    new SDKException("ListExclusions failed."),
                    $"Failed to list exclusions. " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            // EXCLUSION_ITEM is 520 UTF-16 chars, which is 1040 bytes. For a length of 3 this
            // allocates 3120 bytes.
            ptr = Marshal.AllocHGlobal(
                Marshal.SizeOf(typeof(EXCLUSION_ITEM)) * (int)length);
            // The base address is kept because ptr is advanced in the loop, and FreeHGlobal needs
            // the original pointer.
            var buffer = ptr;

            if (!SDKMethods.ListExclusions(ptr, ref length))
            {
                Logger.ErrorAndSend(
                    new SDKException("ListExclusions failed."),
                    $"Failed to list exclusions. " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
                length = 0;
            }

            // The loop uses the length written back by the second call, not the one from the
            // first.
            for (var i = 0; i < length; i++)
            {
                exclusionList.Add(
                    (EXCLUSION_ITEM)Marshal.PtrToStructure(
                        ptr, typeof(EXCLUSION_ITEM)));

                ptr += Marshal.SizeOf(typeof(EXCLUSION_ITEM));
            }

            Marshal.FreeHGlobal(buffer);

            return exclusionList;
        }

        /// <summary>
        /// Adds quarantine.
        /// </summary>
        /// <param name="detectionId">Detection ID that needs to be added to quarantine.</param>
        /// <returns><c>true</c> if AddQuarantine succeeds.</returns>
        public bool AddQuarantine(uint detectionId)
        {
            Logger.Debug("Adding an item with '{0}' to quarantine...", detectionId);

            var result = true;

            // The native call returns a CLEAN_RESULT. Only CLEAN_FAILED maps to false, so
            // CLEAN_REBOOT_REQUIRED counts as success.
            if (SDKMethods.AddQuarantine(detectionId) == CLEAN_RESULT.CLEAN_FAILED)
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("AddQuarantine failed."),
                    $"Failed to quarantine threat. " +
                    $"DetectionId: {detectionId}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Restores quarantined item.
        /// </summary>
        /// <param name="detectionId">Detection ID that needs to be restored from quarantine.</param>
        /// <returns><c>true</c> if RestoreQuarantine succeeds.</returns>
        public bool RestoreQuarantine(string detectionId)
        {
            Logger.Debug("Restoring quarantine item '{0}'...", detectionId);

            var result = true;

            // The native side receives this string through its Name parameter as UTF-16.
            if (!SDKMethods.RestoreQuarantine(detectionId))
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("RestoreQuarantine failed."),
                    $"Failed to restore quarantined threat. " +
                    $"DetectionId: {detectionId}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Deletes quarantined item.
        /// </summary>
        /// <param name="detectionId">Detection ID that needs to be deleted from quarantine.</param>
        /// <returns><c>true</c> if DeleteQuarantine succeeds.</returns>
        public bool DeleteQuarantine(string detectionId)
        {
            Logger.Debug("Deleting quarantine item '{0}'...", detectionId);

            var result = true;

            if (!SDKMethods.DeleteQuarantine(detectionId))
            {
                result = false;
                Logger.ErrorAndSend(
                    new SDKException("DeleteQuarantine failed."),
                    $"Failed to delete quarantined threat. " +
                    $"DetectionId: {detectionId}, " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return result;
        }

        /// <summary>
        /// Lists quarantine.
        /// </summary>
        /// <returns>List of quarantine items.</returns>
        public List<QUARANTINE_ITEM> GetQuarantineList()
        {
            uint length = default;
            IntPtr ptr = IntPtr.Zero;
            var quarantineList = new List<QUARANTINE_ITEM>();

            if (!SDKMethods.ListQuarantines(ptr, ref length))
            {
                Logger.ErrorAndSend(
                    new SDKException("ListQuarantines failed."),
                    $"Failed to list quarantine items. " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            // QUARANTINE_ITEM is (520 + 520 + 260) chars × 2 bytes + 4 bytes = 2604 bytes with
            // Pack = 1. Two items need 5208 bytes.
            ptr = Marshal.AllocHGlobal(
                Marshal.SizeOf(typeof(QUARANTINE_ITEM)) * (int)length);
            // The original address is kept for FreeHGlobal, because ptr moves through the loop.
            var buffer = ptr;

            if (!SDKMethods.ListQuarantines(ptr, ref length))
            {
                Logger.ErrorAndSend(
                    new SDKException("ListQuarantines failed."),
                    $"Failed to list quarantine items. " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
                length = 0;
            }

            // The count comes from the second call's write-back.
            for (var i = 0; i < length; i++)
            {
                quarantineList.Add(
                    (QUARANTINE_ITEM)Marshal.PtrToStructure(
                        ptr, typeof(QUARANTINE_ITEM)));

                ptr += Marshal.SizeOf(typeof(QUARANTINE_ITEM));
            }

            Marshal.FreeHGlobal(buffer);

            return quarantineList;
        }

        /// <summary>
        /// Gets quarantine item extra data.
        /// </summary>
        /// <param name="name">Quarantine item name.</param>
        /// <returns>Quarantine item extra data.</returns>
        public QUARANTINE_EXTRA GetQuarantineItemExtraData(string name)
        {
            // Starts as default, so on failure the struct comes back with null strings and zero
            // numbers.
            QUARANTINE_EXTRA item = default;
            if (!SDKMethods.GetQuarantineItemExtraData(name, ref item))
            {
                Logger.ErrorAndSend(
                    new SDKException("GetQuarantineItemExtraData failed."),
                    $"Failed to get quarantine item extra data. " +
                    $"ErrorCode: {new Win32Exception(Marshal.GetLastWin32Error())}");
            }

            return item;
        }

        // Avoids callback object from being deleted by garbage collection
        private static SDKMethods.DetectionCallback rtCallback;
        /// <summary>
        /// Static so the delegate lives as long as the process, matching the native pointer's
        /// lifetime.
        /// </summary>
        private static SDKMethods.ExceptionCallback exCallback;
        private static bool isInitialized = false;
        /// <summary>
        /// One lock guards both creating the singleton and Init.
        /// </summary>
        private static readonly object _lock = new object();
        private static SDKManager _sdkManager = null;

        /// <summary>
        /// Checks if real-time protection is enabled or disabled.
        /// </summary>
        /// <return>Returns values on if real-time protection is enabled or not.</return>
        public bool IsRealtimeEnabled()
        {
            return SDKMethods.IsRealTimeEnabled();
        }

        /// <summary>
        /// Enables real-time protection.
        /// </summary>
        /// <param name="rtEvent">Detection callback delegate.</param>
        /// <return>Returns values on if enabling real-time protection was successful or not.</return>
        public bool EnableRealtime(DetectionCallbackEvent rtEvent)
        {
            // Stored in a static field before the native call, so the delegate outlives this
            // method. Each enable replaces the previous callback.
            rtCallback = new SDKMethods.DetectionCallback(rtEvent);
            return SDKMethods.EnableRealTime(rtCallback);
        }

        /// <summary>
        /// Disables real-time protection.
        /// </summary>
        public void DisableRealtime()
        {
            SDKMethods.DisableRealTime();
        }

        /// <summary>
        /// Gets the last error code.
        /// </summary>
        /// <return>Returns the last error code.</return>
        public int GetLastErrorCode()
        {
            // Holds the code from the most recent P/Invoke on this thread that was declared with
            // SetLastError. It is meaningful only right after such a call on the same thread.
            return Marshal.GetLastWin32Error();
        }
    }
}
