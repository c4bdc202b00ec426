namespace MyCatVsZombies
{
    /// <summary>
    /// Lists ten guns valued 0 to 9, in the same order as GunManagerStaticZ.gunNames.
    /// </summary>
    public enum eeGuns
    {
        CompactPistol,  
        SpecOpsPistol,  
        MacDaddy,       
        SuperMag,       
        BlackMamba,     
        Shotgun,        
        CombatShotgun,  
        HuntingRifle,   
        AssaultRifle,   
        FlameThrower    
    }
}
