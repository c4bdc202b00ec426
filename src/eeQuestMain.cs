namespace MyCatVsZombies
{
    /// <summary>
    /// Names eleven quest steps, valued 0 to 10. The numbers in the names are not the enum values;
    /// for example, Go01ToClover is 0.
    /// </summary>
    public enum eeQuestMain
    {
        Go01ToClover,
        Go02ToSprinkles,
        Go03ToBuster,
        Go04ToLeo,
        Go05Kill25BS,
        Go06BackToLeo,
        Go06KillLeo,
        Go07KillBuster,
        Go08KilledBusterTTLeo,
        Go09KilledLeoTTBuster,
        Go10ShowEnding
    }
}
