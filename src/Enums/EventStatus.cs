/*
 * Event progress codes. Values 0 to 3 lead up to Done, and the codes from 100 up are the other
 * outcomes.
 */
namespace Patriot.Enums
{
    public enum EventStatus
    {
        Submitted = 0,
        Sent = 1,
        ReceivedByVehicle = 2,
        Done = 3,
        NotDone = 100,
        Timeout = 101,
        InsufficientCredit = 102,
    }
}
