// Stand-in for the vehicle-tracking server (for running and testing the app): the data it keeps.
// Property names are turned into snake_case on output (UnitTitle -> unit_title), which gives the
// JSON names the app's models read.
using System.Text.Json.Serialization;

namespace PatriotApi
{
    /// <summary>
    /// Plain data classes holding only auto-properties. JsonIgnore keeps OwnerId, Events and Garage
    /// out of a serialized Unit, and EventStatus leaves out Out1Timer when it is null.
    /// </summary>
    public class Account
    {
        public long Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        // 1 once the terms are accepted.
        public int Vop { get; set; }
        public string Lang { get; set; }
        public string DeviceToken { get; set; }
    }

    public class Unit
    {
        public long UnitId { get; set; }
        public string UnitPhone { get; set; }
        public string UnitPin { get; set; }
        public int UnitType { get; set; }
        public string UnitUuid { get; set; }
        public int ServiceMode { get; set; }
        public int RegistrationStatus { get; set; }
        public string UnitTitle { get; set; }
        public Stk Stk { get; set; }
        public string CarType { get; set; }
        public string Vin { get; set; }
        public string PlateNumber { get; set; }
        public long UnitLicence { get; set; }
        public UnitSettings UnitSettings { get; set; }
        public int AlarmTransfer { get; set; }
        public UserRights UserRights { get; set; }
        public int Out1Timer { get; set; }
        public string UnitVer { get; set; }
        public UnitButtons UnitButtons { get; set; }
        public int Odometer { get; set; }
        public string Lang { get; set; }
        public Position Position { get; set; }
        public UnitStatus Status { get; set; }

        // Kept on the server only, never sent as part of the unit.
        [JsonIgnore]
        public long OwnerId { get; set; }
        [JsonIgnore]
        public List<StoredEvent> Events { get; set; } = new List<StoredEvent>();
        [JsonIgnore]
        public List<GarageWindow> Garage { get; set; } = new List<GarageWindow>();
    }

    public class Stk
    {
        // Inspection valid until, Unix seconds.
        public long StkDate { get; set; }
        public int StkNotificationStatus { get; set; }
    }

    public class UnitSettings
    {
        public int Out1Timer { get; set; }
        public int Outbys15 { get; set; }
        public int AlarmImunity { get; set; }
        public long AlarmMask { get; set; }
        public int LevelTreshold { get; set; }
        public int AlarmTransfer { get; set; }
        public int Ringsec { get; set; }
        public int ZoneInout { get; set; }
        public double ZoneLat { get; set; }
        public double ZoneLon { get; set; }
        public int ZoneRadius { get; set; }
        public int? SpeedLimit { get; set; }
        public int DriveLockMode { get; set; }
        public int? SpeedLimitLimit { get; set; }
        public int ZoneLimit { get; set; }
        public int EventHistory { get; set; }
        public string Imei { get; set; }
        public string UnitVer { get; set; }
        public string FwVer { get; set; }
    }

    public class UserRights
    {
        public long Id { get; set; }
        public long UserId { get; set; }
        public long UnitId { get; set; }
        public int Localize { get; set; }
        public int Output { get; set; }
        public int Map { get; set; }
        public int History { get; set; }
        public int Status { get; set; }
        public int Settings { get; set; }
    }

    public class UnitButtons
    {
        public string LocalizeButtonText { get; set; }
        public string OutputButtonText { get; set; }
        public int ButtonOutput { get; set; }
        public int ButtonOn { get; set; }
        public int ButtonOff { get; set; }
        public int ButtonImp { get; set; }
        // Also the length the app sends with a time_on command.
        public int ButtonTime { get; set; }
        public string OutputButtonTextLng { get; set; }
        public string ButtonLocTextLng { get; set; }
        public string OutputStatusOnText { get; set; }
        public string OutputStatusOffText { get; set; }
        public string ButtonOnText { get; set; }
        public string ButtonOffText { get; set; }
        public string ButtonImpText { get; set; }
        public string ButtonTimeText { get; set; }
    }

    public class Position
    {
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Speed { get; set; }
        public string Title { get; set; }
        public long UpdateTime { get; set; }
    }

    public class UnitStatus
    {
        public double Lat { get; set; }
        public double Lon { get; set; }
        public long Speed { get; set; }
        public string Title { get; set; }
        public long UpdateTime { get; set; }
        public long Igt { get; set; }
        public double Bat { get; set; }
        public long Gsm { get; set; }
        public long Gsmprc { get; set; }
        public long Gps { get; set; }
        // 2 locked, 0 unlocked.
        public long DriveLock { get; set; }
        public long IntTemp { get; set; }
        public long Out1 { get; set; }
        public long DriveLockMode { get; set; }
        public long Out1Icon { get; set; }
        public long? Time { get; set; }
    }

    // The unit's status as it is copied into an event; the battery goes out as a string there.
    public class EventStatus
    {
        public double? Lat { get; set; }
        public double? Lon { get; set; }
        public long? Speed { get; set; }
        public string Title { get; set; }
        public long? Igt { get; set; }
        public string Bat { get; set; }
        public long? Gsm { get; set; }
        public long? Gps { get; set; }
        public long? Out1 { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? Out1Timer { get; set; }
        public object Out1Icon { get; set; }
    }

    public class StoredEvent
    {
        public long Id { get; set; }
        public int EventType { get; set; }
        // Unix seconds.
        public long Time { get; set; }
        // Past events are stored as Done; a command is Sent until it has been carried out.
        public int EventStatus { get; set; }
        public string Action { get; set; }
        public DateTime DueAt { get; set; }
        public EventStatus Status { get; set; }
    }

    public class GarageWindow
    {
        public long Id { get; set; }
        public long TimeStart { get; set; }
        public long TimeStop { get; set; }
    }
}
