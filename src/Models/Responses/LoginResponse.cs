/*
 * Reads the access token from a login response's JSON.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Responses
{
    public class LoginResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }
}
