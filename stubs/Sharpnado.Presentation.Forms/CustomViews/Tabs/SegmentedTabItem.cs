// Stand-in for Sharpnado.Presentation.Forms' segmented tab: one tab of a TabHostView, showing
// its label text. The selected tab is filled with SelectedTabColor and its text turns
// SelectedLabelColor; the others show UnselectedLabelColor text.
using System;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public class SegmentedTabItem : ContentView
    {
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(SegmentedTabItem), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedTabItem)bindable).UpdateLook());

        public static readonly BindableProperty LabelSizeProperty = BindableProperty.Create(nameof(LabelSize), typeof(double), typeof(SegmentedTabItem), 14.0,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedTabItem)bindable).UpdateLook());

        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(SegmentedTabItem), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedTabItem)bindable).UpdateLook());

        public static readonly BindableProperty SelectedLabelColorProperty = BindableProperty.Create(nameof(SelectedLabelColor), typeof(Color), typeof(SegmentedTabItem), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedTabItem)bindable).UpdateLook());

        public static readonly BindableProperty UnselectedLabelColorProperty = BindableProperty.Create(nameof(UnselectedLabelColor), typeof(Color), typeof(SegmentedTabItem), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedTabItem)bindable).UpdateLook());

        private readonly Label _label;
        private bool _isSelected;

        public SegmentedTabItem()
        {
            _label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Content = _label;

            // The host listens for this to select the tab.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Tapped?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);

            UpdateLook();
        }

        internal event EventHandler Tapped;

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public double LabelSize
        {
            get { return (double)GetValue(LabelSizeProperty); }
            set { SetValue(LabelSizeProperty, value); }
        }

        public Color SelectedTabColor
        {
            get { return (Color)GetValue(SelectedTabColorProperty); }
            set { SetValue(SelectedTabColorProperty, value); }
        }

        public Color SelectedLabelColor
        {
            get { return (Color)GetValue(SelectedLabelColorProperty); }
            set { SetValue(SelectedLabelColorProperty, value); }
        }

        public Color UnselectedLabelColor
        {
            get { return (Color)GetValue(UnselectedLabelColorProperty); }
            set { SetValue(UnselectedLabelColorProperty, value); }
        }

        // Set by the host when its SelectedIndex changes.
        public bool IsSelected
        {
            get { return _isSelected; }
            // Unlike Sharpnado.Tabs, where IsSelected is a bindable property that can be set from
            // XAML or a binding, this stub keeps it as a plain field with an internal setter. Only
            // TabHostView sets it, and no property change is raised when it does.
            internal set
            {
                _isSelected = value;
                UpdateLook();
            }
        }

        private void UpdateLook()
        {
            _label.Text = Label;
            _label.FontSize = LabelSize;
            _label.TextColor = _isSelected ? SelectedLabelColor : UnselectedLabelColor;
            BackgroundColor = _isSelected ? SelectedTabColor : Color.Transparent;
        }
    }
}
