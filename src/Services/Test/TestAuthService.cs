/*
 * An AuthService variant that always works with one fixed test account. Its constructor presets
 * the credentials, and Login ignores the values passed in and logs in with the fixed pair.
 * IsLoggedIn logs in on demand when no token is held. A successful login stores username, password
 * and token in SecureStorage and replaces the in-memory credentials.
 */
using Patriot.Models.Auth;
using Patriot.ResultHelpers;
using Patriot.Services.Network;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Patriot.Services.Test
{
    public class TestAuthService : AuthService
    {
        private const string TestUsername = "test.user@example.com";
        private const string TestPassword = "<TEST_PASSWORD>";
        private const string TestToken = "<TEST_ACCESS_TOKEN>";

        public TestAuthService(AccountHttpService accountHttpService, MiscHttpService miscHttpService) : base(accountHttpService, miscHttpService)
        {
            _credentials = new Credentials()
            {
                Username = TestUsername, Password = TestPassword, Token = TestToken
            };
        }

        public override async Task<bool> IsLoggedIn()
        {
            // Stored credentials are loaded only when none are held in memory, and if none can be
            // loaded the user counts as not logged in.
            if (_credentials == null)
            {
                _credentials = await LoadCredentials();
                if (_credentials == null)
                    return false;
            }
            if (_credentials.Token == null)
            {
                // Login's Result is not checked here; success is judged only by whether a token
                // was set afterwards.
                await Login(_credentials.Username, _credentials.Password);
                if (_credentials.Token == null)
                    return false;
            }
            return true;
        }

        public override async Task<Result> Login(string username, string password)
        {
            // The arguments are overwritten, so any credentials the caller supplies are ignored.
            username = TestUsername;
            password = TestPassword;
            var output = await _accountHttpService.Login(username, password);
            if (output.Failure)
                return Result.Fail(output.Error);
            await SecureStorage.SetAsync("credentials_username", username);
            await SecureStorage.SetAsync("credentials_password", password);
            await SecureStorage.SetAsync("credentials_token", output.Data);
            _credentials = new Credentials()
            {
                Username = username, Password = password, Token = output.Data
            };
            return Result.Ok();
        }
    }
}
