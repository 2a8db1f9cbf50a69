/*
 * Shows a page with a language-specific document, records acceptance on the server, then
 * navigates. The accept handler sets IsBusy, calls SetVop with the auth token, then Continue.
 * Continue either pops back to settings or routes to home or the add-unit prompt, depending on the
 * vehicle repository.
 */
using Patriot.Constants;
using Patriot.Containers;
using Patriot.Services;
using Patriot.Services.Network;
using Patriot.UI;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VopPage : ContentPage, IShellBusyPage
    {
        private readonly IAuthService _authService;
        private readonly MiscHttpService _miscHttpService;
        private readonly VehicleRepository _vehicleRepository;

        public bool FromSettings { get; set; }

        /// <summary>
        /// Forwards to the page's own IsBusy so shell code can toggle the busy state.
        /// </summary>
        public bool ShellIsBusy
        {
            get => IsBusy;
            set => IsBusy = value;
        }

        public VopPage()
        {
            InitializeComponent();

            _authService = AppContainer.Resolve<IAuthService>();
            _miscHttpService = AppContainer.Resolve<MiscHttpService>();
            _vehicleRepository = AppContainer.Resolve<VehicleRepository>();

            // Binds the XAML to this page's own properties.
            BindingContext = this;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the services are resolved before FromSettings
        /// is set.
        /// </summary>
        public VopPage(bool fromSettings) : this()
        {
            FromSettings = fromSettings;
        }

        private async Task Continue()
        {
            if (FromSettings)
            {
                IsBusy = false;
                await Shell.Current.Navigation.PopAsync();
            }
            else
            {
                // If the repository or Units is null, the comparison is false, so the flow goes to
                // addunitprompt.
                if (_vehicleRepository?.Units?.Count > 0)
                {
                    if (_vehicleRepository.CalledUnitId != null)
                    {
                        IsBusy = false;
                        // For example, a CalledUnitId of 42 gives "//home?unit=42".
                        await Shell.Current.GoToAsync("//home?unit=" + _vehicleRepository.CalledUnitId);
                    }
                    else
                    {
                        IsBusy = false;
                        await Shell.Current.GoToAsync("//home");
                    }
                }
                else
                {
                    IsBusy = false;
                    await Shell.Current.GoToAsync("addunitprompt");
                }
            }
        }

        private async void AcceptButton_Clicked(object sender, EventArgs e)
        {
            // Ignores repeat taps while a request is still running.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await _miscHttpService.SetVop(_authService.Token);

            await Continue();

            IsBusy = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so back is blocked unless the page was
            // opened from settings.
            return !FromSettings;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // For example, a UI culture of en-US appends "?lang=en".
            TocView.Source = Endpoints.ApiUrl + Endpoints.Vop + "?lang=" +
                            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
