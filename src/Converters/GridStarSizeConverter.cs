using System;
using System.Globalization;
using Xamarin.Forms;

namespace Patriot.Converters
{
    /// <summary>
    /// Column width for a button that may be hidden: true gives one star share of the row,
    /// anything else a width of 0, so the other buttons take the space.
    /// </summary>
    public class GridStarSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool visible && visible ? GridLength.Star : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
