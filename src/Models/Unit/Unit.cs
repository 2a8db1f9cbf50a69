/*
 * Deserialized unit record from the server, including nested settings, rights, buttons, inspection
 * data, position and live status. GarageSettings, LastEvent and Notifications carry no
 * JsonProperty attribute, so they are not bound to any snake_case key. The computed properties
 * turn the licence expiry and output state into display text, colour and icon visibility. They all
 * use the same 30-day threshold as Stk.
 */
using Newtonsoft.Json;
using Patriot.Enums;
using Patriot.Helpers;
using Patriot.Models.Event;
using Patriot.Models.Misc;
using Patriot.Models.UI;
using Patriot.Resources;
using System;

namespace Patriot.Models.Unit
{
    public class Unit
    {
        [JsonProperty("unit_id")]
        public long Id { get; set; }
        [JsonProperty("unit_phone")]
        public string Phone { get; set; }
        [JsonProperty("unit_pin")]
        public string Pin { get; set; }
        [JsonProperty("unit_type")]
        public UnitType Type { get; set; }
        [JsonProperty("unit_uuid")]
        public string Uuid { get; set; }
        [JsonProperty("service_mode")]
        public int ServiceMode { get; set; }
        [JsonProperty("registration_status")]
        public int RegistrationStatus { get; set; }
        [JsonProperty("unit_title")]
        public string Title { get; set; }
        [JsonProperty("stk")]
        public Stk Stk { get; set; }
        [JsonProperty("car_type")]
        public string CarType { get; set; }
        [JsonProperty("vin")]
        public string Vin { get; set; }
        [JsonProperty("plate_number")]
        public string PlateNumber { get; set; }
        /// <summary>
        /// Licence expiry as a raw number; the licence properties below pass it to
        /// TimeHelper.GetDate.
        /// </summary>
        [JsonProperty("unit_licence")]
        public long License { get; set; }
        [JsonProperty("unit_settings")]
        public UnitSettings Settings { get; set; }
        [JsonProperty("alarm_transfer")]
        public int AlarmTransfer { get; set; }
        [JsonProperty("user_rights")]
        public UserRights UserRights { get; set; }
        [JsonProperty("out1_timer")]
        public int Out1Timer { get; set; }
        [JsonProperty("unit_ver")]
        public string Version { get; set; }
        [JsonProperty("unit_buttons")]
        public UnitButtons Buttons { get; set; }
        [JsonProperty("odometer")]
        public int Odometer { get; set; }
        [JsonProperty("lang")]
        public string Language { get; set; }
        [JsonProperty("position")]
        public Position Position { get; set; }
        /// <summary>
        /// Stays null when the payload has no status object; OutputStatusText handles that case.
        /// </summary>
        [JsonProperty("status")]
        public Status Status { get; set; }
        public GarageSettings GarageSettings { get; set; }
        public EventData LastEvent { get; set; }
        public NotificationViewData Notifications { get; set; }

        /// <summary>
        /// Returns an empty string when Buttons is missing. If Status is null, Status?.Out1 &gt; 0
        /// evaluates to false, so the off text is shown instead of throwing.
        /// </summary>
        public string OutputStatusText
        {
            get
            {
                if (this.Buttons == null)
                {
                    return string.Empty;
                }

                if (Status?.Out1 > 0)
                {
                    return Buttons.OutputStatusOnText;
                }

                return Buttons.OutputStatusOffText;
            }
        }

        /// <summary>
        /// Black only when the licence expires more than 30 days from now; a nearer date, a past
        /// date or a failed conversion gives Red.
        /// </summary>
        public string LicenseTextColor
        {
            get
            {
                try
                {
                    DateTime timestamp = TimeHelper.GetDate(License);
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
        /// Valid requires both Registered status and a licence more than 30 days away. For example,
        /// a registered unit expiring in 10 days and an unregistered one expiring in a year both
        /// read Invalid. Any exception from GetDate also yields Invalid.
        /// </summary>
        public string LicenseText
        {
            get
            {
                try
                {
                    DateTime timestamp = TimeHelper.GetDate(License);

                    if (RegistrationStatus == (int)Enums.RegistrationStatus.Registered)
                    {
                        var limit = DateTime.Now;
                        limit = limit.AddDays(30);

                        if (timestamp > limit.ToLocalTime())
                        {
                            return Strings.LicenseValid;
                        }
                    }

                    return Strings.LicenseInvalid;
                }
                catch
                {
                    return Strings.LicenseInvalid;
                }
            }
        }

        /// <summary>
        /// Shows the icon in exactly the cases where LicenseTextColor is Red, including a failed
        /// date conversion.
        /// </summary>
        public bool IsIconVisible
        {
            get
            {
                try
                {
                    DateTime timestamp = TimeHelper.GetDate(License);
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
