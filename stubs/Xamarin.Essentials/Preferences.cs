// Stand-in for Xamarin.Essentials' preferences: string and long values kept in a JSON file in the
// local application data folder.
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly KeyValueFile Store = new KeyValueFile(AppInfo.PackageName + ".preferences.json");

        public static string Get(string key, string defaultValue)
        {
            return Store.Get(key) ?? defaultValue;
        }

        public static long Get(string key, long defaultValue)
        {
            var value = Store.Get(key);
            if (value == null)
            {
                return defaultValue;
            }

            return long.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void Set(string key, string value)
        {
            Store.Set(key, value);
        }

        public static void Set(string key, long value)
        {
            Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
