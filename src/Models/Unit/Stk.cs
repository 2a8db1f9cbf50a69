/*
 * Deserialized inspection date and notification status, with display helpers that flag the date
 * once it is no more than 30 days away.
 */
using Newtonsoft.Json;
using Patriot.Helpers;
using System;

namespace Patriot.Models.Unit
{
    public class Stk
    {
        [JsonProperty("stk_date")]
        public long Date { get; set; }
        [JsonProperty("stk_notification_status")]
        public int NotificationStatus { get; set; }
        /// <summary>
        /// Black when the date is more than 30 days after now; otherwise Red, which also covers
        /// past dates and any exception from TimeHelper.GetDate. ToLocalTime leaves DateTime.Now
        /// unchanged because it is already local.
        /// </summary>
        public string TextColor
        {
            get
            {
                try
                {
                    DateTime timestamp = TimeHelper.GetDate(Date);
                    var limit = DateTime.Now;
                    limit = limit.AddDays(30);

                    if (timestamp > limit.ToLocalTime())
                    {
                        return "Black";
                    }

                    return "Red";
                }
                catch
                {
                    return "Red";
                }
            }
        }

        /// <summary>
        /// The inverse of TextColor: the icon shows exactly when the text would be Red.
        /// </summary>
        public bool IsIconVisible
        {
            get
            {
                try
                {
                    DateTime timestamp = TimeHelper.GetDate(Date);
                    var limit = DateTime.Now;
                    limit = limit.AddDays(30);

                    if (timestamp > limit.ToLocalTime())
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    return true;
                }
            }
        }
    }
}
