// Stand-in for the phone: the services that the app's Android project gives it.
using System;
using System.IO;
using System.Threading.Tasks;
using Patriot.Services;

namespace Patriot.Host
{
    /// <summary>
    /// The push service (Firebase on a phone). The device token is made once and kept in a
    /// file, so it stays the same after a restart.
    /// </summary>
    public class PushService : IFCMHelper
    {
        static readonly string TokenFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Patriot.Host", "push-token");

        EventHandler _handler;

        public Task<string> GetFCMTokenAsync()
        {
            if (!File.Exists(TokenFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(TokenFile));
                File.WriteAllText(TokenFile, Guid.NewGuid().ToString("N"));
            }
            return Task.FromResult(File.ReadAllText(TokenFile));
        }

        public void SetEventHandler(EventHandler handler)
        {
            _handler = handler;
        }

        public void ReceiveNotification(NotificationEventArgs args)
        {
            _handler?.Invoke(this, args);
        }

        public void DeleteFCMToken()
        {
            File.Delete(TokenFile);
        }
    }

    /// <summary>
    /// The soft keyboard; there is none, so hiding it is only reported.
    /// </summary>
    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
            Console.WriteLine("phone: keyboard hidden");
        }
    }
}
