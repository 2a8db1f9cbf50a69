/*
 * Plain JSON-mapped location snapshot; Newtonsoft.Json binds the short wire keys such as lat, lon
 * and update_time to these properties.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Unit
{
    public class Position
    {
        [JsonProperty("lat")]
        public double Latitude { get; set; }
        [JsonProperty("lon")]
        public double Longitude { get; set; }
        [JsonProperty("speed")]
        public double Speed { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("update_time")]
        public long UpdateTime { get; set; }
    }
}
