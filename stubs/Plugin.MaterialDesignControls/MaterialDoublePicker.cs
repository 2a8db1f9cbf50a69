// Stand-in for Plugin.MaterialDesignControls' double picker: chooses one item from each of two
// lists. It shows both choices joined by Separator. When asked to take focus it asks for the two
// values with its page's action sheet, one list after the other, instead of a native wheel.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.MaterialDesignControls
{
    public class MaterialDoublePicker : ContentView
    {
        private const string CancelText = "Cancel";

        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(MaterialDoublePickerType), typeof(MaterialDoublePicker), MaterialDoublePickerType.Lined);

        public static readonly BindableProperty SeparatorProperty = BindableProperty.Create(nameof(Separator), typeof(string), typeof(MaterialDoublePicker), null,
            propertyChanged: (bindable, oldValue, newValue) => ((MaterialDoublePicker)bindable).UpdateText());

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<string>), typeof(MaterialDoublePicker), null);

        public static readonly BindableProperty SecondaryItemsSourceProperty = BindableProperty.Create(nameof(SecondaryItemsSource), typeof(IEnumerable<string>), typeof(MaterialDoublePicker), null);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(string), typeof(MaterialDoublePicker), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((MaterialDoublePicker)bindable).UpdateText());

        public static readonly BindableProperty SecondarySelectedItemProperty = BindableProperty.Create(nameof(SecondarySelectedItem), typeof(string), typeof(MaterialDoublePicker), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((MaterialDoublePicker)bindable).UpdateText());

        private readonly Label _label;

        public MaterialDoublePicker()
        {
            _label = new Label();
            Content = _label;

            // Focus() raises this request; on a phone the renderer would open the picker.
            FocusChangeRequested += OnFocusChangeRequested;
        }

        public event EventHandler<SelectedIndexesEventArgs> SelectedIndexesChanged;

        public MaterialDoublePickerType Type
        {
            get { return (MaterialDoublePickerType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public string Separator
        {
            get { return (string)GetValue(SeparatorProperty); }
            set { SetValue(SeparatorProperty, value); }
        }

        public IEnumerable<string> ItemsSource
        {
            get { return (IEnumerable<string>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public IEnumerable<string> SecondaryItemsSource
        {
            get { return (IEnumerable<string>)GetValue(SecondaryItemsSourceProperty); }
            set { SetValue(SecondaryItemsSourceProperty, value); }
        }

        public string SelectedItem
        {
            get { return (string)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public string SecondarySelectedItem
        {
            get { return (string)GetValue(SecondarySelectedItemProperty); }
            set { SetValue(SecondarySelectedItemProperty, value); }
        }

        private async void OnFocusChangeRequested(object sender, FocusRequestArgs e)
        {
            if (!e.Focus)
            {
                return;
            }

            // Tells Focus() the request was taken.
            e.Result = true;

            // The picker has no dialog of its own, so it borrows the page it sits on.
            Element parent = Parent;
            while (parent != null && !(parent is Page))
            {
                parent = parent.Parent;
            }

            var page = (Page)parent;
            if (page == null)
            {
                return;
            }

            // Cancel, or no answer, at either step leaves both choices as they were.
            string first = await page.DisplayActionSheet(null, CancelText, null, ItemsSource.ToArray());
            if (first == null || first == CancelText)
            {
                return;
            }

            string second = await page.DisplayActionSheet(null, CancelText, null, SecondaryItemsSource.ToArray());
            if (second == null || second == CancelText)
            {
                return;
            }

            SelectedItem = first;
            SecondarySelectedItem = second;
            SelectedIndexesChanged?.Invoke(this, new SelectedIndexesEventArgs());
        }

        private void UpdateText()
        {
            _label.Text = SelectedItem + Separator + SecondarySelectedItem;
        }
    }
}
