/*
 * Code-behind for a map page that takes an optional numeric event id from a Shell navigation query
 * and hands its button taps to a view model resolved from the container. The centering and
 * navigation buttons use the last reported event coordinates when the view model has a requested
 * event, and otherwise the current unit's position. Each appearance passes the parsed id to the
 * view model's initialize command. It also starts a two-second pin label timer, and a shared
 * counter makes timers from earlier appearances stop.
 */
using System;
using System.Timers;
using Patriot.Containers;
using Patriot.Models;
using Patriot.UI;
using Patriot.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [QueryProperty(nameof(RequestEvent), "event")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : ContentPage, IBackablePage, IShellBusyPage
    {
        private MapViewModel _viewModel;
        /// <summary>
        /// Parsed query id; null when the query is absent or unparseable, and passed to
        /// InitializeCommand on every appearance.
        /// </summary>
        private long? _requestEvent;
        // Counts the pin label timers started, so that only the newest one keeps running.
        private int _pinLabelTimerCount;

        /// <summary>
        /// Forwards straight to the view model, so the Shell reads and sets the same busy flag the
        /// bindings use.
        /// </summary>
        public bool ShellIsBusy
        {
            get => _viewModel.IsBusy;
            set => _viewModel.IsBusy = value;
        }

        public string RequestEvent
        {
            get => _requestEvent.ToString();
            set
            {
                try
                {
                    if (value == null)
                    {
                        _requestEvent = null;
                    }
                    else
                    {
                        // The query value is percent-unescaped before parsing, so "12%33" becomes
                        // "123" and then 123; a format error or an overflow past Int64 falls into
                        // the catch.
                        _requestEvent = Int64.Parse(Uri.UnescapeDataString(value));
                    }
                }
                catch
                {
                    _requestEvent = null;
                }
            }
        }

        public MapPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = AppContainer.Resolve<MapViewModel>();

            _viewModel.RefreshIcon = LocateIcon;
            // The view model gets the locate icon element and an action that runs the refresh
            // command with true.
            _viewModel.RefreshAction = () => _viewModel.RefreshDataCommand.Execute(true);
        }

        private async void MapTypeButton_Clicked(object sender, EventArgs e)
        {
            await _viewModel.ChangeMapType();
        }

        private async void UserCenterButton_Clicked(object sender, EventArgs e)
        {
            Location userLocation = await _viewModel.GetUserLocation();

            if (userLocation != null)
            {
                Position mapPosition = new Position(userLocation.Latitude, userLocation.Longitude);
                // Reuses the current visible radius so only the center moves and the zoom level
                // stays.
                _viewModel.Map.MoveToRegion(MapSpan.FromCenterAndRadius(mapPosition, _viewModel.Map.VisibleRegion.Radius));
            }
        }

        private void PositionCenterButton_Clicked(object sender, EventArgs e)
        {
            if (_viewModel?.RequestEvent != null)
            {
                // If the event status lacks either coordinate, the tap does nothing; there is no
                // fallback to the unit position.
                Models.Event.Status eventStatus = _viewModel.LastEvent.Value?.Status;
                if (eventStatus?.Latitude != null && eventStatus?.Longitude != null)
                {
                    Position mapPosition = new Position(_viewModel.LastEvent.Value.Status.Latitude.Value, _viewModel.LastEvent.Value.Status.Longitude.Value);
                    _viewModel.Map.MoveToRegion(MapSpan.FromCenterAndRadius(mapPosition, _viewModel.Map.VisibleRegion.Radius));
                }
            }
            else if (_viewModel?.CurrentUnit?.Position != null)
            {
                Position mapPosition = new Position(_viewModel.CurrentUnit.Position.Latitude, _viewModel.CurrentUnit.Position.Longitude);
                _viewModel.Map.MoveToRegion(MapSpan.FromCenterAndRadius(mapPosition, _viewModel.Map.VisibleRegion.Radius));
            }
        }

        private async void NavigateButton_Clicked(object sender, EventArgs e)
        {
            if (_viewModel?.RequestEvent != null)
            {
                Models.Event.Status eventStatus = _viewModel.LastEvent.Value?.Status;
                if (eventStatus?.Latitude != null && eventStatus?.Longitude != null)
                {
                    // Opens the device's maps app with driving directions to the event
                    // coordinates.
                    await Xamarin.Essentials.Map.OpenAsync(
                        eventStatus.Latitude.Value,
                        eventStatus.Longitude.Value,
                        new MapLaunchOptions
                        {
                            NavigationMode = NavigationMode.Driving
                        });
                }
            }
            else if (_viewModel?.CurrentUnit?.Position != null)
            {
                await Xamarin.Essentials.Map.OpenAsync(
                    _viewModel.CurrentUnit.Position.Latitude,
                    _viewModel.CurrentUnit.Position.Longitude,
                    new MapLaunchOptions
                    {
                        NavigationMode = NavigationMode.Driving
                    });
            }
        }

        private void LocateButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();
            // The flag is set before Locate so that the view model sees this run as
            // user-requested.
            _viewModel.UserRequestedLocate = true;
            _viewModel.Locate();
        }

        private async void HistoryButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//timeline");
        }

        protected void RefreshPeriodically()
        {
            _viewModel.InitRefreshPeriodically();
            // Example: the first appearance captures 1; on the next appearance the counter becomes
            // 2, so the first timer sees 1 != 2 on its next tick and stops.
            var timerNumber = ++_pinLabelTimerCount;
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                // A timer of an earlier appearance stops here.
                if (timerNumber != _pinLabelTimerCount)
                {
                    return false;
                }
                _viewModel.UpdatePinLabelCommand.Execute(null);
                // Returning false ends this timer once the view model says refreshing should stop.
                return _viewModel.ShouldRefresh;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.OnAppearing();
            // Runs on every appearance, with the id from the latest query or null.
            _viewModel.InitializeCommand.Execute(_requestEvent);

            RefreshPeriodically();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The label timer is not cancelled here; it ends only when ShouldRefresh reads false
            // on a tick or a later appearance replaces it.
            _viewModel.OnDisappearing();
        }
    }
}
