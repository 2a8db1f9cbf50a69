/*
 * Contract for the user session: login, logout, registration, password and account changes, and
 * push-token upkeep. Each operation is async and reports through a Result. AppContainer binds it
 * to AuthService as one shared instance.
 */
using System.Threading.Tasks;
using Patriot.ResultHelpers;

namespace Patriot.Services
{
    public interface IAuthService
    {
        string Username { get; }
        string Token { get; }
        bool IsLoggingOut { get; set; }
        Task<bool> IsLoggedIn();
        Task<Result> ProcessNotificationToken(string notificationToken);
        Task<Result> RefreshNotificationToken(bool timed);
        Task<Result> Login(string username, string password);
        Task<Result> Logout();
        Task<Result> Register(string username, string password);
        Task<Result> LostPassword(string email);
        Task<Result> ChangePassword(string password);
        Task<Result> DeleteAccount();
    }
}
