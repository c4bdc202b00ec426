namespace MyCatVsZombies
{
    /// <summary>
    /// Values 0 to 8 line up with eeGuns, but 9 is BodyArmor here and FlameThrower there. Casting
    /// between the two enums therefore agrees only for 0 to 8.
    /// </summary>
    public enum eeItemType
    {
        // Guns and armor - First 10
        CompactPistol,      // 0
        SpecOpsPistol,      // 1
        MacDaddy,           // 2
        SuperMag,           // 3
        BlackMamba,         // 4
        Shotgun,            // 5
        CombatShotgun,      // 6
        HuntingRifle,       // 7
        AssaultRifle,       // 8
        BodyArmor,          // 9
        // Ammo - Next 5      
        NinemmAmmo,         // 10
        Buckshot,           // 11
        ThreeFiveSeven,     // 12
        FourFourMag,        // 13
        TwoTwoThree,        // 14
        // Healing - Next 1
        TunaCan,            // 15
        // CatNip - Next 1
        CatNip              // 16
    }
}
