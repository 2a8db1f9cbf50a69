/*
 * Carries a notification entry's text, number and icon from JSON. IconString maps any non-blank
 * icon to one fixed image, while IsIconVisible uses IsNullOrEmpty, so a whitespace-only icon
 * counts as visible.
 */
using Newtonsoft.Json;
using Patriot.Helpers;
using System;

namespace Patriot.Models.Misc
{
    public class NotificationViewData
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("value")]
        public long Value { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        public string IconString
        {
            get
            {
                return ImageFetchHelper.GetNotificationImage(Icon);
            }
        }

        public bool IsIconVisible
        {
            get
            {
                return !String.IsNullOrEmpty(Icon);
            }
        }
    }
}
