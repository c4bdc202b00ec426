namespace MyCatVsZombies
{
    /// <summary>
    /// Names five main menu entries, valued 0 to 4 in declared order.
    /// </summary>
    public enum eeMenusMain
    {
        NewGame,
        Continue,
        HowtoPlay,
        Credits,
        Exit
    }
}
