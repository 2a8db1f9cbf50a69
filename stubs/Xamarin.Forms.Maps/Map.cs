// Stand-in for Xamarin.Forms.Maps' map control: keeps pins, shapes, map type and the visible
// region as plain state. On a phone a renderer draws the map; here nothing draws it.
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

// The phone stand-in is the map's renderer: it reports where the user dragged and pinched the map.
[assembly: InternalsVisibleTo("Patriot.Host")]

namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public ObservableCollection<MapElement> MapElements { get; } = new ObservableCollection<MapElement>();

        public MapType MapType
        {
            get { return (MapType)GetValue(MapTypeProperty); }
            set { SetValue(MapTypeProperty, value); }
        }

        public bool IsShowingUser
        {
            get { return (bool)GetValue(IsShowingUserProperty); }
            set { SetValue(IsShowingUserProperty, value); }
        }

        // Null until the first MoveToRegion.
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan)
        {
            // No native map will report back where it moved, so the requested region becomes
            // the visible region at once.
            SetVisibleRegion(mapSpan);
        }

        // Called when the map moves, by the app or by the user's drag and pinch; listeners hear
        // about it as they would on a phone.
        internal void SetVisibleRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
            OnPropertyChanged(nameof(VisibleRegion));
        }
    }
}
