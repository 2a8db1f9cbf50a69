/*
 * Maps a lock state number to a localized label and back. Only 2 means locked, and every other
 * value means unlocked.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class NumberToLockStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (long)value == 2L ? Strings.Locked : Strings.Unlocked;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back gives an int rather than a long: 2 for the locked label and 0 for
            // any other string.
            return (string)value == Strings.Locked ? 2 : 0;
        }
    }
}
