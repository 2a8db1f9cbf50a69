/*
 * Reads the virtual_garage list from a JSON response into VirtualGarageItem objects.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Patriot.Models.Responses
{
    internal class GarageResponse
    {
        [JsonProperty("virtual_garage")]
        public List<Unit.VirtualGarageItem> VirtualGarage { get; set; }
    }
}
