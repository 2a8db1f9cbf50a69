// Stand-in for Sharpnado.Presentation.Forms' root namespace: the app imports it but uses
// nothing from it, so this empty class only makes the namespace exist.
namespace Sharpnado.Presentation.Forms
{
    public static class NamespaceMarker
    {
    }
}
