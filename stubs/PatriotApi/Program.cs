// Stand-in for the vehicle-tracking server, for running and testing the app. It answers the
// requests the app's src/Services/Network classes make, under /api/v2/, and keeps everything in
// memory. Start it with: dotnet run --project stubs/PatriotApi -- --urls http://127.0.0.1:5080
// Every answer is 200 with {"result": ...}, or an error status with {"error": "..."}.
using System.Globalization;
using System.Text.Json;
using PatriotApi;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower);
var app = builder.Build();

// All data lives here; every request works on it under one lock.
var gate = new object();
var accounts = new List<Account>();
var tokens = new Dictionary<string, long>();
var units = new List<Unit>();
long lastId = 1000;
var inv = CultureInfo.InvariantCulture;

long NewId() => ++lastId;
long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
IResult Ok(object data) => Results.Json(new { result = data });
IResult Fail(int status, string error) => Results.Json(new { error }, statusCode: status);
int ToInt(string s) => int.TryParse(s, NumberStyles.Integer, inv, out var n) ? n : 0;
int? ToIntOrNull(string s) => int.TryParse(s, NumberStyles.Integer, inv, out var n) ? n : null;
long ToLong(string s) => long.TryParse(s, NumberStyles.Integer, inv, out var n) ? n : 0;
double ToDouble(string s) => double.TryParse(s, NumberStyles.Float, inv, out var n) ? n : 0;
string Get(Dictionary<string, string> p, string key) => p.TryGetValue(key, out var v) ? v : null;

// Calls apply only when the request carries the field.
void IfSent(Dictionary<string, string> p, string key, Action<string> apply)
{
    if (p.TryGetValue(key, out var v))
    {
        apply(v);
    }
}

// Collects query and form fields, then runs the handler under the lock.
async Task<IResult> Run(HttpRequest r, Func<Dictionary<string, string>, IResult> handle)
{
    var p = r.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
    if (r.HasFormContentType)
    {
        foreach (var f in await r.ReadFormAsync())
        {
            p[f.Key] = f.Value.ToString();
        }
    }
    lock (gate)
    {
        return handle(p);
    }
}

Account FindAccount(string email) => accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

Account Auth(Dictionary<string, string> p)
{
    var token = Get(p, "access_token");
    return token != null && tokens.TryGetValue(token, out var id) ? accounts.FirstOrDefault(a => a.Id == id) : null;
}

// Runs the handler with the caller's account, or answers 401.
IResult WithAccount(Dictionary<string, string> p, Func<Account, IResult> handle)
{
    var a = Auth(p);
    return a == null ? Fail(401, "unknown access_token") : handle(a);
}

// Runs the handler with the caller's account and the unit named by unit_id, or answers 401/404.
IResult WithUnit(Dictionary<string, string> p, Func<Account, Unit, IResult> handle)
{
    return WithAccount(p, a =>
    {
        var id = ToLong(Get(p, "unit_id"));
        var u = units.FirstOrDefault(x => x.UnitId == id && x.OwnerId == a.Id);
        if (u == null)
        {
            return Fail(404, "unknown unit");
        }
        Settle(u);
        return handle(a, u);
    });
}

EventStatus Snapshot(Unit u)
{
    var s = u.Status;
    return new EventStatus
    {
        Lat = s.Lat, Lon = s.Lon, Speed = s.Speed, Title = s.Title, Igt = s.Igt,
        Bat = s.Bat.ToString("0.0", inv), Gsm = s.Gsm, Gps = s.Gps, Out1 = s.Out1, Out1Icon = s.Out1Icon
    };
}

// A command is carried out three seconds after it was sent: the unit's status follows it and
// the event becomes Done with the status of that moment.
void Settle(Unit u)
{
    foreach (var e in u.Events.Where(x => x.EventStatus == 1 && DateTime.UtcNow >= x.DueAt))
    {
        var now = Now();
        switch (e.Action)
        {
            case "localize":
                u.Position.UpdateTime = now;
                u.Status.UpdateTime = now;
                u.Status.Time = now;
                break;
            case "on":
            case "time_on":
                u.Status.Out1 = 1;
                break;
            case "off":
                u.Status.Out1 = 0;
                break;
            case "lock":
                u.Status.DriveLock = 2;
                break;
            case "unlock":
                u.Status.DriveLock = 0;
                break;
        }
        var timer = e.Status?.Out1Timer;
        e.Status = Snapshot(u);
        e.Status.Out1Timer = timer;
        e.EventStatus = 3;
    }
}

