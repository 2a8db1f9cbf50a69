// ReSharper disable once CheckNamespace
namespace Patriot.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using Patriot.Enums;
    using Patriot.Models.Requests;
    using Patriot.Models.UI;
    using Patriot.Models.Unit;
    using Patriot.ResultHelpers;
    using Patriot.Services;
    using Patriot.Services.Network;
    using Xamarin.Forms;

    /// <summary>
    /// View model for editing a unit's basic settings. It copies the repository's current unit into
    /// an editable Settings object, validates the edits and sends them back. It can also delete the
    /// unit and then redirect based on how many units remain.
    /// </summary>
    public class DeviceSettingsViewModel : BaseViewModel
    {
        #region Fields
        IAuthService _authService;
        DialogService _dialogService;
        UnitHttpService _unitHttpService;
        VehicleRepository _vehicleRepository;
        #endregion Fields

        #region Constructors

        public DeviceSettingsViewModel(IAuthService authService, DialogService dialogService, UnitHttpService unitHttpService, VehicleRepository vehicleRepository)
        {
            _authService = authService;
            _dialogService = dialogService;
            _unitHttpService = unitHttpService;
            _vehicleRepository = vehicleRepository;

            LoadSettingsCommand = new Command(async () => await LoadSettings());
            SaveSettingsCommand = new Command(async () => await SaveSettings());
        }

        #endregion

        #region Properties

        public Command LoadSettingsCommand { get; set; }

        public Command SaveSettingsCommand { get; set; }

        public SingleBindingProperty<Settings> Settings { get; set; } = new SingleBindingProperty<Settings>();

        #endregion

        public async Task LoadSettings()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                // If no unit is selected yet, the repository is asked to bootstrap one. On failure
                // an error is shown and loading stops.
                if (_vehicleRepository.CurrentUnit == null)
                {
                    Result boot = await _vehicleRepository.BootstrapCurrentUnit();
                    if (boot.Failure)
                    {
                        await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingSettings, Resources.Strings.ErrorTitle, boot.Error.ErrorCode);
                        return;
                    }
                }
                if (_vehicleRepository.CurrentUnit != null)
                {
                    // Skips rebuilding when Settings already belongs to the current unit, so
                    // unsaved edits survive returning to the page. A different unit, or a first
                    // load with Settings still null (the comparison is then false), rebuilds it.
                    if (Settings.Value?.UnitId == _vehicleRepository.CurrentUnit.Id)
                    {
                        //No need to set data
                        return;
                    }
                    Unit unit = _vehicleRepository.CurrentUnit;
                    UnitName = unit.Title;
                    // The integer flags become booleans, with any nonzero value meaning true.
                    // unit.Settings is read without a null check, so a unit without settings
                    // throws here and is reported through the catch block as a general error.
                    Settings.Value = new Settings()
                    {
                        UnitId = unit.Id,
                        UnitPin = unit.Pin,
                        UnitType = unit.Type.ToString(),
                        UnitUID = unit.Uuid,
                        ServiceMode = unit.ServiceMode != 0,
                        UnitTitle = unit.Title,
                        CarType = unit.CarType,
                        Vin = unit.Vin,
                        PlateNumber = unit.PlateNumber,
                        Out1Timer = unit.Settings.Out1Timer,
                        AlarmTransfer = unit.Settings.AlarmTransfer != 0,
                        Outbys15 = unit.Settings.Outbys15 != 0,
                        AlarmImmunity = unit.Settings.AlarmImmunity != 0,
                        LevelThreshold = unit.Settings.LevelThreshold != 0,
                        SpeedLimit = unit.Settings.SpeedLimit,
                    };
                }
                else
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
                }
            }
            catch (Exception e)
            {
                App.LogCrash(e);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The PIN must be exactly six digits, with the same rule as when a unit is added. The
        /// title may be null or at most 50 characters: a null title gives a null length and passes,
        /// while a 51-character title is rejected.
        /// </summary>
        async Task<bool> Validate()
        {
            if (Settings.Value.UnitPin == null || Settings.Value.UnitPin.Length != 6 || !int.TryParse(Settings.Value.UnitPin, NumberStyles.None, CultureInfo.InvariantCulture, out _))
            {
                await _dialogService.ShowAlertAsync(Resources.Strings.ValidationPin, Resources.Strings.AlertTitle);
                return false;
            }
            if (Settings.Value.UnitTitle?.Length > 50)
            {
                await _dialogService.ShowAlertAsync(Resources.Strings.ValidationUnitTitle, Resources.Strings.AlertTitle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// IsBusy is set before validation, so taps made while a validation alert is showing are
        /// ignored.
        /// </summary>
        async Task SaveSettings()
        {
            if (IsBusy)
            {
                return;
            }
            try
            {
                IsBusy = true;
                if (!await Validate())
                {
                    return;
                }
                // UnitType was stored as the enum member's name and is parsed back here.
                // Enum.Parse throws on text that is not a member name, which ends in the general
                // error dialog. Each boolean is sent as 1 or 0.
                UnitRequest unitRequest = new UnitRequest()
                {
                    AccessToken = _authService.Token,
                    Id = Settings.Value.UnitId,
                    Pin = Settings.Value.UnitPin,
                    Type = (UnitType)Enum.Parse(typeof(UnitType), Settings.Value.UnitType),
                    Uuid = Settings.Value.UnitUID,

                    ServiceMode = Settings.Value.ServiceMode ? 1 : 0,
                    Title = Settings.Value.UnitTitle,
                    CarType = Settings.Value.CarType,
                    Vin = Settings.Value.Vin,
                    PlateNumber = Settings.Value.PlateNumber,
                    Out1Timer = Settings.Value.Out1Timer,
                    AlarmTransfer = Settings.Value.AlarmTransfer ? 1 : 0,
                    Outbys15 = Settings.Value.Outbys15 ? 1 : 0,
                    AlarmImmunity = Settings.Value.AlarmImmunity ? 1 : 0,
                    LevelThreshold = Settings.Value.LevelThreshold ? 1 : 0,
                    SpeedLimit = Settings.Value.SpeedLimit,
                };
                Result result = await _unitHttpService.UpdateUnit(unitRequest);
                if (result.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingSettings, Resources.Strings.ErrorTitle, result.Error.ErrorCode);
                }
                else
                {
                    // Only a successful update navigates home. After a failure the user stays on
                    // the page with the edits intact.
                    await Shell.Current.GoToAsync("//home");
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
        /// The confirmation is shown while IsBusy is already true, so further taps during the
        /// prompt are ignored. Declining does nothing.
        /// </summary>
        public async Task DeleteUnit()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                bool confirmed = await _dialogService.ShowAlertChoiceAsync(Resources.Strings.DeleteUnitPrompt, string.Empty);
                if (confirmed)
                {
                    // The id comes from Settings, so it is the unit that LoadSettings last copied
                    // in.
                    Result result = await _unitHttpService.DeleteUnit(_authService.Token, Settings.Value.UnitId);
                    if (result.Failure)
                    {
                        await _dialogService.ShowErrorAsync(Resources.Strings.ErrorDeletingUnit, Resources.Strings.ErrorTitle, result.Error.ErrorCode);
                        return;
                    }
                    await RedirectAfterDelete();
                }
            }
            catch (Exception e)
            {
                App.LogCrash(e);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorDeletingUnit, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Force-reloads the unit list, then goes home if any units remain or to the add-unit
        /// prompt if none do. A failed reload also goes home, because the count is then unknown.
        /// </summary>
        public async Task RedirectAfterDelete()
        {
            Result<List<Unit>> unitsResult = await _vehicleRepository.GetUnits(true);
            if (unitsResult.Failure || unitsResult.Data.Count > 0)
            {
                await Shell.Current.GoToAsync("//home");
            }
            else
            {
                await Shell.Current.GoToAsync("addunitprompt");
            }
        }
    }
}
