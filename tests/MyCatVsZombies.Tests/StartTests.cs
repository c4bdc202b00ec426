/*
 * Follows the game from launch: assets loaded at the title, Start opening the main menu with
 * storage, a new game running through backstory and prologue into the level with its starting kit,
 * the loading screen, and paging through the opening monologue. States are checked by number, as
 * the assertions expect them: 0 at the title, 2 after Start, 1 during the opening sub-states and 4
 * in the level.
 */
using Microsoft.Xna.Framework;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_LoadsEveryAssetAndStandsAtTheTitle()
        {
            GameHost.Reset();

            Assert.Equal(0, GameManager.currentGameState);
            Assert.NotNull(GameHost.Get<ItemManager>("itemManager").itemBack);
            // Songs 0 to 3 must all be loaded while the game is still at the title.
            Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.NotNull(SoundManager.songs[i]));
            Assert.NotNull(GameManager.spriteFontSmall);
        }

        [Fact]
        public void Title_StartOnThePadOpensTheMainMenuWithStorage()
        {
            GameHost.Reset();
            Pad.Press("start");
            GameHost.Frames(2);

            Assert.Equal(2, GameManager.currentGameState);
            Assert.NotNull(Flow.Get<object>("device"));
            Assert.True(GameManager.savingEnabled);
        }

        [Fact]
        public void NewGame_BackstoryThenPrologueThenLevelWithTheStartingKit()
        {
            Flow.MainMenu();
            Pad.Press("a");
            Assert.Equal(1, GameManager.currentGameState);
            Assert.Equal((int)eeSubStateOpening.SelectBackground, GameManager.currentSubState);
            GameHost.Frames(16);

            Pad.Press("a");
            Assert.Equal(1, GameManager.currentGameState);
            Assert.Equal((int)eeSubStateOpening.OpeningStory, GameManager.currentSubState);
            // Choosing a background is expected to have learned perk 0.
            Assert.True(Flow.Get<PerkManager>("perkManager").HasLearned(0));

            Pad.Press("a");
            // The third A leaves the opening for state 4 and the starting kit, money and position
            // checked below.
            Assert.Equal(4, GameManager.currentGameState);
            ItemManager items = Flow.Get<ItemManager>("itemManager");
            Assert.Equal(1, items.playerOwned[(int)eeItemType.Shotgun].quantity);
            Assert.Equal(80, items.playerOwned[(int)eeItemType.NinemmAmmo].quantity);
            Assert.Equal(500, ItemManagerStatic.playerMoney);
            Assert.Equal(new Vector2(17100, 72700), Flow.PlayerWorld());
        }

        [Fact]
        public void LoadingScreen_ShowsWhileTheLevelLoadsThenClears()
        {
            Flow.MainMenu();
            Pad.Press("a");
            GameHost.Frames(16);
            Pad.Press("a");
            // A is held down and the loop spins, with no frame cap, until state 4 is reached. This
            // catches the loading screen before loadScreenLimit + 2 frames clear it.
            VirtualGamePad.VirtualPad.SetButton("a", true);
            while (Flow.Read(() => GameManager.currentGameState) != 4) { }
            VirtualGamePad.VirtualPad.SetButton("a", false);

            Assert.True(GameManager.showLoadingScreen);
            GameHost.Frames(GameManager.loadScreenLimit + 2);
            Assert.False(GameManager.showLoadingScreen);
        }

        [Fact]
        public void OpeningMonologue_APagesThroughItAndClosesIt()
        {
            Flow.NewGame();
            Assert.True(ConManStatic.drawOpening);

            // Pressing A once fewer than the number of con_Start lines leaves the last page
            // showing, and the next press closes it.
            Pad.Press("a", ConManStatic.con_Start.Length - 1);
            Assert.True(ConManStatic.drawNow);
            Pad.Press("a");

            Assert.False(ConManStatic.drawOpening);
            Assert.False(ConManStatic.drawNow);
        }
    }
}
