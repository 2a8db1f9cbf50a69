/*
 * Reads the notification count from a JSON response.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Responses
{
    public class NotificationCountResponse
    {
        [JsonProperty("notifications")]
        public long Notifications { get; set; }
    }
}
