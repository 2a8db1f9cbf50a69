/*
 * Runs the registration screen: it checks the email and the two password entries locally, then
 * asks the auth service to create the account. On success it saves the email in secure storage
 * under "last_login", confirms, and replaces this modal with the login page. A "Conflict" error
 * instead offers to send a lost-password request for the same email. IsBusy is raised for the
 * whole click so that repeated taps are ignored.
 */
using Patriot.Containers;
using Patriot.Helpers;
using Patriot.ResultHelpers;
using Patriot.Resources;
using Patriot.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        private IAuthService _authService;
        private DialogService _dialogService;

        public RegisterPage()
        {
            InitializeComponent();

            // Both services are resolved once here and reused for every click.
            _authService = AppContainer.Resolve<IAuthService>();
            _dialogService = AppContainer.Resolve<DialogService>();

            // Binding to the page itself lets the XAML read page properties such as IsBusy.
            BindingContext = this;
        }

        private async void CreateNewAccountButton_Clicked(
            object sender,
            EventArgs e)
        {
            // IsBusy is set before the first await, so a second tap during validation or the
            // server call returns here.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            if (await Validate())
            {
                await Register();
            }
            IsBusy = false;
        }

        private async void BackButton_Clicked(
            object sender,
            EventArgs e)
        {
            await Shell.Current.Navigation.PopModalAsync();
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, with one alert each. For example,
        /// a valid email with a 5-character password fails the length rule, and the match check
        /// never runs.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (!ValidationHelper.ValidateEmail(EmailText.Text))
            {
                await _dialogService
                    .ShowAlertAsync(
                        Strings.ValidationInvalidEmail,
                        Strings.AlertTitle,
                        false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(PasswordText.Text))
            {
                await _dialogService
                    .ShowAlertAsync(
                        Strings.ValidationPasswordMissing,
                        Strings.AlertTitle,
                        false);

                return false;
            }

            // This is reached only after the whitespace check, so Text is not null here. "abcde"
            // (5 characters) is rejected and "abcdef" (6) passes.
            if (PasswordText.Text.Length < 6)
            {
                await _dialogService
                    .ShowAlertAsync(
                        Strings.ValidationPasswordTooShort,
                        Strings.AlertTitle,
                        false);

                return false;
            }

            // This is an exact, case-sensitive comparison, so any difference in the confirmation
            // entry fails.
            if (PasswordText.Text != PasswordText2.Text)
            {
                await _dialogService
                    .ShowAlertAsync(
                        Strings.ValidationPasswordsNoMatch,
                        Strings.AlertTitle,
                        false);

                return false;
            }

            return true;
        }

        private async Task Register()
        {
            Result result = await _authService
                        .Register(EmailText.Text, PasswordText.Text);

            if (result.Success)
            {
                // This is the same key that ProcessLostPassword writes after a successful reset
                // request.
                await SecureStorage.SetAsync("last_login", EmailText.Text);

                await _dialogService
                    .ShowAlertAsync(
                        Strings.AccountRegistered,
                        Strings.SuccessTitle,
                        false);

                // The registration modal is popped before LoginPage is pushed, so login replaces
                // this page instead of stacking on top of it.
                await Shell.Current.Navigation.PopModalAsync();
                await Shell.Current.Navigation.PushModalAsync(new LoginPage());
            }
            else if (result.Error.Details == "Conflict")
            {
                // Only the exact Details text "Conflict" takes this path. Any other failure shows
                // the generic error with its code.
                if (await _dialogService
                    .ShowAlertChoiceAsync(
                        Strings.ResetPasswordPrompt,
                        Strings.AlertTitle))
                {
                    await ProcessLostPassword(EmailText.Text);
                }
            }
            else
            {
                await _dialogService
                            .ShowErrorAsync(
                                Strings.ErrorRegistering,
                                Strings.ErrorTitle,
                                result.Error.ErrorCode,
                                false);
            }
        }

        private async Task ProcessLostPassword(string email)
        {
            // When this runs from Register, IsBusy is already true. It is set back to false at the
            // next step, before the click handler clears it again.
            IsBusy = true;
            Result result = await _authService
                .LostPassword(email);
            IsBusy = false;

            if (result.Success)
            {
                await _dialogService
                    .ShowAlertAsync(
                        Strings.LostPasswordCheckInbox,
                        Strings.LostPasswordTitle,
                        false);

                // The email is saved only when the request succeeds.
                await SecureStorage.SetAsync("last_login", email);
            }
            else
            {
                await _dialogService
                    .ShowErrorAsync(
                        Strings.ErrorProcessingRequest,
                        Strings.ErrorTitle,
                        result.Error.ErrorCode,
                        false);
            }
        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            // Only on iOS, every focused entry gets text prediction and auto-capitalisation turned
            // off. The sender must be an Entry or the cast throws.
            if (Device.RuntimePlatform == Device.iOS)
            {
                Entry entry = (Entry)sender;
                entry.IsTextPredictionEnabled = false;
                entry.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeNone);
            }
        }
    }
}
