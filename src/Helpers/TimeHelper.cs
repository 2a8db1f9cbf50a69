using Patriot.Resources;
using System;
using System.Globalization;

namespace Patriot.Helpers
{
    /// <summary>
    /// Unix time (seconds) conversions and the weekly garage times. Dates are shown in the
    /// device's local time.
    /// </summary>
    public static class TimeHelper
    {
        private const long SecondsInDay = 86400;
        private const long SecondsInWeek = 7 * SecondsInDay;

        /// <summary>
        /// Unix seconds to the device's local time, so it compares directly with DateTime.Now.
        /// </summary>
        public static DateTime GetDate(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
        }

        /// <summary>
        /// Local date as "dd.MM.yyyy", e.g. "05.03.2024"; 0 or less (no time known) gives an empty
        /// string.
        /// </summary>
        public static string GetDateString(long timestamp)
        {
            if (timestamp <= 0)
            {
                return string.Empty;
            }

            return GetDate(timestamp).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Local date and time as "dd.MM.yyyy HH:mm", e.g. "05.03.2024 14:07"; 0 or less gives an
        /// empty string.
        /// </summary>
        public static string GetTimeString(long timestamp)
        {
            if (timestamp <= 0)
            {
                return string.Empty;
            }

            return GetDate(timestamp).ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// How long ago the time was: under a minute (or in the future) is the "now" text, then
        /// minutes, "one hour" for 60 to 119 minutes, hours, "yesterday" for 24 to 47 hours, and
        /// days. Counts are whole units rounded down; 0 or less gives an empty string.
        /// </summary>
        public static string GetTimeRecentString(long timestamp)
        {
            if (timestamp <= 0)
            {
                return string.Empty;
            }

            long seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - timestamp;
            if (seconds < 60)
            {
                return Strings.TimeTextNow;
            }

            long minutes = seconds / 60;
            if (minutes < 60)
            {
                return GetAgoString(minutes, Strings.TimeTextAfterMinutes);
            }

            long hours = minutes / 60;
            if (hours == 1)
            {
                return Strings.TimeTextOneHour;
            }
            else if (hours < 24)
            {
                return GetAgoString(hours, Strings.TimeTextAfterHours);
            }

            long days = hours / 24;
            if (days == 1)
            {
                return Strings.TimeTextYesterday;
            }

            return GetAgoString(days, Strings.TimeTextAfterDays);
        }

        /// <summary>
        /// The "before" text, the count, then the unit text pluralized for the count, e.g.
        /// "5 minutes ago"; an empty "before" text leaves no leading space.
        /// </summary>
        private static string GetAgoString(long count, string afterText)
        {
            return $"{Strings.TimeTextBefore} {count} {PluralizeHelper.Format(count, afterText)}".Trim();
        }

        /// <summary>
        /// Local date and time to Unix seconds (a date without a kind counts as local); null stays
        /// null, so the value is left out of a request.
        /// </summary>
        public static long? GetUnixTimestamp(DateTime? date)
        {
            if (date == null)
            {
                return null;
            }

            return new DateTimeOffset(date.Value).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Seconds from the start of the week, Monday 00:00, to the start of the named day: Monday
        /// 0, Tuesday 86400 ... Sunday 518400. An unknown name counts as Monday.
        /// </summary>
        public static long GetTimeFromDay(string day)
        {
            if (day == Strings.DayShortTuesday)
            {
                return 1 * SecondsInDay;
            }
            else if (day == Strings.DayShortWednesday)
            {
                return 2 * SecondsInDay;
            }
            else if (day == Strings.DayShortThursday)
            {
                return 3 * SecondsInDay;
            }
            else if (day == Strings.DayShortFriday)
            {
                return 4 * SecondsInDay;
            }
            else if (day == Strings.DayShortSaturday)
            {
                return 5 * SecondsInDay;
            }
            else if (day == Strings.DayShortSunday)
            {
                return 6 * SecondsInDay;
            }

            return 0;
        }

        /// <summary>
        /// Short day name of a server garage value (minutes from Monday 00:00, as GarageItem sends
        /// it); outside daylight saving time 1530 is Tuesday.
        /// </summary>
        public static string GetDayFromTimestamp(long minutes)
        {
            switch (GetGarageSeconds(minutes) / SecondsInDay)
            {
                case 1:
                    return Strings.DayShortTuesday;
                case 2:
                    return Strings.DayShortWednesday;
                case 3:
                    return Strings.DayShortThursday;
                case 4:
                    return Strings.DayShortFriday;
                case 5:
                    return Strings.DayShortSaturday;
                case 6:
                    return Strings.DayShortSunday;
                default:
                    return Strings.DayShortMonday;
            }
        }

        /// <summary>
        /// Time of day of a server garage value (minutes from Monday 00:00); outside daylight saving
        /// time 1530 is Tuesday 01:30, so this gives 01:30.
        /// </summary>
        public static TimeSpan GetTimeFromTimestamp(long minutes)
        {
            return TimeSpan.FromSeconds(GetGarageSeconds(minutes) % SecondsInDay);
        }

        /// <summary>
        /// Undoes GarageItem's conversion: minutes back to seconds, plus the hour GarageItem takes
        /// off while the device is on daylight saving time, wrapped into one week (so Monday 00:30
        /// sent in summer as -30 reads back as Monday 00:30).
        /// </summary>
        private static long GetGarageSeconds(long minutes)
        {
            long seconds = minutes * 60;

            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTimeOffset.Now)) // daylight saving
            {
                seconds += 3600;
            }

            return ((seconds % SecondsInWeek) + SecondsInWeek) % SecondsInWeek;
        }
    }
}
