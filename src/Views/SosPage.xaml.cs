/*
 * Provides an emergency page that dials a fixed service number or a saved contact, opens the blank
 * phone dialer, and shares a text summary of the current vehicle unit. The page binds to itself,
 * and the contact list is reloaded from the repository each time the page appears. Contact buttons
 * either share or call, depending on the contact's IsShare flag, and the edit icons open the
 * add/edit page for that contact's ID.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Patriot.Containers;
using Patriot.Models.Contacts;
using Patriot.Models.UI;
using Patriot.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SosPage : UI.ExtendedContentPage, UI.IShellBusyPage
    {
        private readonly ContactRepository _contactRepository;

        public string EmergencyServiceNumber => "112";
        
        /// <summary>
        /// Forwards the shell's busy flag straight to the page's own IsBusy, so both always read
        /// the same value.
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

        public SingleBindingProperty<System.Collections.Generic.List<Contact>> Contacts { get; set; } = new SingleBindingProperty<System.Collections.Generic.List<Contact>>();
        
        public SosPage()
        {
            InitializeComponent();

            // The XAML bindings resolve against this page, so Contacts and EmergencyServiceNumber
            // are read from here.
            BindingContext = this;

            _contactRepository = AppContainer.Resolve<ContactRepository>();
        }

        /// <summary>
        /// Any exception from the dialer is caught, logged and printed, so a failed call does not
        /// escape into the tap handlers.
        /// </summary>
        private void PrepareCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (Exception e)
            {
                App.LogCrash(e);
                System.Console.WriteLine(e);
            }
        }

        private async Task ShareSos()
        {
            var unit = _vehicleRepository.CurrentUnit;

            // When no unit is selected, nothing is shared and no share sheet opens.
            if (unit == null)
            {
                return;
            }

            // Any ignition value above zero reads as on; zero or a negative value reads as off.
            var ignition = unit.Status.Ignition > 0 ? Patriot.Resources.Strings.IgnitionOn : Patriot.Resources.Strings.IgnitionOff;

            // The coordinates use invariant culture, so a latitude of 50.45 stays "50.45" rather
            // than "50,45" under a comma-decimal locale, which keeps the comma between latitude
            // and longitude unambiguous in the map query.
            var message =
                          $"{Patriot.Resources.Strings.SosVehicleText} {unit.Title}{Environment.NewLine}" +
                          $"{Patriot.Resources.Strings.SosLocation}: {unit.Status.Title}{Environment.NewLine}" +
                          $"{Patriot.Resources.Strings.SosSpeed}: {unit.Status.Speed} {Patriot.Resources.Strings.SpeedUnit}{Environment.NewLine}" +
                          $"{Patriot.Resources.Strings.SosIgnition}: {ignition}{Environment.NewLine}" +
                          $"{Patriot.Resources.Strings.SosVoltage}: {unit.Status.Battery} {Patriot.Resources.Strings.VoltageUnit}{Environment.NewLine}" + 
                          $"{unit.Buttons.OutputButtonText}: {unit.OutputStatusText}{Environment.NewLine}" + 
                          $"https://maps.google.com/?q={unit.Status.Latitude.ToString(CultureInfo.InvariantCulture)},{unit.Status.Longitude.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}";
            
            await Share.RequestAsync(new ShareTextRequest
            {
                Subject = "SOS",
                Title = "SOS",
                Text = message
            });
        }

        private void OnEmergencyTapped(object sender, EventArgs e)
        {
            PrepareCall(EmergencyServiceNumber);
        }

        private async void OnShareTapped(object sender, EventArgs e)
        {
            await ShareSos();
        }

        private async void OnAdd(object sender, EventArgs e)
        {
            await AddContact();
        }

        private async Task AddContact()
        {
            await Shell.Current.Navigation.PushAsync(new AddEditContactPage());
        }

        private async Task EditContact(int id)
        {
            await Shell.Current.Navigation.PushAsync(new AddEditContactPage(id));
        }

        private async void ActionButton_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter must hold the Contact it was bound to.
            var contact = (Contact)((Button)sender).CommandParameter;

            if (contact.IsShare)
            {
                await ShareSos();
            }
            else
            {
                PrepareCall(contact.Number);
            }
        }

        private async void EditButton_Clicked(object sender, EventArgs e)
        {
            // The contact is read from the image's first gesture recognizer, so the edit tap must
            // be the first recognizer attached.
            var contact = (Contact)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
            await EditContact(contact.ID);
        }

        /// <summary>
        /// The dialer opens with no number, and then this page is popped off the navigation stack.
        /// </summary>
        private async void OnDialerTapped(object sender, EventArgs e)
        {
            // Open the dialer
            await Launcher.OpenAsync(new Uri("tel:"));
            // remove sos page from stack
            await Shell.Current.Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Reloading here makes contacts added or edited on the pushed page show up after
            // navigating back.
            Contacts.Value = _contactRepository.GetContacts();
        }
    }
}
