/*
 * Maps an event type to its localized text from Strings. Types that share an icon key in
 * EventImageStringConverter, such as Lock and VehicleLocked, still have separate cases and read
 * differently. A type listed in only one of the two switches gets that switch's specific result
 * and the other's unknown fallback.
 */
using Patriot.Enums;
using Patriot.Resources;

namespace Patriot.Helpers.Enums
{
    public static class EventTypeConverter
    {
        /// <summary>
        /// Display text of an event type. The second codes for a type (UnitChange2,
        /// STKAboutToExpire2, Test2) share the first one's text; unknown codes get the unknown
        /// text.
        /// </summary>
        public static string GetString(EventType type)
        {
            switch (type)
            {
                case EventType.PositionQuery:
                    return Strings.EventTypePositionQuery;
                // The four output control codes each have their own text, though all four share
                // the "out" icon.
                case EventType.OutputControlOn:
                    return Strings.EventTypeOutputControlOn;
                case EventType.OutputControlOff:
                    return Strings.EventTypeOutputControlOff;
                case EventType.OutputControlImp:
                    return Strings.EventTypeOutputControlImp;
                case EventType.OutputControlTime:
                    return Strings.EventTypeOutputControlTime;
                case EventType.UnitRegistration:
                    return Strings.EventTypeUnitRegistration;
                // Listing UnitChange2 under UnitChange makes both read as one unit change. Without
                // the extra label, UnitChange2 would fall to the unknown text.
                case EventType.UnitChange:
                case EventType.UnitChange2:
                    return Strings.EventTypeUnitChange;
                case EventType.SpeedLimitChange:
                    return Strings.EventTypeSpeedLimitChange;
                case EventType.ZoneChange:
                    return Strings.EventTypeZoneChange;
                case EventType.AlarmChange:
                    return Strings.EventTypeAlarmChange;
                case EventType.AlarmMaskChange:
                    return Strings.EventTypeAlarmMaskChange;
                case EventType.VirtualGarageChange:
                    return Strings.EventTypeVirtualGarageChange;
                case EventType.FirmwareUpdate:
                    return Strings.EventTypeFirmwareUpdate;
                case EventType.ParkingLocation:
                    return Strings.EventTypeParkingLocation;
                case EventType.AutomaticDiagnostics:
                    return Strings.EventTypeAutomaticDiagnostics;
                case EventType.UnitActivation:
                    return Strings.EventTypeUnitActivation;
                // Lock and Unlock are separate from VehicleLocked and VehicleUnlocked below. Each
                // pair has its own texts but shares one icon key per direction.
                case EventType.Lock:
                    return Strings.EventTypeLock;
                case EventType.Unlock:
                    return Strings.EventTypeUnlock;
                case EventType.AlarmTrigger:
                    return Strings.EventTypeAlarmTrigger;
                // A13Alarm has no text of its own; it gets the level alarm text, the one alarm text
                // no other code uses.
                case EventType.A13Alarm:
                    return Strings.EventTypeLevelAlarm;
                case EventType.BatteryUnplugged:
                    return Strings.EventTypeBatteryUnplugged;
                case EventType.VoltageDecrease:
                    return Strings.EventTypeVoltageDecrease;
                case EventType.UnauthorizedMovement:
                    return Strings.EventTypeUnauthorizedMovement;
                case EventType.Crash:
                    return Strings.EventTypeCrash;
                case EventType.VehicleTilt:
                    return Strings.EventTypeVehicleTilt;
                // Test2 is the only test code in this switch, and its text comes from
                // EventTypeTest.
                case EventType.Test2:
                    return Strings.EventTypeTest;
                // SpeedLimit gets a text separate from SpeedLimitChange above, while both show the
                // "speed" icon.
                case EventType.SpeedLimit:
                    return Strings.EventTypeSpeedLimit;
                case EventType.ZoneAlarm:
                    return Strings.EventTypeZoneAlarm;
                case EventType.VehicleLocked:
                    return Strings.EventTypeVehicleLocked;
                case EventType.VehicleUnlocked:
                    return Strings.EventTypeVehicleUnlocked;
                // The resource name differs from the enum name here: VirtualGarageAlarm reads
                // EventTypeGarageAlarm.
                case EventType.VirtualGarageAlarm:
                    return Strings.EventTypeGarageAlarm;
                case EventType.LicenseAboutToExpire:
                    return Strings.EventTypeLicenseAboutToExpire;
                case EventType.LicenseExpired:
                    return Strings.EventTypeLicenseExpired;
                // Both STK warning codes give one text, matching their shared "stk" icon key.
                // STKExpired keeps its own text.
                case EventType.STKAboutToExpire:
                case EventType.STKAboutToExpire2:
                    return Strings.EventTypeSTKAboutToExpire;
                case EventType.STKExpired:
                    return Strings.EventTypeSTKExpired;
                // Any other value gets the unknown text, including a number cast to EventType with
                // no named member.
                default:
                    return Strings.EventTypeUnknown;
            }
        }
    }
}
