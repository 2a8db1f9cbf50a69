/*
 * Decides where the app goes at launch, once the splash page is shown. The constructor resolves
 * the auth service, HTTP service and vehicle repository from the app container, and OnAppearing
 * depends on them being set. A signed-out user is sent to startup. A signed-in user goes through
 * these steps in order: load vehicle data, refresh the notification token, check VOP status, then
 * count units. Each step can end the flow with a Shell navigation to home, vop or addunitprompt.
 */
using Patriot.Containers;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Services.Network;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage
    {
        #region Dependency Variables

        /// <summary>
        /// Set by BootstrapDependencies from the constructor and null until then.
        /// </summary>
        private IAuthService _authService;
        private MiscHttpService _miscHttpService;
        private VehicleRepository _vehicleRepository;

        #endregion

        public SplashPage()
        {
            InitializeComponent();
            BootstrapDependencies();
        }

        private void BootstrapDependencies()
        {
            _authService = AppContainer.Resolve<IAuthService>();
            _miscHttpService = AppContainer.Resolve<MiscHttpService>();
            _vehicleRepository = AppContainer.Resolve<VehicleRepository>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // check login state
            var loggedIn = await _authService.IsLoggedIn();
            
            if (loggedIn)
            {
                var bootstrap = await _vehicleRepository.BootstrapData();
                // A failed load skips the token refresh and the VOP check entirely.
                if (bootstrap.Failure)
                {
                    // need to start this bootstrap flow up again, so back to the root
                    await Shell.Current.Navigation.PopToRootAsync(false);
                    await Shell.Current.GoToAsync("//home"); // go home, it will fill up with the most recent
                    return;
                }
                
                // Force a registration token refresh every app start-up
                await _authService.RefreshNotificationToken(true);

                //Check for VOP
                var vopStatus = await _miscHttpService.GetVopStatus(_authService.Token);
                // Redirects only when the call succeeded and returned false, so a failed VOP
                // request falls through to the unit check.
                if (vopStatus.Success && !vopStatus.Data)
                {
                    await Shell.Current.GoToAsync("vop");
                    return;
                }

                // When Units is null the lifted comparison is false, so the user goes to
                // addunitprompt.
                if (_vehicleRepository.Units?.Count > 0)
                {
                    // The stack is cleared first so home becomes the only page left.
                    await Shell.Current.Navigation.PopToRootAsync(false);
                    await Shell.Current.GoToAsync("//home"); // go home, it will fill up with the most recent
                }
                else
                {
                    await Shell.Current.GoToAsync("addunitprompt");
                }
            }
            else
            {
                await Shell.Current.GoToAsync("//startup");
            }
        }
    }
}