object EventData(StoredEvent e) => new { @event = new { e.Id, e.EventType, e.Time, e.EventStatus }, status = e.Status };

// A registered unit with default settings, full rights, the four output buttons, a position and
// a status.
Unit CreateUnit(long ownerId, string uuid, string pin, int type, string title)
{
    var now = Now();
    var id = NewId();
    return new Unit
    {
        UnitId = id, OwnerId = ownerId, UnitUuid = uuid, UnitPin = pin, UnitType = type == 0 ? 2 : type,
        UnitTitle = string.IsNullOrEmpty(title) ? "Vehicle " + uuid : title, UnitPhone = "+420600000000",
        RegistrationStatus = 3, ServiceMode = 0, CarType = "", Vin = "", PlateNumber = "",
        UnitLicence = now + 365 * 86400, Stk = new Stk { StkDate = now + 365 * 86400 },
        AlarmTransfer = 1, Out1Timer = 60, UnitVer = "2.1", Odometer = 0, Lang = "en",
        UnitSettings = new UnitSettings
        {
            Out1Timer = 60, AlarmTransfer = 1, Ringsec = 30, AlarmMask = 0, ZoneInout = 0,
            ZoneLat = 50.0870, ZoneLon = 14.4208, ZoneRadius = 500, SpeedLimit = null, SpeedLimitLimit = null,
            DriveLockMode = 0, EventHistory = 100, Imei = "35" + id.ToString("D13", inv), UnitVer = "2.1", FwVer = "2.1.7"
        },
        UserRights = new UserRights
        {
            Id = NewId(), UserId = ownerId, UnitId = id, Localize = 1, Output = 1, Map = 1, History = 1, Status = 1, Settings = 1
        },
        UnitButtons = new UnitButtons
        {
            LocalizeButtonText = "Locate", ButtonLocTextLng = "Locate vehicle",
            OutputButtonText = "Output", OutputButtonTextLng = "Output control",
            OutputStatusOnText = "Output on", OutputStatusOffText = "Output off",
            ButtonOutput = 1, ButtonOn = 1, ButtonOff = 1, ButtonImp = 1, ButtonTime = 60,
            ButtonOnText = "Switch on", ButtonOffText = "Switch off", ButtonImpText = "Impulse", ButtonTimeText = "On for 60 s"
        },
        Position = new Position { Lat = 50.0870, Lon = 14.4208, Speed = 0, Title = "Staroměstské náměstí, Praha 1", UpdateTime = now },
        Status = new UnitStatus
        {
            Lat = 50.0870, Lon = 14.4208, Speed = 0, Title = "Staroměstské náměstí, Praha 1", UpdateTime = now, Time = now,
            Igt = 0, Bat = 12.6, Gsm = 4, Gsmprc = 80, Gps = 9, DriveLock = 0, IntTemp = 21, Out1 = 0, DriveLockMode = 0, Out1Icon = 1
        }
    };
}

// The demo account the welcome screen signs in with.
var demo = new Account { Id = NewId(), Email = "demo@demo.example", Password = "DEMO_ACCOUNT_PASSWORD", Vop = 1, Lang = "en" };
accounts.Add(demo);
var car = CreateUnit(demo.Id, "DEMO-0001", "111111", 2, "Demo car");
car.CarType = "Škoda Octavia";
car.Vin = "TMBJJ7NE8J0123456";
car.PlateNumber = "1AB 2345";
car.Odometer = 48210;
car.UnitSettings.DriveLockMode = 1;
car.Status.DriveLockMode = 1;
car.UnitSettings.SpeedLimit = 130;
car.UnitSettings.SpeedLimitLimit = 10;
car.Stk.StkDate = Now() + 200 * 86400;
car.Position = new Position { Lat = 50.0800, Lon = 14.4200, Title = "Vodičkova, Praha 1", UpdateTime = Now() - 600 };
car.Status.Lat = 50.0800;
car.Status.Lon = 14.4200;
car.Status.Title = "Vodičkova, Praha 1";
car.Status.UpdateTime = Now() - 600;
car.Status.Time = Now() - 600;
units.Add(car);

