/*
 * Drives the full map screen, which shows either the current unit's live position or the position
 * of one requested event. Initialize resets the state and calls RefreshData. RefreshData first
 * updates unit and event data through RefreshMapData, then redraws the pin in UpdateMap, which
 * moves the view through CenterMap. The flags StartingMap, UserRequestedLocate, RequestEvent and
 * LastRefreshTime carry over between refreshes. They decide whether data is refetched, whether the
 * pin is redrawn and how the view moves. Choosing a map type switches the map and its four button
 * icon strings together.
 */
using Patriot.Helpers;
using Patriot.Helpers.Enums;
using Patriot.Models.Event;
using Patriot.Models.Unit;
using Patriot.Models.UI;
using Patriot.Resources;
using Patriot.ResultHelpers;
using Patriot.Services;
using Patriot.Services.Network;
using Patriot.UI;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Patriot.ViewModels
{
    public class MapViewModel : SharedViewModel
    {
        #region Services
        LocationService _locationService = null;
        #endregion

        #region UI Elements
        public PatriotMap Map { get; private set; }

        private string _mapType = Strings.MapTypeStreet;
        /// <summary>
        /// The setter always stores the value and raises the change. The map and icons change only
        /// when Map exists and the value is not blank, so a blank value is stored but leaves the
        /// map as it was.
        /// </summary>
        public string MapType
        {
            get
            {
                return _mapType;
            }
            set
            {
                _mapType = value;
                OnPropertyChanged(nameof(MapType));

                if (Map != null && !string.IsNullOrWhiteSpace(value))
                {
                    Map.MapType = MapTypeConverter.GetType(value);
                    RefreshButtonIcons();
                }
            }
        }
        #endregion

        #region Tweakable settings
        /// <summary>
        /// Span in degrees used whenever the view centres on a single point.
        /// </summary>
        public double DefaultZoom { get; set; } = 0.02;
        #endregion

        #region Methods params
        /// <summary>
        /// True from Initialize until a centring pass runs while the last event is ready or absent.
        /// </summary>
        public bool StartingMap { get; set; }

        /// <summary>
        /// When set, the pin shows the event's coordinates and never the unit's live position;
        /// Locate clears it.
        /// </summary>
        public long? RequestEvent { get; set; }

        /// <summary>
        /// Passed to UpdateMap as its move flag, and cleared once the last event reports ready.
        /// </summary>
        public bool UserRequestedLocate { get; set; } = false;
        #endregion

        #region Bindable properties
        public SingleBindingProperty<string> MapTypeIconString { get; set; } = new SingleBindingProperty<string>();
        public SingleBindingProperty<string> UserCenterIconString { get; set; } = new SingleBindingProperty<string>();
        public SingleBindingProperty<string> UnitCenterIconString { get; set; } = new SingleBindingProperty<string>();
        public SingleBindingProperty<string> NavigateIconString { get; set; } = new SingleBindingProperty<string>();
        #endregion

        #region Helper properties
        /// <summary>
        /// -1 makes the first UpdateMap after Initialize redraw; afterwards it holds the newest
        /// position UpdateTime already drawn.
        /// </summary>
        public long LastRefreshTime { get; set; } = -1;
        #endregion

        #region Commands
        public Command InitializeCommand { get; set; } = null;
        public Command RefreshDataCommand { get; set; } = null;
        public Command UpdatePinLabelCommand { get; set; } = null;
        #endregion

        public MapViewModel(IAuthService authService, DialogService dialogService, EventHttpService eventHttpService, LocationService locationService, VehicleRepository vehicleRepository)
            : base(authService, dialogService, eventHttpService, vehicleRepository)
        {
            _locationService = locationService;

            Map = new PatriotMap()
            {
                IsShowingUser = true
            };

            RefreshButtonIcons();

            // The parameter is an optional event id and becomes RequestEvent.
            InitializeCommand = new Command<long?>(async (x) =>
            {
                await Initialize(x);
            });
            RefreshDataCommand = new Command<bool>(async (x) =>
            {
                await RefreshData(x);
            });
            UpdatePinLabelCommand = new Command(async (x) =>
            {
                await UpdatePinLabel();
            });
        }

        /// <summary>
        /// Resets every flag, then refreshes with init true, which lets complete cached repository
        /// data be reused without a network call.
        /// </summary>
        public async Task Initialize(long? requestEvent = null)
        {
            RequestEvent = requestEvent;
            LastRefreshTime = -1;
            StartingMap = true;
            UserRequestedLocate = true;
            await RefreshData(false, true);
        }

        public async Task RefreshData(bool silent = false, bool init = false)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await RefreshMapData(init, silent);
            await UpdateMap(UserRequestedLocate);

            // A null LastEvent compares unequal to false here, so the flag is kept and the next
            // refresh still moves the view.
            if (LastEvent.Value?.StatusNotReady == false)
            {
                if (UserRequestedLocate)
                {
                    UserRequestedLocate = false;
                }
            }

            IsBusy = false;
        }

        /// <summary>
        /// A non-initial refresh always refetches. During init it refetches only when a requested
        /// event lacks coordinates, or when the current unit is missing, or when it lacks any of
        /// Position, LastEvent, UserRights or Buttons.
        /// </summary>
        private bool CheckRefreshNeeded(bool init)
        {
            if (!init)
            {
                return true;
            }

            if (RequestEvent != null)
            {
                if (_vehicleRepository.RequestedEvent?.Status?.Latitude == null || _vehicleRepository.RequestedEvent?.Status?.Longitude == null)
                {
                    return true;
                }
            }

            if (_vehicleRepository.CurrentUnit == null
                || _vehicleRepository.CurrentUnit.Position == null
                || _vehicleRepository.CurrentUnit.LastEvent == null
                || _vehicleRepository.CurrentUnit.UserRights == null
                || _vehicleRepository.CurrentUnit.Buttons == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// On the cached path it copies everything from the repository and picks the requested
        /// event or the unit's last event, with no network call. Otherwise it refreshes the current
        /// unit, shows an error on failure and leaves the displayed data unchanged, or applies the
        /// new unit and reloads the last event.
        /// </summary>
        private async Task RefreshMapData(bool init = false, bool silent = false)
        {
            if (!CheckRefreshNeeded(init))
            {
                CurrentUnit = _vehicleRepository.CurrentUnit;
                UnitName = CurrentUnit.Title;
                UpdateRights();

                if (RequestEvent.HasValue)
                {
                    LastEvent.Value = _vehicleRepository.RequestedEvent;
                }
                else
                {
                    LastEvent.Value = _vehicleRepository.CurrentUnit.LastEvent;
                }

                HandleRefreshing(LastEvent.Value?.StatusNotReady ?? false);

                return;
            }

            Result<Unit> unitResult = await _vehicleRepository.RefreshCurrentUnitData();

            if (unitResult.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, unitResult.Error.ErrorCode, silent);
            }
            else
            {
                CurrentUnit = unitResult.Data;
                UnitName = CurrentUnit.Title;

                UpdateRights();

                // HandleRefreshing runs only when RefreshLastEvent returns a non-null result.
                if (await RefreshLastEvent(RequestEvent) != null)
                {
                    HandleRefreshing(LastEvent.Value.StatusNotReady);
                }
            }
        }

        /// <summary>
        /// Returns true when there is no position. Otherwise it returns true only for a newer
        /// UpdateTime, and records that time as it does. For example, with LastRefreshTime -1 and
        /// UpdateTime 1000 it returns true and stores 1000. A later call that still sees 1000
        /// returns false, so the map is neither redrawn nor moved.
        /// </summary>
        private bool ShouldUpdate()
        {
            if (CurrentUnit?.Position == null)
            {
                return true;
            }

            if (LastRefreshTime < CurrentUnit.Position.UpdateTime)
            {
                LastRefreshTime = CurrentUnit.Position.UpdateTime;
                return true;
            }

            return false;
        }

        private async Task UpdateMap(bool move)
        {
            if (!ShouldUpdate())
            {
                return;
            }

            Map.Pins.Clear();
            Map.MapElements.Clear();

            Patriot.Models.Unit.Position carPosition = null;
            // With an event requested, the unit's live position is ignored even when the event has
            // no status.
            if (RequestEvent.HasValue && LastEvent.Value?.Status != null)
            {
                // A requested event with missing coordinates falls back to 0,0 through
                // GetValueOrDefault; one that could not be loaded gets no pin.
                carPosition = new Patriot.Models.Unit.Position
                {
                    Latitude = LastEvent.Value.Status.Latitude.GetValueOrDefault(),
                    Longitude = LastEvent.Value.Status.Longitude.GetValueOrDefault()
                };
            }
            else if (!RequestEvent.HasValue)
            {
                carPosition = CurrentUnit?.Position;
            }

            if (carPosition != null)
            {
                string distance = await _locationService.GetDistanceFromPoint(carPosition.Latitude, carPosition.Longitude);
                Xamarin.Forms.Maps.Position mapPos = new Xamarin.Forms.Maps.Position(carPosition.Latitude, carPosition.Longitude);

                Pin pin = new Pin()
                {
                    Label = string.Empty,
                    Type = PinType.Place,
                    Position = mapPos
                };

                if (!string.IsNullOrWhiteSpace(distance))
                {
                    pin.Label = Strings.PinFromYouText;
                    pin.Address = distance;
                }

                Map.Pins.Add(pin);
            }

            // Runs even without a pin, so the view can still centre on the user or on the fixed
            // fallback.
            await CenterMap(move, carPosition);
        }

        /// <summary>
        /// Does nothing unless move is true. On the first pass with both points known, the centre
        /// is their midpoint and the radius is that midpoint's distance in kilometres times 2000,
        /// which is twice the distance in metres. For a user and car 3 km apart, the midpoint is
        /// 1.5 km from the user, giving a 3000 m radius that holds both points. With one point it
        /// centres there at DefaultZoom, and with neither it uses a fixed coordinate.
        /// </summary>
        private async Task CenterMap(bool move, Patriot.Models.Unit.Position carPosition)
        {
            if (!move)
            {
                return;
            }

            if (StartingMap)
            {
                Location userLocation = await _locationService.GetCurrentLocation();

                if (carPosition != null && userLocation != null)
                {
                    Xamarin.Forms.Maps.Position centerPoint = MathHelper.GetAveragePosition(
                        userLocation.Latitude,
                        userLocation.Longitude,
                        carPosition.Latitude,
                        carPosition.Longitude);

                    double distance = Xamarin.Essentials.Location.CalculateDistance(centerPoint.Latitude, centerPoint.Longitude, userLocation.Latitude, userLocation.Longitude, DistanceUnits.Kilometers);
                    distance = distance * 2000;

                    Map.MoveToRegion(MapSpan.FromCenterAndRadius(centerPoint, Distance.FromMeters(distance)));
                }
                else if (carPosition != null)
                {
                    Map.MoveToRegion(new MapSpan(new Xamarin.Forms.Maps.Position(carPosition.Latitude, carPosition.Longitude), DefaultZoom, DefaultZoom));
                }
                else if (userLocation != null)
                {
                    Map.MoveToRegion(new MapSpan(new Xamarin.Forms.Maps.Position(userLocation.Latitude, userLocation.Longitude), DefaultZoom, DefaultZoom));
                }
                else
                {
                    Map.MoveToRegion(new MapSpan(new Xamarin.Forms.Maps.Position(49.7436111, 15.3386100), DefaultZoom, DefaultZoom));
                }

                // While the event is not ready StartingMap stays true, so the next refresh runs
                // the first-pass centring again.
                if (LastEvent.Value?.StatusNotReady != true)
                {
                    StartingMap = false;
                }
            }
            else
            {
                // Later passes keep the current zoom radius and only follow the car.
                if (carPosition != null)
                {
                    Map.MoveToRegion(Xamarin.Forms.Maps.MapSpan.FromCenterAndRadius(new Xamarin.Forms.Maps.Position(carPosition.Latitude, carPosition.Longitude), Map.VisibleRegion.Radius));
                }
            }
        }

        /// <summary>
        /// Any result other than the cancel text is assigned; the MapType setter ignores blank
        /// values for the map itself.
        /// </summary>
        public async Task ChangeMapType()
        {
            string mapTypeStr = await _dialogService.ShowActionSheetAsync(Strings.LabelMapType, Strings.ButtonCancel, null,
                Strings.MapTypeStreet,
                Strings.MapTypeSatellite,
                Strings.MapTypeHybrid);

            if (mapTypeStr != Strings.ButtonCancel)
            {
                MapType = mapTypeStr;
            }
        }

        /// <summary>
        /// Every icon is derived from Map.MapType, so Map must already exist; the constructor calls
        /// this only after creating it.
        /// </summary>
        public void RefreshButtonIcons()
        {
            MapTypeIconString.Value = MapTypeConverter.GetMapTypeIconString(Map.MapType);

            UserCenterIconString.Value = MapTypeConverter.GetUserCenterIconString(Map.MapType);

            UnitCenterIconString.Value = MapTypeConverter.GetUnitCenterIconString(Map.MapType);

            NavigateIconString.Value = MapTypeConverter.GetNavigateIconString(Map.MapType);
        }

        /// <summary>
        /// Recomputes the distance for the first pin only; RedrawMarker is called even when there
        /// is none.
        /// </summary>
        public async Task UpdatePinLabel()
        {
            if (Map?.Pins?.Count > 0)
            {
                Pin pin = Map.Pins[0];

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

        public async Task<Location> GetUserLocation()
        {
            return await _locationService.GetCurrentLocation();
        }

        /// <summary>
        /// Clearing the event first makes later updates draw the unit's live position.
        /// </summary>
        public override void Locate()
        {
            RequestEvent = null;
            base.Locate();
        }
    }
}
