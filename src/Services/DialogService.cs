/*
 * Wraps the main page's dialogs (action sheets, alerts, yes/no alerts and text prompts) so that
 * callers can await them without handling exceptions. Each method reads
 * Application.Current.MainPage at call time, so a dialog appears on whatever page is the root at
 * that moment. Almost every method catches any exception and returns a neutral value instead: the
 * cancel label, false, or an empty string. ShowErrorAsync picks the alert text from the error
 * code. A flag can suppress it, and it is also skipped when the app is in the background.
 */
using System;
using System.Threading.Tasks;
using Patriot.Resources;
using Patriot.ResultHelpers;
using Xamarin.Forms;

namespace Patriot.Services
{
    public class DialogService
    {
        /// <summary>
        /// This is read on every use rather than cached, so a replaced root page is picked up.
        /// </summary>
        private static Page CurrentMainPage => Application.Current.MainPage;
        public async Task<string> ShowActionSheetAsync(string title, string cancel, string destruction, params string[] buttons)
        {
            try
            {
                // A null button list becomes an empty array, so DisplayActionSheet always receives
                // an array.
                return await CurrentMainPage.DisplayActionSheet(title, cancel, destruction, buttons ?? new string[] { });
            }
            catch
            {
                // Any failure is reported as if the user had pressed cancel, so callers can treat
                // it like a dismissal.
                return cancel;
            }
        }

        public async Task ShowAlertAsync(string message, string title, bool silent = false)
        {
            // When silent is true, the alert is not shown, so callers can keep one call site and
            // switch the alert off.
            if (silent)
                return;
            
            try
            {

                await CurrentMainPage.DisplayAlert(title, message, Strings.ButtonOk);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Shows the same alert as ShowAlertAsync and waits until it is closed; the caller's page
        /// stays open.
        /// </summary>
        public async Task ShowAlertWithoutCloseAsync(string message, string title)
        {
            try
            {
                await CurrentMainPage.DisplayAlert(title, message, Strings.ButtonOk);
            }
            catch
            {
            }
        }

        public async Task<bool> ShowAlertChoiceAsync(string message, string title)
        {
            try
            {
                return await CurrentMainPage.DisplayAlert(title, message, Strings.ButtonOk, Strings.ButtonCancel);
            }
            catch
            {
                // A failure counts as declining the choice.
                return false;
            }
        }

        public async Task<bool> ShowAlertChoiceAsync(string message, string title, string buttonOk, string buttonCancel)
        {
            try
            {
                return await CurrentMainPage.DisplayAlert(title, message, buttonOk, buttonCancel);
            }
            catch
            {
                return false;
            }
        }

        public async Task<string> ShowPromptAsync(string message, string title)
        {
            try
            {
                // The trailing arguments are DisplayPromptAsync's defaults: no placeholder, length
                // -1, no keyboard and empty initial text.
                return await CurrentMainPage.DisplayPromptAsync(title, message, Strings.ButtonOk, Strings.ButtonCancel,  null, -1, null, "");
            }
            catch
            {
                // A failure returns an empty string rather than null.
                return "";
            }
        }

        public async Task<string> ShowPromptAsync(string message, string title, string buttonOk, string buttonCancel)
        {
            try
            {
                return await CurrentMainPage.DisplayPromptAsync(title, message, buttonOk, buttonCancel, null, -1, null, "");
            }
            catch
            {
                return "";
            }
        }
        public async Task<string> ShowPromptAsync(string message, string title, string buttonOk, string buttonCancel, string init)
        {
            try
            {
                // The init value pre-fills the entry text.
                return await CurrentMainPage.DisplayPromptAsync(title, message, buttonOk, buttonCancel, null, -1, null, init);
            }
            catch
            {
                return "";
            }
        }
    

        public async Task ShowErrorAsync(string message, string title, ErrorCode errorCode = ErrorCode.GeneralError, bool silent = false)
        {
            if (silent)
                return;
            // No error dialog is shown while the app is not in the foreground.
            if (!App.IsInForeground)
                return;
            // With NoConnection, message is ignored and only the localized no-connection text is
            // shown. ServerCommunicationFailure shows the localized server text followed by
            // message. Every other code shows message through ShowAlertAsync.
            if (errorCode == ErrorCode.NoConnection)
                await CurrentMainPage.DisplayAlert(title, Strings.ErrorNoConnection ?? "", Strings.ButtonOk);
            else
            if(errorCode == ErrorCode.ServerCommunicationFailure)
                await CurrentMainPage.DisplayAlert(title, $" {Strings.ErrorServerConnection} {message}", Strings.ButtonOk);
            else
                await ShowAlertAsync(message, title);
        }
    }
}
