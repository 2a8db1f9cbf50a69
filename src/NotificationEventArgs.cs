/*
 * Holds a notification's title, message, string parameters and one dialog flag as event data,
 * passed to handlers of an EventArgs-based event.
 */
using System;
namespace Patriot
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string P_app_id { get; set; }
        public string P_days { get; set; }
        public string P_event { get; set; }
        public string P_event_group { get; set; }
        public string P_lic_expiration { get; set; }
        public string P_type { get; set; }
        public string P_unit_id { get; set; }
        public string P_uuid { get; set; }
        public string P_vehicle { get; set; }
        /// <summary>
        /// Unlike the string properties, this defaults to false rather than null when unset.
        /// </summary>
        public bool P_dialog { get; set; }

    }
}
