namespace MyCatVsZombies
{
    /// <summary>
    /// Names four quest progress stages, valued 0 to 3 in order.
    /// </summary>
    public enum eeQMS_Sav_Spr
    {
        NotAccepted,
        Accepted,
        TalkedToSprinkles,
        Completed
    }
}
