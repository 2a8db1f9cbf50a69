using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// Xamarin.Forms keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Patriot.Tests
{
    /// <summary>
    /// The server stand-in, started on a free port of 127.0.0.1 for one test, with the demo
    /// account and its vehicle fresh.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public const string DemoEmail = "demo@demo.example";
        public const string DemoPassword = "DEMO_ACCOUNT_PASSWORD";

        private readonly Process _process;
        private readonly HttpClient _http = new HttpClient();

        public string ApiUrl { get; }

        public Server()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ApiUrl = $"http://127.0.0.1:{port}/api/v2/";
            _process = Start(Built("stubs/PatriotApi", "PatriotApi.dll"), $"--urls http://127.0.0.1:{port}", null);
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    _http.GetAsync(ApiUrl + "vop?lang=en").Result.EnsureSuccessStatusCode();
                    return;
                }
                catch
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("the server stand-in did not start");
        }

        /// <summary>
        /// Calls the server as the app does and gives the "result" of the answer.
        /// </summary>
        public JToken Call(string method, string path, params (string, string)[] fields)
        {
            var query = string.Join("&", fields.Select(f => f.Item1 + "=" + Uri.EscapeDataString(f.Item2)));
            var response = method == "GET"
                ? _http.GetAsync(ApiUrl + path + "?" + query).Result
                : _http.PostAsync(ApiUrl + path, new FormUrlEncodedContent(fields.ToDictionary(f => f.Item1, f => f.Item2))).Result;
            response.EnsureSuccessStatusCode();
            return JObject.Parse(response.Content.ReadAsStringAsync().Result)["result"];
        }

        public string Login(string email = DemoEmail, string password = DemoPassword)
        {
            return (string)Call("POST", "login", ("email", email), ("password", password))["access_token"];
        }

        /// <summary>
        /// The first vehicle of the account, as the server keeps it now.
        /// </summary>
        public JToken FirstUnit(string email = DemoEmail, string password = DemoPassword)
        {
            return Call("GET", "units", ("access_token", Login(email, password)))["unit_list"].FirstOrDefault();
        }

        public void Dispose()
        {
            try
            {
                _process.Kill(true);
            }
            catch
            {
            }
            _process.Dispose();
        }

        /// <summary>
        /// The path of a built program of this repository, in the configuration the tests run in.
        /// </summary>
        public static string Built(string project, string file)
        {
            var bin = AppContext.BaseDirectory;
            var root = Path.GetFullPath(Path.Combine(bin, "../../../../.."));
            var configuration = new DirectoryInfo(Path.Combine(bin, "..")).Name;
            return Path.Combine(root, project, "bin", configuration, "net10.0", file);
        }

        public static Process Start(string dll, string arguments, IDictionary<string, string> environment)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (var variable in environment ?? new Dictionary<string, string>())
            {
                info.Environment[variable.Key] = variable.Value;
            }
            return Process.Start(info);
        }
    }

    /// <summary>
    /// The app as the README starts it: the phone stand-in running App against the server, with
    /// the phone's stored data in a folder of its own that stays across runs of one test.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        private readonly Server _server;

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "patriot-tests-" + Guid.NewGuid().ToString("N"));

        public Phone(Server server)
        {
            _server = server;
        }

        /// <summary>
        /// Types the commands into the phone stand-in and gives all it printed; the input's end
        /// closes the app. An error the app did not catch fails the test.
        /// </summary>
        public string Run(params string[] commands)
        {
            var environment = new Dictionary<string, string>
            {
                ["PATRIOT_API_URL"] = _server.ApiUrl,
                ["XDG_DATA_HOME"] = DataFolder,
                ["PATRIOT_LOCATION"] = "50.0870,14.4210",
                ["LANG"] = "en_US.UTF-8"
            };
            using var process = Server.Start(Server.Built("stubs/Patriot.Host", "Patriot.Host.dll"), "", environment);
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var command in commands)
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
                throw new TimeoutException("the app did not close:\n" + output.Result);
            }
            var text = output.Result + error.Result;
            Assert.DoesNotContain("app error", text);
            return text;
        }

        /// <summary>
        /// Runs the commands signed in with the demo account, starting on the home screen.
        /// </summary>
        public string RunSignedIn(params string[] commands)
        {
            return Run(new[] { "tap Try the demo" }.Concat(commands).ToArray());
        }

        /// <summary>
        /// The part of the output after the last echo of the command, that is what the screen
        /// showed after it.
        /// </summary>
        public static string After(string output, string command)
        {
            var index = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
            Assert.True(index >= 0, "no command " + command + " in:\n" + output);
            return output.Substring(index);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// A fresh server and phone for each test of a class that derives from it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected Server Server { get; } = new Server();
        protected Phone Phone { get; }

        protected AppTest()
        {
            Phone = new Phone(Server);
        }

        public void Dispose()
        {
            Phone.Dispose();
            Server.Dispose();
        }
    }
}
