/*
 * Builds the status page's visual tree in code rather than XAML. A root grid holds a one-unit red
 * line above a content grid, which holds a scrolling stack of status rows and, below it, a
 * shadowed bar with the locate and history buttons. The static helpers create the pieces of each
 * row and place them in its three columns. Every style and converter is read from the
 * application's resource dictionary, so those resources must be loaded before the page is built.
 */
using Patriot.Resources;
using Patriot.UI;
using Sharpnado.Shades;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Patriot.Views
{
    public partial class StatusPage : ContentPage, IBackablePage, IShellBusyPage
    {
        /// <summary>
        /// Every binding path resolves against the page's BindingContext, so a renamed view-model
        /// property leaves its element blank rather than failing. The busy indicator is added last
        /// into row 1, so it draws over the content grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetBinding(Page.TitleProperty, "UnitName");
            Style = Resource<Style>("allPages");

            var homeItem = new ToolbarItem { Text = Strings.ButtonHome };
            homeItem.SetBinding(MenuItem.CommandProperty, "HomeCommand");
            homeItem.IconImageSource = "p_home.png";
            ToolbarItems.Add(homeItem);

            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var topLine = new BoxView { BackgroundColor = Color.Red };
            Grid.SetColumn(topLine, 0);
            rootGrid.Children.Add(topLine);

            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(contentGrid, 1);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 0);

            var statusStack = new StackLayout
            {
                Margin = new Thickness(10),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // GPS signal
            var gpsRow = CreateStatusRow();
            gpsRow.Children.Add(CreateCaption(Strings.LabelGPSSignal));
            gpsRow.Children.Add(CreateSignalBar("CurrentUnit.Status.GpsProgress"));
            gpsRow.Children.Add(CreateValueLabel("CurrentUnit.Status.Gps", 2, "{0}"));
            statusStack.Children.Add(gpsRow);

            // GSM signal
            var gsmRow = CreateStatusRow();
            gsmRow.Children.Add(CreateCaption(Strings.LabelGSMSignal));
            gsmRow.Children.Add(CreateSignalBar("CurrentUnit.Status.GsmProgress"));
            gsmRow.Children.Add(CreateValueLabel("CurrentUnit.Status.GsmPrc", 2, "{0}%"));
            statusStack.Children.Add(gsmRow);

            // Current speed
            var speedRow = CreateStatusRow();
            speedRow.Children.Add(CreateCaption(Strings.LabelCurrentSpeed));
            speedRow.Children.Add(CreateSignalBar("CurrentUnit.Status.SpeedProgress"));
            speedRow.Children.Add(CreateValueLabel("CurrentUnit.Status.Speed", 2, "{0} km/h"));
            statusStack.Children.Add(speedRow);

            // Ignition
            var ignitionRow = CreateStatusRow();
            ignitionRow.Children.Add(CreateCaption(Strings.LabelIgnition));
            var ignitionValue = CreateValueLabel("CurrentUnit.Status.Ignition", 1, converter: Resource<IValueConverter>("NumberToOnOffConverter"));
            ignitionValue.FontAttributes = FontAttributes.Bold;
            ignitionRow.Children.Add(ignitionValue);
            statusStack.Children.Add(ignitionRow);

            // License
            var licenseRow = CreateStatusRow();
            var licenseCaption = CreateCaption(null);
            licenseCaption.SetBinding(Label.TextProperty, "CurrentUnit.LicenseText");
            licenseRow.Children.Add(licenseCaption);
            var licenseStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(licenseStack, 1);
            LabelLicenseValue = new Label { StyleId = "LabelLicenseValue" };
            LabelLicenseValue.SetBinding(Label.TextProperty, "CurrentUnit.License", converter: Resource<IValueConverter>("LicenseDateConverter"));
            LabelLicenseValue.SetBinding(Label.TextColorProperty, "CurrentUnit.LicenseTextColor");
            LabelLicenseValue.Style = Resource<Style>("LabelStatus");
            licenseStack.Children.Add(LabelLicenseValue);
            licenseStack.Children.Add(CreateWarningIcon("CurrentUnit.IsIconVisible"));
            licenseRow.Children.Add(licenseStack);
            statusStack.Children.Add(licenseRow);

            // Next technical inspection
            var stkRow = CreateStatusRow();
            stkRow.Children.Add(CreateCaption(Strings.LabelNextSTK));
            var stkStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(stkStack, 1);
            LabelStkValue = new Label { StyleId = "LabelStkValue" };
            LabelStkValue.SetBinding(Label.TextProperty, "CurrentUnit.Stk.Date", converter: Resource<IValueConverter>("LicenseDateConverter"));
            LabelStkValue.SetBinding(Label.TextColorProperty, "CurrentUnit.Stk.TextColor");
            LabelStkValue.Style = Resource<Style>("LabelStatus");
            stkStack.Children.Add(LabelStkValue);
            stkStack.Children.Add(CreateWarningIcon("CurrentUnit.Stk.IsIconVisible"));
            stkRow.Children.Add(stkStack);
            statusStack.Children.Add(stkRow);

            // Voltage
            var voltageRow = CreateStatusRow();
            voltageRow.Children.Add(CreateCaption(Strings.LabelVoltage));
            voltageRow.Children.Add(CreateValueLabel("CurrentUnit.Status.Battery", 1, "{0:F1} V"));
            statusStack.Children.Add(voltageRow);

            // Output
            var outputRow = CreateStatusRow();
            outputRow.SetBinding(VisualElement.IsVisibleProperty, "IsOutputUnitAllowed.Value");
            var outputCaption = CreateCaption(null);
            outputCaption.SetBinding(Label.TextProperty, "CurrentUnit.Buttons.OutputButtonText");
            outputRow.Children.Add(outputCaption);
            var outputValue = CreateValueLabel("CurrentUnit.OutputStatusText", 1);
            outputValue.FontAttributes = FontAttributes.Bold;
            outputRow.Children.Add(outputValue);
            statusStack.Children.Add(outputRow);

            // Temperature
            var temperatureRow = CreateStatusRow();
            temperatureRow.SetBinding(VisualElement.IsVisibleProperty, "CurrentUnit.Status.IsTempVisible");
            temperatureRow.Children.Add(CreateCaption(Strings.LabelTemperature));
            temperatureRow.Children.Add(CreateValueLabel("CurrentUnit.Status.IntTemp", 1, "{0} °C"));
            statusStack.Children.Add(temperatureRow);

            // Drive lock
            var lockRow = CreateStatusRow();
            lockRow.SetBinding(VisualElement.IsVisibleProperty, "IsDriveLockVisible.Value");
            lockRow.Children.Add(CreateCaption(Strings.LabelLock));
            lockRow.Children.Add(CreateValueLabel("CurrentUnit.Status.DriveLock", 1, converter: Resource<IValueConverter>("NumberToLockStatusConverter")));
            statusStack.Children.Add(lockRow);

            // Location
            var locationRow = CreateStatusRow();
            locationRow.VerticalOptions = LayoutOptions.FillAndExpand;
            var locationCaption = new Label
            {
                Text = Strings.LabelLocation,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black,
                FontSize = 16
            };
            Grid.SetColumn(locationCaption, 0);
            locationRow.Children.Add(locationCaption);

            var locationStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(locationStack, 1);
            Grid.SetColumnSpan(locationStack, 2);

            var locationTitle = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.Black,
                FontSize = 16
            };
            locationTitle.SetBinding(Label.TextProperty, "CurrentUnit.Status.Title");
            locationStack.Children.Add(locationTitle);

            var locationTime = new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.Black,
                FontSize = 16
            };
            locationTime.SetBinding(Label.TextProperty, "CurrentUnit.Status.Time", converter: Resource<IValueConverter>("UnixTimeRecentConverter"));
            locationStack.Children.Add(locationTime);

            locationRow.Children.Add(locationStack);
            statusStack.Children.Add(locationRow);

            scrollView.Content = statusStack;
            contentGrid.Children.Add(scrollView);

            // Action buttons
            var buttonsShadow = new Shadows
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 15)
            };
            Grid.SetRow(buttonsShadow, 1);
            buttonsShadow.SetValue(Shadows.CornerRadiusProperty, 12);
            buttonsShadow.SetValue(Shadows.ShadesProperty, new ReadOnlyCollection<Shade>(new List<Shade>
            {
                new Shade { Offset = new Point(2, 2), Opacity = 0.7, Color = Color.Black }
            }));
            buttonsShadow.SetBinding(VisualElement.IsVisibleProperty, "AreButtonsAllowed.Value");

            var buttonsFrame = new Frame { Style = Resource<Style>("mapButton") };

            var buttonsGrid = new Grid
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var locateColumn = new ColumnDefinition();
            locateColumn.SetBinding(ColumnDefinition.WidthProperty, "IsLocateAllowed.Value", converter: Resource<IValueConverter>("GridStarSizeConverter"));
            buttonsGrid.ColumnDefinitions.Add(locateColumn);
            var dividerColumn = new ColumnDefinition();
            dividerColumn.SetBinding(ColumnDefinition.WidthProperty, "IsDividerVisible.Value", converter: Resource<IValueConverter>("GridDividerSizeConverter"));
            buttonsGrid.ColumnDefinitions.Add(dividerColumn);
            var historyColumn = new ColumnDefinition();
            historyColumn.SetBinding(ColumnDefinition.WidthProperty, "IsHistoryAllowed.Value", converter: Resource<IValueConverter>("GridStarSizeConverter"));
            buttonsGrid.ColumnDefinitions.Add(historyColumn);

            var locateButton = CreateButtonStack(0);
            locateButton.SetBinding(VisualElement.IsVisibleProperty, "IsLocateAllowed.Value");
            var locateTap = new TapGestureRecognizer();
            locateTap.Tapped += LocateButton_Clicked;
            locateButton.GestureRecognizers.Add(locateTap);
            LocateIcon = new Image
            {
                StyleId = "LocateIcon",
                Source = "p_loc_main.png",
                Margin = new Thickness(0, 0, 10, 0)
            };
            locateButton.Children.Add(LocateIcon);
            locateButton.Children.Add(CreateButtonLabel(Strings.ButtonActualize));
            buttonsGrid.Children.Add(locateButton);

            var separator = new BoxView
            {
                WidthRequest = 1,
                Color = Color.White,
                Margin = new Thickness(0, 0)
            };
            separator.SetBinding(VisualElement.IsVisibleProperty, "IsDividerVisible.Value");
            Grid.SetColumn(separator, 1);
            buttonsGrid.Children.Add(separator);

            var historyButton = CreateButtonStack(2);
            historyButton.SetBinding(VisualElement.IsVisibleProperty, "IsHistoryAllowed.Value");
            var historyTap = new TapGestureRecognizer();
            historyTap.Tapped += HistoryButton_Clicked;
            historyButton.GestureRecognizers.Add(historyTap);
            historyButton.Children.Add(new Image
            {
                Source = "p_history.png",
                Margin = new Thickness(0, 0, 10, 0)
            });
            historyButton.Children.Add(CreateButtonLabel(Strings.ButtonHistory));
            buttonsGrid.Children.Add(historyButton);

            buttonsFrame.Content = buttonsGrid;
            buttonsShadow.Content = buttonsFrame;
            contentGrid.Children.Add(buttonsShadow);
            rootGrid.Children.Add(contentGrid);

            var busyIndicator = new ActivityIndicator();
            Grid.SetRow(busyIndicator, 1);
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.Scale = Resource<OnPlatform<double>>("ActivityIndicatorScale");
            busyIndicator.HorizontalOptions = LayoutOptions.Center;
            busyIndicator.VerticalOptions = LayoutOptions.Center;
            rootGrid.Children.Add(busyIndicator);

            Content = rootGrid;
        }

        /// <summary>
        /// Throws if the key is absent or the stored value is another type; an OnPlatform resource
        /// is read as OnPlatform&lt;T&gt;, which converts to its value.
        /// </summary>
        private static T Resource<T>(string key) => (T)Application.Current.Resources[key];

        private static Grid CreateStatusRow()
        {
            // After the two 15-unit gaps, the width splits 4:6:3; for example, 390 units leave
            // 360, giving about 111, 166 and 83.
            return new Grid
            {
                ColumnSpacing = 15,
                RowSpacing = 15,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                },
                Margin = new Thickness(0, 5)
            };
        }

        private static Label CreateCaption(string text)
        {
            var label = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.End,
                Style = Resource<Style>("LabelStatus")
            };
            // Column 0 holds the caption; callers that pass null bind Text afterwards.
            Grid.SetColumn(label, 0);
            return label;
        }

        private static ProgressBar CreateSignalBar(string path)
        {
            var bar = new ProgressBar
            {
                ProgressColor = Color.Red,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(bar, 1);
            // The bound value is read on ProgressBar's 0-to-1 scale.
            bar.SetBinding(ProgressBar.ProgressProperty, path);
            return bar;
        }

        private static Label CreateValueLabel(string path, int column, string stringFormat = null, IValueConverter converter = null)
        {
            var label = new Label();
            // The format is applied to the converted value; for example, 57 with "{0}%" shows
            // "57%".
            label.SetBinding(Label.TextProperty, path, converter: converter, stringFormat: stringFormat);
            Grid.SetColumn(label, column);
            label.Style = Resource<Style>("LabelStatus");
            return label;
        }

        private static Image CreateWarningIcon(string visibilityPath)
        {
            var icon = new Image { Source = "p_stts_err.png" };
            // No column is set, because the icon sits inside a stack already placed in column 1.
            icon.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            return icon;
        }

        private static StackLayout CreateButtonStack(int column)
        {
            var stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0),
                Margin = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Center
            };
            // The button grid uses column 0 for locate and column 2 for history, with the
            // separator between them in column 1.
            Grid.SetColumn(stack, column);
            return stack;
        }

        private static Label CreateButtonLabel(string text)
        {
            // The font size is 14 on Android and 16 on every other platform.
            return new Label
            {
                Text = text,
                Style = Resource<Style>("pruhlednyLabel"),
                FontSize = Device.RuntimePlatform == Device.Android ? 14d : 16d
            };
        }
    }
}
