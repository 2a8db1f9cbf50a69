/*
 * End-to-end tests of the vehicle screens: home, Status, Map, History, commands, push handling,
 * the menu, persistence and error reports. Each test drives the phone through the inherited Phone
 * helper as a list of steps, and reads or changes the backend through Server. Assertions search
 * the whole output text, or the part that Phone.After returns for a named step. AddVan registers a
 * second unit so that switching and per-vehicle rules can be tested. LastEvent reads back the
 * event that a command produced on the demo car.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Patriot.Tests
{
    public class VehicleTests : AppTest
    {
        /// <summary>
        /// Unit id of the demo vehicle, passed as unit_id wherever a test reads or changes the demo
        /// car on the server.
        /// </summary>
        private const string DemoCar = "1002";

        [Fact]
        public async Task J7_HomeShowsTheCurrentVehicleAndSwitchesVehicles()
        {
            // With only the demo car on the account, home offers no vehicle picker and shows the
            // car's 8 unread events.
            var alone = Phone.After(Phone.RunSignedIn(), "tap Try the demo");
            Assert.DoesNotContain("picker", alone);
            Assert.Contains("[tap] Demo car\n  8 new notifications\n  [tap] Last notification Location request", alone);
            Assert.Contains("pin \"Distance from you\" at 50.08000, 14.42000", alone);

            // The van is added after the first run, so the picker appears only in the second run.
            var van = AddVan();
            // The van gets an event while home waits for its periodic refresh.
            var later = Task.Run(() =>
            {
                // The delay lets the switch to Van finish first, so the van starts with no new
                // notifications and then gains one before the 32-second wait ends.
                Thread.Sleep(12000);
                Server.Call("POST", "action", ("access_token", Server.Login()), ("unit_id", van), ("action", "localize"));
            });
            var output = Phone.Run("tap Demo car", "Van", "wait 32");
            // The background call is awaited before the asserts so that a server error in it fails
            // the test.
            await later;
            Assert.Contains("picker 1 (Choose a vehicle): Demo car  [Demo car | Van]", output);
            Assert.Contains("[tap] Van\n  No new notifications", Phone.After(output, "Van"));
            Assert.Contains("pin \"Distance from you\" at 50.08700, 14.42080", Phone.After(output, "Van"));
            Assert.Contains("[tap] Van\n  1 new notification\n  [tap] Last notification Location request", Phone.After(output, "wait 32"));
        }

        [Fact]
        public void J8_LocateSendsTheRequestAndRefreshesFastUntilTheEventIsDone()
        {
            // Status shows the time of the vehicle's last position; a locate renews it once done.
            var output = Phone.RunSignedIn("menu Status", "tap Update", "wait 17");
            // Before the update the position is about 10 minutes old; after the 17-second wait the
            // locate has finished.
            Assert.Contains("(about 10 minutes ago)", Phone.After(output, "menu Status"));
            Assert.Contains("(just now)", Phone.After(output, "wait 17"));
            // The Update tap must leave an event of type 1 as the demo car's newest event.
            Assert.Equal(1, (int)LastEvent()["event"]["event_type"]);
        }

        [Fact]
        public void J9_HomeLocksAndUnlocksTheVehicle()
        {
            var output = Phone.RunSignedIn("tap Lock", "wait 4");
            Assert.Contains("[tap] Last notification Lock command", Phone.After(output, "tap Lock"));
            Assert.Contains("[button, dimmed] Lock\n  [button] Unlock", Phone.After(output, "tap Lock"));
            // The server's drive_lock status reads 2 after Lock and returns to 0 after Unlock.
            Assert.Equal(2, (int)Server.FirstUnit()["status"]["drive_lock"]);

            output = Phone.Run("tap Unlock", "wait 4");
            Assert.Contains("[tap] Last notification Unlock command", Phone.After(output, "tap Unlock"));
            Assert.Equal(0, (int)Server.FirstUnit()["status"]["drive_lock"]);
        }

        [Fact]
        public void J10_OutputSheetOffersTheVehicleCommandsAndSendsTheChosenOne()
        {
            var output = Phone.RunSignedIn("tap Output", "On for 60 s");
            // The sheet offers four commands plus Cancel, and choosing the third sends exactly one
            // event.
            Assert.Contains("--- choose: Output\n  [1] Switch on  [2] Impulse  [3] On for 60 s  [4] Switch off  [5] Cancel", output);
            var sent = LastEvent();
            Assert.Equal(5, (int)sent["event"]["event_type"]);
            // The chosen duration reaches the server as out1_timer = 60.
            Assert.Equal(60, (int)sent["status"]["out1_timer"]);
        }

        [Fact]
        public void J11_MapFramesVehicleAndUserAndShowsAnEventFromHistory()
        {
            var output = Phone.RunSignedIn("menu Map", "tap p_map_layers", "Satellite", "tap p_map_user", "tap p_map_unit", "tap p_map_nav",
                "menu History", "select 7", "tap p_map_nav");
            // The vehicle is at 50.0800, 14.4200 and the user at 50.0870, 14.4210: the first view holds both.
            Assert.Contains("map (Street): centre 50.08350, 14.42050, radius 782 m\n    pin \"Distance from you\" at 50.08000, 14.42000",
                Phone.After(output, "menu Map"));
            // Each later step is checked in its own part of the output, so a match cannot come
            // from the earlier map view.
            Assert.Contains("map (Satellite)", Phone.After(output, "Satellite"));
            Assert.Contains("centre 50.08700, 14.42100", Phone.After(output, "tap p_map_user"));
            Assert.Contains("centre 50.08000, 14.42000", Phone.After(output, "tap p_map_unit"));
            // The navigation tap hands the vehicle's position to the phone's maps app with driving
            // directions.
            Assert.Contains("phone: maps 50.08,14.42 Driving", output);
            // Row 7 is the location request made in Brno two days ago.
            Assert.Contains("pin \"Distance from you\" at 49.19510, 16.60680", Phone.After(output, "select 7"));
            Assert.Contains("phone: maps 49.1951,16.6068 Driving", Phone.After(output, "select 7"));
        }

        [Fact]
        public void J12_StatusShowsTheVehicleRows()
        {
            var output = Phone.RunSignedIn("menu Status", "tap History");
            var status = Phone.After(output, "menu Status");
            Assert.Contains("[TimelinePage]", Phone.After(output, "tap History"));
            // The expected dates are built from today's date, so the rows match on whatever day
            // the test runs.
            var licence = DateTime.Now.AddDays(365).ToString("dd.MM.yyyy");
            var inspection = DateTime.Now.AddDays(200).ToString("dd.MM.yyyy");
            // Each row is a label and its value on the next line, and all of them must appear on
            // the Status page.
            foreach (var row in new[] { "GPS signal\n  9", "GSM signal\n  80%", "Current speed\n  0 km/h", "Ignition\n  Off",
                "License valid until\n  " + licence, "Next technical inspection\n  " + inspection, "Voltage\n  12.6 V", "Output\n  Output off",
                "Temperature\n  21 °C", "Drive lock\n  Unlocked", "Location\n  Vodičkova, Praha 1" })
            {
                Assert.Contains(row, status);
            }
        }

        [Fact]
        public void J13_HistoryListsTheNewestHundredEventsAndOpensAFinishedOneOnTheMap()
        {
            var token = Server.Login();
            // 93 new events plus the demo car's 8 make 101, one more than the list holds.
            for (var i = 0; i < 93; i++)
            {
                Server.Call("POST", "action", ("access_token", token), ("unit_id", DemoCar), ("action", "on"));
            }
            var output = Phone.RunSignedIn("wait 4", "menu History", "pick 1 Oldest first", "pick 1 Newest first", "tap p_arr_up.png", "select 100");
            // In oldest-first order, row 1 is the oldest event kept, the Brno location request,
            // because the very oldest was dropped.
            Assert.Contains("row 1: Location request | ", Phone.After(output, "pick 1 Oldest first"));
            // 101 events: the 93 new ones first, then the demo's, without the oldest.
            var history = Phone.After(output, "pick 1 Newest first");
            Assert.Contains("row 1: Output switched on", history);
            // Worked order: rows 1–93 are the new events and rows 94–100 are the demo's 7 newest.
            // Row 100 is therefore the same Brno request that J11 opens as row 7.
            Assert.Contains("row 100: Location request | ", history);
            Assert.DoesNotContain("row 101", history);
            Assert.DoesNotContain("Unit registered", history);
            // Selecting that finished event opens the map at its Brno position.
            Assert.Contains("pin \"Distance from you\" at 49.19510, 16.60680", Phone.After(output, "select 100"));
        }

        [Fact]
        public void J22_PushOpensItsVehicleAtHome()
        {
            var van = AddVan();
            var output = Phone.RunSignedIn($"push {van} pn_event_moving dialog Van", "Close", "show");
            // A push with a dialog shows an alert. Close keeps the current vehicle, while Show
            // switches home to the pushed one.
            Assert.Contains("--- alert: Vehicle is moving - Van", output);
            Assert.Contains("[tap] Demo car", Phone.After(output, "show"));

            output = Phone.Run($"push {van} pn_event_moving dialog Van", "Show");
            Assert.Contains("[tap] Van", Phone.After(output, "Show"));

            // Without a dialog the vehicle is opened the next time home shows.
            output = Phone.Run("menu Status", $"push {DemoCar} pn_event_moving", "menu Home");
            Assert.Contains("[tap] Demo car", Phone.After(output, "menu Home"));
        }

        [Fact]
        public void J23_MenuShowsOnlyWhatTheCurrentVehicleAllows()
        {
            var van = AddVan();
            // Turning off map and status rights on the van alone must remove Map and Status from
            // the menu only while the van is selected.
            Server.Call("POST", "user_rights", ("access_token", Server.Login()), ("unit_id", van), ("map", "0"), ("status", "0"));
            var full = Phone.After(Phone.RunSignedIn("menu"), "menu");
            Assert.Contains("Home  (selected)\n  Map\n  Status\n  History\n  Advanced functions\n  Device settings\n  Personal settings", full);

            var limited = Phone.After(Phone.Run("tap Demo car", "Van", "menu"), "menu");
            Assert.Contains("Home  (selected)\n  History\n  Advanced functions\n  Device settings\n  Personal settings", limited);
        }

        [Fact]
        public void J25_VehiclesAndTheChosenOneAreKeptAcrossRestarts()
        {
            AddVan();
            Phone.RunSignedIn("tap Demo car", "Van");
            // With the server gone, only what the phone stored can show the van.
            Server.Dispose();
            var output = Phone.Run("show");
            Assert.Contains("[HomePage]", Phone.After(output, "show"));
            Assert.Contains("[tap] Van", Phone.After(output, "show"));
        }

        [Fact]
        public void J26_FailuresAreReportedWithoutSecrets()
        {
            var output = Phone.Run("tap Sign in", "type 1 demo@demo.example", "type 2 Wrong-Secret-9", "tap Sign in", "OK",
                "tap Back", "tap Try the demo");
            // If no error report was logged, IndexOf returns -1 and Substring throws, which fails
            // the test.
            var report = output.Substring(output.IndexOf("appcenter: error"));
            Assert.Contains("url: login", report);
            // The login request's password is reported masked, and the typed secret appears
            // nowhere in the report.
            Assert.Contains("password: ***", report);
            Assert.DoesNotContain("Wrong-Secret-9", report);

            // A request that cannot reach the server is reported with the token masked.
            Server.Dispose();
            report = Phone.Run("show");
            // The failed network call is reported with its exception type and with the token
            // masked.
            Assert.Contains("appcenter: error System.Net.Http.HttpRequestException", report);
            Assert.Contains("access_token: ***", report);
        }

        [Fact]
        public void Rules_CommandsAreSentOnlyWhenChosenAndOfferedOnlyWhereTheVehicleHasThem()
        {
            var van = AddVan();
            var output = Phone.RunSignedIn("tap Output", "Cancel", "tap Demo car", "Van");
            // The demo car still holds only its original 8 events, so cancelling the Output sheet
            // sent nothing.
            Assert.Equal(8, Server.Call("GET", "events", ("access_token", Server.Login()), ("unit_id", DemoCar)).Count());
            // The van's drive-lock mode is 0.
            Assert.DoesNotContain("[button] Lock", Phone.After(output, "Van"));
        }

        [Fact]
        public void Rules_RightsHideThePositionAndTheCommands()
        {
            Server.Call("POST", "user_rights", ("access_token", Server.Login()), ("unit_id", DemoCar),
                ("map", "0"), ("localize", "0"), ("output", "0"));
            // The rights on the demo car are removed before the phone starts, so home is drawn
            // without them from the first screen.
            var output = Phone.RunSignedIn("menu History", "select 1");
            var home = Phone.After(output, "tap Try the demo");
            Assert.DoesNotContain("pin", home);
            Assert.DoesNotContain("Locate", home);
            Assert.DoesNotContain("[button] Output", home);
            // With map rights off, selecting a history event must not open the map.
            Assert.DoesNotContain("[MapPage]", Phone.After(output, "select 1"));
        }

        private string AddVan()
        {
            // Registers a second unit titled Van through the unit endpoint and returns the unit_id
            // from the server's reply.
            var unit = Server.Call("POST", "unit", ("access_token", Server.Login()), ("action", "new"), ("unit_uuid", "ABCD-1234"),
                ("unit_pin", "123456"), ("unit_type", "2"), ("unit_title", "Van"));
            return (string)unit["unit_id"];
        }

        private JToken LastEvent()
        {
            // Asks for one event with limit 1 and takes index 0; the tests treat this as the
            // command the phone sent last.
            return Server.Call("GET", "events", ("access_token", Server.Login()), ("unit_id", DemoCar), ("limit", "1"))[0];
        }
    }
}
