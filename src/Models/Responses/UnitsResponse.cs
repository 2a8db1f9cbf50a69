/*
 * Reads the unit_list array of a JSON response into Unit objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Patriot.Models.Responses
{
    public class UnitsResponse
    {
        [JsonProperty("unit_list")]
        public List<Unit.Unit> Units { get; set; }
    }
}
