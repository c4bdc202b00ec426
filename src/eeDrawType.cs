/*
 * Names nine draw placements, valued 0 to 8 in declared order.
 */
namespace MyCatVsZombies
{
    public enum eeDrawType
    {
        Top,
        Bottom,
        Left,
        Right,
        NoOffset,
        CT,
        CB,
        CL,
        CR
    }
}
