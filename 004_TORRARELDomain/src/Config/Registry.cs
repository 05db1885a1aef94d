using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Exceptions;

namespace TORRAREL.Domain.Config
{
    /// <summary>
    /// Settings kept in the registry: App under HKLM\SOFTWARE\{brand's DefaultDirName} (groups as
    /// sub keys, SAC, DebugMode and ShellScanPath at its root), SDK under HKLM\SOFTWARE\WAMSDK.
    /// A value set is held until <see cref="Save"/> writes it; a value not set is read from the
    /// registry. SDK values never go through RebrandManager, which reads SDK.PartnerId itself.
    /// </summary>
    public static class Registry
    {
        private const string SDK_KEY = @"SOFTWARE\WAMSDK";

        private static readonly object _lock = new object();

        /// <summary>
        /// Key path -> value name -> value waiting for Save; null deletes the value.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, object>> _pending = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// Writes every value set since the last Save.
        /// </summary>
        public static void Save()
        {
            lock (_lock)
            {
                foreach (var key in _pending)
                {
                    using (var registryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key.Key))
                    {
                        foreach (var value in key.Value)
                        {
                            if (value.Value == null)
                                registryKey.DeleteValue(value.Key, false);
                            else if (value.Value is bool flag)
                                registryKey.SetValue(value.Key, flag ? 1 : 0, RegistryValueKind.DWord);
                            else if (value.Value is int[] numbers)
                                registryKey.SetValue(value.Key, numbers.Select(n => n.ToString(CultureInfo.InvariantCulture)).ToArray(), RegistryValueKind.MultiString);
                            else if (value.Value is long ticks)
                                registryKey.SetValue(value.Key, ticks, RegistryValueKind.QWord);
                            else if (value.Value is int number)
                                registryKey.SetValue(value.Key, number, RegistryValueKind.DWord);
                            else
                                registryKey.SetValue(value.Key, value.Value.ToString(), RegistryValueKind.String);
                        }
                    }
                }

                _pending.Clear();
            }
        }

        private static string AppKey(string group) =>
            @"SOFTWARE\" + RebrandManager.BrandInfo.DefaultDirName + (group == null ? string.Empty : @"\" + group);

        private static void Set(string keyPath, string name, object value)
        {
            lock (_lock)
            {
                if (!_pending.TryGetValue(keyPath, out var values))
                    _pending[keyPath] = values = new Dictionary<string, object>();

                values[name] = value;
            }
        }

