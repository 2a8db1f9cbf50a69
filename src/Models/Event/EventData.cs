/*
 * Pairs an event with its status snapshot. A missing event makes the lifted comparison false, so
 * StatusNotReady is false; a missing status or title hides the text.
 */
using Newtonsoft.Json;
using Patriot.Enums;
using System;

namespace Patriot.Models.Event
{
    public class EventData
    {
        [JsonProperty("event")]
        public Event Event { get; set; }

        [JsonProperty("status")]
        public Status Status { get; set; }

        public bool StatusNotReady => Event?.Status < EventStatus.Done;

        public bool IsTextVisible
        {
            get
            {
                return !String.IsNullOrEmpty(Status?.Title);
            }
        }
    }
}
