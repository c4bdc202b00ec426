/*
 * Names six draw parts, valued 0 to 5 in declared order.
 */
namespace MyCatVsZombies
{
    public enum eeCMDraw
    {
        border,
        back,
        label,
        borderName,
        borderNameBack,
        AContinue
    }
}
