/*
 * Turns a NotificationViewData into the localized line a bound view shows. The Text key from
 * NotificationTexts selects the message. For counts and day spans, the Value number is put into
 * that message together with a plural word from PluralizeHelper. Anything that is not
 * NotificationViewData, or that carries an unknown key, gives an empty string. Only one-way
 * binding works, because ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Patriot.Constants;
using Patriot.Helpers;
using Patriot.Models.Misc;
using Patriot.Resources;

namespace Patriot.Converters
{
    public class NotificationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is NotificationViewData notification))
            {
                return string.Empty;
            }

            if (notification.Text == NotificationTexts.AlarmOff)
            {
                return Strings.NotificationTextAlarmOff;
            }
            else if (notification.Text == NotificationTexts.Counter)
            {
                var counterText = PluralizeHelper.Format(notification.Value, Strings.NotificationTextCounter);
                // A count of 0 shows only the pluralized word. Any other count puts the number
                // first, so a Value of 3 gives "3 " followed by the word form for three.
                return notification.Value == 0L ? counterText : $"{notification.Value} {counterText}";
            }
            else if (notification.Text == NotificationTexts.LicenseExpiration)
            {
                var notificationTextDays = PluralizeHelper.Format(notification.Value, Strings.NotificationTextDays);
                return $"{Strings.NotificationTextLicenseExpiration} {notification.Value} {notificationTextDays}";
            }
            else if (notification.Text == NotificationTexts.LicenseExpired)
            {
                return Strings.NotificationTextLicenseExpired;
            }
            else if (notification.Text == NotificationTexts.ServiceMode)
            {
                return Strings.NotificationTextServiceMode;
            }
            else if (notification.Text == NotificationTexts.StkExpired)
            {
                return Strings.NotificationStkExpired;
            }
            else if (notification.Text == NotificationTexts.StkExpiration)
            {
                var notificationTextDays = PluralizeHelper.Format(notification.Value, Strings.NotificationTextDays);
                // A Value of 0 uses the separate expires-today text. A Value of 5 gives the
                // expiration text, then "5", then the day word for five.
                return notification.Value == 0L ? Strings.NotificationTextStkExpirationToDay : $"{Strings.NotificationTextStkExpiration} {notification.Value} {notificationTextDays}";
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
