/*
 * Sends account requests to the server through the shared PatriotHttpClient: register, update,
 * delete, password reset, login and logout. Each method builds a string dictionary of parameters
 * that includes the app's package name as app_id, then posts it. The client's outcome becomes a
 * Result, and on failure the client's error is passed through unchanged. Register and
 * UpdateAccount share one builder that differs only in the action value and the access token.
 * Login is the only call that reads a response body: it returns the access token that the other
 * token-taking calls expect.
 */
using Patriot.Constants;
using Patriot.Models.Responses;
using Patriot.ResultHelpers;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Patriot.Services.Network
{
    public class AccountHttpService: CommunicationService
    {
        public AccountHttpService(PatriotHttpClient patriotHttpClient) : base(patriotHttpClient)
        {
        }

        public async Task<Result> Register(string username, string password)
        {
            return await RegisterOrUpdate(username, password, false);
        }

        public async Task<Result> UpdateAccount(string username, string password, string token)
        {
            return await RegisterOrUpdate(username, password, true, token);
        }

        /// <summary>
        /// With update false, the request sends action "new" plus email, password, lang and app_id.
        /// With update true, it sends action "update" and adds access_token.
        /// </summary>
        private async Task<Result> RegisterOrUpdate(string username, string password, bool update, string token = null)
        {
            var parameters = new Dictionary<string, string>
            {
                {"action", update ? "update" : "new"},
                {"email", username},
                {"password", password},
                {"lang", System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName},
                {"app_id", AppInfo.PackageName}
            };
            // The token is added only on update, so a registration never sends one.
            if (update) parameters.Add("access_token", token);
            var output = await _patriotHttpClient.Post(Endpoints.Account, null, parameters);
            if (output.Failure)
                return Result.Fail(output.Error);
            return Result.Ok();
        }

        public async Task<Result> DeleteAccount(string token)
        {
            var parameters = new Dictionary<string, string>
            {
                {"action", "delete"}, {"access_token", token}, {"app_id", AppInfo.PackageName}
            };
            var output = await _patriotHttpClient.Post(Endpoints.Account, null, parameters);
            if (output.Failure)
                return Result.Fail(output.Error);
            return Result.Ok();
        }

        public async Task<Result> LostPassword(string email)
        {
            var parameters = new Dictionary<string, string>
            {
                {"action", "lostpassword"}, 
                {"email", email}, 
                {"app_id", AppInfo.PackageName},
                {"lang", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName }
            };
            var output = await _patriotHttpClient.Post(Endpoints.Account, null, parameters);
            // A failure whose details read exactly "Bad Request" is returned as success, so
            // callers cannot tell that reply apart from a successful one.
            if (output.Failure && output.Error.Details != "Bad Request")
                return Result.Fail(output.Error);
            return Result.Ok();
        }
        public async Task<Result<string>> Login(string username, string password)
        {
            var parameters = new Dictionary<string, string>
            {
                {"email", username},
                {"password", password},
                {"lang", System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName},
                {"app_id", AppInfo.PackageName}
            };
            var output = await _patriotHttpClient.Post<LoginResponse>(Endpoints.Login, null, parameters);
            if (output.Failure)
                return Result<string>.Fail(output.Error);
            // Only the access token is kept from the login response.
            return Result<string>.Ok(output.Data.AccessToken);
        }
        public async Task<Result> Logout(string token)
        {
            var parameters = new Dictionary<string, string>
            {
                {"access_token", token},
                {"app_id", AppInfo.PackageName}
            };
            var output = await _patriotHttpClient.Post(Endpoints.Logout, null, parameters);
            if (output.Failure)
                return Result.Fail(output.Error);
            return Result.Ok();
        }
    }
}
