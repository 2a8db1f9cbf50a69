/*
 * Contract for a page that exposes a settable busy flag, ShellIsBusy.
 */
namespace Patriot.UI
{
    public interface IShellBusyPage
    {
        bool ShellIsBusy { get; set; }
    }
}
