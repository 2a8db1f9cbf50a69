// Stand-in for Xamarin.Essentials' app info: a fixed package name.
namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string PackageName => "com.patriot.app";
    }
}
