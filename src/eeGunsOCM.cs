namespace MyCatVsZombies
{
    /// <summary>
    /// Holds the same ten guns and values as eeGuns, so the two can be cast to each other.
    /// </summary>
    public enum eeGunsOCM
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
