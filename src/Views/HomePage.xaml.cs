/*
 * Code-behind for the home screen. It resolves a HomeViewModel, gives it page controls and a
 * refresh action, and forwards button, picker and tap events to it, usually after a vibration. A
 * unit id can arrive as a Shell query parameter or through VehicleRepository.CalledUnitId. On each
 * appearance the page takes that id once, resets it to zero and asks the view model to refresh
 * with it. Each appearance also starts a two-second timer that updates the pin label until the
 * view model stops wanting refreshes or a newer appearance replaces it.
 */
using Patriot.Containers;
using Patriot.Renderers;
using Patriot.Services;
using Patriot.UI;
using Patriot.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    [QueryProperty(nameof(UnitIdParam), "unit")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage, IShellBusyPage
    {
        public bool ShellIsBusy
        {
            get => _viewModel.IsBusy;
            set => _viewModel.IsBusy = value;
        }

        private HomeViewModel _viewModel;
        private long _unitIdParam = 0;
        // Counts the pin label timers started, so that only the newest one keeps running.
        private int _pinLabelTimerCount;
        public string UnitIdParam
        {
            set
            {
                try
                {
                    // Shell passes query values URI-escaped, so they are unescaped before parsing;
                    // for example "42" becomes 42.
                    _unitIdParam = long.Parse(Uri.UnescapeDataString(value));
                }
                catch
                {
                    // A null or non-numeric value falls back to 0, the same unit id that
                    // RefreshAction passes.
                    _unitIdParam = 0;
                }
            }
            get => _unitIdParam.ToString();
        }

        public HomePage()
        {
            InitializeComponent();

            BindingContext = _viewModel = AppContainer.Resolve<HomeViewModel>();
            _viewModel.RefreshIcon = LocateIcon;
            _viewModel.ActivityIcon = ActivityIcon;
            _viewModel.RefreshAction = () => 
            {
                // The argument shape matches the one in OnAppearing, but the unit id is fixed at
                // 0.
                _viewModel.RefreshDataCommand.Execute((true, 0L));
            };

            _viewModel.UnitPicker = UnitPicker;
        }

        public async void NavigateToUnit(string unitId)
        {
            try
            {
                // A non-numeric id throws here and is logged below, so the exception does not
                // escape this async void method.
                long id = long.Parse(unitId);
                await _viewModel.RefreshData(false, id);
            }
            catch(Exception ex)
            {
                App.LogCrash(ex);
                Console.WriteLine(ex.ToString());
            }
        }

        private async void SosButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();

            await Shell.Current.Navigation.PushAsync(new SosPage());
        }

        private async void OutputButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();
            await _viewModel.OutputAct();
        }

        private async void HistoryButton_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//timeline");
        }

        private async void UnitPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so there is no unit to make current.
            if (UnitPicker.SelectedIndex != -1)
            {
                await _viewModel.SelectCurrentUnit();
            }
        }

        private void LocateButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();

            _viewModel.Locate();
        }

        private void DriveLockButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();

            _viewModel.DriveLock();
        }

        private void DriveUnLockButton_Clicked(object sender, EventArgs e)
        {
            Vibration.Vibrate();

            _viewModel.DriveUnLock();
        }

        protected void RefreshPeriodically()
        {
            _viewModel.InitRefreshPeriodically();
            // Pre-incrementing gives this timer a unique number that the callback captures, so it
            // can compare it with the latest count.
            var timerNumber = ++_pinLabelTimerCount;
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                // A timer of an earlier appearance stops here.
                if (timerNumber != _pinLabelTimerCount)
                {
                    return false;
                }
                _viewModel.UpdatePinLabelCommand.Execute(null);
                // When Device.StartTimer gets false back, it stops repeating, so the view model's
                // ShouldRefresh decides how long the label keeps updating.
                return _viewModel.ShouldRefresh;
            });
        }

        private async void Status_Tapped(object sender, EventArgs e)
        {
            if (_viewModel.IsStatusAllowed.Value)
            {
                await Shell.Current.GoToAsync("//status");
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            UnitPicker.Focus();
        }

        private long OverrideNotificationUnitId()
        {
            var vehicleRepo = AppContainer.Resolve<VehicleRepository>();
            // The repository's called unit id takes precedence over the query value. It goes
            // through the parsing setter and is then cleared, so it is used only once.
            if (vehicleRepo.CalledUnitId != null)
            {
                UnitIdParam = vehicleRepo.CalledUnitId;
                vehicleRepo.CalledUnitId = null;
            }

            long result = _unitIdParam;
            // The field is reset so that a later appearance with no new id refreshes with 0
            // instead of the previous unit.
            _unitIdParam = 0;

            return result;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This must run before the refresh command because the command uses the id it returns.
            long notificationUnitId = OverrideNotificationUnitId();
            _viewModel.OnAppearing();
            _viewModel.RefreshDataCommand.Execute((true, notificationUnitId));
            RefreshPeriodically();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.OnDisappearing();
        }
    }
}
