/*
 * Shows a long count followed by the localized notification label, so 4 becomes "4 " plus that
 * label.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class NotificationCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws on null or on any box that is not a long.
            var count = (long)value;
            return $"{count} {Strings.LabelNotification}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
