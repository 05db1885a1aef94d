/*
 * Describes the client machine and product state as JSON under short keys, and supplies
 * BoolConverter, which writes selected flags as 1 or 0.
 */
using Newtonsoft.Json;
using System;
using TORRAREL.Shared.Helpers;

namespace TORRAREL.Domain.Models
{
    public class ClientData
    {
        [JsonProperty("cn")]
        public string ComputerName { get; set; }
        [JsonProperty("un")]
        public string UserName { get; set; }
        [JsonProperty("cult")]
        public string Culture { get; set; }
        [JsonProperty("os")]
        public string OperatingSystem { get; set; }
        [JsonProperty("arc")]
        public string OSArchitecture { get; set; }
        /// <summary>
        /// BoolConverter writes this flag as 1 or 0 rather than true or false.
        /// </summary>
        [JsonProperty("dm"), JsonConverter(typeof(BoolConverter))]
        public bool IsDomainMember { get; set; }
        [JsonProperty("ds")]
        public NetJoinStatus DomainStatus { get; set; }
        [JsonProperty("dn")]
        public string DomainName { get; set; }
        [JsonProperty("v")]
        public string VersionString { get; set; }
        [JsonProperty("isB"), JsonConverter(typeof(BoolConverter))]
        public bool IsBeta { get; set; }
        [JsonProperty("isL"), JsonConverter(typeof(BoolConverter))]
        public bool IsLicensed { get; set; }
        /// <summary>
        /// Nullable, so an unknown count is kept as null rather than 0.
        /// </summary>
        [JsonProperty("rem")]
        public int? Remaining { get; set; }
        [JsonProperty("lic")]
        public string License { get; set; }
        /// <summary>
        /// No converter here, so this flag stays a JSON true or false, unlike the others.
        /// </summary>
        [JsonProperty("isPre")]
        public bool IsPremium { get; set; }
    }

    public class BoolConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value ? 1 : 0);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {            
            // True only when the token's value prints as "1": the number 1 and the string "1" both
            // give true, and every other value gives false.
            return reader.Value.ToString() == "1";
        }

        public override bool CanConvert(Type objectType)
        {
            // Applies only to exact bool, not bool?.
            return objectType == typeof(bool);
        }
    }    
}
