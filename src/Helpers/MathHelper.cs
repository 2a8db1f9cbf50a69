/*
 * Geographic helpers: a midpoint found by averaging the two latitudes and the two longitudes
 * separately, e.g. (50, 14) and (52, 16) give (51, 15), and a distance in kilometers computed by
 * Xamarin.Essentials.
 */
using Xamarin.Essentials;
using Xamarin.Forms.Maps;

namespace Patriot.Helpers
{
    public static class MathHelper
    {
        public static Position GetAveragePosition(double lat1, double lon1, double lat2, double lon2)
        {
            double avgLat = (lat1 + lat2) / 2;
            double avgLon = (lon1 + lon2) / 2;

            return new Position(avgLat, avgLon);
        }

        public static double GetDistanceInKilometers(double lat1, double lon1, double lat2, double lon2)
        {
            return Location.CalculateDistance(lat1, lon1, lat2, lon2, DistanceUnits.Kilometers);
        }
    }
}
