/*
 * Code-behind for a settings page with seven schedule rows, each made of an enable switch, a start
 * and an end day picker and a start and an end time picker. The constructor wraps each row's
 * controls in a VirtualGarageGroup and fills every day picker with the week's short day names.
 * Turning a switch on makes its group the one that has focus, resets it and calls MoveToNext from
 * the switch; each picker that then loses focus is passed to that group's MoveToNext. OnAppearing
 * loads settings through the view model, and the _loaded flag keeps both handlers idle until
 * loading finishes.
 */
using System;
using System.Collections.Generic;
using Patriot.Containers;
using Patriot.Helpers;
using Patriot.Models.UI;
using Patriot.ViewModels;
using Patriot.UI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VirtualGarageSettingsPage : ExtendedContentPage, IShellBusyPage
	{
		/// <summary>
		/// Resolved from the container in the constructor and also used as the page's
		/// BindingContext.
		/// </summary>
		readonly VirtualGarageSettingsViewModel _viewModel;
        VirtualGarageGroup _group0;
        VirtualGarageGroup _group1;
        VirtualGarageGroup _group2;
        VirtualGarageGroup _group3;
        VirtualGarageGroup _group4;
        VirtualGarageGroup _group5;
        VirtualGarageGroup _group6;
        /// <summary>
        /// The group whose switch was turned on most recently; it stays null until a switch is
        /// turned on after loading.
        /// </summary>
        VirtualGarageGroup _currentFocus;

        /// <summary>
        /// Stays false while LoadSettings runs, so switch and picker events raised as loaded values
        /// reach the controls do nothing.
        /// </summary>
        bool _loaded = false;

        /// <summary>
        /// Forwards directly to the view model's IsBusy, so the page keeps no busy state of its
        /// own.
        /// </summary>
        public bool ShellIsBusy { get => _viewModel.IsBusy; set => _viewModel.IsBusy = value; }

		public VirtualGarageSettingsPage () 
		{
			// Must run first, because the named switches and pickers used by PrepareGroups and
			// PreparePickers are created here.
			InitializeComponent ();

			BindingContext = _viewModel = AppContainer.Resolve<VirtualGarageSettingsViewModel>();
			PrepareGroups();
			PreparePickers();
		}

        void PrepareGroups()
        {
            // Each group's Current starts at its enable switch, the point from which
            // EnableSwitch_Toggled begins moving through the row.
            _group0 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch0,
                DayPickerStart = DayPickerStart0,
                TimePickerStart = TimePickerStart0,
                DayPickerEnd = DayPickerEnd0,
                TimePickerEnd = TimePickerEnd0,
                Current = EnableSwitch0,
            };
            _group1 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch1,
                DayPickerStart = DayPickerStart1,
                TimePickerStart = TimePickerStart1,
                DayPickerEnd = DayPickerEnd1,
                TimePickerEnd = TimePickerEnd1,
                Current = EnableSwitch1,
            };
            _group2 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch2,
                DayPickerStart = DayPickerStart2,
                TimePickerStart = TimePickerStart2,
                DayPickerEnd = DayPickerEnd2,
                TimePickerEnd = TimePickerEnd2,
                Current = EnableSwitch2,
            };
            _group3 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch3,
                DayPickerStart = DayPickerStart3,
                TimePickerStart = TimePickerStart3,
                DayPickerEnd = DayPickerEnd3,
                TimePickerEnd = TimePickerEnd3,
                Current = EnableSwitch3,
            };
            _group4 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch4,
                DayPickerStart = DayPickerStart4,
                TimePickerStart = TimePickerStart4,
                DayPickerEnd = DayPickerEnd4,
                TimePickerEnd = TimePickerEnd4,
                Current = EnableSwitch4,
            };
            _group5 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch5,
                DayPickerStart = DayPickerStart5,
                TimePickerStart = TimePickerStart5,
                DayPickerEnd = DayPickerEnd5,
                TimePickerEnd = TimePickerEnd5,
                Current = EnableSwitch5,
            };
            _group6 = new VirtualGarageGroup()
            {
                EnableSwitch = EnableSwitch6,
                DayPickerStart = DayPickerStart6,
                TimePickerStart = TimePickerStart6,
                DayPickerEnd = DayPickerEnd6,
                TimePickerEnd = TimePickerEnd6,
                Current = EnableSwitch6,
            };
        }

        void PreparePickers()
        {
            PreparePicker(DayPickerStart0);
            PreparePicker(DayPickerEnd0);
            PreparePicker(DayPickerStart1);
            PreparePicker(DayPickerEnd1);
            PreparePicker(DayPickerStart2);
            PreparePicker(DayPickerEnd2);
            PreparePicker(DayPickerStart3);
            PreparePicker(DayPickerEnd3);
            PreparePicker(DayPickerStart4);
            PreparePicker(DayPickerEnd4);
            PreparePicker(DayPickerStart5);
            PreparePicker(DayPickerEnd5);
            PreparePicker(DayPickerStart6);
            PreparePicker(DayPickerEnd6);

        }

        void PreparePicker(Picker picker)
        {
            // The list starts with Monday and ends with Sunday, so index 0 is Monday and index 6
            // is Sunday.
            picker.ItemsSource = new List<string>() {
                Patriot.Resources.Strings.DayShortMonday,
                Patriot.Resources.Strings.DayShortTuesday,
                Patriot.Resources.Strings.DayShortWednesday,
                Patriot.Resources.Strings.DayShortThursday,
                Patriot.Resources.Strings.DayShortFriday,
                Patriot.Resources.Strings.DayShortSaturday,
                Patriot.Resources.Strings.DayShortSunday };
        }

        void EnableSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            // Skips toggles raised while settings are still loading.
            if (!_loaded)
                return;
            // Only switching on moves focus; switching off does nothing.
            if (e.Value == false)
                return;
            if (sender is Switch sw)
            {
                // The group that had focus before is reset before focus moves to the new row.
                if (_currentFocus != null)
                    _currentFocus.Reset();
                if (sw == EnableSwitch0)
                    _currentFocus = _group0;
                if (sw == EnableSwitch1)
                    _currentFocus = _group1;
                if (sw == EnableSwitch2)
                    _currentFocus = _group2;
                if (sw == EnableSwitch3)
                    _currentFocus = _group3;
                if (sw == EnableSwitch4)
                    _currentFocus = _group4;
                if (sw == EnableSwitch5)
                    _currentFocus = _group5;
                if (sw == EnableSwitch6)
                    _currentFocus = _group6;

                // Reset and then MoveToNext from Current start the new group at its switch.
                _currentFocus.Reset();
                _currentFocus.MoveToNext(_currentFocus.Current);
            }
        }

        void Picker_Unfocused(object sender, EventArgs e)
        {
            if (!_loaded)
                return;
            // The null-conditional call does nothing when no switch has been turned on since
            // loading.
            _currentFocus?.MoveToNext((View)sender);
        }

        protected async override void OnAppearing()
		{
            // Cleared again on each appearance, because the page can appear more than once and
            // reloads its settings every time.
            _loaded = false;
            base.OnAppearing();
			await _viewModel.LoadSettings();
            _loaded = true;
        }
	}
}
