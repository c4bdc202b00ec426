namespace MyCatVsZombies
{
    /// <summary>
    /// Names five item categories, valued 0 to 4 in declared order.
    /// </summary>
    public enum eeItemSubTypes
    {
        Gun,        // 00
        Ammo,       // 01
        Healing,    // 02
        CatNip,     // 03
        Armor       // 04
    }
}
