using System;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Patriot.Tests
{
    /// <summary>
    /// Server and Phone come from AppTest, created fresh for each test and disposed after it.
    /// </summary>
    public class SettingsTests : AppTest
    {
        [Fact]
        public void J14_AdvancedFunctionsSaveMaintenanceInspectionAndSpeedLimitOnLeaving()
        {
            // Opens and leaves the garage and zone pages, cancels the first maintenance toggle and
            // accepts the second, sets the inspection date and speed limit, then leaves the page
            // so the changes are saved.
            var output = Phone.RunSignedIn(
                "menu Advanced functions",
                "tap Inactive", "up",
                "tap Off", "up",
                "toggle 1", "Cancel",
                "toggle 1", "OK",
                "date 1 2027-09-15",
                "tap 130 km/h, 10x", "80 km/h", "30x",
                "menu Home");
            Assert.Contains("[VirtualGarageSettingsPage]", Shown(output, "tap Inactive"));
            Assert.Contains("[ZoneSettingsPage]", Shown(output, "tap Off"));
            // The second toggle 1 is the last echo, so this checks the dialog that was answered
            // OK.
            Assert.Contains("Do you want to turn maintenance mode on?", Shown(output, "toggle 1"));
            Assert.Contains("[tap] 80 km/h, 30x", Shown(output, "30x"));

            // Read after the run, so these values show what leaving the page sent to the server.
            var unit = Server.FirstUnit();
            Assert.Equal(1, (int)unit["service_mode"]);
            // The server keeps Unix seconds; converting them to local time must give the midnight
            // of the chosen day.
            Assert.Equal(new DateTime(2027, 9, 15), DateTimeOffset.FromUnixTimeSeconds((long)unit["stk"]["stk_date"]).LocalDateTime);
            Assert.Equal(80, (int)unit["unit_settings"]["speed_limit"]);
            Assert.Equal(30, (int)unit["unit_settings"]["speed_limit_limit"]);
        }

        [Fact]
        public void J15_VirtualGarageLoadsAndSavesTheWeeklyWindows()
        {
            var token = Server.Login();
            // Monday 06:00 to Friday 18:00, in minutes from Monday 00:00
            Server.Call("POST", "garages", ("access_token", token), ("unit_id", "1002"), ("time_start0", "360"), ("time_stop0", "6840"));

            // The garage label reads "1 active" for the single stored window; the run turns that
            // window off, turns another on and sets its days and times.
            var output = Phone.RunSignedIn(
                "menu Advanced functions", "tap 1 active",
                "toggle 1",
                "toggle 3", "Tue", "08:30", "Wed", "17:15",
                "tap Confirm");
            var loaded = Shown(output, "tap 1 active");
            Assert.Contains("picker 1: Mon", loaded);
            Assert.Contains("time 1: 06:00", loaded);
            Assert.Contains("picker 2: Fri", loaded);
            Assert.Contains("time 2: 18:00", loaded);
            Assert.Contains("switch 1: on", loaded);
            // Switch 7 being off shows that the slots beyond the loaded window load as disabled.
            Assert.Contains("switch 7: off", loaded);
            Assert.Contains("[AdvancedFunctionsPage]", Shown(output, "tap Confirm"));

            // Assert.Single proves that the window switched off was dropped rather than sent.
            var window = Assert.Single(Server.Call("GET", "garage", ("access_token", token), ("unit_id", "1002"))["virtual_garage"]);
            // Tuesday 08:30 and Wednesday 17:15 in minutes from Monday 00:00
            Assert.Equal(1950, (long)window["time_start"]);
            Assert.Equal(3915, (long)window["time_stop"]);
        }

        [Fact]
        public void J16_GeofenceShowsTheStoredZoneAndSavesTheVisibleMap()
        {
            // Chooses exit and a limit of 20, tries a map too small for a zone, dismisses the
            // error, then pinches to 2400 m and confirms.
            var output = Phone.RunSignedIn("menu Advanced functions", "tap Off", "tap Exit", "pick 1 20x",
                "pinch 50.0755,14.4378 100", "tap Confirm", "OK", "pinch 50.0755,14.4378 2400", "tap Confirm");
            var page = Shown(output, "tap Off");
            Assert.Contains("circle centre 50.08700, 14.42080, radius 500 m", page);
            Assert.Contains("map (Street): centre 50.08000, 14.42000, radius 714 m", page);
            Assert.Contains("[tap] Entry\n  [tap, selected] Exit", Shown(output, "tap Exit"));
            // 100 m of map is a zone of 83 m: refused.
            Assert.Contains("The zone radius must be between 100 m and 50 km", Phone.After(output, "pinch 50.0755,14.4378 100"));
            Assert.Contains("[tap] Exit, 20x", Shown(output, "tap Confirm"));

            var zone = Server.Call("GET", "zone", ("access_token", Server.Login()), ("unit_id", "1002"));
            // Exit is stored as 2, against the 1 used for entry in the radius test.
            Assert.Equal(2, (int)zone["zone_inout"]);
            Assert.Equal(20, (int)zone["zone_limit"]);
            // The zone is the visible map: its centre, and its radius over 1.2 (2400 m gives 2000 m).
            Assert.Equal(50.0755, (double)zone["zone_lat"], 5);
            Assert.Equal(14.4378, (double)zone["zone_lon"], 5);
            Assert.Equal(2000, (int)zone["zone_radius"]);
        }

        [Fact]
        public void J17_DeviceSettingsSaveNameAndPinAndDeleteVehicles()
        {
            var token = Server.Login();
            // A second unit is added, so deleting the first still leaves one.
            Server.Call("POST", "unit", ("access_token", token), ("action", "new"), ("unit_uuid", "ABCD-1234"), ("unit_pin", "222222"), ("unit_title", "Van"));

            var output = Phone.RunSignedIn("menu Device settings", "type 1 Family car", "type 2 1234", "type 2 12345", "type 2 123456", "tap Confirm");
            // The keyboard stays up at five digits and hides only once the PIN has six.
            Assert.DoesNotContain("keyboard hidden", Shown(output, "type 2 12345"));
            Assert.Contains("phone: keyboard hidden", Shown(output, "type 2 123456"));
            Assert.Contains("[HomePage]", Shown(output, "tap Confirm"));
            // The name and PIN typed above must be what the server now holds.
            var unit = Server.FirstUnit();
            Assert.Equal("Family car", (string)unit["unit_title"]);
            Assert.Equal("123456", (string)unit["unit_pin"]);

            // With another vehicle left the app goes home, with none to the add-vehicle prompt.
            var deleted = Phone.Run("menu Device settings", "tap Remove device", "1", "menu Device settings", "tap Remove device", "OK");
            Assert.Contains("Do you really want to remove this device", Shown(deleted, "tap Remove device"));
            Assert.Contains("[HomePage]", Shown(deleted, "1"));
            // The remaining unit is now the one shown on the home page.
            Assert.Contains("[tap] Van", Shown(deleted, "1"));
            Assert.Contains("[AddUnitPromptPage]", Shown(deleted, "OK"));
            // With no units left, FirstOrDefault over the empty list gives null.
            Assert.Null(Server.FirstUnit());
        }

        [Fact]
        public void J18_PersonalSettingsChangeThePasswordAndDeleteTheAccount()
        {
            var output = Phone.RunSignedIn(
                "menu Personal settings", "tap Terms and conditions", "up",
                "type 2 secret99", "type 3 secret99", "tap Confirm", "OK");
            Assert.Contains("entry 1: \"demo@demo.example\"", Shown(output, "menu Personal settings"));
            Assert.Contains("[VopPage]", Shown(output, "tap Terms and conditions"));
            Assert.Contains("Do you want to change your password?", Shown(output, "tap Confirm"));
            Assert.Contains("[HomePage]", Shown(output, "OK"));
            // Login throws HttpRequestException on a failed answer, so this passes only if the new
            // password works.
            Server.Login(Server.DemoEmail, "secret99");
            // The old password no longer signs in.
            Assert.Throws<HttpRequestException>(() => Server.Login());

            var deleted = Phone.Run("menu Personal settings", "tap Delete account", "OK");
            Assert.Contains("Do you really want to delete your account?", Shown(deleted, "tap Delete account"));
            Assert.Contains("[StartupPage]", Shown(deleted, "OK"));
            Assert.Throws<HttpRequestException>(() => Server.Login(Server.DemoEmail, "secret99"));
            // A further launch still opens the startup page, so the signed-out state was stored.
            Assert.Contains("[StartupPage]", Phone.Run("show"));
        }

        [Fact]
        public void J19_SosListsEmergencyFirstAndShareLastAndCallsOrShares()
        {
            var output = Phone.RunSignedIn(
                "tap SOS", "tap Add number", "type 1 Anna", "type 2 603111222", "tap Save contact",
                "tap 1 (button)", "tap 2 (button)", "tap 3 (button)", "tap Call another number");
            var list = Shown(output, "tap Save contact");
            // The emergency number is always row 1 and the share action the last row, with saved
            // contacts in between.
            Assert.Contains("row 1: Emergency number | 112 |", list);
            Assert.Contains("row 2: [button] A | Anna | 603111222 |", list);
            Assert.Contains("row 3: Share SOS message |", list);
            Assert.Contains("phone: dial 112", Shown(output, "tap 1 (button)"));
            Assert.Contains("phone: dial 603111222", Shown(output, "tap 2 (button)"));
            // The shared text joins the vehicle name and its status values with " / ", ending with
            // a map link built from the vehicle's position.
            Assert.Contains("phone: share \"SOS\" SOS from vehicle Demo car / Location: Vodičkova, Praha 1 / Speed: 0 km/h / "
                + "Ignition: Ignition off / Battery voltage: 12.6 V / Output: Output off / https://maps.google.com/?q=50.08,14.42",
                Shown(output, "tap 3 (button)"));
            // Calling another number opens a tel: address with no number.
            Assert.Contains("phone: open tel:", Shown(output, "tap Call another number"));
        }

        [Fact]
        public void J20_ContactsAreAddedEditedDeletedAndKeptPerUser()
        {
            var output = Phone.RunSignedIn(
                "tap SOS",
                "tap Add number", "type 1 Zed", "type 2 +420 777 123 456", "tap Save contact",
                "tap Add number", "type 1 Anna", "type 2 603111222", "tap Save contact",
                "tap 3 p_sos_edit.png", "type 2 603 111 333", "tap Save contact",
                "tap 2 p_sos_edit.png", "tap Delete contact");
            // Contacts are sorted by name, so row 3 was Zed and row 2 Anna.
            Assert.Contains("entry 2: \"+420 777 123 456\"", Shown(output, "tap 3 p_sos_edit.png"));
            var list = Shown(output, "tap Delete contact");
            // After the deletion, the edited contact moves up to row 2, with its new number.
            Assert.Contains("row 2: [button] Z | Zed | 603 111 333 |", list);
            Assert.Contains("row 3: Share SOS message |", list);
            Assert.DoesNotContain("Anna", list);
            // A separate launch shows the same list, so the contacts were stored on the phone.
            Assert.Contains("row 2: [button] Z | Zed | 603 111 333 |", Phone.Run("tap SOS"));

            // A new account with its own unit and a vop call made, then signed in on the same
            // phone.
            Server.Call("POST", "account", ("action", "new"), ("email", "eva@example.com"), ("password", "secret99"));
            var eva = Server.Login("eva@example.com", "secret99");
            Server.Call("POST", "unit", ("access_token", eva), ("action", "new"), ("unit_uuid", "EVA1-0001"), ("unit_pin", "222222"));
            Server.Call("POST", "vop", ("access_token", eva));
            var other = Phone.Run("menu Sign out", "OK", "tap Sign in", "type 1 eva@example.com", "type 2 secret99", "tap Sign in", "tap SOS");
            // Share is row 2, so the new user sees no contacts from the previous user.
            Assert.Contains("row 2: Share SOS message |", Shown(other, "tap SOS"));
        }

        [Fact]
        public void DeviceSettingsNeedASixDigitPinAndANameOfAtMost50()
        {
            // 50 characters is the longest name allowed; the third attempt adds one more to pass
            // the limit.
            var name = new string('x', 50);
            var output = Phone.RunSignedIn(
                "menu Device settings",
                "type 2 12345", "tap Confirm", "OK",
                "type 2 12a456", "tap Confirm", "OK",
                "type 2 123456", "type 1 " + name + "x", "tap Confirm", "OK",
                "type 1 " + name, "tap Confirm");
            // Splitting on each confirm echo gives the screen after each attempt, in order, from
            // answers[0].
            var answers = output.Split("> tap Confirm\n").Skip(1).ToArray();
            Assert.Contains("The PIN must have exactly 6 digits.", answers[0]);
            // A letter among six characters fails the same PIN rule as five digits.
            Assert.Contains("The PIN must have exactly 6 digits.", answers[1]);
            Assert.Contains("The vehicle name can be at most 50 characters long.", answers[2]);
            Assert.Contains("[HomePage]", answers[3]);
            // Only the 50-character name, sent on the last attempt, reaches the server.
            Assert.Equal(name, (string)Server.FirstUnit()["unit_title"]);
        }

        [Fact]
        public void ZoneRadiusMustBeFrom100To50000Metres()
        {
            var token = Server.Login();
            // Signs in once; the runs in the loop reuse the stored sign-in.
            Phone.RunSignedIn();
            // The limits and one value just outside each of them.
            foreach (var (radius, allowed) in new[] { (99, false), (100, true), (50000, true), (50001, false) })
            {
                // The radius is set on the server directly, because the app must check the radius
                // it loads.
                Server.Call("POST", "zone", ("access_token", token), ("unit_id", "1002"), ("zone_inout", "1"), ("zone_radius", radius.ToString()), ("zone_limit", "10"));
                var output = Phone.Run("menu Advanced functions", "tap Entry, 10x", "pick 1 50x", "tap Confirm");
                Assert.Equal(!allowed, Shown(output, "tap Confirm").Contains("The zone radius must be between 100 m and 50 km."));
                // A refused save leaves the limit at 10; an accepted one stores the 50 picked.
                Assert.Equal(allowed ? 50 : 10, (int)Server.Call("GET", "zone", ("access_token", token), ("unit_id", "1002"))["zone_limit"]);
            }
        }

        [Fact]
        public void PasswordChangeNeedsSixCharactersTypedTwiceAndConfirmation()
        {
            // Tries an empty password, five characters, and two that differ, then matching
            // passwords with the question answered Cancel.
            var output = Phone.RunSignedIn(
                "menu Personal settings",
                "tap Confirm", "OK",
                "type 2 abc12", "type 3 abc12", "tap Confirm", "OK",
                "type 2 secret99", "type 3 secret98", "tap Confirm", "OK",
                "type 3 secret99", "tap Confirm", "Cancel");
            var answers = output.Split("> tap Confirm\n").Skip(1).ToArray();
            Assert.Contains("Please enter a password.", answers[0]);
            Assert.Contains("The password must be at least 6 characters long.", answers[1]);
            Assert.Contains("The passwords do not match.", answers[2]);
            Assert.Contains("Do you want to change your password?", answers[3]);
            // Cancel left the password unchanged, so the demo password still signs in.
            Server.Login();
        }

        /// <summary>
        /// Tries a contact with no name and then one with a two-digit number, then leaves the page.
        /// </summary>
        [Fact]
        public void ContactNeedsANameAndAValidPhoneNumber()
        {
            // The phone number's forms are checked in RuleTests; here the page must apply both checks.
            var output = Phone.RunSignedIn(
                "tap SOS", "tap Add number",
                "type 2 603111222", "tap Save contact", "OK",
                "type 1 Anna", "type 2 12", "tap Save contact", "OK",
                "up");
            var answers = output.Split("> tap Save contact\n").Skip(1).ToArray();
            Assert.Contains("Please enter the contact's name.", answers[0]);
            Assert.Contains("Please enter a valid phone number.", answers[1]);
            // Neither attempt was saved, so the name typed in never reaches the list.
            Assert.DoesNotContain("Anna", Shown(output, "up"));
        }

        // What the screen showed after the command, up to the next command.
        private static string Shown(string output, string command)
        {
            // Cutting at the next command echo keeps only what this command showed.
            return Phone.After(output, command).Split("\n> ")[0];
        }
    }
}
