/*
 * Defines the configuration tree, ConfigModel with Cloud, License and Update sections, read from
 * and written to JSON under short keys.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;

namespace TORRAREL.Domain.Models
{
    /// <summary>
    /// Tells the .NET settings provider to store this object as a single string.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.String)]
    public class ConfigModel
    {
        /// <summary>
        /// Creates Cloud and License only; Update stays null until it is set or deserialized from a
        /// "u" key.
        /// </summary>
        public ConfigModel()
        {
            Cloud = new Cloud();
            License = new License();
        }

        [JsonProperty("c")]
        public Cloud Cloud { get; set; }
        [JsonProperty("l")]
        public License License { get; set; }
        [JsonProperty("u")]
        public Update Update { get; set; }
    }

    public class Cloud
    {
        [JsonProperty("su")]
        public string ConfigURL { get; set; }
        [JsonProperty("feu")]
        public string FrontEndBaseURL { get; set; }
        [JsonProperty("fuu")]
        public string FileUploadURL { get; set; }
        [JsonProperty("fpu")]
        public string FalsePositiveBaseURL { get; set; }
        [JsonProperty("lmu")]
        public string LicenceManagerURL { get; set; }
        [JsonProperty("mhrpc")]
        public int MaxHashRequestPerConsumer { get; set; }
        /// <summary>
        /// Kept as a string, not a number, so any consumer must parse it.
        /// </summary>
        [JsonProperty("msl")]
        public string MaxFileSizeLimit { get; set; }
        [JsonProperty("mcu")]
        public int MaxConcurrentUpload { get; set; }
        [JsonProperty("stats")]
        public string GenericStatsURL { get; set; }
        [JsonProperty("er")]
        public bool IsAllowedErrorReport { get; set; }
        [JsonProperty("eru")]
        public string ErrorReportURL { get; set; }
        [JsonProperty("si")]
        public int ConfigPullInterval { get; set; }
        [JsonProperty("ccu")]
        public string ConnectionCheckURL { get; set; }
        [JsonProperty("dtp")]
        public int DefaultTrialPeriod { get; set; }
        [JsonProperty("fbu")]
        public string SupportURL { get; set; }
        [JsonProperty("usbu")]
        public string UpdateServerBaseURL { get; set; }
        [JsonProperty("dm")]
        public bool DebugMode { get; set; }
    }

    public class License
    {
        [JsonProperty("lci")]
        public int LicenseCheckInterval { get; set; }
        [JsonProperty("lci_buy")]
        public int LicenseCheckIntervalOnBuy { get; set; }
        /// <summary>
        /// Null when the "lcri" key is absent.
        /// </summary>
        [JsonProperty("lcri")]
        public int[] LicenseRemainingIntervals { get; set; }
    }

    public class Update
    {
        [JsonProperty("fUp")]
        public bool Forced { get; set; }
        [JsonProperty("lVer")]
        public string LatestVersion { get; set; }
        [JsonProperty("sUrl")]
        public string SetupUrl { get; set; }
        [JsonProperty("sTk")]
        public string SetupToken { get; set; }
        [JsonProperty("iPrm")]
        public string Params { get; set; }
    }
}
