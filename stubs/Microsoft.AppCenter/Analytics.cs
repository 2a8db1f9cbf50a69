// Stand-in for Microsoft App Center's analytics service: only named when App Center is started.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
