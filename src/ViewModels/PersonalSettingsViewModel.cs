/*
 * Backs the account settings screen. It shows the current unit's title and the username, validates
 * and submits a password change, and deletes the account followed by a logout. Each public action
 * except Logout is guarded by IsBusy and wrapped in try/finally. An unexpected exception is logged
 * through App.LogCrash and shown as a generic error.
 */
using Patriot.Resources;
using Patriot.ResultHelpers;
using Patriot.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Patriot.Models.UI;
using Patriot.Renderers;
using Patriot.Containers;

namespace Patriot.ViewModels
{
    public class PersonalSettingsViewModel : BaseViewModel
    {
        #region Services
        IAuthService _authService = null;
        DialogService _dialogService = null;
        VehicleRepository _vehicleRepository = null;
        #endregion

        #region Commands
        public Command LoadSettingsCommand { get; set; } = null;
        public Command SaveSettingsCommand { get; set; } = null;
        #endregion

        // Bindable properties
        public SingleBindingProperty<string> Email { get; set; } = new SingleBindingProperty<string>();
        /// <summary>
        /// The new password; Password2 must match it exactly.
        /// </summary>
        public SingleBindingProperty<string> Password1 { get; set; } = new SingleBindingProperty<string>();
        public SingleBindingProperty<string> Password2 { get; set; } = new SingleBindingProperty<string>();

        public PersonalSettingsViewModel(
            IAuthService authService,
            DialogService dialogService,
            VehicleRepository vehicleRepository)
        {
            _authService = authService;
            _dialogService = dialogService;
            _vehicleRepository = vehicleRepository;

            LoadSettingsCommand = new Command(async () =>
            {
                await LoadSettings();
            });

            SaveSettingsCommand = new Command(async () =>
            {
                await SaveSettings();
            });
        }

        /// <summary>
        /// No network call: it only copies values the repository and auth service already hold.
        /// </summary>
        public async Task LoadSettings()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                UnitName = _vehicleRepository.CurrentUnit?.Title;
                Email.Value = _authService.Username;
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingAccountData, Strings.ErrorTitle);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Rules are checked in order and only the first failure is shown. "      " fails the blank
        /// check, and "abc12" fails the six-character minimum even when both fields match.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (string.IsNullOrWhiteSpace(Password1.Value))
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationPasswordMissing, Strings.AlertTitle);
                return false;
            }
            if (Password1.Value.Length < 6)
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationPasswordTooShort, Strings.AlertTitle);
                return false;
            }
            if (Password1.Value != Password2.Value)
            {
                await _dialogService.ShowAlertAsync(Strings.ValidationPasswordsNoMatch, Strings.AlertTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validation runs inside the busy guard and the confirmation prompt follows it. Declining
        /// the prompt leaves both fields filled. On success both fields are cleared and the app
        /// returns to the home route. The early returns still pass through finally, so IsBusy is
        /// always reset.
        /// </summary>
        private async Task SaveSettings()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                if (await Validate() == false)
                {
                    return;
                }

                if (await _dialogService.ShowAlertChoiceAsync(Strings.ChangeAccountPrompt, string.Empty))
                {
                    Result changeResult = await _authService.ChangePassword(Password1.Value);

                    if (changeResult.Failure)
                    {
                        await _dialogService.ShowErrorAsync(Strings.ErrorAccountChangeFailure, Strings.ErrorTitle, changeResult.Error.ErrorCode);
                        return;
                    }

                    Password1.Value = "";
                    Password2.Value = "";
                    await Shell.Current.GoToAsync("//home");
                }
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Strings.ErrorAccountChangeFailure, Strings.ErrorTitle);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Only a confirmed and successful deletion goes on to log out; a failed one shows the
        /// service's error code and stays on the page.
        /// </summary>
        public async Task DeleteAccount()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                if (await _dialogService.ShowAlertChoiceAsync(Strings.DeleteAccountPrompt, string.Empty))
                {
                    Result deleteResult = await _authService.DeleteAccount();

                    if (deleteResult.Failure)
                    {
                        await _dialogService.ShowErrorAsync(Strings.ErrorDeletingAccount, Strings.ErrorTitle, deleteResult.Error.ErrorCode);
                        return;
                    }

                    await Logout();
                }
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Strings.ErrorDeletingAccount, Strings.ErrorTitle);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Not guarded by IsBusy, so DeleteAccount can call it while busy. The service logout comes
        /// first, then dependencies are registered again before navigating to the startup route.
        /// </summary>
        public async Task Logout()
        {
            await _authService.Logout();
            AppContainer.RegisterDependencies();
            await Shell.Current.GoToAsync("//startup");
        }
    }
}
