/*
 * Maps the Xamarin.Forms runtime platform to a lowercase OS name: "ios" or "android", and null
 * (the string default) for any other platform.
 */
using Xamarin.Forms;

namespace Patriot.Helpers
{
    public static class DeviceHelper
    {
        public static string GetDeviceOsString()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                return "ios";
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                return "android";
            }

            return default;
        }
    }
}