        /// <summary>
        /// A missing value gives default(T): null, 0 or false.
        /// </summary>
        private static T Get<T>(string keyPath, string name)
        {
            object value = null;

            lock (_lock)
            {
                if (_pending.TryGetValue(keyPath, out var values) && values.TryGetValue(name, out value))
                    return (T)value;

                using (var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
                    value = registryKey?.GetValue(name);
            }

            if (value == null)
                return default(T);

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

            if (type == typeof(int[]))
                return (T)(object)((string[])value).Select(n => int.Parse(n, CultureInfo.InvariantCulture)).ToArray();

            if (type == typeof(bool))
                return (T)(object)(Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0);

            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Program settings, under the brand's key.
        /// </summary>
        public static class App
        {
            public static string SAC { get => Get<string>(AppKey(null), "SAC"); set => Set(AppKey(null), "SAC", value); }

            public static bool DebugMode { get => Get<bool>(AppKey(null), "DebugMode"); set => Set(AppKey(null), "DebugMode", value); }

            /// <summary>
            /// Path handed over by a second instance started with /SCAN.
            /// </summary>
            public static string ShellScanPath { get => Get<string>(AppKey(null), "ShellScanPath"); set => Set(AppKey(null), "ShellScanPath", value); }

            /// <summary>
            /// Cloud addresses and limits, as the config server sends them.
            /// </summary>
            public static class Cloud
            {
                public static string ConfigURL { get => Get<string>(AppKey("Cloud"), "ConfigURL"); set => Set(AppKey("Cloud"), "ConfigURL", value); }
                public static string FrontEndBaseURL { get => Get<string>(AppKey("Cloud"), "FrontEndBaseURL"); set => Set(AppKey("Cloud"), "FrontEndBaseURL", value); }
                public static string FileUploadURL { get => Get<string>(AppKey("Cloud"), "FileUploadURL"); set => Set(AppKey("Cloud"), "FileUploadURL", value); }
                public static string FalsePositiveBaseURL { get => Get<string>(AppKey("Cloud"), "FalsePositiveBaseURL"); set => Set(AppKey("Cloud"), "FalsePositiveBaseURL", value); }
                public static string LicenceManagerURL { get => Get<string>(AppKey("Cloud"), "LicenceManagerURL"); set => Set(AppKey("Cloud"), "LicenceManagerURL", value); }
                public static int MaxHashRequestPerConsumer { get => Get<int>(AppKey("Cloud"), "MaxHashRequestPerConsumer"); set => Set(AppKey("Cloud"), "MaxHashRequestPerConsumer", value); }
                public static string MaxFileSizeLimit { get => Get<string>(AppKey("Cloud"), "MaxFileSizeLimit"); set => Set(AppKey("Cloud"), "MaxFileSizeLimit", value); }
                public static int MaxConcurrentUpload { get => Get<int>(AppKey("Cloud"), "MaxConcurrentUpload"); set => Set(AppKey("Cloud"), "MaxConcurrentUpload", value); }
                public static string GenericStatsURL { get => Get<string>(AppKey("Cloud"), "GenericStatsURL"); set => Set(AppKey("Cloud"), "GenericStatsURL", value); }
                public static bool IsAllowedErrorReport { get => Get<bool>(AppKey("Cloud"), "IsAllowedErrorReport"); set => Set(AppKey("Cloud"), "IsAllowedErrorReport", value); }
                public static string ErrorReportURL { get => Get<string>(AppKey("Cloud"), "ErrorReportURL"); set => Set(AppKey("Cloud"), "ErrorReportURL", value); }
                public static int? ConfigPullInterval { get => Get<int?>(AppKey("Cloud"), "ConfigPullInterval"); set => Set(AppKey("Cloud"), "ConfigPullInterval", value); }
                public static string ConnectionCheckURL { get => Get<string>(AppKey("Cloud"), "ConnectionCheckURL"); set => Set(AppKey("Cloud"), "ConnectionCheckURL", value); }
                public static int DefaultTrialPeriod { get => Get<int>(AppKey("Cloud"), "DefaultTrialPeriod"); set => Set(AppKey("Cloud"), "DefaultTrialPeriod", value); }
                public static string SupportURL { get => Get<string>(AppKey("Cloud"), "SupportURL"); set => Set(AppKey("Cloud"), "SupportURL", value); }
                public static string UpdateServerBaseUrl { get => Get<string>(AppKey("Cloud"), "UpdateServerBaseUrl"); set => Set(AppKey("Cloud"), "UpdateServerBaseUrl", value); }
            }

            /// <summary>
            /// The licence as last reported, and the check intervals from the config server.
            /// </summary>
            public static class License
            {
                public static string Key { get => Get<string>(AppKey("License"), "Key"); set => Set(AppKey("License"), "Key", value); }
                public static bool IsTrial { get => Get<bool>(AppKey("License"), "IsTrial"); set => Set(AppKey("License"), "IsTrial", value); }
                public static int? RemainingDays { get => Get<int?>(AppKey("License"), "RemainingDays"); set => Set(AppKey("License"), "RemainingDays", value); }
                public static long? ExpirationDateTicks { get => Get<long?>(AppKey("License"), "ExpirationDateTicks"); set => Set(AppKey("License"), "ExpirationDateTicks", value); }
                public static int Type { get => Get<int>(AppKey("License"), "Type"); set => Set(AppKey("License"), "Type", value); }
                public static int? LicenseCheckInterval { get => Get<int?>(AppKey("License"), "LicenseCheckInterval"); set => Set(AppKey("License"), "LicenseCheckInterval", value); }
                public static int? LicenseCheckIntervalOnBuy { get => Get<int?>(AppKey("License"), "LicenseCheckIntervalOnBuy"); set => Set(AppKey("License"), "LicenseCheckIntervalOnBuy", value); }
                public static int[] LicenseRemainingIntervals { get => Get<int[]>(AppKey("License"), "LicenseRemainingIntervals"); set => Set(AppKey("License"), "LicenseRemainingIntervals", value); }
            }

            /// <summary>
            /// The latest version the config server announced.
            /// </summary>
            public static class Update
            {
                public static bool Forced { get => Get<bool>(AppKey("Update"), "Forced"); set => Set(AppKey("Update"), "Forced", value); }
                public static string LatestVersion { get => Get<string>(AppKey("Update"), "LatestVersion"); set => Set(AppKey("Update"), "LatestVersion", value); }
                public static string SetupUrl { get => Get<string>(AppKey("Update"), "SetupUrl"); set => Set(AppKey("Update"), "SetupUrl", value); }
                public static string SetupToken { get => Get<string>(AppKey("Update"), "SetupToken"); set => Set(AppKey("Update"), "SetupToken", value); }
                public static string Params { get => Get<string>(AppKey("Update"), "Params"); set => Set(AppKey("Update"), "Params", value); }
            }

            /// <summary>
            /// User choices; Theme true is dark mode, ScanAction holds the ScanAction number.
            /// </summary>
            public static class Settings
            {
                public static bool Theme { get => Get<bool>(AppKey("Settings"), "Theme"); set => Set(AppKey("Settings"), "Theme", value); }
                public static string ActiveLanguage { get => Get<string>(AppKey("Settings"), "ActiveLanguage"); set => Set(AppKey("Settings"), "ActiveLanguage", value); }
                public static int ScanAction { get => Get<int>(AppKey("Settings"), "ScanAction"); set => Set(AppKey("Settings"), "ScanAction", value); }
                public static bool AutoUpload { get => Get<bool>(AppKey("Settings"), "AutoUpload"); set => Set(AppKey("Settings"), "AutoUpload", value); }
                /// <summary>
                /// The main window's general and scan settings; null until the user first sets one.
                /// </summary>
                public static bool? TrayNotifications { get => Get<bool?>(AppKey("Settings"), "TrayNotifications"); set => Set(AppKey("Settings"), "TrayNotifications", value); }
                public static bool? DisplayPromos { get => Get<bool?>(AppKey("Settings"), "DisplayPromos"); set => Set(AppKey("Settings"), "DisplayPromos", value); }
                public static bool? AutoLaunch { get => Get<bool?>(AppKey("Settings"), "AutoLaunch"); set => Set(AppKey("Settings"), "AutoLaunch", value); }
                public static bool? ScanAtStartup { get => Get<bool?>(AppKey("Settings"), "ScanAtStartup"); set => Set(AppKey("Settings"), "ScanAtStartup", value); }
            }

            public static class Proxy
            {
                public static string UserName { get => Get<string>(AppKey("Proxy"), "UserName"); set => Set(AppKey("Proxy"), "UserName", value); }
                public static string Password { get => Get<string>(AppKey("Proxy"), "Password"); set => Set(AppKey("Proxy"), "Password", value); }
            }

            public static class User
            {
                public static string Email { get => Get<string>(AppKey("User"), "Email"); set => Set(AppKey("User"), "Email", value); }
            }
        }

        /// <summary>
        /// Engine values, written by its setup under HKLM\SOFTWARE\WAMSDK.
        /// </summary>
        public static class SDK
        {
            public static int PartnerId => Get<int>(SDK_KEY, "PartnerId");

            public static int ProductId => Get<int>(SDK_KEY, "ProductId");

            /// <summary>
            /// The client's unique id; throws <see cref="MissingCUIDException"/> when it is missing.
            /// </summary>
            public static string CUID
            {
                get
                {
                    var cuid = Get<string>(SDK_KEY, "CUID");

                    if (string.IsNullOrEmpty(cuid))
                        throw new MissingCUIDException();

                    return cuid;
                }
            }

            public static bool IsPremium => Get<bool>(SDK_KEY, "IsPremium");

            public static bool IsBeta => Get<bool>(SDK_KEY, "IsBeta");
        }
    }
}
