using Newtonsoft.Json;
using System;
using TORRAREL.Domain.License;

namespace TORRAREL.Domain.Models
{
    /// <summary>
    /// Licence server response, mapped by its short keys.
    /// </summary>
    public class LicenseInfo
    {
        [JsonProperty("lkey")]
        public string Key { get; set; }

        /// <summary>
        /// Status is a LicenseState enum; an unknown value in the response makes deserializing
        /// fail.
        /// </summary>
        [JsonProperty("ls")]
        public LicenseState Status { get; set; }

        /// <summary>
        /// Remaining mount of license from NOW to Expire. Can be negative number
        /// </summary>
        [JsonProperty("lrd")]
        public int RemainingDays { get; set; }

        [JsonProperty("nurl")]
        public string NotifyUrl { get; set; }

        [JsonProperty("lt")]
        public LicenseType Type { get; set; }

        /// <summary>
        /// Period comes from the "lp" key.
        /// </summary>
        [JsonProperty("lp")]
        public int Period { get; set; }

        /// <summary>
        /// Max deployment of license.
        /// </summary>
        [JsonProperty("lmp")]
        public int MaxPC { get; set; }

        /// <summary>
        /// If license is lifetime
        /// </summary>
        [JsonProperty("llt")]
        public bool IsLifetime { get; set; }

        [JsonProperty("sp")]
        public string SubscriptionPlan { get; set; }

        /// <summary>
        /// License activation date. Can be null.
        /// </summary>
        [JsonProperty("lad")]
        public DateTime? ActivationDate { get; set; }

        /// <summary>
        /// License expire date. Can be null.
        /// </summary>
        [JsonProperty("led")]
        public DateTime? ExpirationDate { get; set; }
        
        /// <summary>
        /// License expire ticks.
        /// </summary>
        [JsonProperty("ledt")]
        public long ExpirationDateTicks { get; set; }

        /// <summary>
        /// Multi-line dump used in logs. It includes the licence key.
        /// </summary>
        public override string ToString()
        {
            return $@"
  Key: " + this.Key + $@"
  Status: {this.Status}
  RemainingDays: {this.RemainingDays}
  NotifyUrl: " + this.NotifyUrl + $@"
  Type: {this.Type}
  Period: {this.Period}
  MaxPC: {this.MaxPC}
  IsLifetime: {this.IsLifetime}
  SubscriptionPlan: " + this.SubscriptionPlan + $@"
  ActivationDate: {this.ActivationDate}
  ExpirationDate: {this.ExpirationDate}
  ExpirationDateTicks: {this.ExpirationDateTicks}";
        }
    }
}
