/*
 * Code-behind for a settings page that resolves its view model from the app container, binds the
 * page to it and passes user actions on to it. Settings load each time the page appears and are
 * saved each time it disappears. The shell's busy flag reads and writes the view model's IsBusy
 * directly. Picker buttons only give focus to their pickers, and two buttons push further settings
 * pages onto the shell navigation stack.
 */
using Patriot.Containers;
using Patriot.Helpers;
using Patriot.UI;
using Patriot.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedFunctionsPage : ContentPage, IBackablePage, IShellBusyPage
    {
        AdvancedFunctionsViewModel _viewModel;

        public bool ShellIsBusy
        {
            get => _viewModel.IsBusy;
            set => _viewModel.IsBusy = value;
        }

        public AdvancedFunctionsPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = AppContainer.Resolve<AdvancedFunctionsViewModel>();

            // Called with null arguments so the combined speed text is filled from the view
            // model's starting values before any selection; the handler ignores its arguments.
            SpeedPicker_SelectedIndexesChanged(this, null);
        }

        protected void OnBackTapped(object sender, EventArgs e)
        {
            _viewModel.HomeCommand.Execute(null);
        }

        private async void Maintenance_Toggled(object sender, ToggledEventArgs e)
        {
            // Only switching on is handled; switching off does nothing here.
            if (e.Value)
            {
                await _viewModel.HandleMaintenanceToggle();
            }
        }

        private void StkButton_Clicked(object sender, EventArgs e)
        {
            StkPicker.Focus();
        }

        private void SpeedPicker_SelectedIndexesChanged(object sender, Plugin.MaterialDesignControls.SelectedIndexesEventArgs e)
        {
            // Rebuilds the display text from both the limit and its repeat value, so either change
            // refreshes it.
            _viewModel.SpeedLimitText.Value = StringHelper.GetCombinedString(_viewModel.SpeedLimit.Value, _viewModel.SpeedLimitRepeat.Value);
        }

        private void SpeedButton_Clicked(object sender, EventArgs e)
        {
            SpeedPicker.Focus();
        }

        private async void VirtualGarageButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new VirtualGarageSettingsPage());
        }

        private async void ZoneButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushAsync(new ZoneSettingsPage());
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.LoadSettings();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            // Also runs when a sub-page is pushed over this page, so settings are saved before
            // leaving for it.
            await _viewModel.SaveSettings();
        }
    }
}
