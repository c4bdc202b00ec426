namespace MyCatVsZombies
{
    /// <summary>
    /// Names three menu tabs, valued 0 to 2 in declared order.
    /// </summary>
    public enum eeMenusInvMain
    {
        Inventory,
        Perks,
        Map
    }
}
