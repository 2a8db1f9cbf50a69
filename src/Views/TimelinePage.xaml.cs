/*
 * Shows a list of events bound to a view model resolved from the container, and hands the view
 * model's busy flag to the shell. Each time the page appears it loads the events and starts
 * periodic refresh. Tapping an event maps it only when maps are allowed.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Patriot.ViewModels;
using Patriot.Models.Event;
using Patriot.UI;
using Patriot.Containers;

namespace Patriot.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimelinePage : ContentPage, IBackablePage, IShellBusyPage
    {
        TimelineViewModel _viewModel;

        /// <summary>
        /// Reads and writes the view model's IsBusy, so the page keeps no busy state of its own.
        /// </summary>
        public bool ShellIsBusy
        {
            get => _viewModel.IsBusy;
            set => _viewModel.IsBusy = value;
        }

        public TimelinePage()
        {
            InitializeComponent();
            // One instance serves as both binding context and _viewModel, so bindings and
            // code-behind share its state.
            BindingContext = _viewModel = AppContainer.Resolve<TimelineViewModel>();

            _viewModel.RefreshAction = () =>
            {
                _viewModel.LoadEventsCommand.Execute(null);
            };
        }

        #region Events

        void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // A tap on an item that is not EventData, or any tap while IsMapAllowed is false, maps
            // nothing, but the item is still deselected.
            if (args.SelectedItem is EventData eventData && _viewModel.IsMapAllowed.Value)
            {
                _viewModel.MapEventCommand.Execute(eventData);
            }

            // Manually deselect item
            EventListView.SelectedItem = null;
        }

        void UpButton_Clicked(object sender, EventArgs e)
        {
            // Guards against indexing an empty list.
            if (_viewModel.Events.Value.Count > 0)
            {
                EventListView.ScrollTo(_viewModel.Events.Value[0], ScrollToPosition.Start, true);
            }
        }

        #endregion

        #region Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The view model's OnAppearing runs before the load command and before periodic
            // refresh starts.
            _viewModel.OnAppearing();
            _viewModel.LoadEventsCommand.Execute(null);
            _viewModel.InitRefreshPeriodically();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.OnDisappearing();
        }

        #endregion
    }
}
