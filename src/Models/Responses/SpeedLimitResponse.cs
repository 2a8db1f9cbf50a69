/*
 * Reads an optional speed limit; a missing or null value stays null.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Responses
{
    public class SpeedLimitResponse
    {
        [JsonProperty("speed_limit")]
        public int? SpeedLimit { get; set; }
    }
}
