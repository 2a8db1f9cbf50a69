/*
 * Shows the selected unit's event timeline, sorted by the chosen order. A finished event can be
 * opened on the map. LoadEvents guards with IsBusy and LoadList shows IsListBusy, and both run the
 * same LoadData. LoadData picks fast refresh while the first returned event has not gone past
 * ReceivedByVehicle.
 */
using Microsoft.AppCenter.Crashes;
using Patriot.Enums;
using Patriot.Models.Event;
using Patriot.Models.UI;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Services.Network;
using Sharpnado.Presentation.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Patriot.ViewModels
{
    public class TimelineViewModel : SharedViewModel
    {
        public List<string> SortList { get; set; }

        private string _sort;
        /// <summary>
        /// Setting the sort order re-sorts the current Events at once; a value other than the two
        /// SortList entries leaves the order as is.
        /// </summary>
        public string Sort
        {
            get => _sort;
            set
            {
                _sort = value;
                Events.Value = ProcessData(Events.Value, value);
            }
        }

        public SingleBindingProperty<List<EventData>> Events { get; set; } = new SingleBindingProperty<List<EventData>>();
        public SingleBindingProperty<bool> IsListBusy { get; set; } = new SingleBindingProperty<bool>();

        public Command LoadEventsCommand { get; set; }
        public Command LoadListCommand { get; set; }
        public Command MapEventCommand { get; set; }


        public TimelineViewModel(IAuthService authService, DialogService dialogService, EventHttpService eventHttpService, VehicleRepository vehicleRepository) : base(authService, dialogService, eventHttpService, vehicleRepository)
        {
            SortList = new List<string>
            {
                Strings.SortNewest, Strings.SortOldest
            };

            LoadEventsCommand = new Command(async () => await LoadEvents());
            LoadListCommand = new Command(async () => await LoadList());
            MapEventCommand = new Command<EventData>(async (x) => await OpenMapOnEvent(x));
        }

        /// <summary>
        /// Uses IsBusy as a guard, so overlapping calls through this path are dropped.
        /// </summary>
        public async Task LoadEvents(bool silent = false)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await LoadData(silent);

            IsBusy = false;
        }


        /// <summary>
        /// Has no guard of its own; it only raises IsListBusy for the length of the load.
        /// </summary>
        public async Task LoadList(bool silent = false)
        {
            IsListBusy.Value = true;

            await LoadData(silent);

            IsListBusy.Value = false;
        }

        /// <summary>
        /// TryFill runs before the network calls so the header shows the cached unit, and again
        /// afterwards to pick up any update. Errors respect silent. The 500 ms delay in finally
        /// keeps the caller's busy flag set that much longer on every path.
        /// </summary>
        public async Task LoadData(bool silent = false)
        {
            TryFill();

            try
            {
                var unitIdResult = await _vehicleRepository.GetCurrentUnitId();

                if (unitIdResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingUnitData, Strings.ErrorTitle, unitIdResult.Error.ErrorCode, silent);
                    return;
                }

                // The list is requested with 100 as the last argument; RefreshLastEvent passes 1
                // to the same call.
                var eventsResult = await _eventHttpService.GetEventList(_authService.Token, unitIdResult.Data, 100);

                if (eventsResult.Failure)
                {
                    await _dialogService.ShowErrorAsync(Strings.ErrorLoadingEventData, Strings.ErrorTitle, eventsResult.Error.ErrorCode, silent);
                    return;
                }

                TryFill();
                Events.Value = ProcessData(eventsResult.Data, Sort);

                // Refresh is fast when the list is non-empty and its first item, in server order
                // rather than sorted order, has a status not above ReceivedByVehicle. A null
                // status also counts as fast, because the lifted comparison is false.
                HandleRefreshing(eventsResult.Data?.Count > 0 && !(eventsResult.Data?[0]?.Event?.Status > EventStatus.ReceivedByVehicle));
            }
            catch (Exception ex)
            {
                App.LogCrash(ex);
                await _dialogService.ShowErrorAsync(Strings.ErrorLoadingEventData, Strings.ErrorTitle, ResultHelpers.ErrorCode.GeneralError, silent);
            }
            finally
            {
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Because the CurrentUnit setter ignores null, a null repository unit keeps the previous
        /// one. UpdateRights still needs some unit to be set.
        /// </summary>
        void TryFill()
        {
            CurrentUnit = _vehicleRepository.CurrentUnit;
            UnitName = CurrentUnit?.Title;
            UpdateRights();
        }

        /// <summary>
        /// Returns a new list ordered by Event.Time, newest or oldest first. A null list passes
        /// through, and an unknown sort value returns the input unchanged.
        /// </summary>
        List<EventData> ProcessData(List<EventData> data, string sortType)
        {
            if (data == null)
                return data;

            if (sortType == Strings.SortNewest)
                data = data.OrderByDescending(x => x.Event.Time).ToList();
            else if (sortType == Strings.SortOldest)
                data = data.OrderBy(x => x.Event.Time).ToList();

            return data;
        }

        /// <summary>
        /// Only events with status Done open the map. The event is stored on the repository before
        /// navigation, and its id also goes in the route query.
        /// </summary>
        async Task OpenMapOnEvent(EventData eventData)
        {
            if (eventData.Event.Status != EventStatus.Done)
                return;

            _vehicleRepository.RequestedEvent = eventData;
            await Shell.Current.GoToAsync($"//map?event={eventData.Event.Id}");
        }
    }
}
