using Patriot.Resources;
using Xamarin.Forms.Maps;

namespace Patriot.Helpers.Enums
{
    /// <summary>
    /// Map type names and the map button icons: dark ("_blck") icons over the street map, light
    /// ("_wht") ones over the satellite and hybrid maps.
    /// </summary>
    public static class MapTypeConverter
    {
        /// <summary>
        /// The localized map type name from the picker to the map type; anything else gives the
        /// street map.
        /// </summary>
        public static MapType GetType(string mapType)
        {
            if (mapType == Strings.MapTypeSatellite)
            {
                return MapType.Satellite;
            }
            else if (mapType == Strings.MapTypeHybrid)
            {
                return MapType.Hybrid;
            }

            return MapType.Street;
        }

        public static string GetMapTypeIconString(MapType mapType)
        {
            return $"p_map_layers{GetIconSuffix(mapType)}.png";
        }

        public static string GetUserCenterIconString(MapType mapType)
        {
            return $"p_map_user{GetIconSuffix(mapType)}.png";
        }

        public static string GetUnitCenterIconString(MapType mapType)
        {
            return $"p_map_unit{GetIconSuffix(mapType)}.png";
        }

        public static string GetNavigateIconString(MapType mapType)
        {
            return $"p_map_nav{GetIconSuffix(mapType)}.png";
        }

        private static string GetIconSuffix(MapType mapType)
        {
            if (mapType == MapType.Street)
            {
                return "_blck";
            }

            return "_wht";
        }
    }
}
