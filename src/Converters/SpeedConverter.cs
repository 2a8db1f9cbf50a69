/*
 * Formats a speed as the localized speed label, the number and the unit label, so 50 becomes the
 * label, "50" and the unit. ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class SpeedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast yields no value for null or for a box that is not a long, so those
            // inputs give an empty string instead of throwing.
            var speed = value as long?;
            if (!speed.HasValue)
            {
                return string.Empty;
            }

            return $"{Strings.Speed} {speed.Value} {Strings.SpeedUnit}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
