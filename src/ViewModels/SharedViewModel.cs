/*
 * Serves as the shared base for the vehicle screens. It holds the selected unit and turns its
 * rights into visibility flags. It sends locate, lock and unlock commands through the vehicle
 * repository, fetches the latest event, and runs a periodic refresh with a spinning refresh icon.
 * OnAppearing sets ShouldRefresh. HandleRefreshing, or InitRefreshPeriodically after 15 seconds,
 * then calls RefreshPeriodically, which swaps CancelSource and starts a Device timer that invokes
 * RefreshAction until ShouldRefresh is false or that timer's token is cancelled.
 * HandleIconRotation swaps IconCancelSource to start or stop the RotateIcon loop, and
 * OnDisappearing cancels both sources.
 */
using Microsoft.AppCenter.Crashes;
using Patriot.Enums;
using Patriot.Helpers;
using Patriot.Models.Event;
using Patriot.Models.UI;
using Patriot.Models.Unit;
using Patriot.ResultHelpers;
using Patriot.Resources;
using Patriot.Services;
using Patriot.Services.Network;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Patriot.ViewModels
{
    public class SharedViewModel : BaseViewModel
    {
        /// <summary>
        /// Set true while the RotateIcon loop runs; RotateIcon and HandleIconRotation read it to
        /// avoid starting a second loop.
        /// </summary>
        public SingleBindingProperty<bool> IsIconRotating { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> AreButtonsAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsDividerVisible { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsLocateAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsHistoryAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsMapAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsOutputUnitAllowed { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsDriveLockVisible { get; set; } = new SingleBindingProperty<bool>();
        public SingleBindingProperty<bool> IsStatusAllowed { get; set; } = new SingleBindingProperty<bool>();
        // Both drive lock buttons start at full opacity, until one of them is pressed.
        public SingleBindingProperty<double> DriveLockOpacity { get; set; } = new SingleBindingProperty<double> { Value = 1 };
        public SingleBindingProperty<double> DriveUnLockOpacity { get; set; } = new SingleBindingProperty<double> { Value = 1 };

        /// <summary>
        /// Holds the most recent event fetched by RefreshLastEvent, which also copies it onto the
        /// repository's unit.
        /// </summary>
        public SingleBindingProperty<EventData> LastEvent { get; set; } = new SingleBindingProperty<EventData>();

        protected IAuthService _authService;
        protected DialogService _dialogService;
        protected EventHttpService _eventHttpService;
        protected VehicleRepository _vehicleRepository;

        private Unit _currentUnit;
        /// <summary>
        /// The setter ignores null and values equal to the current unit, so a null from the
        /// repository keeps the previous unit and raises no change notification.
        /// </summary>
        public Unit CurrentUnit
        {
            get => _currentUnit;
            set
            {
                if (value != null && value != _currentUnit)
                {
                    _currentUnit = value;
                    OnPropertyChanged(nameof(CurrentUnit));
                }
            }
        }

        /// <summary>
        /// Cancels the active refresh timer; RefreshPeriodically replaces it on every call.
        /// </summary>
        public CancellationTokenSource CancelSource { get; set; }
        /// <summary>
        /// Cancels the icon rotation loop started by HandleIconRotation.
        /// </summary>
        public CancellationTokenSource IconCancelSource { get; set; }
        /// <summary>
        /// Turned on by OnAppearing and off by OnDisappearing; each timer tick ends the timer when
        /// it is false.
        /// </summary>
        public bool ShouldRefresh { get; set; }
        /// <summary>
        /// Null means no refresh speed has been chosen yet, true means a 15 second period and false
        /// a 30 second one.
        /// </summary>
        public bool? IsRefreshingFast { get; set; }
        /// <summary>
        /// When null, RotateIcon and HandleIconRotation return at once.
        /// </summary>
        public Image RefreshIcon { get; set; }
        public Command<CancellationToken> RotateIconCommand { get; set; }
        /// <summary>
        /// Invoked once after each successful command and on every timer tick; nothing happens when
        /// it is null.
        /// </summary>
        public Action RefreshAction { get; set; }

        public SharedViewModel(IAuthService authService, DialogService dialogService, EventHttpService eventHttpService, VehicleRepository vehicleRepository)
        {
            _authService = authService;
            _dialogService = dialogService;
            _eventHttpService = eventHttpService;
            _vehicleRepository = vehicleRepository;

            // Wrapping RotateIcon in a command lets HandleIconRotation start the loop without
            // awaiting it; the loop runs until its token is cancelled.
            RotateIconCommand = new Command<CancellationToken>(async (x) => await RotateIcon(x));
        }

        /// <summary>
        /// CurrentUnit and its Settings are dereferenced directly, so both must be non-null, while
        /// a missing UserRights makes each right false. The divider needs both locate and history,
        /// and the button area needs either one. For example, locate true and history false gives a
        /// hidden divider but visible buttons. The final call needs Shell.Current to be an
        /// AppShell.
        /// </summary>
        protected virtual void UpdateRights()
        {
            IsLocateAllowed.Value = CurrentUnit.UserRights?.IsLocateAllowed ?? false;
            IsHistoryAllowed.Value = CurrentUnit.UserRights?.IsHistoryAllowed ?? false;
            IsMapAllowed.Value = CurrentUnit.UserRights?.IsMapAllowed ?? false;
            // Output also needs ButtonOutput above zero; with Buttons null, the lifted comparison
            // is false.
            IsOutputUnitAllowed.Value = (CurrentUnit.UserRights?.IsOutputAllowed ?? false) && CurrentUnit.Buttons?.ButtonOutput > 0;

            if (CurrentUnit.Settings.DriveLockMode == 1)
                IsDriveLockVisible.Value = true;
            else
                IsDriveLockVisible.Value = false;

            IsDividerVisible.Value = IsLocateAllowed.Value && IsHistoryAllowed.Value;
            IsStatusAllowed.Value = CurrentUnit.UserRights?.IsStatusAllowed ?? false;
            AreButtonsAllowed.Value = IsLocateAllowed.Value || IsHistoryAllowed.Value;

            (Shell.Current as AppShell).RefreshAccess();
        }

        /// <summary>
        /// Returns false without a request when another one is pending. On failure it shows a
        /// non-silent error dialog before clearing IsBusy, and it returns true only on success.
        /// </summary>
        protected async Task<bool> SendLocateRequest()
        {
            if (IsBusy)
                return false;

            IsBusy = true;

            var r = await _vehicleRepository.LocateVehicle();

            if (r.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLocateRequest, Strings.ErrorTitle, r.Error.ErrorCode, false);
                IsBusy = false;
                return false;
            }

            IsBusy = false;
            return true;
        }

        /// <summary>
        /// Follows the same busy guard and error flow as SendLocateRequest, for the lock command.
        /// </summary>
        protected async Task<bool> SendLockRequest()
        {
            if (IsBusy)
                return false;

            IsBusy = true;

            var r = await _vehicleRepository.LockVehicle();

            if (r.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLocateRequest, Strings.ErrorTitle, r.Error.ErrorCode, false);
                IsBusy = false;
                return false;
            }

            IsBusy = false;
            return true;
        }

        /// <summary>
        /// Follows the same busy guard and error flow as SendLocateRequest, for the unlock command.
        /// </summary>
        protected async Task<bool> SendUnLockRequest()
        {
            if (IsBusy)
                return false;

            IsBusy = true;

            var r = await _vehicleRepository.UnLockVehicle();

            if (r.Failure)
            {
                await _dialogService.ShowErrorAsync(Strings.ErrorLocateRequest, Strings.ErrorTitle, r.Error.ErrorCode, false);
                IsBusy = false;
                return false;
            }

            IsBusy = false;
            return true;
        }

        /// <summary>
        /// With an id it fetches that event, and without one it fetches the event list and keeps
        /// the first item. On success it writes the event to the repository's unit (when there is
        /// one) and to LastEvent. On failure or an empty result it returns null and leaves
        /// LastEvent unchanged.
        /// </summary>
        protected virtual async Task<EventData> RefreshLastEvent(long? eventId = null)
        {
            if (eventId.HasValue)
            {
                var r = await _eventHttpService.GetEvent(_authService.Token, CurrentUnit.Id, eventId.Value);

                if (r.Success && r.Data != null)
                {
                    if (_vehicleRepository.CurrentUnit != null)
                        _vehicleRepository.CurrentUnit.LastEvent = r.Data;

                    LastEvent.Value = r.Data;
                    return LastEvent.Value;
                }

                return null;
            }
            else
            {
                var r = await _eventHttpService.GetEventList(_authService.Token, CurrentUnit.Id, 1);

                if (r.Success)
                {
                    if (r.Data?.Count > 0 && r.Data[0] != null)
                    {
                        if (_vehicleRepository.CurrentUnit != null)
                            _vehicleRepository.CurrentUnit.LastEvent = r.Data[0];

                        LastEvent.Value = r.Data[0];
                        return LastEvent.Value;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// When a loop already seems to be running, the method blocks for 2 seconds and gives up if
        /// the flag is still set. Each pass spins to -360 degrees over 2000 ms at linear speed and
        /// then snaps back to 0 instantly, so the icon appears to turn without stopping.
        /// Cancellation is checked only between passes, so stopping can lag by up to 2 seconds.
        /// </summary>
        public virtual async Task RotateIcon(CancellationToken cancellation)
        {
            if (RefreshIcon == null)
                return;

            if (IsIconRotating.Value)
            {
                Thread.Sleep(2000);
                if (IsIconRotating.Value)
                    return;
            }

            IsIconRotating.Value = true;

            while (!cancellation.IsCancellationRequested)
            {
                await RefreshIcon.RotateTo(-360, 2000, Easing.Linear);
                await RefreshIcon.RotateTo(0, 0);
            }

            IsIconRotating.Value = false;
        }

        /// <summary>
        /// Cancels the given source if it exists and is not yet cancelled, then returns a fresh
        /// source that the caller must store.
        /// </summary>
        private CancellationTokenSource RefreshCancelToken(CancellationTokenSource source)
        {
            if (source != null && !source.Token.IsCancellationRequested)
                source.Cancel();

            return new CancellationTokenSource();
        }

        /// <summary>
        /// A fast request starts a new loop only when none is running, and a slow request cancels a
        /// running loop. A fast request while rotating, or a slow one while stopped, does nothing.
        /// </summary>
        protected virtual void HandleIconRotation(bool fast)
        {
            if (RefreshIcon == null)
                return;

            if (fast && !IsIconRotating.Value)
            {
                var c = RefreshCancelToken(IconCancelSource);
                IconCancelSource = c;
                RotateIconCommand.Execute(c.Token);
            }
            else if (!fast && IsIconRotating.Value && IconCancelSource != null && !IconCancelSource.Token.IsCancellationRequested)
                IconCancelSource.Cancel();
        }

        /// <summary>
        /// After a successful request, the icon spins and RefreshAction runs once so the new state
        /// shows; a rejected or failed request does neither.
        /// </summary>
        public virtual async void Locate()
        {
            if (!await SendLocateRequest())
                return;

            HandleIconRotation(true);

            if (RefreshAction != null)
                RefreshAction();
        }

        public virtual async void DriveLock()
        {
            if (!await SendLockRequest())
                return;

            // The dimmed lock button marks lock as the last successful command, and the unlock
            // button is restored.
            DriveLockOpacity.Value = 0.3;
            DriveUnLockOpacity.Value = 1;

            HandleIconRotation(true);

            if (RefreshAction != null)
                RefreshAction();
        }

        public virtual async void DriveUnLock()
        {
            if (!await SendUnLockRequest())
                return;

            DriveLockOpacity.Value = 1;
            DriveUnLockOpacity.Value = 0.3;

            HandleIconRotation(true);

            if (RefreshAction != null)
                RefreshAction();
        }

        /// <summary>
        /// Waits 15 seconds on a background thread. It then starts the slow 30 second refresh only
        /// if no HandleRefreshing call has chosen a speed in the meantime.
        /// </summary>
        public virtual void InitRefreshPeriodically()
        {
            Task.Run(() =>
            {
                Thread.Sleep(15000);

                if (!IsRefreshingFast.HasValue)
                    RefreshPeriodically(false);
            });
        }

        /// <summary>
        /// Cancelling the previous source makes the old timer stop at its next tick. Each callback
        /// captures its own source c, so only the newest timer keeps running; for example, fast
        /// ticks every 15 seconds and slow every 30.
        /// </summary>
        void RefreshPeriodically(bool fast = false)
        {
            var c = RefreshCancelToken(CancelSource);
            CancelSource = c;

            var delay = fast ? TimeSpan.FromSeconds(15) : TimeSpan.FromSeconds(30);

            HandleIconRotation(fast);

            Device.StartTimer(delay, () =>
            {
                // Returning false ends the Device timer; the icon is also stopped so it does not
                // spin with no refresh behind it, unless a newer timer has taken over.
                if (!ShouldRefresh || c.IsCancellationRequested)
                {
                    if (CancelSource == c && IconCancelSource != null && !IconCancelSource.IsCancellationRequested)
                        IconCancelSource.Cancel();
                    return false;
                }

                // The timer keeps running even while RefreshAction is null.
                RefreshAction?.Invoke();

                return true;
            });
        }

        /// <summary>
        /// Returns early when the speed is unchanged, so repeated loads with the same status do not
        /// restart the timer and push back its next tick. After OnAppearing resets the value to
        /// null, the first call always starts a timer.
        /// </summary>
        public virtual void HandleRefreshing(bool shouldBeFast)
        {
            if (IsRefreshingFast == shouldBeFast)
                return;

            IsRefreshingFast = shouldBeFast;
            RefreshPeriodically(shouldBeFast);
        }

        /// <summary>
        /// Only enables refreshing and clears the chosen speed; the timer starts later through
        /// HandleRefreshing or InitRefreshPeriodically.
        /// </summary>
        public virtual void OnAppearing()
        {
            ShouldRefresh = true;
            IsRefreshingFast = null;
        }

        /// <summary>
        /// Stops the icon loop and the refresh timer; the timer itself ends at its next tick, when
        /// it sees ShouldRefresh false.
        /// </summary>
        public virtual void OnDisappearing()
        {
            ShouldRefresh = false;
            IsRefreshingFast = null;

            if (IconCancelSource != null && !IconCancelSource.IsCancellationRequested)
                IconCancelSource.Cancel();

            if (CancelSource != null && !CancelSource.IsCancellationRequested)
                CancelSource.Cancel();
        }
    }
}
