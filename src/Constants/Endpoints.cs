namespace Patriot.Constants
{
    public static class Endpoints
    {
        /// <summary>
        /// Base address for every request; the relative names below are joined onto it, so the
        /// trailing slash must stay. The environment variable PATRIOT_API_URL points it at another
        /// server; without it the address below is used.
        /// </summary>
        public static readonly string ApiUrl = System.Environment.GetEnvironmentVariable("PATRIOT_API_URL") ?? "https://api.vehicle-tracker.example/api/v2/";
        public static readonly string Account = "account";
        public static readonly string Login = "login";
        public static readonly string Logout = "logout";
        public static readonly string PushRegister = "push_register";
        public static readonly string Units = "units";
        public static readonly string Unit = "unit";
        public static readonly string SpeedLimit = "speed_limit";
        public static readonly string Zone = "zone";
        /// <summary>
        /// The write path is plural and the read path below is singular, so they are not
        /// interchangeable.
        /// </summary>
        public static readonly string SetVirtualGarage = "garages";
        public static readonly string GetVirtualGarage = "garage";
        public static readonly string Screen = "screen";
        public static readonly string Events = "events";
        public static readonly string Event = "event";
        /// <summary>
        /// Vehicle commands are posted to this "action" path, not to the Event path.
        /// </summary>
        public static readonly string SubmitEvent = "action";
        public static readonly string NotificationCounter = "notification_counter";
        public static readonly string NotificationViewData = "notification_text";
        public static readonly string UserRights = "user_rights";
        public static readonly string VopStatus = "vop_status";
        public static readonly string Vop = "vop";
    }
}
