/*
 * Names twenty perks, valued 0 to 19.
 */
namespace MyCatVsZombies
{
    public enum eePerks
    {
        /// <summary>
        /// The tiers of each group sit at consecutive values; for example, ThickSkinI is 6 and
        /// ThickSkinV is 10. A perk's tier can therefore be stepped by adding 1, as long as the
        /// declared order stays unchanged.
        /// </summary>
        AlleyCat,               // 0
        CatShowStar,            // 1
        FarmCat,                // 2
        CatLikeReflexesI,       // 3
        CatLikeReflexesII,      // 4
        CatLikeReflexesIII,     // 5
        ThickSkinI,             // 6
        ThickSkinII,            // 7
        ThickSkinIII,           // 8
        ThickSkinIV,            // 9
        ThickSkinV,             // 10
        PistolMastery,          // 11
        PistolMasteryAdv,       // 12
        RevolverMastery,        // 13
        RevolverMasteryAdv,     // 14
        RifleMastery,           // 15
        RifleMasteryAdv,        // 16
        ShotgunMastery,         // 17
        ShotgunMasteryAdv,      // 18
        NineLives               // 19
    }
}
