// Stand-in for Xamarin.Forms.Maps' map type: the three looks the app lets the user choose.
namespace Xamarin.Forms.Maps
{
    public enum MapType
    {
        Street,
        Satellite,
        Hybrid
    }
}
