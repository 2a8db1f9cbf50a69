using System;
using System.Globalization;
using Xamarin.Forms;

namespace Patriot.Converters
{
    /// <summary>
    /// Negates a bool both ways; a null or non-bool value counts as false and gives true.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }
    }
}
