namespace MyCatVsZombies
{
    /// <summary>
    /// Names fourteen submenu identifiers, valued 0 to 13 in declared order.
    /// </summary>
    public enum eeMenusInvSubs
    {
        Main,
        Inventory,
        Equipment,
        Stats,
        Map,
        SaveandLoadMain,
        SaveGame,
        LoadGame,
        Shop,
        Perks,
        Quests,
        How2Play,
        ShowCredits,
        DoYouOAC
    }
}
