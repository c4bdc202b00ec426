namespace MyCatVsZombies
{
    /// <summary>
    /// Names eleven cats, valued 0 to 10, declared in alphabetical order.
    /// </summary>
    public enum eeOtherCatNames
    {
        Amy,
        Buster,
        Clover,
        Crapper,
        Emo,
        Leo,
        Nora,
        Oliver,
        Pooper,
        Sprinkles,
        Taffy
    }
}
