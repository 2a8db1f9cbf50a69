/*
 * Drives the app's account flows end to end: each test feeds a Phone text commands (taps, typed
 * entries numbered by field, dialog answers, menu picks, back) and checks the screen transcript it
 * prints, while Server sets up or reads back account state directly. A later Run on the same Phone
 * starts from what the earlier one stored, so several tests use a second Run to check what a fresh
 * start remembers.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Patriot.Tests
{
    public class AccountTests : AppTest
    {
        private const string Email = "new@mail.example";
        /// <summary>
        /// Seven characters, so it passes the six-character minimum that the Register test checks.
        /// </summary>
        private const string Password = "secret1";

        // Makes a new account on the server (terms not accepted, no vehicles) and gives the
        // commands that sign it in through the app's sign-in page, then the given ones.
        private string[] SignInNewAccount(params string[] then)
        {
            // The account exists on the server before the phone runs. The commands are only
            // returned, not run, so a caller can prepare more server state first, as J5 does.
            Server.Call("POST", "account", ("action", "new"), ("email", Email), ("password", Password));
            return new[] { "tap Sign in", "type 1 " + Email, "type 2 " + Password, "tap Sign in" }.Concat(then).ToArray();
        }

        [Fact]
        public void J2_SignInChecksTheAddressKeepsTheCredentialsAndRegistersForPush()
        {
            // "demo@demo" fails the address check and OK closes the alert. Retyping field 1 with
            // the valid address then signs in.
            var output = Phone.Run("tap Sign in", "type 1 demo@demo", "type 2 " + Server.DemoPassword, "tap Sign in", "OK",
                "type 1 " + Server.DemoEmail, "tap Sign in");
            Assert.Contains("Please enter a valid e-mail address.", output);
            Assert.Contains("[HomePage]", Phone.After(output, "tap Sign in"));
            Assert.Contains("Demo car", Phone.After(output, "tap Sign in"));

            // The app stores the phone's push token only once the server has taken its registration.
            var pushToken = File.ReadAllText(Path.Combine(Phone.DataFolder, "Patriot.Host", "push-token"));
            // The secure-storage file name is the package name plus ".securestorage.json", and it
            // is plain JSON, so the token can be found as text.
            Assert.Contains(pushToken, File.ReadAllText(Path.Combine(Phone.DataFolder, "com.patriot.app.securestorage.json")));
            // A fresh start opens on home, so the sign-in was kept.
            Assert.Contains("[HomePage]", Phone.After(Phone.Run("show"), "show"));

            // A second Phone on the same Server, with its own state. Its RunSignedIn goes in
            // through "Try the demo".
            using var other = new Phone(Server);
            var demo = Phone.After(other.RunSignedIn(), "tap Try the demo");
            Assert.Contains("[HomePage]", demo);
            Assert.Contains("Demo car", demo);
        }

        [Fact]
        public void J3_RegisterCreatesTheAccountOpensSignInAndOffersAResetForAKnownAddress()
        {
            // Field 3 is the password confirmation.
            var output = Phone.Run("tap New account", "type 1 " + Email, "type 2 " + Password, "type 3 " + Password,
                "tap Create account", "OK");
            Assert.Contains("Your account has been created.", output);
            Assert.Contains("[LoginPage]", Phone.After(output, "OK"));
            // After the OK, the sign-in page opens with the new address already filled in.
            Assert.Contains("entry 1: \"" + Email + "\"", Phone.After(output, "OK"));
            Assert.NotNull(Server.Login(Email, Password));

            // The demo address is already taken, so this takes the duplicate path. The OK accepts
            // the reset offer, which leads to the inbox message.
            var again = Phone.Run("tap New account", "type 1 " + Server.DemoEmail, "type 2 " + Password, "type 3 " + Password,
                "tap Create account", "OK");
            Assert.Contains("already exists. Do you want to reset its password?", again);
            Assert.Contains("Please check your inbox.", Phone.After(again, "OK"));
        }

        [Fact]
        public void J4_LostPasswordPromptsWithTheAddressSendsTheRequestAndRemembersIt()
        {
            // The reset prompt opens holding field 1's text. The bare command answers the prompt
            // with the demo address instead.
            var output = Phone.Run("tap Sign in", "type 1 someone@mail.example", "tap Forgot password?", Server.DemoEmail, "OK");
            Assert.Contains("field: \"someone@mail.example\"", output);
            Assert.Contains("an e-mail with instructions to reset your password is on its way", output);
            Assert.Contains("entry 1: \"" + Server.DemoEmail + "\"", Phone.After(output, "OK"));

            // A new start still fills field 1 with the address last used for a reset.
            var again = Phone.Run("tap Sign in");
            Assert.Contains("entry 1: \"" + Server.DemoEmail + "\"", Phone.After(again, "tap Sign in"));
        }

        [Fact]
        public void J5_TermsShowTheServersPageAndAcceptingGoesOnOrBackToSettings()
        {
            // A new account that already has a vehicle goes home after the first-run terms.
            var commands = SignInNewAccount("tap Accept", "menu Personal settings", "tap Terms and conditions", "tap Accept");
            // Works before the phone runs because SignInNewAccount has already made the account.
            // With a unit already added, the first-run terms lead home instead of to the
            // add-vehicle prompt that J6 expects.
            var token = Server.Login(Email, Password);
            Server.Call("POST", "unit", ("action", "new"), ("access_token", token), ("unit_uuid", "AB12-CD34"), ("unit_pin", "123456"));
            var output = Phone.Run(commands);
            Assert.Contains("[VopPage]", Phone.After(output, "tap Sign in"));
            Assert.Contains("web page: " + Server.ApiUrl + "vop?lang=en", Phone.After(output, "tap Sign in"));
            // Cutting at the menu command keeps this check to the first-run acceptance only.
            Assert.Contains("[HomePage]", Phone.After(output, "tap Sign in").Split("> menu")[0]);
            Assert.Equal(1, (int)Server.Call("GET", "vop_status", ("access_token", token))["vop"]);
            // Accepting the terms from settings goes back to settings, not home.
            Assert.Contains("[PersonalSettingsPage]", Phone.After(output, "tap Accept"));
        }

        [Fact]
        public void J6_AddVehiclePromptChecksTheIdentifierCreatesTheUnitAndGoesHome()
        {
            // A new account with no vehicle lands on the add-vehicle prompt after the terms.
            var output = Phone.Run(SignInNewAccount("tap Accept", "tap Add device", "type 1 AB12", "type 1 AB12-CD34",
                "type 2 654321", "tap Add device"));
            Assert.Contains("[AddUnitPromptPage]", Phone.After(output, "tap Accept"));
            // A dash is added once four characters are typed.
            Assert.Contains("entry 1: \"AB12-\"", Phone.After(output, "type 1 AB12"));
            Assert.Contains("[HomePage]", Phone.After(output, "tap Add device"));
            Assert.Contains("Vehicle AB12-CD34", Phone.After(output, "tap Add device"));
            // Reads the stored unit back from the server, to check the identifier and PIN that
            // were sent.
            var unit = Server.FirstUnit(Email, Password);
            Assert.Equal("AB12-CD34", (string)unit["unit_uuid"]);
            Assert.Equal("654321", (string)unit["unit_pin"]);
        }

        [Fact]
        public void J21_SignOutAsksFirstAndTheAddVehiclePromptSignsOutToo()
        {
            var output = Phone.RunSignedIn("menu Sign out", "Cancel", "menu Sign out", "OK");
            Assert.StartsWith("> Cancel\n(screen unchanged)", Phone.After(output, "Cancel"));
            Assert.Contains("[StartupPage]", Phone.After(output, "OK"));

            // Each sign-out leaves the next start on the welcome screen.
            var prompt = Phone.Run(SignInNewAccount("tap Accept", "tap Sign out"));
            Assert.Contains("[AddUnitPromptPage]", Phone.After(prompt, "tap Accept"));
            Assert.Contains("[StartupPage]", Phone.After(prompt, "tap Sign out"));
            Assert.Contains("[StartupPage]", Phone.Run("show"));
        }

        [Fact]
        public void J24_BackIsSwallowedOnWelcomeFirstTermsAndPromptAndGoesHomeFromATopPage()
        {
            // An unswallowed back closes the window or leaves the page, and the screen tells so.
            Assert.StartsWith("> back\n(screen unchanged)", Phone.After(Phone.Run("back"), "back"));
            Assert.StartsWith("> back\n(screen unchanged)", Phone.After(Phone.Run(SignInNewAccount("back")), "back"));
            // Continues from the terms page that the previous Run was left on, so Accept goes to
            // the prompt.
            var prompt = Phone.Run("tap Accept", "back");
            Assert.Contains("[AddUnitPromptPage]", prompt);
            Assert.StartsWith("> back\n(screen unchanged)", Phone.After(prompt, "back"));

            using var other = new Phone(Server);
            Assert.Contains("[HomePage]", Phone.After(other.RunSignedIn("menu Status", "back"), "back"));
        }

        [Fact]
        public void Register_RejectsABadAddressAndAMissingShortOrUnmatchedPassword()
        {
            // Each OK closes that step's alert, and the fields keep their values, so each step
            // fixes one fault. The steps are a bad address, no password, a five-character
            // password, and a confirmation that differs ("123465").
            var output = Phone.Run("tap New account", "type 1 new@mail", "tap Create account", "OK",
                "type 1 " + Email, "tap Create account", "OK",
                "type 2 12345", "tap Create account", "OK",
                "type 2 123456", "type 3 123465", "tap Create account", "OK");
            Assert.Contains("Please enter a valid e-mail address.", output);
            Assert.Contains("Please enter a password.", output);
            Assert.Contains("The password must be at least 6 characters long.", output);
            Assert.Contains("The passwords do not match.", output);
            // The account was never created, so signing in fails.
            Assert.ThrowsAny<Exception>(() => Server.Login(Email, "123456"));
        }

        [Fact]
        public void AddUnit_RejectsBadIdentifiersAndPinsThenMakesTheNewVehicleCurrent()
        {
            // Deleting back across the dash does not put it back.
            var output = Phone.RunSignedIn("menu Add device", "type 1 AB12", "type 1 AB12", "tap Add device", "OK",
                "type 1 AB12-CD34", "type 2 12345", "tap Add device", "OK",
                "type 2 12a456", "tap Add device", "OK",
                "type 2 654321", "tap Add device");
            Assert.Contains("entry 1: \"AB12\"", Phone.After(output, "type 1 AB12"));
            Assert.Contains("The device ID is not in the correct format.", output);
            // Both "12345" (too short) and "12a456" (has a letter) give the same message, so it
            // appears twice.
            Assert.Equal(2, output.Split("The PIN must have exactly 6 digits.").Length - 1);
            // The new vehicle is now the selected one, listed after the demo car.
            Assert.Contains("(Choose a vehicle): Vehicle AB12-CD34  [Demo car | Vehicle AB12-CD34]", Phone.After(output, "tap Add device"));
        }

        [Fact]
        public void SignIn_WithAWrongPasswordShowsTheErrorAndKeepsNothing()
        {
            var output = Phone.Run("tap Sign in", "type 1 " + Server.DemoEmail, "type 2 wrong-password", "tap Sign in", "OK", "show");
            Assert.Contains("Sign-in failed. Please check your e-mail and password.", output);
            Assert.Contains("[LoginPage]", Phone.After(output, "show"));
            // The next start is back on the welcome screen, so the failed sign-in stored nothing.
            Assert.Contains("[StartupPage]", Phone.Run("show"));
        }
    }
}
