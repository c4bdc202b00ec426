/*
 * Names two control modes, with otherCat as 0 and player as 1.
 */
namespace MyCatVsZombies
{
    public enum eeCMControl
    {
        otherCat,
        player
    }
}
