// Stand-in for Xamarin.Forms.Maps' map element: the base of shapes drawn on the map.
namespace Xamarin.Forms.Maps
{
    public abstract class MapElement : BindableObject
    {
    }
}
