namespace MyCatVsZombies
{
    /// <summary>
    /// Names four zombie kinds, valued 0 to 3 as commented.
    /// </summary>
    public enum eeZombieType
    {
        vanilla,    // 00
        spitter,    // 01  
        red,        // 02
        nezratu     // 03
    }
}
