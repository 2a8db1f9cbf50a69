/*
 * Deserialized button configuration for a unit: labels for the locate and output buttons,
 * on/off/impulse/timer button flags with their texts, and the two status texts that
 * Unit.OutputStatusText chooses between.
 */
using Newtonsoft.Json;

namespace Patriot.Models.Unit
{
    public class UnitButtons
    {
        [JsonProperty("localize_button_text")]
        public string LocalizeButtonText { get; set; }
        [JsonProperty("output_button_text")]
        public string OutputButtonText { get; set; }
        [JsonProperty("button_output")]
        public int ButtonOutput { get; set; }
        [JsonProperty("button_on")]
        public int ButtonOn { get; set; }
        [JsonProperty("button_off")]
        public int ButtonOff { get; set; }
        [JsonProperty("button_imp")]
        public int ButtonImp { get; set; }
        [JsonProperty("button_time")]
        public int ButtonTime { get; set; }
        [JsonProperty("output_button_text_lng")]
        public string OutputButtonTextLong { get; set; }
        [JsonProperty("button_loc_text_lng")]
        public string ButtonLocTextLong { get; set; }
        /// <summary>
        /// Unit.OutputStatusText picks this when Status.Out1 is above 0, and OutputStatusOffText
        /// otherwise.
        /// </summary>
        [JsonProperty("output_status_on_text")]
        public string OutputStatusOnText { get; set; }
        [JsonProperty("output_status_off_text")]
        public string OutputStatusOffText { get; set; }
        [JsonProperty("button_on_text")]
        public string ButtonOnText { get; set; }
        [JsonProperty("button_off_text")]
        public string ButtonOffText { get; set; }
        [JsonProperty("button_imp_text")]
        public string ButtonImpText { get; set; }
        [JsonProperty("button_time_text")]
        public string ButtonTimeText { get; set; }

        /// <summary>
        /// True only when ButtonOutput is 0; any other value, including a negative one, gives
        /// false.
        /// </summary>
        public bool ButtonOutputInverse => ButtonOutput == 0;
    }
}
