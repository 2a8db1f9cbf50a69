// ReSharper disable once CheckNamespace
namespace Patriot.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Patriot.Enums;
    using Patriot.Helpers;
    using Patriot.Models.Requests;
    using Patriot.Models.UI;
    using Patriot.Models.Unit;
    using Patriot.ResultHelpers;
    using Patriot.Services;
    using Patriot.Services.Network;
    using Xamarin.Forms;

    /// <summary>
    /// View model for the current unit's advanced options: maintenance mode, an inspection-date
    /// warning, a speed limit with its repeat count, and garage and zone settings. It uses the
    /// auth, dialog and repository services and the CurrentUnit property inherited from
    /// SharedViewModel.
    /// </summary>
    public class AdvancedFunctionsViewModel : SharedViewModel
    {
        UnitHttpService _unitHttpService;

        public AdvancedFunctionsViewModel(IAuthService authService, DialogService dialogService, EventHttpService eventHttpService, UnitHttpService unitHttpService,
            VehicleRepository vehicleRepository) : base(authService, dialogService, eventHttpService, vehicleRepository)
        {
            _unitHttpService = unitHttpService;

            LoadSettingsCommand = new Command(async () => await LoadSettings());
            SaveSettingsCommand = new Command(async () => await SaveSettings());

            // The picker lists are built once, in the constructor, so they already exist when
            // LoadSettings assigns the selected values.
            PreparePickerSources();
        }

        #region Properties

        public Command LoadSettingsCommand { get; set; }

        public Command SaveSettingsCommand { get; set; }

        public SingleBindingProperty<bool> MaintenanceModeToggle { get; set; } = new SingleBindingProperty<bool>();

        public SingleBindingProperty<DateTime?> StkWarning { get; set; } = new SingleBindingProperty<DateTime?>();

        public SingleBindingProperty<string> SpeedLimitRepeat { get; set; } = new SingleBindingProperty<string>();

        public SingleBindingProperty<string> SpeedLimit { get; set; } = new SingleBindingProperty<string>();

        public SingleBindingProperty<List<string>> SpeedLimitRepeatItemSource { get; set; } = new SingleBindingProperty<List<string>>();

        public SingleBindingProperty<List<string>> SpeedLimitItemSource { get; set; } = new SingleBindingProperty<List<string>>();

        public SingleBindingProperty<string> SpeedLimitText { get; set; } = new SingleBindingProperty<string>();

        public SingleBindingProperty<GarageSettings> GarageSettings { get; set; } = new SingleBindingProperty<GarageSettings>();

        public SingleBindingProperty<ZoneSettings> ZoneSettings { get; set; } = new SingleBindingProperty<ZoneSettings>();

        #endregion

        /// <summary>
        /// Speed options are "Off" followed by 40 to 200 in steps of 10 (40, 50, …, 200), which
        /// gives 18 entries. Repeat options are "Off" followed by 10x to 50x. The selected strings
        /// are turned back into numbers by StringHelper when the settings are saved.
        /// </summary>
        void PreparePickerSources()
        {
            List<string> limits = new List<string>();
            limits.Add(Resources.Strings.Off);
            for (int limit = 40; limit <= 200; limit += 10)
            {
                limits.Add($"{limit} {Resources.Strings.SpeedUnit}");
            }
            SpeedLimitItemSource.Value = limits;
            SpeedLimitRepeatItemSource.Value = new List<string>
            {
                Resources.Strings.Off,
                "10x",
                "20x",
                "30x",
                "40x",
                "50x",
            };
        }

        /// <summary>
        /// Loads in two passes. The cached repository unit is shown first, then fresh unit data and
        /// the virtual garage are fetched and the view is refreshed again.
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

                Result<long> unitResult = await _vehicleRepository.GetCurrentUnitId();
                if (unitResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingUnitData, Resources.Strings.ErrorTitle, unitResult.Error.ErrorCode, true);
                    return;
                }
                // This first pass shows the cached current unit right away, before the network
                // calls return.
                UpdateLocalSettings();

                // The two requests run one after the other and each failure gets its own dialog,
                // so up to two error dialogs can appear. A failure of the unit-data request does
                // not stop a successful garage result from being applied.
                Result<Unit> unitDataResult = await _vehicleRepository.GetUpdatedUnitData(unitResult.Data);
                Result<List<VirtualGarageItem>> garageResult = await _unitHttpService.GetVirtualGarage(_authService.Token, unitResult.Data);
                if (unitDataResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingUnitData, Resources.Strings.ErrorTitle, unitDataResult.Error.ErrorCode, true);
                }
                if (garageResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingUnitData, Resources.Strings.ErrorTitle, garageResult.Error.ErrorCode, true);
                }
                else
                {
                    // Garage settings are stored on the repository's current unit, not only on
                    // this view model, so the next UpdateLocalSettings call reads them from there.
                    _vehicleRepository.CurrentUnit.GarageSettings = new GarageSettings(garageResult.Data);
                }
                // This runs even after a failed fetch, so the view shows whatever the repository
                // now holds.
                UpdateLocalSettings();
            }
            catch (Exception e)
            {
                App.LogCrash(e);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError, true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Copies the repository's current unit into the bound properties. Any exception, such as
        /// one from a null current unit, is logged and swallowed. In that case the properties
        /// assigned before the exception keep their new values.
        /// </summary>
        void UpdateLocalSettings()
        {
            try
            {
                CurrentUnit = _vehicleRepository.CurrentUnit;
                UnitName = CurrentUnit.Title;
                // Any nonzero ServiceMode value counts as on.
                MaintenanceModeToggle.Value = CurrentUnit.ServiceMode > 0;
                // Checking Stk.Date for null leaves StkWarning as null when the unit has no date,
                // instead of passing null to TimeHelper.
                StkWarning.Value = CurrentUnit.Stk?.Date == null ? (DateTime?)null : TimeHelper.GetDate(CurrentUnit.Stk.Date);
                SpeedLimitRepeat.Value = StringHelper.GetRepeatString(CurrentUnit.Settings?.SpeedLimitLimit);
                SpeedLimit.Value = StringHelper.GetSpeedString(CurrentUnit.Settings?.SpeedLimit);
                SpeedLimitText.Value = StringHelper.GetCombinedString(CurrentUnit.Settings?.SpeedLimit, CurrentUnit.Settings?.SpeedLimitLimit);
                GarageSettings.Value = CurrentUnit.GarageSettings;
                // When the unit has no settings, both zone values fall back to 0.
                ZoneSettings.Value = new ZoneSettings()
                {
                    InOut = CurrentUnit.Settings?.ZoneInOut ?? 0,
                    Repeat = CurrentUnit.Settings?.ZoneLimit ?? 0,
                };
            }
            catch (Exception e)
            {
                App.LogCrash(e);
            }
        }

        public async Task SaveSettings()
        {
            // If a logout is in progress, the flag is cleared and nothing is saved. Because the
            // flag is consumed here, only the first save after a logout begins is skipped.
            if (_authService.IsLoggingOut)
            {
                _authService.IsLoggingOut = false;
                return;
            }
            if (IsBusy)
            {
                return;
            }
            try
            {
                IsBusy = true;

                // The request sends the current unit's identity and other fields back unchanged.
                // Only service mode, speed limit, repeat count and the inspection date come from
                // the view, and settings that are missing fall back to 0.
                UnitRequest unitRequest = new UnitRequest()
                {
                    AccessToken = _authService.Token,
                    Id = CurrentUnit.Id,
                    Pin = CurrentUnit.Pin,
                    Type = CurrentUnit.Type,
                    Uuid = CurrentUnit.Uuid,

                    ServiceMode = MaintenanceModeToggle.Value ? 1 : 0,
                    Title = CurrentUnit.Title,
                    CarType = CurrentUnit.CarType,
                    Vin = CurrentUnit.Vin,
                    PlateNumber = CurrentUnit.PlateNumber,
                    Out1Timer = CurrentUnit.Out1Timer,
                    AlarmTransfer = CurrentUnit.AlarmTransfer,
                    Outbys15 = CurrentUnit.Settings?.Outbys15 ?? 0,
                    AlarmImmunity = CurrentUnit.Settings?.AlarmImmunity ?? 0,
                    LevelThreshold = CurrentUnit.Settings?.LevelThreshold ?? 0,
                    SpeedLimit = StringHelper.GetSpeedInt(SpeedLimit.Value),
                    SpeedLimitLimit = StringHelper.GetRepeatInt(SpeedLimitRepeat.Value),
                    StkDate = TimeHelper.GetUnixTimestamp(StkWarning.Value),
                };
                // A successful update shows nothing further: there is no navigation and no
                // repository refresh.
                Result result = await _unitHttpService.UpdateUnit(unitRequest);
                if (result.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingSettings, Resources.Strings.ErrorTitle, result.Error.ErrorCode);
                    return;
                }
            }
            catch (Exception e)
            {
                App.LogCrash(e);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Does nothing while busy. If the user declines the confirmation, the toggle is set back
        /// to false. If the user confirms, the value stays as it is; nothing is sent to the server
        /// here.
        /// </summary>
        public async Task HandleMaintenanceToggle()
        {
            if (IsBusy)
            {
                return;
            }
            bool confirmed = await _dialogService.ShowAlertChoiceAsync(Resources.Strings.ToggleMaintenanceText, Resources.Strings.AlertTitle);
            if (!confirmed)
            {
                MaintenanceModeToggle.Value = false;
            }
        }
    }
}
