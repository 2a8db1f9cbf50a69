/*
 * Registration progress codes 0 to 3, with 99 set apart for an error.
 */
namespace Patriot.Enums
{
    public enum RegistrationStatus
    {
        RegistrationPending = 0,
        SmsSent = 1,
        SmsDelivered = 2,
        Registered = 3,
        RegistrationError = 99,
    }
}
