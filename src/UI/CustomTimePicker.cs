/*
 * Subclasses TimePicker without adding any behavior of its own.
 */
using Xamarin.Forms;

namespace Patriot.UI
{
    public class CustomTimePicker : TimePicker
    {
        public CustomTimePicker()
        {
        }
    }
}
