/*
 * Drives the game through its menus with the virtual pad and checks the managers' state after each
 * step. It covers the inventory, the perk picker after a level-up, the map, pausing and quitting,
 * the death screen, and saving and loading at the bed by the start. Each test begins with
 * Flow.InLevel, which first resets the game to its title-screen state. Setup changes go through
 * GameHost.Do, so they are applied on the game thread between frames; the assertions then read the
 * fields from the test thread.
 */
using System.IO;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class MenuTests : GameTests
    {
        /// <summary>
        /// Y opens the inventory, and the callers check inventoryActive right after. The 16 frames
        /// then run before any further press is sent.
        /// </summary>
        static void OpenInventory()
        {
            Pad.Press("y");
            GameHost.Frames(16);
        }

        [Fact]
        public void Inventory_EquipsGunAndArmorEatsTunaAndTakesCatnip()
        {
            Flow.InLevel();
            // Gives the player armour and catnip and lowers HP to 40, so the later steps have
            // items to use and healing that can be measured.
            GameHost.Do(g =>
            {
                Items.PlayerGotItem((int)eeItemType.BodyArmor, 1);
                Items.PlayerGotItem((int)eeItemType.CatNip, 1);
                Player.HPcurrent = 40;
            });
            OpenInventory();
            Assert.True(MenuManagerStatic.inventoryActive);
            Pad.Press("a");
            Assert.Equal(1, Menu.currentMenu);

            // X on the first row equips gun 0. The armour is two rows below it, the tuna three
            // rows further down and the catnip one row after that. Using the tuna takes HP from 40
            // to 90.
            Pad.Press("x");
            Assert.Equal(0, Flow.Get<GunManager>("gunManager").gunID);
            Pad.Press("down", 2);
            Pad.Press("x");
            Assert.True(ItemManagerStatic.armorEquipped);
            Pad.Press("down", 3);
            Pad.Press("x");
            Assert.Equal(90, Player.HPcurrent);
            Pad.Press("down");
            Pad.Press("x");
            Assert.Equal(0, Items.playerOwned[(int)eeItemType.CatNip].quantity);
            Assert.True(GameManager.tripOnNipCurrentTime < GameManager.tripOnNipLimit);

            // With nothing owned, up past the top and X leave the cursor on the empty list.
            Flow.OwnNothing();
            Pad.Press("up", 2);
            Pad.Press("x");
            Assert.Equal(0, Menu.currentSelection);
        }

        [Fact]
        public void LevelUp_YOpensThePerkPickerAndTheLearnedListShowsIt()
        {
            Flow.InLevel();
            // With 100 exp and tryLevelUp set, exactly one level-up becomes available. The test
            // also expects HP to be refilled to HPMax.
            GameHost.Do(g => { Player.HPcurrent = 30; Player.STAT_exp = 100; Player.expJustGained = 10; Player.tryLevelUp = true; });
            GameHost.Frames(2);
            Assert.Equal(1, GameManager.timesPlayerCanLevelUp);
            Assert.Equal(Player.HPMax, Player.HPcurrent);

            // With a level-up waiting, Y opens the perk picker instead of the inventory.
            Pad.Press("y");
            Assert.True(PerkManagerStatic.selectPerkNow);
            GameHost.Frames(16);
            Pad.Press("a");
            Assert.False(PerkManagerStatic.selectPerkNow);
            // A learns the first perk offered, which is perk 3 in this run. totalPerksLearned is 2
            // afterwards, so one perk already counts as learned before this.
            Assert.True(Perks.HasLearned(3));
            Assert.Equal(0, GameManager.timesPlayerCanLevelUp);

            OpenInventory();
            // The learned list (menu 9) is one row below the top of the inventory.
            Pad.Press("down");
            Pad.Press("a");
            Assert.Equal(9, Menu.currentMenu);
            Assert.Equal(2, Perks.totalPerksLearned);
        }

        [Fact]
        public void Map_OpensFromTheInventoryPansWithTheStickAndShowsTheLegend()
        {
            Flow.InLevel();
            OpenInventory();
            Pad.Press("down", 2);
            Pad.Press("a");
            Assert.Equal(4, Menu.currentMenu);
            Assert.True(GameManager.showMap);

            // Holding the stick right for 4 frames must move mapOffset.X below zero.
            Flow.HoldStick("left", 1, 0, 4);
            Assert.True(GameManager.mapOffset.X < 0);
            Pad.Press("x");
            Assert.True(GameManager.mapShowLegend);
            Pad.Press("b");
            Assert.False(GameManager.showMap);
        }

        [Fact]
        public void Pause_StartPausesBResumesAndXThenAQuits()
        {
            Flow.InLevel();
            Pad.Press("start");
            Assert.True(GameManager.isPaused);
            Pad.Press("b");
            Assert.False(GameManager.isPaused);

            Pad.Press("start");
            Pad.Press("x");
            Assert.True(GameManager.areYouSureQuit);
            Pad.Press("a");
            // Confirming the quit gives game state 2, the same state the death test reaches when
            // it goes to the main menu.
            Assert.Equal(2, GameManager.currentGameState);
            Assert.False(GameManager.isPaused);
        }

        [Fact]
        public void Death_AOpensTheSlotsAndXGoesToTheMainMenu()
        {
            Flow.InLevel();
            // HP 0 kills the player. The loop then polls until timeSincePlayerDied passes 45
            // before pressing anything.
            GameHost.Do(g => { Player.HPcurrent = 0; DataStatic.slotUsed[0] = true; });
            while (Flow.Read(() => GameManager.timeSincePlayerDied) <= 45) { }
            Assert.True(GameManager.playerJustDied);

            Pad.Press("a");
            Assert.Equal(7, Menu.currentMenu);
            Pad.Press("b");
            Assert.Equal(0, Menu.currentMenu);
            Pad.Press("x");
            Assert.Equal(2, GameManager.currentGameState);
            Assert.False(GameManager.playerJustDied);
        }

        [Fact]
        public void SaveAndLoad_ABedWritesASlotAndLoadsItBack()
        {
            Flow.InLevel();
            GameHost.Do(g => { ItemManagerStatic.playerMoney = 1234; });
            // Slot 2 writes its main file under MCVZ2, its zombie and stash file under MCVZ22, and
            // a file under MCVZM. These land in DataFolder because GameHost points XDG_DATA_HOME
            // there.
            Flow.SaveAtTheBed(2);
            Assert.True(DataStatic.slotUsed[2]);
            string saves = Path.Combine(GameHost.DataFolder, "MyCatVsZombies");
            string main = Path.Combine(saves, "MCVZ2", "savegame.sav"), flags = Path.Combine(saves, "MCVZ22", "savegame.sav");
            Assert.True(File.Exists(main));
            Assert.True(File.Exists(Path.Combine(saves, "MCVZM", "savegame.sav")));

            // A slot whose zombie and stash file is gone gets a new one, and its main file stays.
            File.Delete(flags);
            // Keeps the saved text so the test can show afterwards that loading leaves the main
            // file unchanged.
            string saved = File.ReadAllText(main);
            // Changes the money and item 15 after saving, so getting 1234 back proves the save was
            // read.
            GameHost.Do(g => { ItemManagerStatic.playerMoney = 5; Items.playerOwned[15].quantity = 9; });
            Flow.AtTheBed();
            // Down and then A at the bed opens the slot list (menu 7), and two more downs select
            // slot 2.
            Pad.Press("down");
            Pad.Press("a");
            Assert.Equal(7, Menu.currentMenu);
            Pad.Press("down", 2);
            Pad.Press("a");
            GameHost.Frames(2);

            // Loading gives game state 4 and recreates the missing zombie and stash file.
            Assert.Equal(4, GameManager.currentGameState);
            Assert.Equal(1234, ItemManagerStatic.playerMoney);
            Assert.True(File.Exists(flags));
            Assert.Equal(saved, File.ReadAllText(main));
        }

        [Fact]
        public void LoadedGame_RefreshesThePerkListsFromTheSave()
        {
            Flow.InLevel();
            // Learns perk 3 and refreshes the can-learn list before saving. The reset after the
            // save means the later load must bring both back.
            GameHost.Do(g => { Perks.LearnPerk(3); Perks.UpdateCanLearnDisplay(); });
            Flow.SaveAtTheBed(0);
            GameHost.Do(g => Perks.ResetPerks());

            Flow.AtTheBed();
            // The second A loads slot 0, the top row of the slot list.
            Pad.Press("down");
            Pad.Press("a");
            Pad.Press("a");
            GameHost.Frames(2);

            Assert.Equal(2, Perks.totalPerksLearned);
            // Only the first perksCanLearnNum entries are checked, so leftover values past the
            // count cannot satisfy the check.
            Assert.Contains(11, Perks.perkCanLearnDisplay[..Perks.perksCanLearnNum]);
        }
    }
}
