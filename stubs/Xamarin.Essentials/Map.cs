// Stand-in for Xamarin.Essentials' map launcher: writes the place and travel mode the maps app would
// be opened with to standard output.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum NavigationMode
    {
        Driving
    }

    public class MapLaunchOptions
    {
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            Console.WriteLine(string.Create(CultureInfo.InvariantCulture, $"phone: maps {latitude},{longitude} {options.NavigationMode}"));
            return Task.CompletedTask;
        }
    }
}
