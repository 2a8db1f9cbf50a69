namespace Patriot.UI
{
    /// <summary>
    /// Top-level pages implement this so the shell's back button goes home from them instead of
    /// leaving the app.
    /// </summary>
    public interface IBackablePage
    {
    }
}
