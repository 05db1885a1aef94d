/*
 * Loads a native SDK library from a given path and calls its exports through delegates resolved on
 * demand, turning each call into a MaintenanceStepResult rather than an exception. Install and
 * uninstall report native failures, while the hash, version and initialization checks report
 * verification failures. A successful InitSDK sets a flag that makes Dispose call DestroySDK, and
 * the module is freed on Dispose only if that was requested at construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TORRAREL.Maint
{
    sealed class NativeSdkAdapter : IDisposable
    {
        /// <summary>
        /// LOAD_WITH_ALTERED_SEARCH_PATH: for an absolute path, the library's dependencies are
        /// searched starting from its own directory.
        /// </summary>
        const uint LoadWithAlteredSearchPath = 0x00000008;
        /// <summary>
        /// Nonzero after construction; reset to zero only when Dispose unloads the library.
        /// </summary>
        IntPtr module;
        readonly bool unloadOnDispose;
        /// <summary>
        /// True only after InitSDK returned true; a later call that returns false clears it.
        /// </summary>
        bool initialized;

        /// <summary>
        /// Leaves the library loaded after Dispose.
        /// </summary>
        public NativeSdkAdapter(string sdkPath) : this(sdkPath, false) { }

        public NativeSdkAdapter(string sdkPath, bool unloadOnDispose)
        {
            this.unloadOnDispose = unloadOnDispose;
            module = LoadLibraryEx(sdkPath, IntPtr.Zero, LoadWithAlteredSearchPath);
            if (module == IntPtr.Zero)
            {
                // Load failure throws from the constructor rather than returning a failure step;
                // the error code is available because the import declares SetLastError.
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Unable to load SDK: " + sdkPath);
            }
        }

        public MaintenanceStepResult Uninstall()
        {
            try
            {
                // UninstallSDK returns nothing, so returning without an exception counts as
                // success; a missing export throws EntryPointNotFoundException and becomes a
                // native failure.
                GetDelegate<UninstallSdkDelegate>("UninstallSDK")();
                return MaintenanceStepResult.Success("Native UninstallSDK returned.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("UninstallSDK failed: " + exception.Message);
            }
        }

        public MaintenanceStepResult Install()
        {
            try
            {
                return GetDelegate<BooleanSdkDelegate>("InstallSDK")()
                    ? MaintenanceStepResult.Success("Native InstallSDK returned success.")
                    : MaintenanceStepResult.NativeFailure("InstallSDK returned false; Win32 error " + Marshal.GetLastWin32Error() + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.NativeFailure("InstallSDK failed: " + exception.Message);
            }
        }

        public MaintenanceStepResult GetDriverSha256(out string driverHash)
        {
            driverHash = null;
            try
            {
                IntPtr pointer = GetDelegate<StringSdkDelegate>("GetDriverSHA256")();
                driverHash = pointer == IntPtr.Zero ? null : Marshal.PtrToStringUni(pointer);
                // Accepts exactly 64 hex digits in either case, the length of a hex SHA-256
                // digest; a 63-character value or one with a non-hex character fails verification.
                return !string.IsNullOrWhiteSpace(driverHash) && Regex.IsMatch(driverHash, "^[0-9a-fA-F]{64}$")
                    ? MaintenanceStepResult.Success("GetDriverSHA256 returned " + driverHash + ".")
                    : MaintenanceStepResult.VerificationFailure("GetDriverSHA256 returned an invalid value.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure("GetDriverSHA256 failed: " + exception.Message);
            }
        }

        public MaintenanceStepResult GetDriverVersion(out string driverVersion)
        {
            driverVersion = null;
            try
            {
                IntPtr pointer = GetDelegate<StringSdkDelegate>("GetDriverVersion")();
                driverVersion = pointer == IntPtr.Zero ? null : Marshal.PtrToStringUni(pointer);
                // Only blankness is checked; any non-empty version text passes.
                return string.IsNullOrWhiteSpace(driverVersion)
                    ? MaintenanceStepResult.VerificationFailure("GetDriverVersion returned an invalid value.")
                    : MaintenanceStepResult.Success("GetDriverVersion returned " + driverVersion + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure("GetDriverVersion is unavailable: " + exception.Message);
            }
        }

        public MaintenanceStepResult VerifyInitializedAndProtected()
        {
            try
            {
                // The flag is stored before anything else is checked, so Dispose calls DestroySDK
                // even when the real-time query afterwards fails or returns false.
                initialized = GetDelegate<BooleanSdkDelegate>("InitSDK")();
                if (!initialized) return MaintenanceStepResult.VerificationFailure("InitSDK returned false; Win32 error " + Marshal.GetLastWin32Error() + ".");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure("InitSDK invocation failed: " + exception.Message);
            }
            try
            {
                return GetDelegate<BooleanSdkDelegate>("IsRealTimeEnabled")()
                    ? MaintenanceStepResult.Success("SDK initialized and real-time protection is enabled.")
                    : MaintenanceStepResult.VerificationFailure("SDK initialized but real-time protection is not enabled.");
            }
            catch (Exception exception)
            {
                return MaintenanceStepResult.VerificationFailure("IsRealTimeEnabled invocation failed: " + exception.Message);
            }
        }

        public void Dispose()
        {
            // DestroySDK errors are swallowed so that Dispose does not throw.
            if (initialized)
            {
                try { GetDelegate<DestroySdkDelegate>("DestroySDK")(); }
                catch { }
            }
            if (unloadOnDispose && module != IntPtr.Zero) { FreeLibrary(module); module = IntPtr.Zero; }
        }

        /// <summary>
        /// Resolves the export on every call; a missing name throws, which each public method
        /// converts into a failure result.
        /// </summary>
        T GetDelegate<T>(string exportName) where T : class
        {
            IntPtr function = GetProcAddress(module, exportName);
            if (function == IntPtr.Zero) throw new EntryPointNotFoundException(exportName);
            return Marshal.GetDelegateForFunctionPointer(function, typeof(T)) as T;
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error, read after a false return, report the error
        /// the export set.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError=true)] delegate bool BooleanSdkDelegate();
        [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError=true)] delegate void DestroySdkDelegate();
        [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError=true)] delegate IntPtr StringSdkDelegate();
        [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError=true)] delegate void UninstallSdkDelegate();
        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Unicode, EntryPoint="LoadLibraryEx")] static extern IntPtr LoadLibraryEx(string fileName, IntPtr fileHandle, uint flags);
        [DllImport("kernel32.dll", SetLastError=true, CharSet=CharSet.Ansi, EntryPoint="GetProcAddress")] static extern IntPtr GetProcAddress(IntPtr module, string procedureName);
        [DllImport("kernel32.dll", SetLastError=true, EntryPoint="FreeLibrary")] static extern bool FreeLibrary(IntPtr module);
    }
}
