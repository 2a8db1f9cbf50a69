/*
 * Drives the status screen. It first fills from the repository's cached unit and then reloads the
 * unit from the server. After that it fetches the latest event and picks the refresh speed from
 * whether that event's status is not ready. InitData performs the full load only when the cached
 * data cannot be used.
 */
using Microsoft.AppCenter.Crashes;
using Patriot.Enums;
using Patriot.Models.Unit;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Services.Network;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Patriot.ViewModels
{
    public class StatusViewModel : SharedViewModel
    {
        public Command InitDataCommand { get; set; }
        public Command LoadDataCommand { get; set; }

        public StatusViewModel(IAuthService authService, DialogService dialogService, EventHttpService eventHttpService, VehicleRepository vehicleRepository) : base(authService, dialogService, eventHttpService, vehicleRepository)
        {
            InitDataCommand = new Command(async () => await InitData());
            // Built as Command<bool>, so the bound parameter becomes the silent flag of LoadData.
            LoadDataCommand = new Command<bool>(async (x) => await LoadData(x));
        }

        async Task InitData()
        {
            if (!TryPrefillData())
                await LoadData(true);
        }

        /// <summary>
        /// Returns false on any exception, for example when UpdateRights meets a null unit. It also
        /// returns false when the unit has no Buttons, so InitData falls back to a full load.
        /// </summary>
        bool TryPrefillData()
        {
            try
            {
                CurrentUnit = _vehicleRepository.CurrentUnit;
                UpdateRights();
                UnitName = _vehicleRepository.CurrentUnit.Title;
                if (CurrentUnit.Buttons == null)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Skips the load while busy. When either server step fails, it fills from the cache so the
        /// page still shows data, then shows an error dialog that respects silent. After a
        /// successful load, it uses fast refresh while the last event is not ready and slow refresh
        /// otherwise. The speed is left unchanged when no event is returned.
        /// </summary>
        public async Task LoadData(bool silent = false)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                var unitIdResult = await _vehicleRepository.GetCurrentUnitId();

                if (unitIdResult.Failure)
                {
                    TryPrefillData();

                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, unitIdResult.Error.ErrorCode, silent);
                    return;
                }

                var unitResult = await _vehicleRepository.GetUpdatedUnitData(unitIdResult.Data);

                if (unitResult.Failure)
                {
                    TryPrefillData();

                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, unitResult.Error.ErrorCode, silent);
                    return;
                }

                UnitName = _vehicleRepository.CurrentUnit.Title;
                CurrentUnit = unitResult.Data;
                UpdateRights();

                var evt = await RefreshLastEvent();

                if (evt != null)
                    HandleRefreshing(LastEvent.Value.StatusNotReady);
           }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError, silent);
            }
            finally
            {
                // Clears IsBusy on every path, including the early returns and caught exceptions.
                IsBusy = false;
            }
        }
    }
}
