/*
 * Xamarin.Forms Picker subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace Patriot.Renderers
{
    public class CustomPicker : Picker
    {
        public CustomPicker()
        {
        }
    }
}