// A few past events, newest first, each with where the car was.
void AddPast(int type, long secondsAgo, double lat, double lon, string title, long speed)
{
    var status = Snapshot(car);
    status.Lat = lat;
    status.Lon = lon;
    status.Title = title;
    status.Speed = speed;
    status.Out1 = type == 2 ? 1 : 0;
    car.Events.Add(new StoredEvent { Id = NewId(), EventType = type, Time = Now() - secondsAgo, EventStatus = 3, Status = status });
}
AddPast(1, 3600, 50.0800, 14.4200, "Vodičkova, Praha 1", 0);
AddPast(3, 4 * 3600, 50.0755, 14.4378, "Václavské náměstí, Praha 1", 0);
AddPast(2, 5 * 3600, 50.0755, 14.4378, "Václavské náměstí, Praha 1", 0);
AddPast(19, 20 * 3600, 50.1036, 14.4500, "Holešovice, Praha 7", 0);
AddPast(18, 26 * 3600, 50.1036, 14.4500, "Holešovice, Praha 7", 0);
AddPast(109, 30 * 3600, 50.0425, 14.5100, "D1, Praha 4", 142);
AddPast(1, 2 * 86400, 49.1951, 16.6068, "Náměstí Svobody, Brno", 0);
AddPast(6, 30 * 86400, 50.0800, 14.4200, "Vodičkova, Praha 1", 0);

var api = app.MapGroup("/api/v2");

api.MapPost("/account", (HttpRequest r) => Run(r, p =>
{
    switch (Get(p, "action"))
    {
        case "new":
            var email = Get(p, "email");
            var password = Get(p, "password");
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                return Fail(400, "email and password are required");
            }
            if (FindAccount(email) != null)
            {
                return Fail(409, "e-mail already registered");
            }
            accounts.Add(new Account { Id = NewId(), Email = email, Password = password, Vop = 0, Lang = Get(p, "lang") });
            return Ok(new { email });
        case "update":
            return WithAccount(p, a =>
            {
                if (string.IsNullOrEmpty(Get(p, "password")))
                {
                    return Fail(400, "password is required");
                }
                a.Password = Get(p, "password");
                return Ok(new { a.Email });
            });
        case "delete":
            return WithAccount(p, a =>
            {
                units.RemoveAll(u => u.OwnerId == a.Id);
                foreach (var t in tokens.Where(t => t.Value == a.Id).ToList())
                {
                    tokens.Remove(t.Key);
                }
                accounts.Remove(a);
                return Ok(new { a.Email });
            });
        case "lostpassword":
            var account = FindAccount(Get(p, "email"));
            if (account == null)
            {
                return Fail(400, "unknown e-mail");
            }
            Console.WriteLine($"Reset mail to {account.Email} (lang {Get(p, "lang") ?? account.Lang}): " +
                $"someone asked to reset your password; use code {Random.Shared.Next(100000, 999999)} to choose a new one.");
            return Ok(new { account.Email });
        default:
            return Fail(400, "unknown action");
    }
}));

api.MapPost("/login", (HttpRequest r) => Run(r, p =>
{
    var a = FindAccount(Get(p, "email"));
    if (a == null || a.Password != Get(p, "password"))
    {
        return Fail(401, "wrong e-mail or password");
    }
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = a.Id;
    return Ok(new { AccessToken = token });
}));

api.MapPost("/logout", (HttpRequest r) => Run(r, p => WithAccount(p, a =>
{
    tokens.Remove(Get(p, "access_token"));
    return Ok(new { a.Email });
})));

api.MapPost("/push_register", (HttpRequest r) => Run(r, p => WithAccount(p, a =>
{
    a.DeviceToken = Get(p, "device_token");
    return Ok(new { a.DeviceToken });
})));

api.MapGet("/units", (HttpRequest r) => Run(r, p => WithAccount(p, a =>
{
    var list = units.Where(u => u.OwnerId == a.Id).ToList();
    list.ForEach(Settle);
    return Ok(new { UnitList = list });
})));

api.MapGet("/unit", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    switch (Get(p, "action"))
    {
        case "data":
            return Ok(u);
        case "reg_status":
            return Ok(new { u.RegistrationStatus });
        default:
            return Fail(400, "unknown action");
    }
})));

