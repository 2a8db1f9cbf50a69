/*
 * Deserializes one event from JSON with Newtonsoft, reading type and status straight into enums.
 * The remaining read-only properties are derived on each read: TypeId is the enum's integer value,
 * and the text and image names come from converters keyed by the type or status.
 */
using Newtonsoft.Json;
using Patriot.Enums;
using Patriot.Helpers.Enums;

namespace Patriot.Models.Event
{
    public class Event
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("event_type")]
        public EventType Type { get; set; }

        [JsonProperty("time")]
        public long Time { get; set; }

        [JsonProperty("event_status")]
        public EventStatus Status { get; set; }

        public int TypeId => (int)Type;

        public string TypeString => EventTypeConverter.GetString(Type);

        public string WhiteImageString => EventImageStringConverter.GetWhiteImageString(Type);

        public string BlackImageString => EventImageStringConverter.GetBlackImageString(Type);

        public string StatusString => EventStatusConverter.GetString(Status);

        public string StatusImageString => EventImageStringConverter.GetStatusImageString(Status);
    }
}
