using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Helpers;
using Patriot.Resources;

namespace Patriot.Converters
{
    /// <summary>
    /// Licence and inspection dates: Unix seconds shown as a local date, or the not-set text when
    /// the value is 0 or missing.
    /// </summary>
    public class LicenseDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes 0, as in the Unix converters.
            var timestamp = System.Convert.ToInt64(value);
            if (timestamp <= 0)
            {
                return Strings.NotSet;
            }

            return TimeHelper.GetDateString(timestamp);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
