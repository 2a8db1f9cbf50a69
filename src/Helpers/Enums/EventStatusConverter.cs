/*
 * Maps an event status to its localized text from Strings, one text per named status.
 * GetStatusImageString sorts statuses into ok, error and waiting by numeric range; this method
 * instead needs a case for each status.
 */
using Patriot.Enums;
using Patriot.Resources;

namespace Patriot.Helpers.Enums
{
    public static class EventStatusConverter
    {
        /// <summary>
        /// Display text of an event status; codes the app does not know get the unknown text.
        /// </summary>
        public static string GetString(EventStatus status)
        {
            switch (status)
            {
                case EventStatus.Submitted:
                    return Strings.EventStatusSubmitted;
                case EventStatus.Sent:
                    return Strings.EventStatusSent;
                case EventStatus.ReceivedByVehicle:
                    return Strings.EventStatusReceivedByVehicle;
                case EventStatus.Done:
                    return Strings.EventStatusDone;
                case EventStatus.NotDone:
                    return Strings.EventStatusNotDone;
                case EventStatus.Timeout:
                    return Strings.EventStatusTimeout;
                case EventStatus.InsufficientCredit:
                    return Strings.EventStatusInsufficientCredit;
                // A status outside the listed cases gets the unknown text instead of an exception.
                // This includes a number cast to EventStatus with no named member.
                default:
                    return Strings.EventStatusUnknown;
            }
        }
    }
}
