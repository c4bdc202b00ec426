namespace MyCatVsZombies
{
    /// <summary>
    /// Names two shop modes, with Buy as 0 and Sell as 1.
    /// </summary>
    public enum eeShopMenu
    {
        Buy,
        Sell
    }
}
