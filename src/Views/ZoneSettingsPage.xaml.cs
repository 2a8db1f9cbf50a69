/*
 * Shows zone settings bound to a container-resolved view model, fills the repeat picker with fixed
 * choices, and reloads settings each time the page appears; ShellIsBusy passes straight through to
 * the page's IsBusy.
 */
using System.Collections.Generic;
using Patriot.Containers;
using Patriot.Resources;
using Patriot.UI;
using Patriot.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZoneSettingsPage : ExtendedContentPage, IShellBusyPage
    {
        private readonly ZoneSettingsViewModel _viewModel;
        public ZoneSettingsPage()
        {
            InitializeComponent();
            // One instance serves as both the binding context and the field OnAppearing uses.
            BindingContext = _viewModel = AppContainer.Resolve<ZoneSettingsViewModel>();

            PreparePickers();
        }

        private void PreparePickers()
        {
            this.RepeatPicker.ItemsSource = new List<string>
            {
                Strings.Off,
                "10x",
                "20x",
                "30x",
                "40x",
                "50x"
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to the page reloads settings.
            await this._viewModel.LoadSettings();
        }

        public bool ShellIsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }
    }
}
