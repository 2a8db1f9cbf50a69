/*
 * Circular zone settings that can be converted to string key-value pairs using the same zone_*
 * keys as the JSON mapping.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;

namespace Patriot.Models.Unit
{
    public class Zone
    {
        [JsonProperty("zone_inout")]
        public int InOut { get; set; }
        [JsonProperty("zone_lat")]
        public double Latitude { get; set; }
        [JsonProperty("zone_lon")]
        public double Longitude { get; set; }
        [JsonProperty("zone_radius")]
        public int Radius { get; set; }
        [JsonProperty("zone_limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Coordinates use the invariant culture, so 50.5 is written as "50.5" even on a device
        /// whose culture uses a decimal comma.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                {"zone_inout", InOut.ToString() },
                {"zone_lat", Latitude.ToString(CultureInfo.InvariantCulture) },
                {"zone_lon", Longitude.ToString(CultureInfo.InvariantCulture) },
                {"zone_radius", Radius.ToString() },
                {"zone_limit", Limit.ToString() }
            };
        }
    }
}
