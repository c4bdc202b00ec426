namespace MyCatVsZombies
{
    /// <summary>
    /// Names four songs, valued 0 to 3 as commented.
    /// </summary>
    public enum eeSongs
    {
        menu,   // 0
        level1, // 1
        level2, // 2
        boss    // 3
    }
}
