// Stand-in for Sharpnado.Presentation.Forms' tab type: how the tab strip sizes its tabs. Fixed
// gives every tab the same width.
namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public enum TabType
    {
        Fixed
    }
}
