/*
 * Converts the bound value to long with Convert.ToInt64 and shows TimeHelper.GetDateString of it.
 * A null value becomes 0. ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Helpers;

namespace Patriot.Converters
{
    public class UnixDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TimeHelper.GetDateString(System.Convert.ToInt64(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
