/*
 * Names six ammo kinds, valued 0 to 5 in declared order.
 */
namespace MyCatVsZombies
{
    public enum eeAmmoTypes
    {
        NinemmAmmo,     // 00
        Buckshot,       // 01
        three57,        // 02
        ForForMag,      // 03
        three08,        // 04
        Gasoline        // 05
    }
}
