namespace MyCatVsZombies
{
    /// <summary>
    /// Names seven game states, numbered 0 to 6 as the trailing comments show.
    /// </summary>
    public enum eeGameStates
    {
        StartScreen,        // 00
        OpeningSequence,    // 01
        MainMenu,           // 02
        LoadLevel,          // 03
        LevelActive,        // 04
        SaveLoadError,      // 05
        AskAboutSaveDevice  // 06
    }
}
