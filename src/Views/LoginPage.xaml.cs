/*
 * Login screen that checks the entered email before signing in, offers a sign-in with fixed
 * credentials, and runs password recovery through a prompt. The page is its own binding context,
 * so the email field binds to Email. A successful recovery stores its address in secure storage
 * under "last_login", and each OnAppearing copies that value back into Email.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Patriot.Helpers;
using Patriot.Resources;

namespace Patriot.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : UI.LoginContentPage
    {
        #region Bindable properties
        public Models.UI.SingleBindingProperty<string> Email { get; set; } =
            new Models.UI.SingleBindingProperty<String>();
        #endregion

        #region Constructor
        public LoginPage()
		{
			InitializeComponent();
            BootstrapDependencies();
            // Set after InitializeComponent and the dependency setup, so XAML bindings resolve
            // against this page's properties.
            BindingContext = this;
        }
        #endregion

        #region Button event handlers
        /// <summary>
        /// Checks only the email; on failure it shows an alert and returns false, and the password
        /// is never examined here.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (!ValidationHelper.ValidateEmail(Email.Value))
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationInvalidEmail, Strings.AlertTitle, false);
                return false;
            }
            else
                return true;
        }

        private async void LoginButton_Clicked(object sender, EventArgs e)
		{
            // Login runs only after validation passes, and the password is read directly from the
            // control.
            if (await Validate())
            {
                await Login(Email.Value, PasswordText.Text);
            }
        }

		private async void BackButton_Clicked(object sender, EventArgs e)
        {
			await Navigation.PopModalAsync();
		}

		private async void DemoLoginButton_Clicked(object sender, EventArgs e)
        {
			await Login("demo@demo.example", "<DEMO_PASSWORD>");
        }

		private async void ForgottenPasswordButton_Clicked(object sender, EventArgs e)
		{
			string email = await _dialogService.ShowPromptAsync(Strings.LostPasswordPromptText, Strings.LostPasswordTitle,
                                                Strings.ButtonLostPasswordOk, Strings.ButtonCancel, Email.Value);

			// A null return means the prompt was cancelled, while an empty string still goes on to
			// recovery.
			if (email != null) // request may be canceled
			{
				await ProcessLostPassword(email);
			}
		}
		#endregion

		#region Helpers
		private async Task ProcessLostPassword(string email)
        {
			// IsBusy covers only the service call, so it is already cleared when either dialog
			// opens.
			IsBusy = true;
			var result = await _authService.LostPassword(email);
			IsBusy = false;
            if (result.Success)
            {
                await _dialogService.ShowAlertAsync(Strings.LostPasswordText, Strings.LostPasswordTitle, false);
                // Storing the address means a later OnAppearing restores it into the field.
                await Xamarin.Essentials.SecureStorage.SetAsync("last_login", email);
                Email.Value = email;
            }
            else
            {
				await _dialogService.ShowErrorAsync(Strings.ErrorProcessingRequest, Strings.ErrorTitle, result.Error.ErrorCode, false);
			}
        }
		#endregion

		#region Lifecycle
		protected override async void OnAppearing()
		{
			base.OnAppearing();
			// Any exception from reading secure storage is swallowed, leaving Email unchanged.
			try
			{
				string last_login = await Xamarin.Essentials.SecureStorage.GetAsync("last_login");
				if (!string.IsNullOrWhiteSpace(last_login))
				{
					Email.Value = last_login;
				}
			}
			catch { }
		}
		#endregion
	}
}
