/*
 * Two weapon categories, melee and ranged, in the VALLATRO namespace.
 */
namespace VALLATRO
{
    public enum WeaponEnums
    {
        Melee,
        Range
    }
}
