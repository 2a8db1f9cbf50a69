using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Resources;

namespace Patriot.Converters
{
    /// <summary>
    /// Heading for a unit's last location: the unit name after the "last location of" text, or
    /// the plain "last location" text when there is no name.
    /// </summary>
    public class LastLocationTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string;
            if (string.IsNullOrWhiteSpace(name))
            {
                return Strings.LabelLastLocation;
            }

            return $"{Strings.LabelLastLocationOf} {name}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
