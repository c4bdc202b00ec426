/*
 * Names five button textures, valued 0 to 4 in declared order.
 */
namespace MyCatVsZombies
{
    public enum eeDrawByGameStatesInputTex
    {
        A,
        B,
        X,
        Y,
        LT
    }
}
