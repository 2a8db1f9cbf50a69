/*
 * Holds a unit's status snapshot as read from JSON. Numeric fields are nullable so that missing or
 * null values stay null instead of becoming zero. out1_timer skips JSON nulls on read and is left
 * out on write when null, and out1_icon accepts any JSON value because it is typed as object.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Event
{
    public class Status
    {
        [JsonProperty("lat")]
        public double? Latitude { get; set; }

        [JsonProperty("lon")]
        public double? Longitude { get; set; }

        [JsonProperty("speed")]
        public long? Speed { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("igt")]
        public long? Ignition { get; set; }

        [JsonProperty("bat")]
        public string Bat { get; set; }

        [JsonProperty("gsm")]
        public long? Gsm { get; set; }

        [JsonProperty("gps")]
        public long? Gps { get; set; }

        [JsonProperty("out1")]
        public long? Out1 { get; set; }

        [JsonProperty("out1_timer", NullValueHandling = NullValueHandling.Ignore)]
        public int? Out1Timer { get; set; }

        [JsonProperty("out1_icon")]
        public object Out1Icon { get; set; }
    }
}
