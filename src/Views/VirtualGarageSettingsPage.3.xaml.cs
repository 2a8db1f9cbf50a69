using Patriot.UI;

namespace Patriot.Views
{
    public partial class VirtualGarageSettingsPage : ExtendedContentPage, IShellBusyPage
    {
    }
}
