/*
 * Deserialized unit configuration; the flat zone_* fields are also exposed as a Zone object
 * through the Zone property.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Unit
{
    public class UnitSettings
    {
        [JsonProperty("out1_timer")]
        public int Out1Timer { get; set; }
        [JsonProperty("outbys15")]
        public int Outbys15 { get; set; }
        [JsonProperty("alarm_imunity")]
        public int AlarmImmunity { get; set; }
        [JsonProperty("alarm_mask")]
        public long AlarmMask { get; set; }
        [JsonProperty("level_treshold")]
        public int LevelThreshold { get; set; }
        [JsonProperty("alarm_transfer")]
        public int AlarmTransfer { get; set; }
        [JsonProperty("ringsec")]
        public int Ringsec { get; set; }
        [JsonProperty("zone_inout")]
        public int ZoneInOut { get; set; }
        [JsonProperty("zone_lat")]
        public double ZoneLatitude { get; set; }
        [JsonProperty("zone_lon")]
        public double ZoneLongitude { get; set; }
        [JsonProperty("zone_radius")]
        public int ZoneRadius { get; set; }
        /// <summary>
        /// Nullable, so a missing or null speed_limit in the JSON stays null instead of becoming 0;
        /// SpeedLimitLimit works the same way.
        /// </summary>
        [JsonProperty("speed_limit")]
        public int? SpeedLimit { get; set; }
        [JsonProperty("drive_lock_mode")]
        public int DriveLockMode { get; set; }
        [JsonProperty("speed_limit_limit")]
        public int? SpeedLimitLimit { get; set; }
        [JsonProperty("zone_limit")]
        public int ZoneLimit { get; set; }
        [JsonProperty("event_history")]
        public int EventHistory { get; set; }
        [JsonProperty("imei")]
        public string Imei { get; set; }
        [JsonProperty("unit_ver")]
        public string UnitVersion { get; set; }
        [JsonProperty("fw_ver")]
        public string FwVersion { get; set; }
        /// <summary>
        /// Builds a new Zone on every read when ZoneRadius is 0 or more, and returns null for a
        /// negative radius. ZoneLimit is not copied, so the returned Zone's Limit keeps its default
        /// of 0 even when zone_limit is set.
        /// </summary>
        public Zone Zone
        {
            get
            {
                if (ZoneRadius >= 0)
                {
                    return new Zone()
                    {
                        InOut = ZoneInOut,
                        Latitude = ZoneLatitude,
                        Longitude = ZoneLongitude,
                        Radius = ZoneRadius
                    };
                }

                return null;
            }
        }
    }
}
