/*
 * Shows any nonzero long as the localized On label and zero as Off. Converting back gives int 0
 * for the Off label and 1 for any other string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class NumberToOnOffConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (long)value != 0L ? Strings.On : Strings.Off;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (string)value == Strings.Off ? 0 : 1;
        }
    }
}
