/*
 * Reads the device's last known position when location-in-use permission is already granted. It
 * turns the distance from there to a given point into a short km or m string. A failure in either
 * step yields null or an empty string rather than an exception.
 */
using System;
using System.Threading.Tasks;
using Patriot.Models.Unit;
using Xamarin.Essentials;
using Patriot.Services.Network;
using Patriot.Helpers;
namespace Patriot.Services
{
    public class LocationService
    {
        public async Task<Location> GetCurrentLocation()
        {
            try
            {
                // The permission is only checked, not requested, so any status other than Granted
                // returns null.
                var permissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                if (permissionStatus != PermissionStatus.Granted)
                    return null;   
                // This uses the cached last fix rather than a fresh reading, and the result itself
                // can be null.
                return await Geolocation.GetLastKnownLocationAsync();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<string> GetDistanceFromPoint(double lat, double lon)
        {
            try
            {
                var myCurrentLocation = await GetCurrentLocation();
                if (myCurrentLocation == null)
                    return string.Empty;
                var distanceInKm = MathHelper.GetDistanceInKilometers(myCurrentLocation.Latitude, myCurrentLocation.Longitude, lat, lon);
                // For example, 2.4 km gives "2 km", while 0.35 km is below 1, becomes 350 and
                // gives "350 m".
                if (distanceInKm >= 1)
                    return $"{distanceInKm:0} km";
                var distanceInMeter = distanceInKm * 1000;
                return $"{distanceInMeter:0} m";
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
