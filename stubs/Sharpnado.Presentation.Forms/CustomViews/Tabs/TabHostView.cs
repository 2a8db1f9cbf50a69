// Stand-in for Sharpnado.Presentation.Forms' tab host: a strip of tabs side by side, equal in
// width. Tapping a tab selects it. The segmented look (outline and separators) is kept as
// settings only and not drawn.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public class TabHostView : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabHostView), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((TabHostView)bindable).ShowSelection());

        public static readonly BindableProperty IsSegmentedProperty = BindableProperty.Create(nameof(IsSegmented), typeof(bool), typeof(TabHostView), false);

        public static readonly BindableProperty SegmentedHasSeparatorProperty = BindableProperty.Create(nameof(SegmentedHasSeparator), typeof(bool), typeof(TabHostView), false);

        public static readonly BindableProperty SegmentedOutlineColorProperty = BindableProperty.Create(nameof(SegmentedOutlineColor), typeof(Color), typeof(TabHostView), Color.Default);

        /// <summary>
        /// TabType is stored but never read in this stub, so the tabs are always equal star-sized
        /// columns. In Sharpnado.Tabs, TabType.Scrollable puts the tabs in a horizontal scroll view
        /// instead.
        /// </summary>
        public static readonly BindableProperty TabTypeProperty = BindableProperty.Create(nameof(TabType), typeof(TabType), typeof(TabHostView), TabType.Fixed);

        private readonly Grid _grid;

        public TabHostView()
        {
            _grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            Content = _grid;

            Tabs = new ObservableCollection<SegmentedTabItem>();
            Tabs.CollectionChanged += OnTabsChanged;
        }

        // The XAML fills this list; the strip is rebuilt whenever it changes.
        public ObservableCollection<SegmentedTabItem> Tabs { get; }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public bool IsSegmented
        {
            get { return (bool)GetValue(IsSegmentedProperty); }
            set { SetValue(IsSegmentedProperty, value); }
        }

        public bool SegmentedHasSeparator
        {
            get { return (bool)GetValue(SegmentedHasSeparatorProperty); }
            set { SetValue(SegmentedHasSeparatorProperty, value); }
        }

        public Color SegmentedOutlineColor
        {
            get { return (Color)GetValue(SegmentedOutlineColorProperty); }
            set { SetValue(SegmentedOutlineColorProperty, value); }
        }

        public TabType TabType
        {
            get { return (TabType)GetValue(TabTypeProperty); }
            set { SetValue(TabTypeProperty, value); }
        }

        private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (SegmentedTabItem tab in e.OldItems)
                {
                    tab.Tapped -= OnTabTapped;
                }
            }

            if (e.NewItems != null)
            {
                foreach (SegmentedTabItem tab in e.NewItems)
                {
                    tab.Tapped += OnTabTapped;
                }
            }

            // Lay the tabs out again, one star-sized column each.
            _grid.Children.Clear();
            _grid.ColumnDefinitions.Clear();
            for (int i = 0; i < Tabs.Count; i++)
            {
                _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                _grid.Children.Add(Tabs[i], i, 0);
            }

            ShowSelection();
        }

        private void OnTabTapped(object sender, System.EventArgs e)
        {
            SelectedIndex = Tabs.IndexOf((SegmentedTabItem)sender);
        }

        private void ShowSelection()
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                Tabs[i].IsSelected = i == SelectedIndex;
            }
        }
    }
}
