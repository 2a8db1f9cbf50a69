/*
 * Lets the user set a unit's geofence by moving a map: the saved zone is whatever the visible
 * region shows. LoadSettings fetches the current unit, asking the server when its settings are
 * missing, copies the zone fields into Zone and calls UpdateMap. UpdateMap draws the zone and the
 * unit, and CenterMapAndCircle then centres and zooms the map. While the map moves, VisibleRegion
 * changes recolour the overlay circle to show whether the implied radius is in range. SaveSettings
 * checks that range, builds a Zone from the region and sends it through UnitHttpService, and the
 * shared IsBusy flag keeps a load and a save from overlapping.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Essentials;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Patriot.UI;
using Patriot.Models.UI;
using Patriot.Services;
using Patriot.Services.Network;
using Patriot.ResultHelpers;
using Patriot.Models.Unit;
using Position = Xamarin.Forms.Maps.Position;

namespace Patriot.ViewModels
{
	public class ZoneSettingsViewModel : SharedViewModel
	{
		private LocationService _locationService;
		private UnitHttpService _unitHttpService;

		private ZoneSettings _zone;
		public ZoneSettings Zone
		{
			get
			{
				return _zone;
			}
			set
			{
				_zone = value;
				OnPropertyChanged(nameof(Zone));
			}
		}

		public PatriotMap Map { get; private set; }

		public SingleBindingProperty<int> CircleRadius { get; set; } = new SingleBindingProperty<int>();
		public SingleBindingProperty<Brush> CircleColor { get; set; } = new SingleBindingProperty<Brush>();

		public Command LoadSettingsCommand { get; set; }
		public Command SaveSettingsCommand { get; set; }

		public ZoneSettingsViewModel(IAuthService authService, DialogService dialogService, UnitHttpService unitHttpService, EventHttpService eventHttpService, LocationService locationService, VehicleRepository vehicleRepository)
            : base(authService, dialogService, eventHttpService, vehicleRepository)
		{
			_locationService = locationService;
			_unitHttpService = unitHttpService;

			// Overlay circle size in display units: a screen 1080 pixels wide at density 3 gives
			// 1080 / 3 / 1.2 = 300.
			CircleRadius.Value = (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density / 1.2);
			CircleColor.Value = new SolidColorBrush(Color.FromHex("#6600FF00"));

			Map = new PatriotMap() { IsShowingUser = true, IsZone = true };
			Map.PropertyChanged += (sender, args) => { CheckAndUpdateZone(sender, args); };

            LoadSettingsCommand = new Command(async () => { await LoadSettings(); });
            SaveSettingsCommand = new Command(async () => { await SaveSettings(); });
		}

		private void CheckAndUpdateZone(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			if (args.PropertyName == "VisibleRegion" && Map.VisibleRegion != null)
			{
				// The zone radius is the visible region's radius divided by 1.2, the same rule
				// Validate and GetNewZone use: a 1200 m region means a 1000 m zone, inside the
				// allowed 100 to 50000 m.
				var radius = (Map.VisibleRegion.Radius.Meters / 1.2);
				if (radius < 100 || radius > 50000)
				{
					CircleColor.Value = new SolidColorBrush(Color.FromHex("#66808080"));
				}
				else
				{ 
					CircleColor.Value = new SolidColorBrush(Color.FromHex("#6600FF00"));
				}
			}
		}

		public async Task LoadSettings()
		{
			// A load that starts while a load or save is running is dropped, not queued.
			if (IsBusy) return;
			try
			{
				IsBusy = true;
				// get current unit id
				var unitIdResult = await _vehicleRepository.GetCurrentUnitId();
				if (unitIdResult.Failure)
				{
					await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingUnitData, Resources.Strings.ErrorTitle, unitIdResult.Error.ErrorCode);
					return;
				}
				// check if the current unit does not have all settings
				if (_vehicleRepository.CurrentUnit.Settings == null)
				{
					// get unit data from the server
					var unitResult = await _vehicleRepository.GetUpdatedUnitData(unitIdResult.Data);
					// process response
					if (unitResult.Failure)
					{
						await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingUnitData, Resources.Strings.ErrorTitle, unitResult.Error.ErrorCode);
						return;
					}
				}

				// CurrentUnit is taken from the repository after any refresh, so its Settings are
				// expected to be present here.
				CurrentUnit = _vehicleRepository.CurrentUnit;
				UnitName = CurrentUnit.Title;
				Zone = new ZoneSettings()
				{
					InOut = CurrentUnit.Settings.ZoneInOut,
					Latitude = CurrentUnit.Settings.ZoneLatitude,
					Longitude = CurrentUnit.Settings.ZoneLongitude,
					Radius = CurrentUnit.Settings.ZoneRadius,
					Repeat = CurrentUnit.Settings.ZoneLimit
				};

				await UpdateMap();
			}
			catch (Exception ex)
			{
				App.LogCrash(ex);
				await _dialogService.ShowErrorAsync(Resources.Strings.ErrorLoadingZoneSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
			}
			finally
			{
				// Runs on the early error returns too, so the busy flag is cleared on every path.
				IsBusy = false;
			}

		}

        public async Task UpdateMap()
        {
            // Clearing first keeps repeated loads from stacking circles and pins.
            Map.Pins.Clear();
            Map.MapElements.Clear();

            // A zero radius draws no circle, but the unit pin and the zoom still happen.
            if (Zone.Radius != 0)
            {
                var circle = new Circle
                {
                    Center = new Position(Zone.Latitude, Zone.Longitude),
                    Radius = new Distance(Zone.Radius),
                    StrokeColor = Color.FromRgba(1.0, 0, 0, 0.4),
                    StrokeWidth = 1,
                    FillColor = Color.FromRgba(1.0, 0, 0, 0.4)
                };

                Map.MapElements.Add(circle);
            }

            var currentPosition = CurrentUnit?.Position;
            if (currentPosition != null)
            {
                var carPosition = new Position(currentPosition.Latitude, currentPosition.Longitude);
                // add car position pin
                Map.Pins.Add(new Pin { Label = "", Type = PinType.Place, Position = carPosition });
            }

            //Zoom map to fit position and radius
            await CenterMapAndCircle();
        }

        public async Task CenterMapAndCircle()
        {
            var currentPosition = CurrentUnit.Position;

			// The device location is requested on every call, even when the zone or the unit
			// position decides the target.
			var userPosition = await _locationService.GetCurrentLocation();

            //Zoom map to fit position and radius
            MapSpan zoomTo;
            // The zoom target is chosen in this order: a zone with nonzero InOut, then the unit's
            // position, then the device location, then fixed default coordinates, the last three
            // with a 0.02-degree span. The zone span is the radius times 1.2, the inverse of
            // GetNewZone, so an unchanged 1000 m zone shows as a 1200 m region and is saved back
            // as 1000 m.
            if (Zone.InOut != 0)
            {
                // we are checking zone - center on zone
                zoomTo = MapSpan.FromCenterAndRadius(new Position(Zone.Latitude, Zone.Longitude), Distance.FromMeters(Zone.Radius * 1.2));
            }
			else if (currentPosition != null)
			{
				zoomTo = new MapSpan(new Position(currentPosition.Latitude, currentPosition.Longitude), 0.02, 0.02);
			}
			else if (userPosition != null)
			{
				zoomTo = new MapSpan(new Position(userPosition.Latitude, userPosition.Longitude), 0.02, 0.02);
			}
			else
			{
				zoomTo = new MapSpan(new Position(49.7436111, 15.33861), 0.02, 0.02);
			}

            // zoom the map
            Map.MoveToRegion(zoomTo);            
        }

        private async Task<Boolean> Validate()
        {
            // With no visible region yet, both lifted comparisons are false and the check passes.
            // A 110 m region gives about 92 m and is rejected.
            if (Map?.VisibleRegion?.Radius.Meters / 1.2 < 100
                || Map?.VisibleRegion?.Radius.Meters / 1.2 > 50000)
            {
                await _dialogService.ShowAlertWithoutCloseAsync(Resources.Strings.ValidationZoneRadius, Resources.Strings.AlertTitle);
                return false;
            }
            return true;
        }

		private async Task SaveSettings()
		{
            // Validation runs before IsBusy is set, so a rejected zone leaves the busy flag
            // untouched.
            if (IsBusy) return;

            if(!await Validate())
            {
                return;
            }

            try
            {
                IsBusy = true;

				var currentUnit = _vehicleRepository.CurrentUnit;

				var newZone = GetNewZone();

                if(newZone == null)
                {
                    await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingZoneSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
                    return;
                }

				// The unit Id comes from the repository's current unit, not from the view model's
				// CurrentUnit.
				var result = await _unitHttpService.SetZone(_authService.Token, currentUnit.Id, newZone);

				// On failure the page stays open; only a successful save pops it.
				if (result.Failure)
				{
					await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingZoneSettings, Resources.Strings.ErrorTitle, result.Error.ErrorCode);
					return;
				}
				// go back
				await Shell.Current.Navigation.PopAsync();

            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Resources.Strings.ErrorSavingZoneSettings, Resources.Strings.ErrorTitle, ErrorCode.GeneralError);
            }
            finally
            {
                IsBusy = false;
            }
		}

		/// <summary>
		/// The centre comes from the visible region and the radius is cut to whole meters: a 1500.9
		/// m region gives 1250.75, stored as 1250. InOut and the repeat limit are copied unchanged
		/// from the loaded Zone.
		/// </summary>
		public Zone GetNewZone()
		{
			return new Zone()
			{
				InOut = Zone.InOut,
				Latitude = Map.VisibleRegion.Center.Latitude,
				Longitude = Map.VisibleRegion.Center.Longitude,
				Radius = (int)(Map.VisibleRegion.Radius.Meters / 1.2),
				Limit = Zone.Repeat
			};
		}
	}
}
