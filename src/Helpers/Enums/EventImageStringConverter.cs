/*
 * Turns an event's type and status into the file names of bundled images. Both colour methods
 * build the name from the same short key chosen in GetImageName, so changing one key renames the
 * white and the black icon together. GetStatusImageString works from the status alone. Types with
 * no case in the switch fall back to the key "unknown", e.g. "p_ev_unknown_blck.png".
 */
using Patriot.Enums;

namespace Patriot.Helpers.Enums
{
    /// <summary>
    /// Bundled image file names for events: "p_ev_{name}_wht.png" for the white icon and
    /// "p_ev_{name}_blck.png" for the black one, where related types share a name.
    /// </summary>
    public static class EventImageStringConverter
    {
        /// <summary>
        /// For example, ZoneAlarm gives the key "zone", so this returns "p_ev_zone_wht.png".
        /// </summary>
        public static string GetWhiteImageString(EventType type)
        {
            return $"p_ev_{GetImageName(type)}_wht.png";
        }

        public static string GetBlackImageString(EventType type)
        {
            return $"p_ev_{GetImageName(type)}_blck.png";
        }

        /// <summary>
        /// Done shows the tick image, codes from 100 up (failures) the error image, and the
        /// progress steps below them the waiting image.
        /// </summary>
        public static string GetStatusImageString(EventStatus status)
        {
            // Done is tested before the range check, so it gets the tick wherever its number sits
            // in EventStatus.
            if (status == EventStatus.Done)
            {
                return "p_stts_ok.png";
            }
            else if (status >= EventStatus.NotDone)
            {
                return "p_stts_err.png";
            }

            // Every other status below NotDone falls through to the waiting image, including
            // values with no named member.
            return "p_stts_wait.png";
        }

        /// <summary>
        /// Variants of one feature share a key. For example, ZoneChange and ZoneAlarm get the same
        /// icon, while EventTypeConverter still gives them different texts. A type listed in
        /// EventTypeConverter but not here gets its own text but the unknown icon.
        /// </summary>
        private static string GetImageName(EventType type)
        {
            switch (type)
            {
                case EventType.PositionQuery:
                    return "loc";
                case EventType.OutputControlOn:
                case EventType.OutputControlOff:
                case EventType.OutputControlImp:
                case EventType.OutputControlTime:
                    return "out";
                case EventType.UnitRegistration:
                case EventType.UnitChange:
                case EventType.UnitChange2:
                case EventType.UnitActivation:
                    return "unit";
                case EventType.SpeedLimitChange:
                case EventType.SpeedLimit:
                    return "speed";
                case EventType.ZoneChange:
                case EventType.ZoneAlarm:
                    return "zone";
                case EventType.VirtualGarageChange:
                case EventType.VirtualGarageAlarm:
                    return "garage";
                case EventType.FirmwareUpdate:
                    return "fw";
                case EventType.ParkingLocation:
                    return "park";
                case EventType.AutomaticDiagnostics:
                    return "diag";
                case EventType.Lock:
                case EventType.VehicleLocked:
                    return "lock";
                case EventType.Unlock:
                case EventType.VehicleUnlocked:
                    return "unlock";
                case EventType.AlarmChange:
                case EventType.AlarmMaskChange:
                case EventType.AlarmTrigger:
                case EventType.A13Alarm:
                    return "alarm";
                case EventType.BatteryUnplugged:
                case EventType.VoltageDecrease:
                    return "bat";
                case EventType.UnauthorizedMovement:
                    return "move";
                case EventType.Crash:
                    return "crash";
                case EventType.VehicleTilt:
                    return "tilt";
                case EventType.Test2:
                    return "test";
                case EventType.LicenseAboutToExpire:
                case EventType.LicenseExpired:
                    return "lic";
                case EventType.STKAboutToExpire:
                case EventType.STKAboutToExpire2:
                case EventType.STKExpired:
                    return "stk";
                default:
                    return "unknown";
            }
        }
    }
}
