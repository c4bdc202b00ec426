/*
 * Names six portraits, valued 0 to 5 in declared order.
 */
namespace MyCatVsZombies
{
    public enum eeCatPortraits
    {
        Rascal,
        Clover,
        Leo,
        Sprinkles,
        Emo,
        Buster
    }
}
