/*
 * Names two data kinds, with playerOwned as 0 and shopitem as 1.
 */
namespace MyCatVsZombies
{
    public enum eeDataIntType
    {
        playerOwned,
        shopitem
    }
}
