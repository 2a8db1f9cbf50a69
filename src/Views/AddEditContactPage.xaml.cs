/*
 * Code-behind for a page that adds a new contact or edits an existing one, bound to itself so the
 * XAML reads EditMode and Contact directly. The id constructor switches to edit mode and stores
 * only the ID. OnAppearing then loads the full contact from the repository, or starts a blank one
 * in add mode. SaveContact validates the name and phone, writes through the repository and pops
 * the page, while DeleteContact removes the contact by ID and pops.
 */
using System;
using System.Threading.Tasks;
using Patriot.Containers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Models.Contacts;
using Patriot.Helpers;
using Patriot.UI;
using Patriot.Models.UI;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEditContactPage : ExtendedContentPage, UI.IShellBusyPage
    {
        private ContactRepository _contactRepository;
        private DialogService _dialogService;

        /// <summary>
        /// Exposes the page's own IsBusy flag through IShellBusyPage, the same flag SaveContact
        /// checks and sets.
        /// </summary>
        public bool ShellIsBusy { get => base.IsBusy; set => base.IsBusy = value; }

        public SingleBindingProperty<bool> EditMode { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<Contact> Contact { get; set; } = new SingleBindingProperty<Contact>();

        public AddEditContactPage()
        {
            InitializeComponent();

            _contactRepository = AppContainer.Resolve<ContactRepository>();
            _dialogService = AppContainer.Resolve<DialogService>();

            BindingContext = this;
        }

        public AddEditContactPage(int id) : this()
        {
            EditMode.Value = true;
            // Only the ID is set here, and OnAppearing replaces this placeholder with the stored
            // contact before the form is used.
            Contact.Value = new Contact() { ID = id };

            TitleLabel.Text = Strings.PageTitleEditContact;
        }

        /// <summary>
        /// Stops at the first failure, showing one alert and returning false, so a blank or
        /// whitespace-only name is reported before the phone is checked.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (string.IsNullOrWhiteSpace(Contact.Value.Name))
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationContactName, Strings.AlertTitle);

                return false;
            }

            if (!ValidationHelper.ValidatePhone(Contact.Value.Number))
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationPhone, Strings.AlertTitle);

                return false;
            }

            return true;
        }

        private async void SaveContact(object sender, EventArgs e)
        {
            // Ignores a second tap while a save is running, and the finally block clears the flag
            // even when saving throws.
            if (IsBusy)
            {
                return;
            }

            if (!await Validate())
            {
                return;
            }

            try
            {
                IsBusy = true;

                if (EditMode.Value)
                {
                    _contactRepository.EditContact(Contact.Value);
                }
                else
                {
                    _contactRepository.AddContact(Contact.Value);
                }

                // The page pops only after the repository call returns, so a failed save leaves it
                // open with the error dialog shown.
                await Shell.Current.Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);

                await _dialogService.ShowErrorAsync(Strings.ErrorSavingContact, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void DeleteContact(object sender, EventArgs e)
        {
            _contactRepository.DeleteContact(Contact.Value.ID);

            await Shell.Current.Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (EditMode.Value)
            {
                // This runs on every appearance, so returning to the page reloads the contact from
                // the repository and replaces any unsaved edits, while add mode resets to a blank
                // contact.
                Contact.Value = _contactRepository.GetContact(Contact.Value.ID);
            }
            else
            {
                Contact.Value = new Contact();
            }
        }
    }
}
