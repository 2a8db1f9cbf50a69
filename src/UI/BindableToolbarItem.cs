/*
 * Adds an IsVisible bindable property to a toolbar item, which shows or hides the item by adding
 * it to or removing it from its parent page's ToolbarItems on the main thread.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Patriot.UI
{
	public class BindableToolbarItem : ToolbarItem
    {
		public static readonly BindableProperty IsVisibleProperty =
			BindableProperty.Create(
				propertyName: nameof(IsVisible),
				returnType: typeof(bool),
				declaringType: typeof(BindableToolbarItem),
				propertyChanged: OnIsVisibleChanged,
                defaultValue: true,
                defaultBindingMode: BindingMode.TwoWay);

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var toolbarItem = bindable as BindableToolbarItem;

            // Changes made before the item has a parent are ignored, and the cast below requires
            // the parent to be a ContentPage.
            if (toolbarItem == null || toolbarItem.Parent == null)
                return;

            var toolbarItems = ((ContentPage)toolbarItem.Parent).ToolbarItems;

			// The Contains checks keep the item from being added twice or removed when it is
			// absent.
			if ((bool)newvalue && !toolbarItems.Contains(toolbarItem))
				Device.BeginInvokeOnMainThread(() => toolbarItems.Add(toolbarItem));

			else if (!(bool)newvalue && toolbarItems.Contains(toolbarItem))
				Device.BeginInvokeOnMainThread(() => toolbarItems.Remove(toolbarItem));
        }
    }
}
