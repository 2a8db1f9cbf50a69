/*
 * Base page for login screens that resolves its services from the app container and signs the user
 * in through the auth service.
 */
using System;
using Xamarin.Forms;
using Autofac;
using System.Threading.Tasks;
using Patriot.Services;
using Patriot.Containers;
using Patriot.Services.Network;
using Patriot.Resources;

namespace Patriot.UI
{
    public class LoginContentPage : ContentPage
    {
        protected IAuthService _authService;
        protected DialogService _dialogService;
        protected MiscHttpService _miscHttpService;
		protected VehicleRepository _vehicleRepository;

        /// <summary>
        /// Must run before Login, which uses the auth and dialog services set here.
        /// </summary>
        protected void BootstrapDependencies()
        {
			_authService = AppContainer.Resolve<IAuthService>();
			_dialogService = AppContainer.Resolve<DialogService>();
			_miscHttpService = AppContainer.Resolve<MiscHttpService>();
			_vehicleRepository = AppContainer.Resolve<VehicleRepository>();
        }

        protected async Task Login(string email, string pwd)
        {
            IsBusy = true;
            var loginResult = await _authService.Login(email, pwd);
            if (loginResult.Success)
            {
                IsBusy = false;
                // The new AppShell is installed first, so that Shell.Current on the next line
                // refers to it when going to the splash route.
                Application.Current.MainPage = new AppShell();
				// redirect to splash page
				await Shell.Current.GoToAsync("//splash");
            }
            else
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLoggingIn, Strings.ErrorTitle, loginResult.Error.ErrorCode);
            }
            // Also clears the busy flag after a failed login.
            IsBusy = false;
        }
    }
}
