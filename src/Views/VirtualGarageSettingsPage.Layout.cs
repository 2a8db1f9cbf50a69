/*
 * Builds the garage schedule settings page in code. It sets up picker styles, a home toolbar item,
 * a grid holding a scrolling list of seven schedule rows, a shadowed save button, a busy spinner
 * and a Shell back-button override. Each row's controls bind to Garage.GarageItemN on the binding
 * context and are returned to the page's fields through out parameters. Focus loss goes to
 * Picker_Unfocused and switch changes go to EnableSwitch_Toggled.
 */
using Patriot.Resources;
using Patriot.UI;
using Sharpnado.Shades;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    public partial class VirtualGarageSettingsPage : ExtendedContentPage, IShellBusyPage
    {
        /// <summary>
        /// The busy indicator shares grid row 1 with the scroll view, so it draws over the rows
        /// while IsBusy is true.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetBinding(TitleProperty, "UnitName");
            Style = (Style)Application.Current.Resources["allPages"];

            var pickerStyle = new Style(typeof(Picker));
            pickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            pickerStyle.Setters.Add(new Setter { Property = VisualElement.VisualProperty, Value = PlatformVisual() });
            pickerStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 50d });
            pickerStyle.Setters.Add(new Setter { Property = Picker.FontSizeProperty, Value = 16d });
            Resources.Add(pickerStyle);

            var datePickerStyle = new Style(typeof(CustomDatePicker));
            datePickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            datePickerStyle.Setters.Add(new Setter { Property = VisualElement.VisualProperty, Value = PlatformVisual() });
            datePickerStyle.Setters.Add(new Setter { Property = DatePicker.FontSizeProperty, Value = 16d });
            Resources.Add(datePickerStyle);

            var timePickerStyle = new Style(typeof(CustomTimePicker));
            timePickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            timePickerStyle.Setters.Add(new Setter { Property = VisualElement.VisualProperty, Value = PlatformVisual() });
            timePickerStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 78d });
            timePickerStyle.Setters.Add(new Setter { Property = TimePicker.FormatProperty, Value = "HH:mm" });
            timePickerStyle.Setters.Add(new Setter { Property = TimePicker.FontSizeProperty, Value = 16d });
            Resources.Add(timePickerStyle);

            var switchStyle = new Style(typeof(Switch));
            switchStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            Resources.Add(switchStyle);

            var homeItem = new ToolbarItem
            {
                Text = Strings.ButtonHome,
                IconImageSource = "p_home.png"
            };
            homeItem.SetBinding(MenuItem.CommandProperty, "HomeCommand");
            ToolbarItems.Add(homeItem);

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var separator = new BoxView { BackgroundColor = Color.Red };
            Grid.SetColumn(separator, 0);
            grid.Children.Add(separator);

            var items = new StackLayout();
            items.Children.Add(CreateGarageRow(0, out DayPickerStart0, out TimePickerStart0, out DayPickerEnd0, out TimePickerEnd0, out EnableSwitch0));
            items.Children.Add(CreateGarageRow(1, out DayPickerStart1, out TimePickerStart1, out DayPickerEnd1, out TimePickerEnd1, out EnableSwitch1));
            items.Children.Add(CreateGarageRow(2, out DayPickerStart2, out TimePickerStart2, out DayPickerEnd2, out TimePickerEnd2, out EnableSwitch2));
            items.Children.Add(CreateGarageRow(3, out DayPickerStart3, out TimePickerStart3, out DayPickerEnd3, out TimePickerEnd3, out EnableSwitch3));
            items.Children.Add(CreateGarageRow(4, out DayPickerStart4, out TimePickerStart4, out DayPickerEnd4, out TimePickerEnd4, out EnableSwitch4));
            items.Children.Add(CreateGarageRow(5, out DayPickerStart5, out TimePickerStart5, out DayPickerEnd5, out TimePickerEnd5, out EnableSwitch5));
            items.Children.Add(CreateGarageRow(6, out DayPickerStart6, out TimePickerStart6, out DayPickerEnd6, out TimePickerEnd6, out EnableSwitch6));

            var scrollView = new ScrollView
            {
                Visual = VisualMarker.Default,
                Content = items
            };
            Grid.SetRow(scrollView, 1);
            grid.Children.Add(scrollView);

            var buttonArea = new StackLayout { Margin = new Thickness(0, 0, 0, 25) };
            Grid.SetRow(buttonArea, 2);

            var shadows = new Shadows();
            shadows.SetValue(Shadows.CornerRadiusProperty, 10);
            var shade = new SingleShadeExtension
            {
                Offset = new Point(2, 2),
                Opacity = 0.7,
                Color = Color.Black
            };
            shadows.SetValue(Shadows.ShadesProperty, ((IMarkupExtension<ReadOnlyCollection<Shade>>)shade).ProvideValue(null));

            SaveButton = new Button
            {
                StyleId = "SaveButton",
                Margin = new Thickness(40, 0),
                HeightRequest = 40,
                Text = Strings.ButtonConfirm,
                Style = (Style)Application.Current.Resources["normalButton"]
            };
            SaveButton.SetBinding(Button.CommandProperty, "SaveSettingsCommand");
            if (Device.RuntimePlatform == Device.Android)
                SaveButton.FontSize = 14;
            else if (Device.RuntimePlatform == Device.iOS)
                SaveButton.FontSize = 16;

            shadows.Content = SaveButton;
            buttonArea.Children.Add(shadows);
            grid.Children.Add(buttonArea);

            var busyIndicator = new ActivityIndicator
            {
                Scale = (OnPlatform<double>)Application.Current.Resources["ActivityIndicatorScale"],
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(busyIndicator, 1);
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            grid.Children.Add(busyIndicator);

            Content = grid;

            var backButtonBehavior = new BackButtonBehavior
            {
                IconOverride = "ArrowLeft.png",
                TextOverride = ""
            };
            backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, "GoBackCommand");
            Shell.SetBackButtonBehavior(this, backButtonBehavior);
        }

        private static IVisual PlatformVisual()
        {
            // Material visual on iOS, Default on every other platform.
            return Device.RuntimePlatform == Device.iOS ? VisualMarker.Material : VisualMarker.Default;
        }

        /// <summary>
        /// For index 2, the bindings use Garage.GarageItem2.DayStart and so on, with the enable
        /// flag at Garage.GarageItem2.Enabled.
        /// </summary>
        private StackLayout CreateGarageRow(int index, out Picker dayStart, out CustomTimePicker timeStart, out Picker dayEnd, out CustomTimePicker timeEnd, out Switch enableSwitch)
        {
            string item = $"Garage.GarageItem{index}";
            string enabled = item + ".Enabled";

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(2, 0),
                Spacing = 0
            };

            dayStart = new Picker { StyleId = $"DayPickerStart{index}" };
            dayStart.SetBinding(Picker.SelectedItemProperty, item + ".DayStart");
            // While the row's Enabled flag is false, the pickers and the dash are disabled.
            dayStart.SetBinding(VisualElement.IsEnabledProperty, enabled);
            // Day and time pickers both move on when they lose focus.
            dayStart.Unfocused += Picker_Unfocused;
            row.Children.Add(dayStart);

            timeStart = new CustomTimePicker { StyleId = $"TimePickerStart{index}" };
            timeStart.SetBinding(TimePicker.TimeProperty, item + ".TimeStart");
            timeStart.SetBinding(VisualElement.IsEnabledProperty, enabled);
            timeStart.Unfocused += Picker_Unfocused;
            row.Children.Add(timeStart);

            var dash = new Label
            {
                Text = "-",
                VerticalTextAlignment = TextAlignment.Center
            };
            dash.SetBinding(VisualElement.IsEnabledProperty, enabled);
            row.Children.Add(dash);

            dayEnd = new Picker { StyleId = $"DayPickerEnd{index}" };
            dayEnd.SetBinding(Picker.SelectedItemProperty, item + ".DayEnd");
            dayEnd.SetBinding(VisualElement.IsEnabledProperty, enabled);
            dayEnd.Unfocused += Picker_Unfocused;
            row.Children.Add(dayEnd);

            timeEnd = new CustomTimePicker { StyleId = $"TimePickerEnd{index}" };
            timeEnd.SetBinding(TimePicker.TimeProperty, item + ".TimeEnd");
            timeEnd.SetBinding(VisualElement.IsEnabledProperty, enabled);
            timeEnd.Unfocused += Picker_Unfocused;
            row.Children.Add(timeEnd);

            enableSwitch = new Switch
            {
                StyleId = $"EnableSwitch{index}",
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // The switch binds IsToggled rather than IsEnabled, so it stays usable for turning a
            // disabled row back on.
            enableSwitch.SetBinding(Switch.IsToggledProperty, enabled);
            enableSwitch.Toggled += EnableSwitch_Toggled;
            row.Children.Add(enableSwitch);

            // Left to right, the row reads start day, start time, dash, end day, end time, then
            // the switch pushed to the far end.
            return row;
        }
    }
}
