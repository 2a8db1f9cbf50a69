/*
 * Deserialized per-user permissions for one unit, each stored as an integer with a boolean
 * wrapper.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Unit
{
    public class UserRights
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("user_id")]
        public long UserId { get; set; }
        [JsonProperty("unit_id")]
        public long UnitId { get; set; }
        [JsonProperty("localize")]
        public int Locate { get; set; }
        /// <summary>
        /// Each Is...Allowed property and AreSettingsAllowed is true only for a value above 0; 0 or
        /// a negative value denies. Locate is read from the localize key.
        /// </summary>
        public bool IsLocateAllowed => Locate > 0;
        [JsonProperty("output")]
        public int Output { get; set; }
        public bool IsOutputAllowed => Output > 0;
        [JsonProperty("map")]
        public int Map { get; set; }
        public bool IsMapAllowed => Map > 0;
        [JsonProperty("history")]
        public int History { get; set; }
        public bool IsHistoryAllowed => History > 0;
        [JsonProperty("status")]
        public int Status { get; set; }
        public bool IsStatusAllowed => Status > 0;
        [JsonProperty("settings")]
        public int Settings { get; set; }
        public bool AreSettingsAllowed => Settings > 0;
    }
}
