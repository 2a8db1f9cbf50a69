/*
 * Edits the current unit's virtual garage time windows. LoadSettings makes sure a unit exists,
 * bootstrapping it if needed, fetches the garage settings once and caches them on the unit, then
 * binds a copy to Garage. SaveSettings sends Garage as a request and, on success, stores it on the
 * unit and pops the page. Both methods are skipped while busy, reset IsBusy in finally, log
 * unexpected exceptions and show an error dialog for every failure.
 */
using Patriot.Models.Requests;
using Patriot.Models.Unit;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Services.Network;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using Patriot.Models.UI;
using Patriot.ResultHelpers;

namespace Patriot.ViewModels
{
    public class VirtualGarageSettingsViewModel : BaseViewModel
    {
        IAuthService _authService;
        DialogService _dialogService;
        UnitHttpService _unitHttpService;
        VehicleRepository _vehicleRepository;

        GarageSettings _garage;
        /// <summary>
        /// The setter raises the change notification on every assignment, even when the value is
        /// the same.
        /// </summary>
        public GarageSettings Garage
        {
            get => _garage;
            set
            {
                _garage = value;
                OnPropertyChanged(nameof(Garage));
            }
        }


        public Command LoadSettingsCommand { get; set; }
        public Command SaveSettingsCommand { get; set; }

        public VirtualGarageSettingsViewModel(IAuthService authService, DialogService dialogService, UnitHttpService unitHttpService, VehicleRepository vehicleRepository)
        {
            _authService = authService;
            _dialogService = dialogService;
            _unitHttpService = unitHttpService;
            _vehicleRepository = vehicleRepository;

            LoadSettingsCommand = new Command(async () => await LoadSettings());
            SaveSettingsCommand = new Command(async () => await SaveSettings());
        }

        /// <summary>
        /// Runs in three steps: bootstrap the unit when the repository has none, fetch garage
        /// settings when the unit has none cached, then bind a copy. A failure at any step shows an
        /// error and leaves Garage as it was.
        /// </summary>
        public async Task LoadSettings()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                if(_vehicleRepository.CurrentUnit == null)
                {
                    var r = await _vehicleRepository.BootstrapCurrentUnit();

                    if(r.Failure)
                    {
                        await _dialogService.ShowErrorAsync(Strings.ErrorLoadingGarageSettings, Strings.ErrorTitle, r.Error.ErrorCode, false);
                        return;
                    }
                }

                // Checked again because a successful bootstrap can still leave the repository
                // without a unit; that case shows the general error.
                if (_vehicleRepository.CurrentUnit != null)
                {
                    var unit = _vehicleRepository.CurrentUnit;

                    if (unit.GarageSettings == null)
                    {
                        var r = await _unitHttpService.GetVirtualGarage(_authService.Token, unit.Id);

                        if(r.Failure)
                        {
                            await _dialogService.ShowErrorAsync(Strings.ErrorLoadingGarageSettings, Strings.ErrorTitle, r.Error.ErrorCode, false);
                            return;
                        }

                        // Caching the settings on the unit lets later loads skip the request.
                        unit.GarageSettings = new GarageSettings(r.Data);
                    }

                    UnitName = unit.Title;
                    // Binds a copy of the unit's enabled windows, so edits reach the cached
                    // settings only once the server has accepted them.
                    Garage = new GarageSettings(unit.GarageSettings.GetGarageItemsList().ConvertAll(i => new VirtualGarageItem { TimeStart = i.GetStartTimestamp(), TimeStop = i.GetEndTimeStamp() }));
                }
                else
                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingGarageSettings, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError, false);
            }
            catch(Exception ex)
            {
                App.LogCrash(ex);

                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingGarageSettings, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError, false);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Needs Garage to have been loaded and a current unit to exist; otherwise the resulting
        /// exception is caught and reported as a general error. A server failure keeps the page
        /// open and the cached settings unchanged.
        /// </summary>
        async Task SaveSettings()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                var unit = _vehicleRepository.CurrentUnit;
                var request = Garage.GetRequest(_authService.Token, unit.Id);
                var r = await _unitHttpService.SetVirtualGarage(request);

                if(r.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorSavingGarageSettings, Strings.ErrorTitle, r.Error.ErrorCode, false);
                    return;
                }

                // The bound object itself becomes the cached settings, so the next LoadSettings
                // copies from what was just saved.
                unit.GarageSettings = Garage;

                await Shell.Current.Navigation.PopAsync();
            }
            catch(Exception ex)
            {
                App.LogCrash(ex);

                await _dialogService.ShowErrorAsync(Strings.ErrorSavingGarageSettings, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError, false);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
