namespace MyCatVsZombies
{
    /// <summary>
    /// Names three player classes, valued 0 to 2 in declared order.
    /// </summary>
    public enum eePlrClass
    {
        Soldier,
        Engineer,
        Survivor
    }
}
