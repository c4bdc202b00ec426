namespace MyCatVsZombies
{
    /// <summary>
    /// Names two opening sub-states, with SelectBackground as 0 and OpeningStory as 1.
    /// </summary>
    public enum eeSubStateOpening
    {
        SelectBackground,
        OpeningStory
    }
}
