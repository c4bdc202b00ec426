/*
 * Names texture slots for screens and the interface, valued 0 to 25.
 */
namespace MyCatVsZombies
{
    public enum eeDrawByGameStateTex
    {
        /// <summary>
        /// Each member's value equals its position, as the trailing comments record. Inserting or
        /// reordering members changes every later value and leaves those comments stale.
        /// </summary>
        gridTop,           // 0
        startScreen,       // 1
        fade2Black,        // 2
        arrows,            // 3
        labels,            // 4
        map,               // 5
        mapBorder,         // 6
        mapBack,           // 7
        dot,               // 8
        dotBlue,           // 9
        dotRed,            // 10
        dotGreen,          // 11
        dotArrow,          // 12
        dollarSign,        // 13
        objArrow,          // 14
        objX,              // 15
        catHead,           // 16
        inventoryLines,    // 17
        inventoryLinesF,   // 18
        inventoryLinesF2,  // 19
        perkBack,          // 20
        tripOnNip,         // 21
        uiBack,            // 22
        catDied,           // 23
        how2Play,          // 24
        showClosing        // 25
    }
}
