/*
 * Backs a settings page: the constructor resolves a view model from the container and binds it,
 * settings reload whenever the page appears, and taps push a new page or delete the account.
 * ShellIsBusy reads and writes the view model's IsBusy directly.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Patriot.Containers;
using Patriot.ViewModels;
using Patriot.UI;
using Xamarin.Essentials;
using Patriot.Resources;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalSettingsPage : ContentPage, IBackablePage, IShellBusyPage
    {
        private PersonalSettingsViewModel _viewModel;

        public bool ShellIsBusy
        {
            get
            {
                return _viewModel.IsBusy;
            }
            set
            {
                _viewModel.IsBusy = value;
            }
        }

        public PersonalSettingsPage()
        {
            InitializeComponent();

            // One instance is both the binding context and the target of ShellIsBusy, so busy
            // changes made through the shell reach the XAML bindings.
            BindingContext = _viewModel = AppContainer.Resolve<PersonalSettingsViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including a return from the pushed page, so settings are
            // reloaded then too.
            await _viewModel.LoadSettings();
        }

        async void TocButton_Tapped(object sender, EventArgs e)
        {   
            await Shell.Current.Navigation.PushAsync(new VopPage(fromSettings: true));
        }

        async void DeleteButton_Tapped(object sender, EventArgs e)
        {
            await _viewModel.DeleteAccount();
        }
        
        void Entry_Focused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                //fix for Xamarin problem - https://github.com/xamarin/Xamarin.Forms/issues/468
                Entry entryControl = (Entry)sender;

                // disable auto suggestions for iOS version
                entryControl.IsTextPredictionEnabled = false;

                // The settings go to whichever Entry raised the event, so the handler works for
                // any Entry wired to it.
                entryControl.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeNone);
            }
        }
    }
}
