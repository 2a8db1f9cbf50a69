/*
 * Connects the StatusPage's named XAML elements to fields and lets the page ask its view model to
 * load data.
 */
#pragma warning disable 1591

namespace Patriot.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class StatusPage : global::Xamarin.Forms.ContentPage, global::Patriot.UI.IBackablePage, global::Patriot.UI.IShellBusyPage {

        private global::Xamarin.Forms.Label LabelLicenseValue;

        private global::Xamarin.Forms.Label LabelStkValue;

        private global::Xamarin.Forms.Image LocateIcon;

        private void LoadData()
        {
            // Assumes _viewModel is already assigned; passes true as the command parameter.
            _viewModel.LoadDataCommand.Execute(true);
        }
        
        private void __InitComponentRuntime() {
            // Loading the XAML must come first, because FindByName searches the name scope it
            // builds; a name missing from the markup leaves its field null.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(StatusPage));
            LabelLicenseValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LabelLicenseValue");
            LabelStkValue = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LabelStkValue");
            LocateIcon = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "LocateIcon");
        }
    }
}
#pragma warning restore 1591