api.MapPost("/unit", (HttpRequest r) => Run(r, p =>
{
    var action = Get(p, "action");
    if (action == "new")
    {
        return WithAccount(p, a =>
        {
            var uuid = Get(p, "unit_uuid");
            if (string.IsNullOrEmpty(uuid))
            {
                return Fail(400, "unit_uuid is required");
            }
            if (units.Any(u => u.UnitUuid == uuid))
            {
                return Fail(409, "unit already registered");
            }
            var unit = CreateUnit(a.Id, uuid, Get(p, "unit_pin"), ToInt(Get(p, "unit_type")), Get(p, "unit_title"));
            units.Add(unit);
            return Ok(unit);
        });
    }
    return WithUnit(p, (a, u) =>
    {
        switch (action)
        {
            case "update":
                var uuid = Get(p, "unit_uuid");
                if (!string.IsNullOrEmpty(uuid) && units.Any(x => x.UnitUuid == uuid && x != u))
                {
                    return Fail(409, "unit identifier taken");
                }
                var s = u.UnitSettings;
                IfSent(p, "unit_type", v => u.UnitType = ToInt(v));
                IfSent(p, "unit_uuid", v => u.UnitUuid = v);
                IfSent(p, "unit_title", v => u.UnitTitle = v);
                IfSent(p, "unit_pin", v => u.UnitPin = v);
                IfSent(p, "service_mode", v => u.ServiceMode = ToInt(v));
                IfSent(p, "car_type", v => u.CarType = v);
                IfSent(p, "vin", v => u.Vin = v);
                IfSent(p, "plate_number", v => u.PlateNumber = v);
                IfSent(p, "out1_timer", v => u.Out1Timer = s.Out1Timer = ToInt(v));
                IfSent(p, "alarm_transfer", v => u.AlarmTransfer = s.AlarmTransfer = ToInt(v));
                IfSent(p, "outbys15", v => s.Outbys15 = ToInt(v));
                IfSent(p, "alarm_imunity", v => s.AlarmImunity = ToInt(v));
                // The app sends level_threshold but reads level_treshold.
                IfSent(p, "level_threshold", v => s.LevelTreshold = ToInt(v));
                IfSent(p, "alarm_mask", v => s.AlarmMask = ToLong(v));
                IfSent(p, "speed_limit", v => s.SpeedLimit = ToIntOrNull(v));
                IfSent(p, "speed_limit_limit", v => s.SpeedLimitLimit = ToIntOrNull(v));
                IfSent(p, "stk_date", v => u.Stk.StkDate = ToLong(v));
                return Ok(u);
            case "register":
                u.RegistrationStatus = 3;
                return Ok(new { u.RegistrationStatus });
            case "delete":
                units.Remove(u);
                return Ok(new { u.UnitId });
            default:
                return Fail(400, "unknown action");
        }
    });
}));

api.MapGet("/speed_limit", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(new { u.UnitSettings.SpeedLimit }))));

api.MapPost("/speed_limit", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    u.UnitSettings.SpeedLimit = ToIntOrNull(Get(p, "speed_limit"));
    return Ok(new { u.UnitSettings.SpeedLimit });
})));

object ZoneOf(Unit u)
{
    var s = u.UnitSettings;
    return new { s.ZoneInout, s.ZoneLat, s.ZoneLon, s.ZoneRadius, s.ZoneLimit };
}

api.MapGet("/zone", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(ZoneOf(u)))));

api.MapPost("/zone", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    var s = u.UnitSettings;
    IfSent(p, "zone_inout", v => s.ZoneInout = ToInt(v));
    IfSent(p, "zone_lat", v => s.ZoneLat = ToDouble(v));
    IfSent(p, "zone_lon", v => s.ZoneLon = ToDouble(v));
    IfSent(p, "zone_radius", v => s.ZoneRadius = ToInt(v));
    IfSent(p, "zone_limit", v => s.ZoneLimit = ToInt(v));
    return Ok(ZoneOf(u));
})));

api.MapGet("/garage", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(new { VirtualGarage = u.Garage }))));

