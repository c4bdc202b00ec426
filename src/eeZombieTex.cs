namespace MyCatVsZombies
{
    /// <summary>
    /// Names zombie texture parts, eighteen members valued 0 to 17.
    /// </summary>
    public enum eeZombieTex
    {
        /// <summary>
        /// Each value is the member's declared position, as the trailing comments record.
        /// Reordering or inserting members shifts every later value, so the comments must be
        /// renumbered too.
        /// </summary>
        armL,               // 00
        armLBlood,          // 01
        armR,               // 02
        armRBlood,          // 03
        body,               // 04
        FmissingBoth,       // 05
        FmissingEye,        // 06
        FsomeBlood,         // 07
        headNormal,         // 08
        headSpitter,        // 09
        Hfull,              // 10
        HmissingSome,       // 11
        Hmohawk,            // 12
        legL,               // 13
        legR,               // 14
        nezHair,            // 15
        nezArmL,            // 16
        nezArmR             // 17
    }
}
