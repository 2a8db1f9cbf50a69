/*
 * Contract to get or delete the FCM token and pass received notifications to a set handler.
 */
using System;
using System.Threading.Tasks;

namespace Patriot
{
    public interface IFCMHelper
    {
        Task<string> GetFCMTokenAsync();
        void SetEventHandler(EventHandler handler);
        void ReceiveNotification(NotificationEventArgs args);
        void DeleteFCMToken();
    }
}
