/*
 * Turns a notification event key into its localized message from the Strings resources. The lookup
 * is a single switch, and several keys may share one message. Every key not listed falls back to a
 * default message, so a new key shows generic text until a case is added here.
 */
using Patriot.Resources;

namespace Patriot.Helpers
{
    public static class NotificationHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "PN_ZONE" does not match "pn_zone".
        /// </summary>
        public static string GetString(string key)
        {
            switch (key)
            {
                case "pn_event_alarm":
                    return Strings.NotificationAlarm;
                case "pn_event_battery_disconnected":
                    return Strings.NotificationBatteryDisconnected;
                case "pn_event_voltage_drop":
                    return Strings.NotificationVoltageDrop;
                case "pn_event_moving":
                    return Strings.NotificationMoving;
                case "pn_event_emergency":
                    return Strings.NotificationEmergency;
                case "pn_event_manipulation":
                    return Strings.NotificationManipulation;
                case "pn_event_test":
                    return Strings.NotificationTest;
                case "pn_event_speed_limit":
                    return Strings.NotificationSpeedLimit;
                case "pn_zone":
                    return Strings.NotificationZone;
                case "pn_event_virtual_garage_alarm":
                    return Strings.NotificationVirtualGarageAlarm;
                // Both the month-before and current-month keys show the same about-to-expire
                // message.
                case "pn_stk_month_before":
                case "pn_stk_current_month":
                    return Strings.NotificationStkAboutToExpire;
                case "pn_stk_expired":
                    return Strings.NotificationStkExpired;
                case "lc_expiration":
                    return Strings.NotificationLicenseAboutToExpire;
                case "lc_expired":
                    return Strings.NotificationLicenseExpired;
                // A null key also lands here, since a switch on a null string matches no case
                // label.
                default:
                    return Strings.NotificationDefault;
            }
        }
    }
}
