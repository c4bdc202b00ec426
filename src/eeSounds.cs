namespace MyCatVsZombies
{
    /// <summary>
    /// Names thirty-three sound slots, valued 0 to 32 as the trailing comments show.
    /// </summary>
    public enum eeSounds
    {
        /// <summary>
        /// Because none is 0, it is the value an unassigned eeSounds field or a default(eeSounds)
        /// holds. Any member inserted before the end renumbers everything after it and leaves the
        /// trailing comments wrong.
        /// </summary>
        none,           // 00
        playerHit,      // 01
        enemyHit,       // 02
        enemyHit2,      // 03
        enemyHit3,      // 04
        gemCollected,   // 05
        shot,           // 06
        shot2,          // 07
        shot3,          // 08
        footSteps1,     // 09
        footSteps2,     // 10
        mana2Low,       // 11
        enemyDied,      // 12
        upgradedYay,    // 13
        UD,             // 14
        reload,         // 15
        swapguns,       // 16
        scattershot,    // 17
        stashRaided,    // 18
        meowTalk,       // 19
        meowLong,       // 20
        shop,           // 21
        eat,            // 22
        equip,          // 23
        back,           // 24
        select,         // 25
        stunGun,        // 26
        acidHit,        // 27
        catPur,         // 28
        zombieG1,       // 29
        zombieG2,       // 30
        zombieG3,       // 31
        catDead         // 32
    }
}
