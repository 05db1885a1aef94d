/*
 * Declares the native entry points of WAMSDK.dll as stdcall P/Invoke methods and mirrors the
 * library's enums and structs, so values cross the boundary byte for byte. Managed callers invoke
 * the extern methods directly, and the native side reports progress, detections and errors back
 * through the three delegate types, which the marshaler turns into function pointers. The structs
 * use sequential layout with Pack = 1 and UTF-16 strings, so field order and sizes are part of the
 * native contract. A delegate handed to native code that keeps it after the call must stay
 * referenced by the caller, or the garbage collector can reclaim it.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS1591

namespace TORRAREL.SDK
{
    /// <summary>
    /// Apart from the library name, every member is a static extern or a delegate type. Being
    /// internal, the raw entry points are reachable only inside this assembly.
    /// </summary>
    internal class SDKMethods
    {
        /// <summary>
        /// The library is located by the normal DLL search when the first of these methods runs. A
        /// missing library or entry point throws DllNotFoundException or
        /// EntryPointNotFoundException at that call, not at startup.
        /// </summary>
        private const string DLL_NAME = "WAMSDK.dll";

        /// <summary>
        /// With no MarshalAs on the return, bool marshals as a 4-byte Win32 BOOL, so any nonzero
        /// native value reads as true; this holds for every bool-returning entry here.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "InstallSDK", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern bool InstallSDK();

        [DllImport(DLL_NAME, EntryPoint = "UninstallSDK", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern void UninstallSDK();

        /// <summary>
        /// SetLastError = true makes the runtime capture the native error code right after the
        /// call, and that code is what Marshal.GetLastWin32Error returns afterwards.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "InitSDK", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern bool InitSDK();

        [DllImport(DLL_NAME, EntryPoint = "IsInitialized", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern bool IsInitialized();

        [DllImport(DLL_NAME, EntryPoint = "DestroySDK", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern void DestroySDK();

        /// <summary>
        /// Returns the 8-byte VERSIONS struct by value, so its two UInt32 fields must match the
        /// native return type exactly.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "GetSDKVersion", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern VERSIONS GetSDKVersion();

        /// <summary>
        /// The command line goes out as a NUL-terminated UTF-16 copy that exists only for the
        /// duration of the call.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "RunAsUser", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern bool RunAsUser(
            [MarshalAs(UnmanagedType.LPWStr)] string commandLine);

        /// <summary>
        /// The delegate becomes a function pointer the native side can call later, so the caller
        /// must keep the delegate instance alive for as long as the handler stays registered.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "SetSDKExceptionHandler", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern void SetSDKExceptionHandler(
            ExceptionCallback Callback);

        /// <summary>
        /// Passing by ref sends a pointer to a marshaled copy, which is copied back afterwards. The
        /// LPWStr fields inside are allocated as native strings that are valid only until the call
        /// returns.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "SetSDKSettings", SetLastError = true,
        CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetSDKSettings(
            ref SDK_SETTINGS settings);

        /// <summary>
        /// With SetLastError false, the runtime does not capture the native error code after this
        /// call. If the native scan invokes the callbacks after StartScan returns, both delegates
        /// must stay reachable until it finishes.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "StartScan", SetLastError = false,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool StartScan(
            SCAN_TYPE Type, SCAN_SETTINGS Settings,
            ScanCallback CallbackScan, DetectionCallback CallbackDetection);

        /// <summary>
        /// The string array is marshaled as an array of pointers to UTF-16 strings. The native side
        /// receives only that pointer, so nPath carries the element count; for example, three paths
        /// give nPath = 3.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "StartPathScan", SetLastError = false,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool StartPathScan(
            string[] Path, int nPath, SCAN_SETTINGS Settings,
            ScanCallback CallbackScan, DetectionCallback CallbackDetection);

        [DllImport(DLL_NAME, EntryPoint = "StopScan", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern void StopScan();

        /// <summary>
        /// The result arrives as a 4-byte integer and is read as the enum without a range check, so
        /// a native value outside 0 to 2 comes through as an unnamed enum value.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "CleanThreat", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern CLEAN_RESULT CleanThreat(
            [MarshalAs(UnmanagedType.U4)] uint DetectionId);

        [DllImport(DLL_NAME, EntryPoint = "AddExclusion", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool AddExclusion(
            [MarshalAs(UnmanagedType.U4)] uint DetectionId);

        [DllImport(DLL_NAME, EntryPoint = "AddExclusionPath", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool AddExclusionPath(
            [MarshalAs(UnmanagedType.LPWStr)] string Path);

        [DllImport(DLL_NAME, EntryPoint = "RemoveExclusionPath", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool RemoveExclusionPath(
            [MarshalAs(UnmanagedType.LPWStr)] string Path);

        /// <summary>
        /// length is in and out. SDKManager first calls this with IntPtr.Zero to read the count,
        /// then passes a buffer of length × 1040 bytes and walks it one EXCLUSION_ITEM at a time.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "ListExclusions", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool ListExclusions(
            IntPtr ptr, ref UInt32 length);

        /// <summary>
        /// SDKManager treats only CLEAN_FAILED as a failure here, so CLEAN_REBOOT_REQUIRED counts
        /// as success.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "AddQuarantine", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern CLEAN_RESULT AddQuarantine(
            [MarshalAs(UnmanagedType.U4)] uint DetectionId);

        [DllImport(DLL_NAME, EntryPoint = "RestoreQuarantine", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool RestoreQuarantine(
            [MarshalAs(UnmanagedType.LPWStr)] string Name);

        [DllImport(DLL_NAME, EntryPoint = "DeleteQuarantine", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool DeleteQuarantine(
            [MarshalAs(UnmanagedType.LPWStr)] string Name);

        /// <summary>
        /// Uses the same two-call pattern as ListExclusions, with a stride of 2604 bytes per
        /// QUARANTINE_ITEM; for example, 3 items need a 7812-byte buffer.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "ListQuarantines", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool ListQuarantines(
            IntPtr ptr, ref UInt32 length);

        /// <summary>
        /// name has no MarshalAs, so CharSet.Auto sends it as UTF-16 on Windows. The ref struct is
        /// copied out and back, so what the native side writes into its fixed buffers reaches the
        /// managed fields.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "GetQuarantineItemExtraData", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GetQuarantineItemExtraData(
            string name, ref QUARANTINE_EXTRA extraData);

        [DllImport(DLL_NAME, EntryPoint = "IsRealTimeEnabled", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool IsRealTimeEnabled();

        /// <summary>
        /// The callback can fire long after this call returns, so the delegate must be held in a
        /// field rather than a local.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "EnableRealTime", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool EnableRealTime(DetectionCallback Callback);

        [DllImport(DLL_NAME, EntryPoint = "DisableRealTime", SetLastError = true,
        CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        internal static extern void DisableRealTime();

        /// <summary>
        /// Parameter order and types must match the native function-pointer signature. LPWStr
        /// arguments are copied into managed strings on entry, so handlers can keep them after
        /// returning.
        /// </summary>
        internal delegate void DetectionCallback(
            [MarshalAs(UnmanagedType.U4)] UInt32 Id,
            [MarshalAs(UnmanagedType.LPWStr)] string Path,
            [MarshalAs(UnmanagedType.U4)] UInt32 FileType,
            [MarshalAs(UnmanagedType.LPWStr)] string MD5,
            [MarshalAs(UnmanagedType.LPWStr)] string Detection,
            [MarshalAs(UnmanagedType.U4)] UInt32 DetectionType);

        internal delegate void ExceptionCallback(
            [MarshalAs(UnmanagedType.LPWStr)] string message);

        /// <summary>
        /// Percentage is a 4-byte float passed without a MarshalAs attribute. The nine parameters
        /// must keep exactly this order, because the native side pushes them by position.
        /// </summary>
        internal delegate void ScanCallback(
            [MarshalAs(UnmanagedType.U4)] UInt32 Status,
            [MarshalAs(UnmanagedType.LPWStr)] string Path,
            [MarshalAs(UnmanagedType.U4)] UInt32 TotalCount,
            [MarshalAs(UnmanagedType.U4)] UInt32 ScannedCount,
            float Percentage,
            [MarshalAs(UnmanagedType.U4)] UInt32 CleanCount,
            [MarshalAs(UnmanagedType.U4)] UInt32 MalwareCount,
            [MarshalAs(UnmanagedType.U4)] UInt32 StartTime,
            [MarshalAs(UnmanagedType.U4)] UInt32 Duration);
    }

    /// <summary>
    /// Status of a scan.
    /// </summary>
    public enum SCAN_STATUS
    {
        /// <summary>
        /// Each member has an explicit number, so reordering or adding members does not change
        /// values already exchanged as integers.
        /// </summary>
        SCAN_NOT_STARTED = 0,
        SCAN_ENUMERATING = 1,
        SCAN_SCANNING = 2,
        SCAN_FINISHED = 3,
        SCAN_STOPPED = 4,
        SCAN_FAILED = 5
    }

    /// <summary>
    /// File type.
    /// </summary>
    public enum FILE_TYPE
    {
        FILE_CLEAN = 0,
        FILE_MALWARE = 1,
        FILE_SUSPICIOUS = 2,
        FILE_INFECTED = 3,
        FILE_FAILED = 4
    }

    /// <summary>
    /// Detection source.
    /// </summary>
    public enum DETECTION_SOURCE
    {
        DETECTION_BROWSER = 0,
        DETECTION_HEUR = 1,
        DETECTION_FILE = 2,
        DETECTION_APP_BLOCK = 3
    }

    /// <summary>
    /// The operation result.
    /// </summary>
    public enum CLEAN_RESULT
    {
        /// <summary>
        /// CLEAN_FAILED is the only value SDKManager checks when deciding that an operation failed.
        /// </summary>
        CLEAN_SUCCESS = 0,
        CLEAN_REBOOT_REQUIRED = 1,
        CLEAN_FAILED = 2
    }

    /// <summary>
    /// Quarantine item.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QUARANTINE_ITEM
    {
        /// <summary>
        /// SizeConst counts characters, not bytes, so this field takes 520 × 2 = 1040 bytes inline,
        /// and a longer string is cut to 519 characters plus a NUL. The whole struct is 1040 + 1040
        /// + 520 + 4 = 2604 bytes with no padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string Name;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string Path;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string Detection;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 DateTime;
    }

    /// <summary>
    /// Quarantine item extra data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QUARANTINE_EXTRA
    {
        /// <summary>
        /// The fields add up to 520 + 1040 + 4 + 4 + 4 = 1572 bytes, which must equal the native
        /// struct that GetQuarantineItemExtraData fills in place.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string MD5;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string Publisher;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Size;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Source;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 FileType;
    }

    /// <summary>
    /// The I1 marshaling keeps each bool at one byte, making the struct 2 bytes; as default BOOLs
    /// they would take 4 bytes each and shift the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SCAN_SETTINGS
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool UploadEnabled;

        [MarshalAs(UnmanagedType.I1)]
        public bool LowPriorityEnabled;
    }

    /// <summary>
    /// Exclusion item.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct EXCLUSION_ITEM
    {
        /// <summary>
        /// A single 520-character UTF-16 buffer of 1040 bytes, which is the stride SDKManager uses
        /// when reading the exclusion list.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string Path;
    }

    /// <summary>
    /// Endpoints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ENDPOINTS
    {
        /// <summary>
        /// These fields are pointers, not inline buffers, so on 64-bit the struct is 3 × 8 = 24
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string HashURL;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string FileURL;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string FPReportURL;
    }

    /// <summary>
    /// Network settings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NETWORK_SETTINGS
    {
        /// <summary>
        /// Pack = 1 inserts no padding between the 4-byte fields and the pointer fields, so on
        /// 64-bit the struct is 12 + 8 + 4 + 8 + 8 = 40 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 MaxFileScanSize;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 MaxHashPerRequest;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 MaxConcurrentUpload;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string ProxyServer;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 ProxyPort;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string ProxyUserName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string ProxyPassword;
    }

    /// <summary>
    /// Scan type.
    /// </summary>
    public enum SCAN_TYPE
    {
        /// <summary>
        /// StartScan passes this as its integer value, so these numbers must match the native ones.
        /// </summary>
        FULL_SCAN = 0,
        SMART_SCAN = 1,
        CUSTOM_SCAN = 2,
        REALTIME_SCAN = 3
    }

    /// <summary>
    /// SDK settings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SDK_SETTINGS
    {
        /// <summary>
        /// Both structs are embedded inline rather than by pointer, giving 24 + 40 = 64 bytes on
        /// 64-bit.
        /// </summary>
        public ENDPOINTS Endpoints;

        public NETWORK_SETTINGS Network;
    }

    /// <summary>
    /// SDK versions. Returned by value, so the struct stays blittable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VERSIONS
    {
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 SDKVersion;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 EngineVersion;
    }

}

#pragma warning restore CS1591
