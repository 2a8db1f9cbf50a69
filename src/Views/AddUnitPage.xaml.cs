/*
 * Code-behind for the page that adds a unit. A view model resolved from AppContainer serves as the
 * binding context, and the page passes saves and the shell's busy state to it. An ID entry handler
 * inserts a hyphen after the fourth character. The back tap and HomeCommand both leave through
 * Return.
 */
using Patriot.Containers;
using Patriot.UI;
using Patriot.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUnitPage : ContentPage, IBackablePage, IShellBusyPage
    {
        private AddUnitViewModel _viewModel;

        /// <summary>
        /// Busy state lives on the view model, so this works only after the constructor has
        /// assigned _viewModel.
        /// </summary>
        public bool ShellIsBusy {get => _viewModel.IsBusy; set => _viewModel.IsBusy = value; }
        public Command HomeCommand { get; set; }

        public AddUnitPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = AppContainer.Resolve<AddUnitViewModel>();
            HomeCommand = new Command(async x => await Return());
        }

        private async Task Return()
        {
            // With units present the shell jumps to the absolute //home route; otherwise only this
            // page is popped.
            if (_viewModel.HasUnits)
            {
                await Shell.Current.GoToAsync("//home");
            }
            else
            {
                await Shell.Current.Navigation.PopAsync();
            }
        }
        private async void Save_Clicked(object sender, EventArgs e)
        {
            await _viewModel.SaveUnit();
        }
        private void IdEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Adds the hyphen only when the text grows from under four characters to four, so
            // deleting from five back to four does not re-add it. For example, old text "ABC" with
            // Uuid "ABCD" becomes "ABCD-".
            if (_viewModel?.NewUnit?.Value?.Uuid?.Length == 4 && (e.OldTextValue?.Length ?? 0) < 4) {
                _viewModel.NewUnit.Value.Uuid += "-";
            }
        }

        private async void BackButton_Tapped(object sender, EventArgs e)
        {
            await Return();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
