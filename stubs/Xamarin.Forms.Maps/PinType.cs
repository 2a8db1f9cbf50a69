// Stand-in for Xamarin.Forms.Maps' pin type: only the kind of pin the app places.
namespace Xamarin.Forms.Maps
{
    public enum PinType
    {
        Place
    }
}
