using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class IgnitionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing reading shows as empty text, as in SpeedConverter.
            if (value == null)
            {
                return string.Empty;
            }

            // Any value above 0 reads as on, matching the ignition image.
            return System.Convert.ToInt64(value) > 0 ? Strings.IgnitionOn : Strings.IgnitionOff;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
