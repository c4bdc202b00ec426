namespace MyCatVsZombies
{
    /// <summary>
    /// Names five button textures, valued 0 to 4 in declared order.
    /// </summary>
    public enum eePlrInputTex
    {
        A,
        B,
        X,
        Y,
        LT
    }
}
