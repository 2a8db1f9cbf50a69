/*
 * Server garage window; GarageSettings passes TimeStart and TimeStop to a new GarageItem, which
 * decodes them through TimeHelper.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Unit
{
    public class VirtualGarageItem
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("time_start")]
        public long TimeStart { get; set; }
        [JsonProperty("time_stop")]
        public long TimeStop { get; set; }
    }
}
