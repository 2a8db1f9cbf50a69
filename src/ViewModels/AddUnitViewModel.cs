// ReSharper disable once CheckNamespace
namespace Patriot.ViewModels
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Patriot.Enums;
    using Patriot.Helpers;
    using Patriot.Models.Requests;
    using Patriot.Models.UI;
    using Patriot.Models.Unit;
    using Patriot.ResultHelpers;
    using Patriot.Services;
    using Patriot.Services.Network;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    /// <summary>
    /// View model for registering a new unit. It holds the user's input in NewUnit, checks the UUID
    /// and PIN, and sends a creation request. On success it reloads the repository's unit list,
    /// makes the new unit current and navigates home.
    /// </summary>
    public class AddUnitViewModel : BaseViewModel
    {
        #region Fields
        IAuthService _authService;
        DialogService _dialogService;
        UnitHttpService _unitHttpService;
        VehicleRepository _vehicleRepository;
        #endregion Fields

        #region Constructors

        public AddUnitViewModel(IAuthService authService, DialogService dialogService, UnitHttpService unitHttpService, VehicleRepository vehicleRepository)
        {
            _authService = authService;
            _dialogService = dialogService;
            _unitHttpService = unitHttpService;
            _vehicleRepository = vehicleRepository;
            // Reset runs in the constructor so NewUnit.Value is never null when the form binds to
            // it or Validate reads it.
            Reset();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// True when a page sits below the current one on the Shell navigation stack. It is
        /// computed on every read from Shell.Current.
        /// </summary>
        public bool BackLabelVisible
        {
            get
            {
                return Shell.Current.Navigation.NavigationStack.Count > 1;
            }
        }

        public SingleBindingProperty<NewUnit> NewUnit { get; set; } = new SingleBindingProperty<NewUnit>();

        #endregion Properties

        #region Interface methods

        /// <summary>
        /// Stops at the first failed check and shows only that check's alert. The UUID format is
        /// checked before the PIN, so a bad UUID hides any PIN problem.
        /// </summary>
        async Task<bool> Validate()
        {
            if (!ValidationHelper.ValidateUuid(NewUnit.Value.Uuid))
            {
                await _dialogService.ShowAlertAsync(Resources.Strings.ValidationUuidFormat, Resources.Strings.AlertTitle);
                return false;
            }
            // The PIN must be exactly six digits, with no sign or spaces; a null PIN fails here
            // rather than throwing.
            if (NewUnit.Value.Pin == null || NewUnit.Value.Pin.Length != 6 || !int.TryParse(NewUnit.Value.Pin, NumberStyles.None, CultureInfo.InvariantCulture, out _))
            {
                await _dialogService.ShowAlertAsync(Resources.Strings.ValidationPin, Resources.Strings.AlertTitle);
                return false;
            }
            return true;
        }

        public async Task SaveUnit()
        {
            // This guard comes before validation, so a second tap while a save is running returns
            // without showing any alerts.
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
                // The unit type is always PatriotEU here. The access token is read from the auth
                // service at the moment the request is built.
                UnitRequest unitRequest = new UnitRequest()
                {
                    AccessToken = _authService.Token,
                    Type = UnitType.PatriotEU,
                    Uuid = NewUnit.Value.Uuid,
                    Pin = NewUnit.Value.Pin,
                };

                Result<Unit> result = await _unitHttpService.CreateUnit(unitRequest);
                if (result.Failure)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingUnit, Resources.Strings.ErrorTitle, result.Error.ErrorCode);
                }
                else
                {
                    // The unit list is force-reloaded before the returned id is made current. The
                    // form is cleared only after both steps succeed, so a failed creation keeps
                    // the user's input for another try.
                    await _vehicleRepository.GetUnits(true);
                    await _vehicleRepository.SetCurrentUnitAsync(result.Data.Id);
                    Reset();
                    await Shell.Current.GoToAsync("//home");
                }
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by the repository refresh or navigation, is
                // logged and shown as a general error. The finally block still clears IsBusy.
                App.LogCrash(e);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingUnit, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void Reset()
        {
            NewUnit.Value = new NewUnit();
        }
        #endregion Interface methods

        /// <summary>
        /// The null-conditional chain makes this false, rather than throwing, when the repository
        /// or its Units collection is null.
        /// </summary>
        public bool HasUnits
        {
            get { return _vehicleRepository?.Units?.Count > 0; }
        }
    }
}
