/*
 * Keeps the list of units the signed-in user can access and tracks which one is selected. It talks
 * to the server through UnitHttpService and EventHttpService, using the token from IAuthService.
 * The list is restored from Preferences as JSON when the repository is built and written back by
 * StoreData. The selected unit's id is saved under "CurrentUnitId" when the selection changes
 * through CurrentIndex or CurrentUnit. When the list is refreshed, fields the server left null are
 * copied from the previous copy of the same unit. Vehicle commands are submitted as events for the
 * current unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Patriot.Enums;
using Patriot.Helpers;
using Patriot.Models.Event;
using Patriot.Models.Unit;
using Status = Patriot.Models.Unit.Status;
using Patriot.ResultHelpers;
using Patriot.Services.Network;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Patriot.Services
{
    public class VehicleRepository
    {
        #region Primitives
        /// <summary>
        /// A unit whose RegistrationStatus equals this value has its registration restarted by
        /// SetCurrentUnitAsync.
        /// </summary>
        private const int UnitNotRegistered = 99;
        private IAuthService _authService;
        private readonly EventHttpService _eventHttpService;
        private UnitHttpService _unitHttpService;
        /// <summary>
        /// A value of -1 means no unit is selected.
        /// </summary>
        private int _currentIndex = -1;
        private int CurrentIndex
        {
            get => _currentIndex;
            // Each assignment through this property saves the selected unit's id when the index
            // points at a unit, then asks the app shell to refresh access. Code that writes
            // _currentIndex directly skips both steps.
            set
            {
                _currentIndex = value;
                if (CurrentUnit != null)
                    Xamarin.Essentials.Preferences.Set("CurrentUnitId", CurrentUnit.Id);
                
                var shell = Shell.Current as AppShell;
                shell?.RefreshAccess();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// The list containing all units to which the current user has access
        /// </summary>
        public List<Unit> Units { get; set; }
        /// <summary>
        /// The getter can change state: an index past the end is moved to the last unit, which also
        /// saves that id and refreshes the shell. For example, with 3 units and index 5, the index
        /// becomes 2 and Units[2] is returned. With no units, or an index of -1, the getter returns
        /// null.
        /// </summary>
        public Unit CurrentUnit { get
            {
                if (Units != null && Units.Count > 0 && _currentIndex >= Units.Count)
                    CurrentIndex = Units.Count - 1;
                
                if (_currentIndex == -1 || Units == null || Units.Count == 0 || _currentIndex >= Units.Count)
                    return null;
                return Units[CurrentIndex];
            }

            set
            {
                // Assigning null is ignored. A non-null unit replaces the one at the current
                // index, keeping the old notifications and last event if the new copy lacks them.
                if (value != null)
                {
                    UpdateUnitData(CurrentIndex, value);
                    Xamarin.Essentials.Preferences.Set("CurrentUnitId", CurrentUnit.Id);
                    var shell = Shell.Current as AppShell;
                    shell?.RefreshAccess();
                }
            }
        }

        public EventData RequestedEvent { get; set; }
        public string CalledUnitId { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new VehicleRepository. This class is used to keep the Units up-to-date.
        /// </summary>
        public VehicleRepository(IAuthService authService, EventHttpService eventHttpService, UnitHttpService unitHttpService)
        {
            _authService = authService;
            _eventHttpService = eventHttpService;
            _unitHttpService = unitHttpService;
            // Because data is restored here, Units and the selection may already hold the last
            // session's values before any server call.
            RestoreData();
        }
        #endregion

        /// <summary>
        /// Tries the stored id first. When there is none, or it is not in Units, the first unit is
        /// selected.
        /// </summary>
        private async Task SetStartingIndex()
        {
            // The result starts as a failure, so a missing stored id (0) also falls through to
            // index 0.
            var output = Result.Fail(new Error());
            var id = Xamarin.Essentials.Preferences.Get("CurrentUnitId", 0L);
            if (id != 0)
                output = await SetCurrentUnitAsync(id);
            if(output.Failure)
                CurrentIndex = 0;
        }

        public async Task<Result> BootstrapData()
        {
            var output = await _unitHttpService.GetUnitList(_authService.Token);
            if (output.Failure)
                return Result.Fail(output.Error);
            // The id is read before Units is replaced, because CurrentUnit looks it up in the old
            // list.
            var currentId = CurrentUnit?.Id;
            // This must run while Units still holds the old list, which is where the carried-over
            // values come from.
            CarryOverOldData(output.Data);
            Units = output.Data;
            // The selected unit is found again by its id, so a reordered list keeps it selected;
            // when it is gone, the starting index is chosen again.
            if (currentId != null)
                _currentIndex = Units?.FindIndex(u => u.Id == currentId) ?? -1;
            // This also covers a first load where nothing was selected yet.
            if (CurrentUnit == null)
            {
                if (Units?.Count > 0)
                    await SetStartingIndex();
            }
            return Result.Ok();
        }

        /// <summary>
        /// For each new unit, finds the old unit with the same id. Any of Status, GarageSettings,
        /// Buttons, UserRights and LastEvent that the new unit has as null is filled from the old
        /// one. New units with no old match are kept as received.
        /// </summary>
        private void CarryOverOldData(List<Unit> data)
        {
            if (data == null || Units == null)
                return;
            foreach (var unit in data)
            {
                foreach (var u in Units)
                {
                    if (unit.Id == u.Id)
                    {
                        if (unit.Status == null)
                            unit.Status = u.Status;
                        if (unit.GarageSettings == null)
                            unit.GarageSettings = u.GarageSettings;
                        if (unit.Buttons == null)
                            unit.Buttons = u.Buttons;
                        if (unit.UserRights == null)
                            unit.UserRights = u.UserRights;
                        if (unit.LastEvent == null)
                            unit.LastEvent = u.LastEvent;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// When units are already loaded, this only re-applies the starting selection without a
        /// server call; otherwise it loads the list.
        /// </summary>
        public async Task<Result> BootstrapCurrentUnit()
        {
            if (Units?.Count > 0)
            {
                await SetStartingIndex();
                return Result.Ok();
            }
            return await BootstrapData();
        }
        public async Task<Result<Unit>> RefreshCurrentUnitData()
        {
            if (CurrentUnit == null)
                return Result<Unit>.Fail(ErrorCode.DataIssue, ErrorCode.DataIssue.ToString(),
                    Resources.Strings.ErrorNoUnitLoaded);
            var output = await _unitHttpService.GetUnitData(_authService.Token, CurrentUnit.Id);
            if (output.Failure)
            {
                return Result<Unit>.Fail(output.Error);
            }

            // The fresh data goes through the CurrentUnit setter, which merges it into the list
            // and saves the id.
            CurrentUnit = output.Data;
            return Result<Unit>.Ok(CurrentUnit);
        }
        /// <summary>
        /// Uses the loaded selection if there is one, otherwise bootstraps. A successful bootstrap
        /// that still leaves nothing selected, such as an empty list, becomes a DataIssue failure.
        /// </summary>
        public async Task<Result<long>> GetCurrentUnitId()
        {
            if (CurrentUnit != null)
                return Result<long>.Ok(CurrentUnit.Id);
            var output = await BootstrapCurrentUnit();
            if (output.Success)
            {
                if (CurrentUnit != null)
                    return Result<long>.Ok(CurrentUnit.Id);
                return Result<long>.Fail(ErrorCode.DataIssue, ErrorCode.DataIssue.ToString(),
                    Resources.Strings.ErrorNoUnitAvailable);
            }
            return Result<long>.Fail(output.Error);
        }

        /// <summary>
        /// Uses the cached status when present; otherwise the current unit is refreshed from the
        /// server first.
        /// </summary>
        public async Task<Result<Status>> GetCurrentUnitStatus()
        {
            if (CurrentUnit?.Status != null)
            {
                return Result<Status>.Ok(CurrentUnit.Status);
            }
            else
            {
                var output = await RefreshCurrentUnitData();
                if (output.Success)
                {
                    return Result<Status>.Ok(CurrentUnit.Status);
                }
                return Result<Status>.Fail(output.Error);
            }
        }

        /// <summary>
        /// For example, with unit ids [5, 8, 12], unitId 8 is found at index 1, fetched and merged
        /// into that slot. An id that is not in the list fails before any request is made.
        /// </summary>
        public async Task<Result<Unit>> GetUpdatedUnitData(long unitId)
        {
            var index = -1;
            for (var i = 0; i < Units.Count; i++)
            {
                if (Units[i].Id == unitId)
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
                return Result<Unit>.Fail(ErrorCode.DataIssue, ErrorCode.DataIssue.ToString(),
                    Resources.Strings.ErrorUnitNotFound);
            var output = await _unitHttpService.GetUnitData(_authService.Token, unitId);
            if (output.Failure)
                return Result<Unit>.Fail(output.Error);
            UpdateUnitData(index, output.Data);
            return output;
        }

        /// <summary>
        /// Keeps the old notifications and last event when the fresh data lacks them, then replaces
        /// the whole entry at index.
        /// </summary>
        private void UpdateUnitData(int index, Unit data)
        {
            var existingUnit = Units[index];
            if (existingUnit?.Notifications != null && data.Notifications == null)
                data.Notifications = existingUnit.Notifications;
            if (existingUnit?.LastEvent != null && data.LastEvent == null)
                data.LastEvent = existingUnit.LastEvent;
            Units[index] = data;
        }

        public async Task<Result<List<Unit>>> GetUnits(bool refresh = false)
        {
            // Loads from the server when nothing is cached or refresh is true; otherwise the
            // cached list is returned.
            if ((Units == null || Units.Count == 0) || refresh)
            {
                var output = await BootstrapData();
                if (output.Failure)
                    return Result<List<Unit>>.Fail(output.Error);

            }
            return Result<List<Unit>>.Ok(Units);

        }

        /// <summary>
        /// Selects a unit by id. If that unit's RegistrationStatus is UnitNotRegistered, its
        /// registration is restarted before returning.
        /// </summary>
        public async Task<Result> SetCurrentUnitAsync(long unitId)
        {
            for (var i = 0; i < Units.Count; i++)
            {
                if (Units[i].Id == unitId)
                {
                    CurrentIndex = i;
                    if (CurrentUnit.RegistrationStatus == UnitNotRegistered)
                        await RefreshRegistration();
                    return Result.Ok();
                }
            }

            return Result.Fail(ErrorCode.DataIssue, ErrorCode.DataIssue.ToString(), Resources.Strings.ErrorUnitNotFound);
        }
        
        /// <summary>
        /// Does the same lookup without the registration check, so it can run synchronously, as
        /// RestoreData does from the constructor.
        /// </summary>
        public Result SetCurrentUnit(long unitId)
        {
            for (var i = 0; i < Units.Count; i++)
            {
                if (Units[i].Id == unitId)
                {
                    CurrentIndex = i;
                    return Result.Ok();
                }
            }

            return Result.Fail(ErrorCode.DataIssue, ErrorCode.DataIssue.ToString(), Resources.Strings.ErrorUnitNotFound);
        }
        public async Task<Result<long>> LocateVehicle()
        {
            // The returned id is the id of the event in the server's reply.
            var outputJob = await _eventHttpService.SubmitEvent(_authService.Token, CurrentUnit.Id,
                EventActionType.Localize);
            if (outputJob.Success)
                return Result<long>.Ok(outputJob.Data.Event.Id);
            return Result<long>.Fail(outputJob.Error);
        }
        public async Task<Result<long>> LockVehicle()
        {
            var outputJob = await _eventHttpService.SubmitEvent(_authService.Token, CurrentUnit.Id,
                EventActionType.Lock);
            if (outputJob.Success)
                return Result<long>.Ok(outputJob.Data.Event.Id);
            return Result<long>.Fail(outputJob.Error);
        }

        public async Task<Result<long>> UnLockVehicle()
        {
            var outputJob = await _eventHttpService.SubmitEvent(_authService.Token, CurrentUnit.Id,
                EventActionType.UnLock);
            if (outputJob.Success)
                return Result<long>.Ok(outputJob.Data.Event.Id);
            return Result<long>.Fail(outputJob.Error);
        }
        public async Task RefreshRegistration()
        {
            await _unitHttpService.RegistrationRestart(_authService.Token, CurrentUnit.Id);
        }

        public async Task<Result> SendOutputRequest(EventActionType type, long time = 0)
        {
            var outputJob = await _eventHttpService.SubmitEvent(_authService.Token, CurrentUnit.Id,
                type, time);
            if (outputJob.Success)
                return Result.Ok();
            return Result.Fail(outputJob.Error);
        }  

        public void StoreData()
        {
            try
            {
                if (Units == null)
                    return;
                // The whole list is stored as one JSON string under "Units".
                Xamarin.Essentials.Preferences.Set("Units", JsonConvert.SerializeObject(Units));
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
            }

        }

        public void RestoreData()
        {            
            try
            {
                // An empty or missing entry leaves Units untouched.
                if (Xamarin.Essentials.Preferences.Get("Units", string.Empty) != string.Empty)
                {
                    var units = JsonConvert.DeserializeObject<List<Unit>>(Xamarin.Essentials.Preferences.Get("Units", null));
                    if (units != null)
                        Units = units;
                    var id = Xamarin.Essentials.Preferences.Get("CurrentUnitId", 0L);
                    // A stored id that is not in the restored list fails without notice and leaves
                    // the selection unchanged.
                    if (id != 0)
                        SetCurrentUnit(id);
                }
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
            }
        }
    }
}
