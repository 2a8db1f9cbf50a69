using System;
using System.Globalization;
using Xamarin.Forms;

namespace Patriot.Converters
{
    /// <summary>
    /// Column width for the one-pixel divider between buttons: true gives 1, anything else 0.
    /// </summary>
    public class GridDividerSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool visible && visible ? new GridLength(1) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
