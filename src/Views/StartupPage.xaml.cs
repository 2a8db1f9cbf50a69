/*
 * Code-behind for the entry screen: the constructor builds the XAML controls, runs
 * BootstrapDependencies, hides the debug button and binds the page to itself. Each button handler
 * either pushes the register or login page modally, or awaits the inherited Login with a fixed
 * account.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Patriot.ViewModels;
using Patriot.Models;
using Patriot.UI;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupPage : LoginContentPage
    {
        public StartupPage()
        {
            InitializeComponent();
            BootstrapDependencies();
            // ButtonMelritor is assigned by InitializeComponent, so this call must come after it.
            SetDebugButtonVisibility();

            // XAML bindings on this page resolve against the page's own members.
            BindingContext = this;
        }


        public void SetDebugButtonVisibility()
        {
            // Always hidden here, with no condition checked.
            ButtonMelritor.IsVisible = false;
        }

        private async void RegisterButton_Clicked(object sender, EventArgs e)
        {
            // Shown modally over the Shell, so it does not become a Shell route.
            await Shell.Current.Navigation.PushModalAsync(new RegisterPage());
        }

        private async void LoginButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.Navigation.PushModalAsync(new LoginPage());
        }

        private async void DemoButton_Clicked(object sender, EventArgs e)
        {
            await Login("demo@demo.example", "DEMO_ACCOUNT_PASSWORD");
        }

        private async void ivanj9Button_Clicked(object sender, EventArgs e)
        {
            await Login("tester@mail.example", "TEST_ACCOUNT_PASSWORD");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the device back button never
            // leaves this page.
            return true;
        }
    }
}
