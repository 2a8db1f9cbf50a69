// Stand-in for Xamarin.Essentials' secure storage: values kept in a plain (not encrypted) JSON file in
// the local application data folder.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly KeyValueFile Store = new KeyValueFile(AppInfo.PackageName + ".securestorage.json");

        /// <summary>
        /// A key that was never set gives null.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(Store.Get(key));
        }

        public static Task SetAsync(string key, string value)
        {
            Store.Set(key, value);
            return Task.CompletedTask;
        }

        public static void Remove(string key)
        {
            Store.Remove(key);
        }
    }
}
