/*
 * Reads an email and vop value from JSON; VopConfirmed is true for any positive vop and false for
 * zero or below.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Responses
{
    public class VopStatusResponse
    {
        [JsonProperty(("email"))]
        public string Email { get; set; }

        [JsonProperty("vop")]
        public int Vop { get; set; }

        public bool VopConfirmed => Vop > 0;
    }
}
