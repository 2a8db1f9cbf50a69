// Stand-in for Xamarin.Essentials' geolocation: the device location comes from the PATRIOT_LOCATION
// environment variable ("lat,lon", e.g. "49.1951,16.6068").
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// Gives null when PATRIOT_LOCATION is not set, as a phone with no known fix would.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var text = Environment.GetEnvironmentVariable("PATRIOT_LOCATION");
            if (string.IsNullOrEmpty(text))
            {
                return Task.FromResult<Location>(null);
            }

            var parts = text.Split(',');
            var latitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
            var longitude = double.Parse(parts[1], CultureInfo.InvariantCulture);

            return Task.FromResult(new Location(latitude, longitude));
        }
    }
}
