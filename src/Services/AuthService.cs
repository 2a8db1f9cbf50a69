/*
 * Keeps the signed-in account's credentials and drives the account and push-notification calls
 * that depend on them. Credentials live in SecureStorage under fixed keys and are mirrored in the
 * cached _credentials object, which IsLoggedIn fills from storage on first use. Login stores the
 * username, password and token, then chains into RefreshNotificationToken. That method fetches a
 * push token from the platform helper and hands it to ProcessNotificationToken, which registers it
 * with the server and stores it. The other account calls pass the cached Token to
 * AccountHttpService and map failures to fixed error codes, while Logout clears both storage and
 * the cache.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Patriot.Models.Auth;
using Patriot.ResultHelpers;
using Patriot.Resources;
using Patriot.Services.Network;

namespace Patriot.Services
{
    public class AuthService : IAuthService
    {
        /// <summary>
        /// Cached copy of the stored credentials; null until IsLoggedIn or Login sets it, and null
        /// again after Logout.
        /// </summary>
        protected Credentials _credentials { get; set; }

        protected AccountHttpService _accountHttpService { get; set; }

        private MiscHttpService _miscHttpService { get; set; }

		private IFCMHelper _fcmService { get; set; }

        /// <summary>
        /// Set by every Logout call, whether or not anyone was logged in; nothing in this class
        /// resets it.
        /// </summary>
        public bool IsLoggingOut { get; set; } = false;

        public string Username
        {
            get { return _credentials?.Username; }
        }

        public string Token
        {
            get { return _credentials?.Token; }
        }

        public AuthService(AccountHttpService accountHttpService, MiscHttpService miscHttpService)
        {
            _accountHttpService = accountHttpService;
            _miscHttpService = miscHttpService;
			_fcmService = DependencyService.Get<IFCMHelper>();
        }

        /// <summary>
        /// Reads storage only when nothing is cached. A cached object with a null token is reused
        /// as is, so this keeps returning false without rereading storage.
        /// </summary>
        public virtual async Task<bool> IsLoggedIn()
        {
            if (_credentials == null)
            {
                _credentials = await LoadCredentials();
                if (_credentials == null) return false;
            }
            if (_credentials.Token == null)
            {
                return false;
            }
            return true;
        }

		protected async Task<Credentials> LoadCredentials()
        {
            var username = await SecureStorage.GetAsync("credentials_username");
            var password = await SecureStorage.GetAsync("credentials_password");
            var token = await SecureStorage.GetAsync("credentials_token");
            var notificationToken = await SecureStorage.GetAsync("credentials_notification_token");
            // Only the username and password decide whether credentials exist; a missing token or
            // push token still yields an object with those fields null.
            if (String.IsNullOrWhiteSpace(username) || String.IsNullOrWhiteSpace(password))
            {
                return null;
            }
            return new Credentials() { Username = username, Password = password, Token = token, NotificationToken = notificationToken };
        }

        public async Task<Result> ProcessNotificationToken(string notificationToken)
        {
            // The login check also loads the cached Token used by PushRegister below, and storage
            // is written only after the server accepts the push token.
            if (!await IsLoggedIn()) return Result.Fail(ErrorCode.NotLoggedIn, ErrorCode.NotLoggedIn.ToString(), Strings.ErrorNotLoggedIn);

            if (string.IsNullOrWhiteSpace(notificationToken)) return Result.Fail(ErrorCode.MissingNotificationToken, ErrorCode.MissingNotificationToken.ToString(), Strings.ErrorMissingNotificationToken);

            var registerResult = await _miscHttpService.PushRegister(Token, notificationToken);
            if (registerResult.Failure) return Result.Fail(ErrorCode.PushRegisterFailure, ErrorCode.PushRegisterFailure.ToString(), Strings.ErrorPushRegisterFailure);

            await SecureStorage.SetAsync("credentials_notification_token", notificationToken);
            // This timestamp is written with DateTime.Now.ToString and read back with
            // DateTime.Parse by the timed branch of RefreshNotificationToken.
            await SecureStorage.SetAsync("credentials_notification_token_timestamp", DateTime.Now.ToString());

            return Result.Ok();
        }

        public async Task<Result> Register(string username, string password)
        {
            return await _accountHttpService.Register(username, password);
        }

        public virtual async Task<Result> Login(string username, string password)
        {
            // login to the server and obtain the token
            var loginResult = await _accountHttpService.Login(username, password);
            if (loginResult.Failure)
            {
                // Passes the server's own error through, while the other calls here substitute
                // fixed error codes.
                return Result.Fail(loginResult.Error);
            }
            var token = loginResult.Data;

            // store the username, password and token to local storage
            await SecureStorage.SetAsync("credentials_username", username);
            await SecureStorage.SetAsync("credentials_password", password);
            await SecureStorage.SetAsync("credentials_token", token);

            _credentials = new Credentials()
            {
                Username = username,
                Password = password,
                Token = token,
            };

            // Login returns the push registration's result, so a sign-in the server accepted can
            // still report failure; the stored credentials and the cache stay in place in that
            // case.
            return await RefreshNotificationToken();
        }

        public async Task<Result> RefreshNotificationToken(bool timed = false)
        {
            // With timed set, a stored timestamp younger than 30 days skips the refresh: saved 10
            // days ago, plus 30 days lands 20 days ahead of now and Ok is returned. A missing or
            // unparsable timestamp throws inside the try and falls through to a fresh
            // registration.
            if (timed)
            {
                try
                {
                    var date = DateTime.Parse(await SecureStorage.GetAsync("credentials_notification_token_timestamp"));

                    if (date.AddDays(30) > DateTime.Now) return Result.Ok(); // token is still valid
                }
                catch { /* just go on */  }
            }

            // obtain new notification token
            var notificationToken = await DependencyService.Get<IFCMHelper>().GetFCMTokenAsync();

            var result = await ProcessNotificationToken(notificationToken);

            if (result.Failure) return Result.Fail(result.Error);

			// Reaching this line means ProcessNotificationToken found a logged-in user, so the
			// cache is filled.
			_credentials.NotificationToken = notificationToken;
			return Result.Ok();
        }

        public async Task<Result> LostPassword(string email)
        {
            var lostPasswordResult = await _accountHttpService.LostPassword(email);
            if (lostPasswordResult.Failure)
            {
                return Result.Fail(ErrorCode.PasswordResetFailure, ErrorCode.PasswordResetFailure.ToString(), Strings.ErrorPasswordResetFailure);
            }
            return Result.Ok();
        }

        public async Task<Result> ChangePassword(string password)
        {
            // Uses the cached username and token, so IsLoggedIn or Login must have filled the
            // cache first.
            var response = await _accountHttpService.UpdateAccount(_credentials.Username, password, Token);
            if (response.Failure)
            {
                return Result.Fail(ErrorCode.PasswordResetFailure, ErrorCode.PasswordResetFailure.ToString(), Strings.ErrorPasswordResetFailure);
            }
            return Result.Ok();
        }

        public async Task<Result> DeleteAccount()
        {
            var response = await _accountHttpService.DeleteAccount(Token);
            if (response.Failure)
            {
                return Result.Fail(ErrorCode.AccountDeleteFailure, ErrorCode.AccountDeleteFailure.ToString(), Strings.ErrorDeletingAccount);
            }
            return Result.Ok();
        }

        public async Task<Result> Logout()
        {
            // When nobody is logged in, nothing is sent or cleared and the call still returns Ok.
            if (await IsLoggedIn()) {
				// store the last username
				await SecureStorage.SetAsync("last_login", _credentials.Username);

                // The server's logout result is not checked; local state is cleared either way.
                await _accountHttpService.Logout(_credentials.Token);
                // With the cache cleared, a later IsLoggedIn rereads storage, which by then no
                // longer holds a username.
                _credentials = null;

                // clear the storage
                try
                {
                    SecureStorage.Remove("credentials_username");
                    SecureStorage.Remove("credentials_password");
                    SecureStorage.Remove("credentials_token");
					SecureStorage.Remove("credentials_notification_token");
					SecureStorage.Remove("credentials_notification_token_timestamp");

					_fcmService.DeleteFCMToken();
                }

                catch (Exception ex)
                {
                    // A failure is only logged, so the keys after the failing one and the FCM
                    // token may remain.
                    App.LogCrash(ex);
                }
            }

            IsLoggingOut = true;

            return Result.Ok();
        }
    }
}
