/*
 * Asks the user for a permission only when it is not already granted and returns the resulting
 * status. CheckNecessaryPermissions runs this for location-while-in-use and ignores the outcome.
 */
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace Patriot.Helpers
{
    public class PermissionHelper
    {
        public async static Task<PermissionStatus> CheckPermission<T>() where T : Permissions.BasePermission, new()
        {
            var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<T>();

            if (status != PermissionStatus.Granted)
            {
                status = await Xamarin.Essentials.Permissions.RequestAsync<T>();
            }

            return (status);
        }

        public static async Task CheckNecessaryPermissions()
        {
            await CheckPermission<Permissions.LocationWhenInUse>();
        }
    }
}
