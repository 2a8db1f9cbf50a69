using System;
using System.Linq;
using System.Threading.Tasks;
using Patriot.Containers;
using Patriot.Models.UI;
using Patriot.Resources;
using Patriot.Services;
using Patriot.UI;
using Patriot.Views;
using Xamarin.Forms;
using Result = Patriot.ResultHelpers.Result;

namespace Patriot {
    public partial class AppShell : Shell {
        /// <summary>
        /// Not readonly because LogoutItem_Clicked swaps in a fresh instance after the container
        /// re-registers its dependencies.
        /// </summary>
        private IAuthService _authService;
        private DialogService _dialogService;
        private VehicleRepository _vehicleRepository;
        private IFCMHelper _fcmHelper;

        public AppShell() {
            InitializeComponent();

            Routing.RegisterRoute("addunitprompt", typeof(AddUnitPromptPage));
            Routing.RegisterRoute("vop", typeof(VopPage));

            _authService = AppContainer.Resolve<IAuthService>();
            _dialogService = AppContainer.Resolve<DialogService>();
            _vehicleRepository = AppContainer.Resolve<VehicleRepository>();
            _fcmHelper = DependencyService.Get<IFCMHelper>();
            // Notifications arrive through HandleNotification, which moves its work onto the main
            // thread itself before touching the UI.
            _fcmHelper.SetEventHandler(HandleNotification);

            // The shell binds to its own commands and access flags, so its XAML needs itself as
            // the binding context.
            BindingContext = this;

            GoHomeCommand = new Command(async () => await GoHome());

            RedirectToVehicleCommand = new Command<string>(async x => await RedirectToVehicle(x));
        }

        public Xamarin.Forms.Command GoHomeCommand { get; set; }
        public Xamarin.Forms.Command RedirectToVehicleCommand { get; set; }

        /// <summary>
        /// All four access flags start false and stay false until RefreshAccess copies the current
        /// unit's rights into them.
        /// </summary>
        public SingleBindingProperty<bool> IsMapAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsHistoryAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsStatusAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> AreSettingsAllowed { get; set; } = new SingleBindingProperty<bool>();

        /// <summary>
        /// If HomePage is already showing, it switches the unit in place. Otherwise it pops to the
        /// root without animation and routes home with the unit as a query value, so id "42"
        /// becomes "//home?unit=42".
        /// </summary>
        private async Task RedirectToVehicle(string id)
        {
            var homePage = Shell.Current?.CurrentPage as HomePage;

            if(homePage != null)
            {
                homePage.NavigateToUnit(id);
            }
            else
            {
                await Shell.Current.Navigation.PopToRootAsync(false);

                await Shell.Current.GoToAsync($"//home?unit={id}");
            }
        }

        private void HandleNotification(object sender, EventArgs eventArgs)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The cast throws if the helper ever raises this event with any other EventArgs
                // type.
                var eArg = (NotificationEventArgs)eventArgs;

                // The auth service is resolved from the container at the moment the notification
                // arrives. Notifications received while logged out are dropped.
                var isLoggedIn = await AppContainer.Resolve<IAuthService>().IsLoggedIn();

                if (isLoggedIn)
                {
                    // Dialog notifications show the event text and vehicle name, and they redirect
                    // only when the user picks the show option.
                    if (eArg.P_dialog)
                    {
                        var msg = Helpers.NotificationHelper.GetString(eArg.P_event) + " - " + eArg.P_vehicle;

                        var redirect = await AppContainer.Resolve<DialogService>().ShowAlertChoiceAsync(
                            string.Empty,
                            msg,
                            Strings.NotificationShowText,
                            Strings.NotificationCancelText);

                        if (redirect)
                        {
                            RedirectToVehicleCommand.Execute(eArg.P_unit_id);
                        }
                    }
                    else
                    {
                        // Other notifications only record the unit id in the repository. On iOS
                        // they also redirect at once, unless the splash page is current.
                        _vehicleRepository.CalledUnitId = eArg.P_unit_id;

                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            var splashPage = Shell.Current?.CurrentPage as SplashPage;

                            if (splashPage == null)
                            {
                                RedirectToVehicleCommand.Execute(eArg.P_unit_id);
                            }
                        }
                    }
                }
            });
        }

    private async void LogoutItem_Clicked(object sender, EventArgs e)
        {
            var result = await _dialogService.ShowAlertChoiceAsync(Strings.LogoutPrompt, string.Empty);

            if (result)
            {
                // The flyout is closed first so the logout runs with the page visible.
                FlyoutIsPresented = false;

                // The busy state is shown only when the current page implements IShellBusyPage.
                // The same reference is cleared after logout, even if navigation has changed by
                // then.
                var currentPage = Shell.Current?.CurrentPage as IShellBusyPage;

                if (currentPage != null)
                {
                    currentPage.ShellIsBusy = true;
                }

                await _authService.Logout();

                // After re-registration, only _authService is resolved again. _dialogService,
                // _vehicleRepository and _fcmHelper keep the instances resolved in the
                // constructor.
                AppContainer.RegisterDependencies();

                _authService = AppContainer.Resolve<IAuthService>();

                if (currentPage != null)
                {
                    currentPage.ShellIsBusy = false;
                }

                await Shell.Current.GoToAsync("//startup");
            }
        }

        public void RefreshAccess()
        {
            // Each flag falls back to false when there is no current unit or the unit has no
            // rights object.
            IsMapAllowed.Value = _vehicleRepository.CurrentUnit?.UserRights?.IsMapAllowed ?? false;
            IsHistoryAllowed.Value = _vehicleRepository.CurrentUnit?.UserRights?.IsHistoryAllowed ?? false;
            IsStatusAllowed.Value = _vehicleRepository.CurrentUnit?.UserRights?.IsStatusAllowed ?? false;
            AreSettingsAllowed.Value = _vehicleRepository.CurrentUnit?.UserRights?.AreSettingsAllowed ?? false;
        }

        public async Task GoHome() => await Shell.Current.GoToAsync("//home");

        protected override bool OnBackButtonPressed()
        {
            // Last() throws if the navigation stack is empty.
            var lastPage = Shell.Current.Navigation.NavigationStack.Last();

            var currentPage = Shell.Current?.CurrentPage;

            var isBackableCurrentPage = currentPage is IBackablePage;

            // A null last entry together with an IBackablePage sends the user home instead.
            // Returning true consumes the back press, and every other case uses default back
            // handling.
            if (lastPage == null && isBackableCurrentPage)
            {
                GoHomeCommand.Execute(null);

                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
