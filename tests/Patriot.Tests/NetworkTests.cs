using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Patriot.Models.Event;
using Patriot.Models.Responses;
using Patriot.Models.UI;
using Patriot.Models.Unit;
using Patriot.ResultHelpers;
using Patriot.Services;
using Patriot.Services.Network;
using Xamarin.Essentials;
using Xunit;

namespace Patriot.Tests
{
    /// <summary>
    /// The HTTP client's answers to failures and the vehicle list the app keeps, in-process.
    /// </summary>
    public class NetworkTests
    {
        // The stand-in storage fixes its folder on first use, so all tests share one and reset
        // the keys they read.
        private static readonly string DataHome = Directory.CreateTempSubdirectory("patriot-rules-").FullName;

        /// <summary>
        /// xUnit builds a new instance for each test method, so this reset runs before every test.
        /// </summary>
        public NetworkTests()
        {
            // This must be set before the first Preferences or SecureStorage call of the process,
            // whichever test makes it, or the storage settles on another folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            // Both keys the repository's constructor reads are overwritten, so units or a
            // selection saved by an earlier test do not leak into this one.
            Preferences.Set("Units", string.Empty);
            Preferences.Set("CurrentUnitId", 0L);
        }

        /// <summary>
        /// Checks how each kind of answer becomes a result: 200 with a result, 503, 200 without a
        /// result, and a refused connection.
        /// </summary>
        [Fact]
        public async Task PatriotHttpClient_MapsEachAnswerToItsResult()
        {
            // FreePort lets the operating system pick the port, so parallel runs on one machine do
            // not collide.
            var port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serves requests in the background until the listener stops; the task is not awaited
            // because the test ends by stopping the listener.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var path = context.Request.Url.AbsolutePath;
                    // Only /down answers 503; every other path answers 200.
                    context.Response.StatusCode = path == "/down" ? 503 : 200;
                    // /down carries an error text, /empty has a null error and no "result", and
                    // any other path returns a token of "t1".
                    var body = path == "/down" ? "{\"error\":\"down\"}" : path == "/empty" ? "{\"error\":null}" : "{\"result\":{\"access_token\":\"t1\"}}";
                    await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body));
                    context.Response.Close();
                }
            });
            var client = new PatriotHttpClient($"http://127.0.0.1:{port}/");

            // The call passes no form fields, which the client accepts.
            var ok = await client.Get<LoginResponse>("login", null);
            Assert.Equal("t1", ok.Data.AccessToken);
            // The untyped Post reports only success or failure, so the same 200 answer gives
            // Success without any data to read.
            Assert.True((await client.Post("login", null, null)).Success);

            var down = await client.Get<LoginResponse>("down", new Dictionary<string, string> { ["access_token"] = "tok" });
            Assert.Equal(ErrorCode.ServerCommunicationIssue, down.Error.ErrorCode);
            // Details holds the 503 reason phrase rather than the body's error text "down".
            Assert.Equal("Service Unavailable", down.Error.Details);

            // A success status whose body has no "result" is a failure, not a null answer.
            var empty = await client.Post<LoginResponse>("empty", null, null);
            Assert.Equal(ErrorCode.ServerCommunicationFailure, empty.Error.ErrorCode);

            // With the listener stopped, nothing accepts on the port, so the next request is
            // refused at the connection.
            listener.Stop();
            var refused = await new PatriotHttpClient($"http://127.0.0.1:{port}/").Post("login", null, null);
            Assert.Equal(ErrorCode.ServerCommunicationFailure, refused.Error.ErrorCode);
            // A refused connection carries the thrown exception, unlike the 503 case, which had a
            // status to report.
            Assert.NotNull(refused.Error.Exception);
        }

        [Fact]
        public async Task PatriotHttpClient_ReportsAFailureWithTheTokenMaskedButSendsItUnchanged()
        {
            using var server = new Server();
            var client = new PatriotHttpClient(server.ApiUrl);
            var form = new Dictionary<string, string> { ["access_token"] = "tok-123", ["action"] = "data" };
            // Console.Error is swapped for a StringWriter so the test can read what the crash
            // report printed.
            var error = Console.Error;
            var report = new StringWriter();
            Console.SetError(report);
            try
            {
                // The flag is static and shared across tests, so it is reset in finally even if
                // the call throws.
                App.IsCrashlyticsEnabled = true;
                Assert.True((await client.Post("unit", null, form)).Failure);
            }
            finally
            {
                App.IsCrashlyticsEnabled = false;
                Console.SetError(error);
            }

            Assert.Contains("Unauthorized", report.ToString());
            Assert.Contains("access_token: ***", report.ToString());
            Assert.DoesNotContain("tok-123", report.ToString());
            // The caller's dictionary still holds the real token after the report, so masking
            // happened only in what was printed.
            Assert.Equal("tok-123", form["access_token"]);
        }

        /// <summary>
        /// Checks that a saved selection is restored, and that an unknown one falls back to the
        /// first unit.
        /// </summary>
        [Fact]
        public async Task VehicleRepository_SelectsTheSavedUnitOrElseTheFirst()
        {
            using var server = new Server();
            var second = (long)server.Call("POST", "unit", ("access_token", server.Login()), ("action", "new"), ("unit_uuid", "ABCD-1234"), ("unit_pin", "123456"), ("unit_title", "Second car"))["unit_id"];

            Preferences.Set("CurrentUnitId", second);
            // Each call builds a new repository, which reads CurrentUnitId as it stands at that
            // moment.
            var saved = await Repository(server);
            Assert.True((await saved.BootstrapData()).Success);
            Assert.Equal("Second car", saved.CurrentUnit.Title);

            // A saved unit the account no longer has falls back to the first one, and that is saved.
            Preferences.Set("CurrentUnitId", 999999L);
            var gone = await Repository(server);
            await gone.BootstrapData();
            Assert.Equal("Demo car", gone.CurrentUnit.Title);
            // The fallback unit's id is written back, so the next start selects it directly.
            Assert.Equal(gone.CurrentUnit.Id, Preferences.Get("CurrentUnitId", 0L));
        }

        /// <summary>
        /// Checks that a second load replaces the server's fields but keeps objects that only the
        /// phone holds.
        /// </summary>
        [Fact]
        public async Task VehicleRepository_ReloadKeepsWhatOnlyThePhoneKnowsAndTakesTheServersStatus()
        {
            using var server = new Server();
            var repository = await Repository(server);
            await repository.BootstrapData();
            var garage = new GarageSettings(null);
            var lastEvent = new EventData();
            repository.CurrentUnit.GarageSettings = garage;
            repository.CurrentUnit.LastEvent = lastEvent;
            // A wrong status title is planted, so the assertion below proves that the reload
            // overwrote it.
            repository.CurrentUnit.Status.Title = "stale place";

            Assert.True((await repository.BootstrapData()).Success);

            // Assert.Same checks that the very same instances survive the reload, not equal
            // copies.
            Assert.Same(garage, repository.CurrentUnit.GarageSettings);
            Assert.Same(lastEvent, repository.CurrentUnit.LastEvent);
            Assert.Equal("Vodičkova, Praha 1", repository.CurrentUnit.Status.Title);
        }

        [Fact]
        public async Task VehicleRepository_StoredUnitsAndSelectionComeBackWithoutTheServer()
        {
            using var server = new Server();
            var second = (long)server.Call("POST", "unit", ("access_token", server.Login()), ("action", "new"), ("unit_uuid", "ABCD-1234"), ("unit_pin", "123456"), ("unit_title", "Second car"))["unit_id"];
            var repository = await Repository(server);
            await repository.BootstrapData();
            // Switches the selection away from the first unit, so the restore below must return
            // the second.
            await repository.SetCurrentUnitAsync(second);
            // One window from minute 60 to minute 120, which the restored unit must report as
            // enabled.
            repository.CurrentUnit.GarageSettings = new GarageSettings(new List<VirtualGarageItem> { new VirtualGarageItem { TimeStart = 60, TimeStop = 120 } });
            // StoreData writes the units and the selection to Preferences; the constructor below
            // reads them back.
            repository.StoreData();

            // As after a restart: the constructor restores, with no services to reach the server.
            var restored = new VehicleRepository(null, null, null);

            // Both the demo car and the added unit are restored from storage alone.
            Assert.Equal(2, restored.Units.Count);
            Assert.Equal("Second car", restored.CurrentUnit.Title);
            // The list's only window becomes GarageItem0, so Enabled shows that the garage
            // settings were stored too.
            Assert.True(restored.CurrentUnit.GarageSettings.GarageItem0.Enabled);
        }

        /// <summary>
        /// A repository signed in as the demo account, as the app is after a restart with stored
        /// credentials. AuthService's constructor asks Xamarin.Forms' DependencyService, which needs
        /// a platform, so it is skipped; the rest of AuthService runs as it is.
        /// </summary>
        private static async Task<VehicleRepository> Repository(Server server)
        {
            var client = new PatriotHttpClient(server.ApiUrl);
            // Signs in over HTTP first, because the token stored below must be one the server
            // accepts.
            var token = (await new AccountHttpService(client).Login(Server.DemoEmail, Server.DemoPassword)).Data;
            await SecureStorage.SetAsync("credentials_username", Server.DemoEmail);
            await SecureStorage.SetAsync("credentials_password", Server.DemoPassword);
            await SecureStorage.SetAsync("credentials_token", token);
            // GetUninitializedObject creates the instance without running any constructor, leaving
            // its fields at their defaults.
            var auth = (AuthService)RuntimeHelpers.GetUninitializedObject(typeof(AuthService));
            // A failed sign-in stops the test here, before a repository is built on top of it.
            Assert.True(await auth.IsLoggedIn());
            return new VehicleRepository(auth, new EventHttpService(client), new UnitHttpService(client));
        }

        private static int FreePort()
        {
            // Binding port 0 makes the operating system assign a free port; the probe stops so the
            // test's listener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
