/*
 * Keeps global game state in static fields: the current state and sub-state, pause and menu flags,
 * save and load requests, fade values with their step sizes, timers, and shared assets such as
 * portraits and a small font. Other code reads and writes these fields directly, so a change here
 * is seen program-wide at once. The two methods turn the level offsets into a coarse map
 * coordinate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    public static class GameManager
    {
        public static float txtScroll = 0;
        public static float txtScrollSpeed = -1;
        /// <summary>
        /// Stored as an int cast from eeGameStates, and OtherCatsManager.Update compares it with
        /// the same cast.
        /// </summary>
        public static int currentGameState = (int)eeGameStates.StartScreen;
        public static int currentSubState = 0;
        public static bool isPaused = false;
        //progress related
        public static bool savingEnabled = true;
        public static bool saveGameNow = false;
        public static bool loadGameNow = false;
        public static bool saveFromLevel = false;
        public static bool loadAttemptedMainMenu = false;
        public static bool showOpening = false;
        public static bool exitGameNow = false;
        public static bool showUseStunGun = false;
        public static float showRotDesired = 0;
        public static float showRotCurrent = 0;
        public static float showDistance = 0;
        public static bool noClip = false;
        public static bool showConsole = false;
        /// <summary>
        /// Takes the player's world position (globalOffset minus screenOffset), divides it by 100
        /// and negates it. The int cast truncates before the sign flip: -15950 minus 50 gives
        /// -16000, then -160, then 160, and -16040 also gives 160.
        /// </summary>
        public static int ShowGlobalX()
        {
            return -(int)((LevelGridStatic.globalOffset.X - LevelGridStatic.screenOffset.X) / 100);
        }

        public static int ShowGlobalY()
        {
            return -(int)((LevelGridStatic.globalOffset.Y - LevelGridStatic.screenOffset.Y) / 100);
        }

        public static float globalSpeedMod = 1.25f;
        public static bool showMap = false;
        public static Vector2 mapOffset = Vector2.Zero;
        public static bool mapShowLegend = false;
        public static bool isPlusGame = false;
        public static bool isTrial = false;
        public static bool showClosing = false;
        public static bool thisIsTheEndOfTheTrial = false;
        public static bool playerJustDied = false;
        /// <summary>
        /// Each ...Inc value is the step for its matching value. A full change of 1 takes 100 steps
        /// here, 200 for closing, and 40 for the how-to-play and credits values.
        /// </summary>
        public static float justDiedTranny = 1;
        public static float justDiedTrannyInc = 0.01f;
        public static float closingTranny = 1;
        public static float closingTrannyInc = 0.005f;
        public static float how2PlayTranny = 1;
        public static float how2PlayTrannyInc = 0.025f;
        public static float showCreditsTranny = 1;
        public static float showCreditsTrannyInc = 0.025f;
        public static bool areYouSureQuit = false;

        public static bool playerCanLevelUp = false;
        /// <summary>
        /// This is a separate field from DataStatic.timesPlayerCanLevelUp, and nothing shown copies
        /// one into the other.
        /// </summary>
        public static int timesPlayerCanLevelUp =0;
        public static int expTillNextLevel = 0;
        public static int showNumOfStashesTotal = 0;
        public static int showNumOfZombiesTotal = 0;
        public static int timeSincePlayerDied = 0;
        /// <summary>
        /// Starts at 1000, well above timeSincelevelUpLimit of 240. The save, load and tripOnNip
        /// timers likewise start above their own limits.
        /// </summary>
        public static int timeSinceLevelUp = 1000;
        public static int timeSincelevelUpLimit = 240;
        public static bool showLoadingScreen = false;
        public static int loadScreenLimit = 30;
        public static int loadScreenCurrent = 0;

        public static int saveTimeCurrent = 1000;
        public static int saveTimeLimit = 120;

        public static int loadTimeCurrent = 1000;
        public static int loadTimeLimit = 120;

        public static Texture2D[] catPortraits = new Texture2D[10];
        public static int currentSaveSlot = 0;
        public static SpriteFont spriteFontSmall = null;
        public static bool loadBasic = false;
        public static bool enableBloom = false;
        public static int timeFromMenuOpen = 0;
        public static int timeFromPerkShow = 0;
        public static int timeWaitLimit = 15;

        //tripOnNip
        public static int tripOnNipCurrentTime = 5000;
        public static int tripOnNipLimit = 550;
        public static float tripOnNipMoveC = 0;
        public static float tripOnNipMoveInc = 10;
    }
}
