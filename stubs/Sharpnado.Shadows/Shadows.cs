// Stand-in for Sharpnado.Shadows' shadow container: holds the corner radius and shades of its
// content, either on itself or attached to another view. It only shows its content; no shadow
// is drawn.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Sharpnado.Shades
{
    public class Shadows : ContentView
    {
        // Attached, so a view that is not a Shadows (such as a tab host) can carry them too.
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.CreateAttached("CornerRadius", typeof(int), typeof(Shadows), 0);

        public static readonly BindableProperty ShadesProperty = BindableProperty.CreateAttached("Shades", typeof(IEnumerable<Shade>), typeof(Shadows), null);

        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public IEnumerable<Shade> Shades
        {
            get { return (IEnumerable<Shade>)GetValue(ShadesProperty); }
            set { SetValue(ShadesProperty, value); }
        }

        public static int GetCornerRadius(BindableObject view)
        {
            return (int)view.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(BindableObject view, int value)
        {
            view.SetValue(CornerRadiusProperty, value);
        }

        public static IEnumerable<Shade> GetShades(BindableObject view)
        {
            return (IEnumerable<Shade>)view.GetValue(ShadesProperty);
        }

        public static void SetShades(BindableObject view, IEnumerable<Shade> value)
        {
            view.SetValue(ShadesProperty, value);
        }
    }
}
