/*
 * Reads a unit's registration status from JSON straight into the RegistrationStatus enum.
 */
using Newtonsoft.Json;
using Patriot.Enums;

namespace Patriot.Models.Responses
{
    public class UnitRegistationStatusResponse
    {
        [JsonProperty("registration_status")]
        public RegistrationStatus RegistrationStatus { get; set; }
    }
}
