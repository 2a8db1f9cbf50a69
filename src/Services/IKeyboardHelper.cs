/*
 * Contract with one call that hides the on-screen keyboard.
 */
namespace Patriot.Services
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
