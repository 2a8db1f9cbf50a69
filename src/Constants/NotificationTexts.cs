/*
 * Text keys a notification can carry. NotificationConverter compares NotificationViewData.Text
 * against each of them to pick the localized message it shows.
 */
namespace Patriot.Constants
{
    public static class NotificationTexts
    {
        public static readonly string Counter = "ntf_counter";
        public static readonly string LicenseExpired = "ntf_lic_expired";
        public static readonly string LicenseExpiration = "ntf_lic_expiration";
        public static readonly string StkExpiration = "ntf_stk_expiration";
        public static readonly string StkExpired = "ntf_stk_expired";
        public static readonly string ServiceMode = "ntf_service_mode";
        public static readonly string AlarmOff = "ntf_alarm_off";
    }
}
