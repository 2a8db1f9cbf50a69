using Patriot.Resources;

namespace Patriot.Helpers
{
    /// <summary>
    /// Converts between the speed limit and repetition picker labels and the numbers the server
    /// keeps. The labels must match the picker lists exactly: Off, "40 km/h" to "200 km/h" (number,
    /// space, SpeedUnit) and "10x" to "50x".
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Null, 0 or less shows as Off; otherwise the count followed by "x", so 20 gives "20x".
        /// </summary>
        public static string GetRepeatString(int? repeat)
        {
            if (repeat == null || repeat <= 0)
            {
                return Strings.Off;
            }

            return $"{repeat}x";
        }

        /// <summary>
        /// Off gives 0 and "20x" gives 20. Null, blank or unreadable text gives null, which leaves
        /// the value out of a request.
        /// </summary>
        public static int? GetRepeatInt(string repeat)
        {
            if (string.IsNullOrWhiteSpace(repeat))
            {
                return null;
            }

            if (repeat == Strings.Off)
            {
                return 0;
            }

            if (int.TryParse(repeat.Trim().TrimEnd('x'), out int result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Null, 0 or less shows as Off; otherwise the number, a space and the speed unit, so 80
        /// gives "80 km/h".
        /// </summary>
        public static string GetSpeedString(int? speed)
        {
            if (speed == null || speed <= 0)
            {
                return Strings.Off;
            }

            return $"{speed} {Strings.SpeedUnit}";
        }

        /// <summary>
        /// Off gives 0 and "80 km/h" gives 80 (the number before the first space). Null, blank or
        /// unreadable text gives null, which leaves the value out of a request.
        /// </summary>
        public static int? GetSpeedInt(string speed)
        {
            if (string.IsNullOrWhiteSpace(speed))
            {
                return null;
            }

            if (speed == Strings.Off)
            {
                return 0;
            }

            if (int.TryParse(speed.Trim().Split(' ')[0], out int result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Summary text built from the server numbers, as the string overload below.
        /// </summary>
        public static string GetCombinedString(int? speed, int? repeat)
        {
            return GetCombinedString(GetSpeedString(speed), GetRepeatString(repeat));
        }

        /// <summary>
        /// Either part missing or Off gives Off, as the zone summary does; otherwise both labels
        /// joined like the picker shows them, e.g. "80 km/h, 20x".
        /// </summary>
        public static string GetCombinedString(string speed, string repeat)
        {
            if (string.IsNullOrWhiteSpace(speed) || speed == Strings.Off || string.IsNullOrWhiteSpace(repeat) || repeat == Strings.Off)
            {
                return Strings.Off;
            }

            return $"{speed}, {repeat}";
        }
    }
}
