/*
 * Unit model codes starting at 1, so a default value of 0 matches no member.
 */
namespace Patriot.Enums
{
    public enum UnitType
    {
        PatriotX = 1,
        PatriotEU = 2,
    }
}
