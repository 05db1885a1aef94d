/*
 * Support request payload serialized to JSON with short keys: contact details, message and
 * attachment name, product and license state, feature flags and post-scan feedback answers.
 */
using Newtonsoft.Json;

namespace TORRAREL.Domain.Models
{
    public class SupportModel
    {
        [JsonProperty("e")]
        public string Email { get; set; }
        [JsonProperty("un")]
        public string Name { get; set; }
        [JsonProperty("up")]
        public string Phone { get; set;  }
        [JsonProperty("afn")]
        public string AttachedFileName { get; set; }
        [JsonProperty("m")]
        public string Message { get; set; }
        [JsonProperty("isc")]
        public bool IncludeScanReport { get; set; }
        [JsonProperty("pn")]
        public string ProductName { get; set; }
        [JsonProperty("vs")]
        public string VersionString { get; set; }
        [JsonProperty("pi")]
        public int PartnerId { get; set; }
        [JsonProperty("ii")]
        public bool IsInstalled { get; set; }
        [JsonProperty("il")]
        public bool IsLicensed { get; set; }
        [JsonProperty("lic")]
        public string LicenseKey { get; set; }
        /// <summary>
        /// A plain string here, whereas LicenseInfo keeps its status as an enum.
        /// </summary>
        [JsonProperty("ls")]
        public string LicenseStatus { get; set; }
        /// <summary>
        /// A plain int, unlike ClientData.Remaining, so an absent value is 0.
        /// </summary>
        [JsonProperty("rem")]
        public int Remaining { get; set; }
        [JsonProperty("os")]
        public string OperationSystem { get; set; }
        [JsonProperty("isrt")]
        public bool IsRealTimeActivated { get; set; }         
        [JsonProperty("isbc")]
        public bool IsBrowserCleanupActivated { get; set; }
        /// <summary>
        /// Nullable, so null is written as JSON null, distinct from false.
        /// </summary>
        [JsonProperty("iups")]
        public bool? IsUserProblemSolved { get; set; }
        [JsonProperty("ipsf")]
        public bool IsPostScanFeedback { get; set; }
        [JsonProperty("ai")]
        public bool AnyDetection { get; set; }
    }
}
