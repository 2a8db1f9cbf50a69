/*
 * Holds the login name, password, access token and notification token as plain settable strings.
 */
namespace Patriot.Models.Auth
{
    public class Credentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string NotificationToken { get; set; }
    }
}
