/*
 * Event action kinds, numbered explicitly from 0 to 7.
 */
namespace Patriot.Enums
{
    public enum EventActionType
    {
        Localize = 0,
        On = 1,
        Off = 2,
        Imp = 3,
        Time_On = 4,
        None = 5,
        Lock = 6,
        UnLock = 7,
    }
}
