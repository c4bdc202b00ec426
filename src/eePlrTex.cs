namespace MyCatVsZombies
{
    /// <summary>
    /// Names the player texture parts, thirteen members valued 0 to 12.
    /// </summary>
    public enum eePlrTex
    {
        /// <summary>
        /// Values equal declared position, so the trailing numbers must be updated if members move.
        /// </summary>
        Head,   // 0
        Body,   // 1
        Tail,   // 2
        ArmsIdle,   // 3
        ArmsHandGun,    // 4
        ArmsLongGun,    // 5
        LegRFB,         // 6
        LegLFB,         // 7
        LegRS2S,        // 8
        LegLS2S,        // 9
        fog,            // 10
        HeadArmor,      // 11
        useStun         // 12
    }
}
