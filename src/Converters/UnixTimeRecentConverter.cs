/*
 * Shows one timestamp twice in a single string: TimeHelper's time text, then its recent text in
 * parentheses, as "time (recent)". Convert.ToInt64 accepts other integer types and numeric
 * strings, and it turns null into 0.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Helpers;

namespace Patriot.Converters
{
    public class UnixTimeRecentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var timestamp = System.Convert.ToInt64(value);
            var date = TimeHelper.GetTimeString(timestamp);
            var recent = TimeHelper.GetTimeRecentString(timestamp);
            return date + " (" + recent + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
