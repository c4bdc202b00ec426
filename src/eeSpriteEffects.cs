namespace MyCatVsZombies
{
    /// <summary>
    /// Names sprite effect kinds by index; GunManagerZ casts spitImpact (3) to int for ShotHit.
    /// </summary>
    public enum eeSpriteEffects
    {
        bloodSplat,
        bloodPuddle,
        bulletImpact,
        spitImpact
    }
}
