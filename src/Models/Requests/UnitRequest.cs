/*
 * Builds the form fields for a unit request. Sixteen keys are always sent, with null strings
 * passed as null values, and the unit id, speed limits and STK date are added only when set.
 */
using Patriot.Enums;
using System;
using System.Collections.Generic;

namespace Patriot.Models.Requests
{
    public class UnitRequest
    {
        public string AccessToken { get; set; }
        public string Action { get; set; }
        public long? Id { get; set; }
        public string Pin { get; set; }
        public UnitType Type { get; set; }
        public string Uuid { get; set; }
        public int ServiceMode { get; set; }
        public string Title { get; set; }
        public string CarType { get; set; }
        public string Vin { get; set; }
        public string PlateNumber { get; set; }
        public int Out1Timer { get; set; }
        public int AlarmTransfer { get; set; }
        public int Outbys15 { get; set; }
        public int AlarmImmunity { get; set; }
        public int LevelThreshold { get; set; }
        public int AlarmMask { get; set; }
        public int? SpeedLimit { get; set; }
        public int? SpeedLimitLimit { get; set; }
        public long? StkDate { get; set; }

        public Dictionary<string, string> ToDictionary()
        {
            // Keys are sent verbatim, "alarm_imunity" spelling included, so changing any key
            // string changes the request.
            var formContent = new Dictionary<string, string>
            {
                { "access_token", AccessToken },
                { "action", Action },
                { "unit_type", ((int)Type).ToString() },
                { "unit_uuid", Uuid },
                { "unit_title", Title },
                { "unit_pin",Pin },
                { "service_mode", ServiceMode.ToString() },
                { "car_type", CarType },
                { "vin", Vin },
                { "plate_number", PlateNumber },
                { "out1_timer", Out1Timer.ToString() },
                { "alarm_transfer", AlarmTransfer.ToString() },
                { "outbys15", Outbys15.ToString() },
                { "alarm_imunity", AlarmImmunity.ToString() },
                { "level_threshold", LevelThreshold.ToString() },
                { "alarm_mask", AlarmMask.ToString() },
            };

            // Add throws on a duplicate key; these four optional keys repeat no initializer key,
            // and any new optional field must keep that true.
            if (Id != null)
            {
                formContent.Add("unit_id", Id.Value.ToString());
            }

            // A null SpeedLimit omits the key entirely rather than sending an empty value.
            if (SpeedLimit != null)
            {
                formContent.Add("speed_limit", SpeedLimit.Value.ToString());
            }

            if (SpeedLimitLimit != null)
            {
                formContent.Add("speed_limit_limit", SpeedLimitLimit.Value.ToString());
            }

            if (StkDate != null)
            {
                formContent.Add("stk_date", StkDate.Value.ToString());
            }

            return formContent;
        }
    }
}
