/*
 * Settings page for a unit, backed by a view model from the app container. It loads settings when
 * shown as the shell's current page, passes delete taps to the view model, and hides the keyboard
 * once the pin reaches six characters.
 */
using System;
using Patriot.Containers;
using Patriot.Services;
using Patriot.UI;
using Patriot.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceSettingsPage : ContentPage, IBackablePage, IShellBusyPage
    {
        /// <summary>
        /// Assigned in the constructor; ShellIsBusy reads and writes its IsBusy.
        /// </summary>
        private DeviceSettingsViewModel _viewModel;

        public bool ShellIsBusy
        {
            get => _viewModel.IsBusy;
            set => _viewModel.IsBusy = value;
        }

        public DeviceSettingsPage()
        {
            InitializeComponent();

            BindingContext = _viewModel = AppContainer.Resolve<DeviceSettingsViewModel>();
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reads the pin from the view model, so this hides the keyboard only on the step from
            // five to six characters, such as typing the sixth digit, and not when six are pasted
            // at once.
            if (_viewModel?.Settings?.Value?.UnitPin?.Length == 6 && e != null && e.OldTextValue?.Length == 5)
            {
                DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();
            }
        }

        private async void DeleteButton_Tapped(object sender, EventArgs e)
        {
            await _viewModel.DeleteUnit();
        }

        protected override async void OnAppearing()
        {
            // Loading, and the base call, run only while this page is the shell's current page.
            if (Shell.Current?.CurrentPage is DeviceSettingsPage)
            {
                base.OnAppearing();
                await _viewModel.LoadSettings();
            }
        }
    }
}
