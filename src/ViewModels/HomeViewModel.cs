/*
 * Drives the home screen: it loads the user's units, settles which one is current, fetches that
 * unit's notifications and latest event, and shows its position as one pin on a map. RefreshData
 * is the main path. It first paints the repository's cached unit through TryPrefill, then reloads
 * the unit list in LoadData, resolves a unit id, and calls LoadUnitData, which merges fresh
 * notification and event data into the unit before painting again. IsBusy keeps RefreshData and
 * SelectCurrentUnit from overlapping. CurrentUnit, LastEvent, the rights flags and RefreshIcon are
 * inherited from SharedViewModel.
 */
using Patriot.Models.Event;
using Patriot.Models.Misc;
using Patriot.Models.UI;
using Patriot.Models.Unit;
using Patriot.Renderers;
using Patriot.Resources;
using Patriot.ResultHelpers;
using Patriot.Services;
using Patriot.Services.Network;
using Patriot.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Patriot.ViewModels
{
    public class HomeViewModel : SharedViewModel
    {
        #region Services
        LocationService _locationService = null;
        private MiscHttpService _miscHttpService = null;
        #endregion

        #region UI Elements
        /// <summary>
        /// Assigned from outside and may stay null; CorrectPickerIndex checks for null before
        /// touching it.
        /// </summary>
        public CustomPicker UnitPicker { get; set; } = null;

        public PatriotMap Map { get; private set; }

        /// <summary>
        /// RotateIcon does nothing until both this and RefreshIcon are set.
        /// </summary>
        public Xamarin.Forms.Image ActivityIcon { get; set; } = null;
        #endregion

        #region Bindable properties
        public SingleBindingProperty<NotificationViewData> Notifications { get; set; } = new SingleBindingProperty<NotificationViewData>();

        public SingleBindingProperty<List<Unit>> Units { get; set; } = new SingleBindingProperty<List<Unit>>();
        /// <summary>
        /// Only written when at least one unit is loaded: false for exactly one unit, true for two
        /// or more.
        /// </summary>
        public SingleBindingProperty<bool> IsVehiclePickerVisible { get; set; } = new SingleBindingProperty<bool>();
        #endregion

        #region Commands
        public Command RefreshDataCommand { get; set; } = null;
        public Command UpdatePinLabelCommand { get; set; } = null;
        #endregion

        public HomeViewModel(
            IAuthService authService,
            DialogService dialogService,
            EventHttpService eventHttpService,
            LocationService locationService,
            MiscHttpService miscHttpService,
            VehicleRepository vehicleRepository)
            : base(authService, dialogService, eventHttpService, vehicleRepository)
        {
            _locationService = locationService;

            _miscHttpService = miscHttpService;

            Map = new PatriotMap()
            {
                IsHome = true
            };

            // The binding must pass a (silent, unitId) tuple, which is forwarded as RefreshData's
            // two arguments.
            RefreshDataCommand = new Command<(bool, long)>(async (x) =>
            {
                await RefreshData(x.Item1, x.Item2);
            });

            UpdatePinLabelCommand = new Command(async (x) =>
            {
                await UpdatePinLabel();
            });
        }

        /// <summary>
        /// The unit id is resolved in this order: the argument, then the saved "CurrentUnitId"
        /// preference, then the repository's current unit, with 0 meaning none. For example,
        /// RefreshData(true, 0) with a stored preference of 42 and a repository unit of 7 switches
        /// the repository to 42 and then loads unit 42. If the list fails to load or is empty, no
        /// unit data is fetched, but the cached prefill is still shown.
        /// </summary>
        public virtual async Task RefreshData(bool silent = false, long unitId = 0)
        {
            if (IsBusy)
            {
                return;
            }

            // Set before the first await so that a second call arriving during the awaits returns
            // at once.
            IsBusy = true;
            // Paints cached data before any network call, so the screen is filled while the fresh
            // data loads.
            await TryPrefill(_vehicleRepository.CurrentUnit);
            await LoadData(silent);

            List<Unit> units = Units.Value;
            if (units != null && units.Count > 0)
            {
                if (units.Count == 1)
                {
                    IsVehiclePickerVisible.Value = false;
                }
                else
                {
                    IsVehiclePickerVisible.Value = true;
                }

                if (unitId == 0)
                {
                    unitId = Xamarin.Essentials.Preferences.Get("CurrentUnitId", default(long));
                }

                if (unitId == 0)
                {
                    unitId = _vehicleRepository.CurrentUnit?.Id ?? 0;
                }

                if (unitId != 0)
                {
                    // Switches only when the id differs, which avoids a redundant repository call
                    // on every refresh.
                    if (_vehicleRepository.CurrentUnit?.Id != unitId)
                    {
                        await _vehicleRepository.SetCurrentUnitAsync(unitId);
                    }
                }

                // Reads the id back from the repository rather than using unitId, so the data
                // loaded matches the unit the repository holds after the switch.
                long? currentUnitId = _vehicleRepository.CurrentUnit?.Id;
                if (currentUnitId.HasValue)
                {
                    await LoadUnitData(currentUnitId.Value, silent);
                }
            }
            // IsBusy is cleared only here, after the whole sequence has finished.
            IsBusy = false;
        }

        /// <summary>
        /// Copies the unit into CurrentUnit, recomputes rights, rebuilds the map, then publishes
        /// notifications and the last event. Any exception is swallowed, so a failure partway keeps
        /// the earlier steps and skips the later ones. A null unit, for example, fails no later
        /// than reading CurrentUnit.Notifications.
        /// </summary>
        private async Task TryPrefill(Unit unit)
        {
            try
            {
                CurrentUnit = unit;

                UpdateRights();

                await UpdateMap();

                Notifications.Value = CurrentUnit.Notifications;
                LastEvent.Value = CurrentUnit.LastEvent;
            }
            catch { }
        }

        /// <summary>
        /// Fetches the updated unit, then its notification data and its event list one after
        /// another. Each failed call shows its own error, and silent is passed through to every one
        /// of them. Whatever did succeed is still merged into the unit, then painted through
        /// TryPrefill. HandleRefreshing then receives the event's StatusNotReady, or false when
        /// there is no event.
        /// </summary>
        private async Task LoadUnitData(long unitId, bool silent = false)
        {
            Result<Unit> unitResult = await _vehicleRepository.GetUpdatedUnitData(unitId);

            if (unitResult.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, unitResult.Error.ErrorCode, silent);
            }
            else
            {
                Result<NotificationViewData> notificationResult = await _miscHttpService.GetNotificationViewData(_authService.Token, unitResult.Data.Id);
                // Passes 1 as the last argument and uses only the first entry of the list that
                // comes back.
                Result<List<EventData>> eventResult = await _eventHttpService.GetEventList(_authService.Token, unitId, 1);

                if (notificationResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, notificationResult.Error.ErrorCode, silent);
                }

                if (eventResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingEventData, Strings.ErrorTitle, eventResult.Error.ErrorCode, silent);
                }

                if (notificationResult.Success)
                {
                    // Merged into the unit object itself, so TryPrefill reads the fresh values
                    // from CurrentUnit.
                    unitResult.Data.Notifications = notificationResult.Data;
                }
                if (eventResult.Success && eventResult.Data.Count > 0)
                {
                    unitResult.Data.LastEvent = eventResult.Data[0];
                }

                await TryPrefill(unitResult.Data);

                HandleRefreshing(LastEvent.Value?.StatusNotReady ?? false);
            }
        }

        /// <summary>
        /// On failure Units keeps its previous value, so RefreshData goes on with the old list.
        /// </summary>
        private async Task LoadData(bool silent = false)
        {
            Result<List<Unit>> unitResult = await _vehicleRepository.GetUnits(true);

            if (unitResult.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnits, Strings.ErrorTitle, unitResult.Error.ErrorCode, silent);
            }
            else
            {
                Units.Value = unitResult.Data;
                CorrectPickerIndex();
            }
        }

        /// <summary>
        /// Matches the picker entry to the unit by its title text. The first equal title wins, and
        /// when nothing matches the current selection is left unchanged. It runs inside LoadData,
        /// so it reflects the prefilled CurrentUnit, not any unit that RefreshData switches to
        /// afterwards.
        /// </summary>
        private void CorrectPickerIndex()
        {
            if (UnitPicker?.Items?.Count > 0)
            {
                if (CurrentUnit?.Title != null)
                {
                    for (int i = 0; i < UnitPicker.Items.Count; i++)
                    {
                        if (UnitPicker.Items[i] == CurrentUnit.Title)
                        {
                            UnitPicker.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires CurrentUnit to be already set to the chosen unit and throws when it is null.
        /// The unit's data is loaded before the repository is told about the choice. If
        /// SetCurrentUnitAsync then fails, the error is shown but the loaded data stays on screen.
        /// Errors here are never silent.
        /// </summary>
        public async Task SelectCurrentUnit()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            await LoadUnitData(CurrentUnit.Id);

            Result unitResult = await _vehicleRepository.SetCurrentUnitAsync(CurrentUnit.Id);
            if (unitResult.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorSettingUnit, Strings.ErrorTitle, unitResult.Error.ErrorCode);
            }

            UpdateRights();

            IsBusy = false;
        }

        /// <summary>
        /// Pins and shapes are cleared first, so a stale pin never survives, including when the map
        /// is not allowed and only the view is re-centered.
        /// </summary>
        private async Task UpdateMap()
        {
            Map.Pins.Clear();
            Map.MapElements.Clear();

            if (!IsMapAllowed.Value)
            {
                await CenterWithoutCarPosition();
                return;
            }

            Position position = CurrentUnit?.Position;
            if (position != null)
            {
                Xamarin.Forms.Maps.Position mapPos = new Xamarin.Forms.Maps.Position(position.Latitude, position.Longitude);
                // A blank distance string leaves the pin without a label or address.
                string distance = await _locationService.GetDistanceFromPoint(position.Latitude, position.Longitude);

                Xamarin.Forms.Maps.Pin pin = new Xamarin.Forms.Maps.Pin()
                {
                    Label = string.Empty,
                    Type = Xamarin.Forms.Maps.PinType.Place,
                    Position = mapPos
                };

                if (!string.IsNullOrWhiteSpace(distance))
                {
                    pin.Label = Strings.PinFromYouText;
                    pin.Address = distance;
                }

                Map.Pins.Add(pin);
                // The centre is moved 0.001 degrees north of the car, with a span of 0.01 degrees
                // each way. A car at latitude 50.0 gives a centre of 50.001, so the pin sits just
                // below the middle of the view.
                Map.MoveToRegion(new Xamarin.Forms.Maps.MapSpan(new Xamarin.Forms.Maps.Position(position.Latitude + 0.001, position.Longitude), 0.01, 0.01));
            }
            else
            {
                await CenterWithoutCarPosition();
            }
        }

        /// <summary>
        /// Centres on the device location with the same northward offset and span. When no location
        /// is available it uses a fixed coordinate instead.
        /// </summary>
        private async Task CenterWithoutCarPosition()
        {
            Location userLocation = await _locationService.GetCurrentLocation();

            if (userLocation != null)
            {
                Map.MoveToRegion(new Xamarin.Forms.Maps.MapSpan(new Xamarin.Forms.Maps.Position(userLocation.Latitude + 0.001, userLocation.Longitude), 0.01, 0.01));
            }
            else
            {
                Map.MoveToRegion(new Xamarin.Forms.Maps.MapSpan(new Xamarin.Forms.Maps.Position(49.7436111, 15.3386100), 0.01, 0.01));
            }
        }

        /// <summary>
        /// Recomputes the distance only for the first pin and clears its label when no distance is
        /// available. RedrawMarker is called whether or not a pin exists.
        /// </summary>
        public async Task UpdatePinLabel()
        {
            if (Map?.Pins?.Count > 0)
            {
                Xamarin.Forms.Maps.Pin pin = Map.Pins[0];

                string distance = await _locationService.GetDistanceFromPoint(pin.Position.Latitude, pin.Position.Longitude);

                if (string.IsNullOrWhiteSpace(distance))
                {
                    pin.Label = string.Empty;
                    pin.Address = string.Empty;
                }
                else
                {
                    pin.Label = Strings.PinFromYouText;
                    pin.Address = distance;
                }
            }

            Map.RedrawMarker();
        }

        /// <summary>
        /// Offers only the buttons whose value is positive, in the order On, Imp, Time, Off. The
        /// chosen text is matched back in that same order, so if two button texts are equal the
        /// earlier one wins. A cancelled or unmatched choice stays None and sends nothing. Only
        /// Time carries a length: with ButtonTime 30 the call is SendOutputRequest(Time_On, 30).
        /// </summary>
        public async Task OutputAct()
        {
            List<string> buttons = new List<string>();

            if (CurrentUnit.Buttons.ButtonOn > 0)
            {
                buttons.Add(CurrentUnit.Buttons.ButtonOnText);
            }
            if (CurrentUnit.Buttons.ButtonImp > 0)
            {
                buttons.Add(CurrentUnit.Buttons.ButtonImpText);
            }
            if (CurrentUnit.Buttons.ButtonTime > 0)
            {
                buttons.Add(CurrentUnit.Buttons.ButtonTimeText);
            }
            if (CurrentUnit.Buttons.ButtonOff > 0)
            {
                buttons.Add(CurrentUnit.Buttons.ButtonOffText);
            }

            string action = await _dialogService.ShowActionSheetAsync(CurrentUnit.Buttons.OutputButtonText, Strings.ButtonCancel, null, buttons.ToArray());

            var eventAction = Enums.EventActionType.None;
            long eventLength = 0;

            if (action == CurrentUnit.Buttons.ButtonOnText)
            {
                eventAction = Enums.EventActionType.On;
            }
            else if (action == CurrentUnit.Buttons.ButtonImpText)
            {
                eventAction = Enums.EventActionType.Imp;
            }
            else if (action == CurrentUnit.Buttons.ButtonTimeText)
            {
                eventLength = CurrentUnit.Buttons.ButtonTime;
                eventAction = Enums.EventActionType.Time_On;
            }
            else if (action == CurrentUnit.Buttons.ButtonOffText)
            {
                eventAction = Enums.EventActionType.Off;
            }

            if (eventAction != Enums.EventActionType.None)
            {
                Result outputResult = await _vehicleRepository.SendOutputRequest(eventAction, eventLength);

                if (outputResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorSettingOutput, Strings.ErrorTitle, outputResult.Error.ErrorCode);
                }
                else
                {
                    // After a successful request, the icon starts spinning and the refresh
                    // callback from the base class runs.
                    HandleIconRotation(true);
                    RefreshAction?.Invoke();
                }
            }
        }

        /// <summary>
        /// Needs both icons. If a rotation is already running, it waits 2 seconds on the calling
        /// thread and gives up if the rotation is still running. Otherwise both icons loop until
        /// cancellation: each turn rotates to -360 over 2000 ms, then snaps back to 0 so the next
        /// turn starts from the same angle. Cancellation is checked only between turns, so stopping
        /// can lag by up to one turn. The flag is cleared once both loops end.
        /// </summary>
        public override async Task RotateIcon(CancellationToken cancellation)
        {
            if (RefreshIcon == null || ActivityIcon == null)
            {
                return;
            }

            if (IsIconRotating.Value)
            {
                System.Threading.Thread.Sleep(2000);

                if (IsIconRotating.Value)
                {
                    return;
                }
            }

            IsIconRotating.Value = true;

            Task activityIconTask = Task.Run(async () =>
            {
                while (!cancellation.IsCancellationRequested)
                {
                    await ActivityIcon.RotateTo(-360, 2000, Easing.Linear);
                    await ActivityIcon.RotateTo(0, 0);
                }
            });

            Task refreshIconTask = Task.Run(async () =>
            {
                while (!cancellation.IsCancellationRequested)
                {
                    await RefreshIcon.RotateTo(-360, 2000, Easing.Linear);
                    await RefreshIcon.RotateTo(0, 0);
                }
            });

            await Task.WhenAll(activityIconTask, refreshIconTask);
            IsIconRotating.Value = false;
        }
    }
}
