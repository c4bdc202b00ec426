/*
 * These are the same six ammo names and values as eeAmmoTypes, numbered 0 to 5.
 */
namespace MyCatVsZombies
{
    public enum eeAmmoTypesOCM
    {
        NinemmAmmo,     // 00
        Buckshot,       // 01
        three57,        // 02
        ForForMag,      // 03
        three08,        // 04
        Gasoline        // 05   
    }
}
