/*
 * Offers two actions: opening AddUnitPage or logging out. Logout shows the busy state, then
 * re-registers container dependencies and goes to the startup route. The hardware back button is
 * swallowed.
 */
using Patriot.Containers;
using Patriot.Resources;
using Patriot.Services;
using Patriot.UI;
using Patriot.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUnitPromptPage : ContentPage, IShellBusyPage
    {
        #region Fields

        private IAuthService _authService;

        #endregion

        #region Properties

        /// <summary>
        /// Forwards to the page's IsBusy so the shell can read and set this page's busy state.
        /// </summary>
        public bool ShellIsBusy
        {
            get
            {
                return IsBusy;
            }
            set
            {
                IsBusy = value;
            }
        }

        #endregion

        #region Constructors

        public AddUnitPromptPage()
        {
            InitializeComponent();

            _authService = AppContainer.Resolve<IAuthService>();
        }

        #endregion

        #region Methods

        private async void AddNewDeviceButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new AddUnitPage());
        }

        private async void LogoutButton_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;

            await _authService.Logout();
            // Runs only after Logout completes; _authService still holds the instance resolved
            // before this re-registration.
            AppContainer.RegisterDependencies();

            IsBusy = false;

            // Absolute shell route, so navigation goes to startup rather than pushing onto this
            // page's stack.
            await Shell.Current.GoToAsync("//startup");
        }

        protected override bool OnBackButtonPressed()
        {
            // True marks the back press handled, so this page cannot be left by back.
            return true;
        }

        #endregion
    }
}
