/*
 * Shares one fixed timestamp value as the read-only DefaultTime.
 */
namespace Patriot.Constants
{
    public static class TimeConstants
    {
        public static readonly long DefaultTime = 1483315200;
    }
}
