/*
 * Numeric event type codes, grouped in ranges. Values 1 to 19 cover queries, commands and changes.
 * Values 101 to 113 cover alarms and vehicle reports. The 200s hold license notices and the 300s
 * hold STK notices. Every member sets its value explicitly, so adding a member does not shift the
 * others. A default value of 0 matches no member.
 */
namespace Patriot.Enums
{
    public enum EventType
    {
        PositionQuery = 1,
        OutputControlOn = 2,
        OutputControlOff = 3,
        OutputControlImp = 4,
        OutputControlTime = 5,
        UnitRegistration = 6,
        UnitChange = 7,
        SpeedLimitChange = 8,
        ZoneChange = 9,
        AlarmChange = 10,
        AlarmMaskChange = 11,
        UnitChange2 = 12,
        VirtualGarageChange = 13,
        FirmwareUpdate = 14,
        ParkingLocation = 15,
        AutomaticDiagnostics = 16,
        UnitActivation = 17,
        Lock = 18,
        Unlock = 19,
        AlarmTrigger = 101,
        A13Alarm = 102,
        BatteryUnplugged = 103,
        VoltageDecrease = 104,
        UnauthorizedMovement = 105,
        Crash = 106,
        VehicleTilt = 107,
        Test2 = 108,
        SpeedLimit = 109,
        ZoneAlarm = 110,
        VehicleLocked = 111,
        VehicleUnlocked = 112,
        VirtualGarageAlarm = 113,
        LicenseAboutToExpire = 200,
        LicenseExpired = 201,
        STKAboutToExpire = 301,
        STKAboutToExpire2 = 302,
        STKExpired = 303
    }
}
