using System;
using Xamarin.Forms;

namespace Patriot.UI
{
    public class PatriotMap : Xamarin.Forms.Maps.Map
    {
        // variable for checking if it is a home view (from home scene)
        public Boolean IsHome { get; set; }

        // variable for checking if it is a zone view (from zone settings scene)
        public Boolean IsZone { get; set; }

        /// <summary>
        /// Toggling the flag has no meaning of its own: any change notifies listeners, which then
        /// redraw the marker.
        /// </summary>
        public static readonly BindableProperty RedrawProperty = BindableProperty.Create("RedrawFlag", typeof(bool), typeof(PatriotMap), false, BindingMode.OneWay);
        public bool RedrawFlag
        {
            get { return (bool)GetValue(RedrawProperty); }
            set { SetValue(RedrawProperty, value); }
        }
        public void RedrawMarker()
        {
            RedrawFlag = !RedrawFlag;
        }
    }
}
