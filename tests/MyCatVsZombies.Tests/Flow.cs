using System;
using Microsoft.Xna.Framework;
using MyCatVsZombies;

namespace MyCatVsZombies.Tests
{
    /// <summary>The player's usual ways through the game, on the virtual pad.</summary>
    public static class Flow
    {
        public static T Get<T>(string field) { return GameHost.Get<T>(field); }

        public static T Read<T>(Func<T> f) { return GameHost.Do(g => f()); }

        /// <summary>Title screen, then Start.</summary>
        public static void MainMenu()
        {
            GameHost.Reset();
            Pad.Press("start");
        }

        /// <summary>New Game, the first backstory, past the prologue: the level with the opening monologue up.</summary>
        public static void NewGame()
        {
            MainMenu();
            Pad.Press("a");
            GameHost.Frames(16);
            Pad.Press("a");
            Pad.Press("a");
            GameHost.Frames(2);
        }

        /// <summary>A new game with the opening monologue read to its end.</summary>
        public static void InLevel()
        {
            NewGame();
            while (Read(() => ConManStatic.drawOpening)) Pad.Press("a");
            GameHost.Frames(16);
        }

        /// <summary>Puts the player at a world position (cell × 100).</summary>
        public static void PlayerAt(float x, float y)
        {
            GameHost.Do(g => { LevelGridStatic.globalOffset = new Vector2(640 - x, 360 - y); });
        }

        public static Vector2 PlayerWorld()
        {
            return Read(() => LevelGridStatic.screenOffset - LevelGridStatic.globalOffset);
        }

        /// <summary>Puts the player beside another cat, whose location is its negated world position.</summary>
        public static void NextToCat(int cat)
        {
            GameHost.Do(g =>
            {
                Vector2 at = Get<OtherCatsManager>("otherCatsManager").otherCatsArray[cat].location;
                LevelGridStatic.globalOffset = at + LevelGridStatic.screenOffset + new Vector2(60, 0);
            });
            GameHost.Frames(2);
        }

        /// <summary>Wakes zombie i at a world position as a plain zombie with full health.</summary>
        public static Zombie ZombieAt(int i, Vector2 world)
        {
            return Read(() =>
            {
                Zombie z = Get<ZombieManager>("zombieManager").zombies[i];
                z.offset = -world;
                z.alive = true;
                z.isStunnedCurrent = 1000;
                z.isNezratu = z.isSpitter = z.isRunner = false;
                z.hitPointsC = z.hitPointsM = 125;
                return z;
            });
        }

        /// <summary>Walks into the bed by the start and opens its Save/Load menu.</summary>
        public static void AtTheBed()
        {
            PlayerAt(17650, 73500);
            HoldStick("left", 0, -1, 20);
            Pad.Press("a");
        }

        /// <summary>Saves the level in a slot (0 to 2) from the bed by the start.</summary>
        public static void SaveAtTheBed(int slot)
        {
            AtTheBed();
            Pad.Press("a");
            Pad.Press("down", slot);
            Pad.Press("a");
            GameHost.Frames(2);
        }

        /// <summary>Empties the inventory, as if everything had been sold.</summary>
        public static void OwnNothing()
        {
            GameHost.Do(g =>
            {
                ItemManager items = Get<ItemManager>("itemManager");
                foreach (Item item in items.playerOwned) { item.quantity = 0; item.isOwned = false; }
                items.UpdatePlayerInvDisplayArray();
            });
        }

        /// <summary>Holds a stick for n frames, then centres it.</summary>
        public static void HoldStick(string side, float x, float y, int frames)
        {
            Pad.Stick(side, x, y);
            GameHost.Frames(frames);
            Pad.Stick(side, 0, 0);
            GameHost.Frames(2);
        }
    }

    /// <summary>Game1's managers, for the tests that drive the game.</summary>
    public abstract class GameTests
    {
        protected static MenuManager Menu { get { return Flow.Get<MenuManager>("menuManager"); } }
        protected static Player Player { get { return Flow.Get<Player>("player"); } }
        protected static ItemManager Items { get { return Flow.Get<ItemManager>("itemManager"); } }
        protected static PerkManager Perks { get { return Flow.Get<PerkManager>("perkManager"); } }
        protected static GunManager Guns { get { return Flow.Get<GunManager>("gunManager"); } }
        protected static OtherCatsManager Cats { get { return Flow.Get<OtherCatsManager>("otherCatsManager"); } }
    }
}
