/*
 * Names level tile textures, valued 0 to 26.
 */
namespace MyCatVsZombies
{
    public enum eeLevelGridTex
    {
        /// <summary>
        /// Each member's value is its position, as the trailing comments show. Adding a tile
        /// anywhere but the end renumbers every later tile.
        /// </summary>
        testTile,   // 0
        bricks,     // 1
        bricksTop,  // 2
        road,       // 3
        sideWalk,   // 4
        sideWalkCorner, // 5
        grate,      // 6
        graniteWall,    // 7
        bricksBorder,   // 8
        bricksTiny,     // 9
        blackBack,      // 10
        bricks2,        // 11
        tracks,         // 12
        stashB,         // 13
        stashT,         // 14
        dooBlood1,      // 15
        dooBlood2,      // 16
        dooBlood3,      // 17
        dooCrack1,      // 18
        dooBone1,       // 19
        dooLadder,      // 20
        grateBlock,     // 21
        bedSave,        // 22
        wood,           // 23
        floorB,         // 24
        floorTile,      // 25
        ventFloor       // 26
    }
}