// The windows sent (time_start0..6 with time_stop0..6) replace the unit's windows.
api.MapPost("/garages", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    u.Garage.Clear();
    for (var i = 0; i <= 6; i++)
    {
        var start = Get(p, "time_start" + i);
        var stop = Get(p, "time_stop" + i);
        if (start != null && stop != null)
        {
            u.Garage.Add(new GarageWindow { Id = NewId(), TimeStart = ToLong(start), TimeStop = ToLong(stop) });
        }
    }
    return Ok(new { VirtualGarage = u.Garage });
})));

api.MapGet("/screen", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(new { ScreenId = ToLong(Get(p, "screen_id")) }))));

api.MapGet("/events", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    var limit = p.ContainsKey("limit") ? ToInt(Get(p, "limit")) : 100;
    var list = u.Events.OrderByDescending(e => e.Time).ThenByDescending(e => e.Id).Take(limit).Select(EventData).ToList();
    return Ok(list);
})));

api.MapGet("/event", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    var e = u.Events.FirstOrDefault(x => x.Id == ToLong(Get(p, "event_id")));
    return e == null ? Fail(404, "unknown event") : Ok(EventData(e));
})));

// A command becomes an event that reads Sent (1) for three seconds and Done (3) afterwards.
api.MapPost("/action", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    var types = new Dictionary<string, int>
    {
        { "localize", 1 }, { "on", 2 }, { "off", 3 }, { "imp", 4 }, { "time_on", 5 }, { "lock", 18 }, { "unlock", 19 }
    };
    var action = Get(p, "action");
    if (action == null || !types.ContainsKey(action))
    {
        return Fail(400, "unknown action");
    }
    var status = Snapshot(u);
    if (action == "time_on")
    {
        status.Out1Timer = ToInt(Get(p, "time"));
    }
    var e = new StoredEvent
    {
        Id = NewId(), EventType = types[action], Time = Now(), EventStatus = 1, Action = action,
        DueAt = DateTime.UtcNow.AddSeconds(3), Status = status
    };
    u.Events.Add(e);
    return Ok(EventData(e));
})));

api.MapGet("/notification_counter", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(new { Notifications = (long)u.Events.Count }))));

api.MapGet("/notification_text", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    if (u.ServiceMode != 0)
    {
        return Ok(new { Text = "ntf_service_mode", Value = 0L, Icon = "" });
    }
    return Ok(new { Text = "ntf_counter", Value = (long)u.Events.Count, Icon = "" });
})));

api.MapGet("/user_rights", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) => Ok(u.UserRights))));

// Not called by the app: sets the rights sent (localize, output, map, history, status, settings;
// 1 granted, 0 denied), so a run can give the user less than full rights on a unit.
api.MapPost("/user_rights", (HttpRequest r) => Run(r, p => WithUnit(p, (a, u) =>
{
    var ur = u.UserRights;
    IfSent(p, "localize", v => ur.Localize = ToInt(v));
    IfSent(p, "output", v => ur.Output = ToInt(v));
    IfSent(p, "map", v => ur.Map = ToInt(v));
    IfSent(p, "history", v => ur.History = ToInt(v));
    IfSent(p, "status", v => ur.Status = ToInt(v));
    IfSent(p, "settings", v => ur.Settings = ToInt(v));
    return Ok(ur);
})));

api.MapGet("/vop_status", (HttpRequest r) => Run(r, p => WithAccount(p, a => Ok(new { a.Email, a.Vop }))));

api.MapPost("/vop", (HttpRequest r) => Run(r, p => WithAccount(p, a =>
{
    a.Vop = 1;
    return Ok(new { a.Email, a.Vop });
})));

// VopPage loads this address straight into its web view, so it answers with a page, not JSON.
api.MapGet("/vop", (HttpRequest r) => Results.Content(
    "<!DOCTYPE html><html lang=\"" + System.Net.WebUtility.HtmlEncode(r.Query["lang"].FirstOrDefault() ?? "en") + "\"><head><meta charset=\"utf-8\">" +
    "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"><title>Terms of use</title></head><body>" +
    "<h1>Terms of use</h1>" +
    "<p>This service shows where your vehicle is and lets you send commands to its tracking unit.</p>" +
    "<p>You may only track vehicles you own or are allowed to use. Positions and events are kept " +
    "for as long as your account exists and are deleted with it.</p>" +
    "<p>By tapping Accept you agree to these terms.</p></body></html>",
    "text/html; charset=utf-8"));

app.Run();
