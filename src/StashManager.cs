/*
 * Holds the level's 150 loot stashes, each rolled with random contents when StashManager is built,
 * all from one shared Random. SetStashIDs links stashes to the level image by handing out, in
 * pixel order, the index of each pure-blue pixel, and StashIndexFromColorIndex later maps such an
 * index back to a stash. Looted flags are either cleared by ResetStashes or restored from saved
 * data by CheckIfLootedOnLoad; neither rerolls contents.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    public static class StashStatic
    {
        public static bool[] stashHasItems = new bool[150];
    }

    public class StashManager
    {
        Random ran = new Random();
        public Stash[] stashes = new Stash[150];
        public int indexOfCollision = 0;
        public Vector2[] saveLocations = new Vector2[16];

        public StashManager()
        {
            int index = 0;
            foreach(Stash stash in stashes)
            {
                // Array elements start null, so each is created through the index and the foreach
                // variable itself is not used.
                stashes[index] = new Stash(ran);
                index++;
            }
        }

        public void ResetStashes()
        {
            int index = 0;
            foreach (Stash stash in stashes)
            {
                stashes[index].isLooted = false;
                index++;
            }
        }

        public void SetStashIDs(Color[] colorArray, LevelGrid lg)
        {
            // The level grid places stash and save locations before the color scan.
            lg.SetStashLoc(this);
            lg.SetSaveLoc(this);

            int index = 0;
            int stashIndex = 0;

            //check the colors in level
            foreach (Color color in colorArray)
            {
                // Each pure blue pixel (0, 0, 255) is one stash and stashIndex advances per match,
                // so the level may hold at most 150 such pixels.
                if (color.R == 0 && color.G == 0 && color.B == 255)
                {
                    stashes[stashIndex].colorIndexArray = index;
                    stashIndex++;
                }

                    index++;
                // Updated for every pixel, it ends equal to the number of stashes found.
                GameManager.showNumOfStashesTotal = stashIndex;
            }
        }

        /// <summary>
        /// Linear search that returns the last stash whose colorIndexArray matches, or 0 when none
        /// match. Unassigned stashes keep colorIndexArray 0, so asking for color index 0 finds the
        /// last unassigned one.
        /// </summary>
        public int StashIndexFromColorIndex(int colorIndex)
        {
            int result = 0, index = 0;

            foreach (Stash stash in stashes)
            {
                if (colorIndex == stash.colorIndexArray)
                {
                    result = index;
                }
                        index++;
            }
            return result;
        }

        public void CheckIfLootedOnLoad()
        {
            if (GameManager.saveFromLevel)
            {
                int index = 0;
                foreach (Stash stash in stashes)
                {
                    // Looted flags live in the shared save array from slot 1000, so stash 0 reads
                    // slot 1000 and stash 149 reads slot 1149.
                    stashes[index].isLooted = DataStatic.zombiesAliveANDStash[1000 + index];
                    index++;
                }
            }
        }
    }

    public class Stash
    {
        public bool isLooted = false;
        public bool hasItem1 = false; //dual
        public int colorIndexArray = 0;
        public int itemID1 = 0; //dual
        public int itemAmount1 = 0;
        public int moneyTotal = 0;

        public Vector2 location = Vector2.Zero;

        public Stash (Random ran)
        {
            StashRandomizer(ran);
        }

        /// <summary>
        /// Rolls in three steps: a 6-in-10 chance (rand 4..9) of an item with ID 9..15; a separate
        /// 4-in-10 chance of 300 plus 0..224 money; and, when no item was given, another 300 plus
        /// 0..149 on top. Item amounts: 10 or 14 give 30 + 0..13, 12 or 13 give 12 + 0..3, 11 gives
        /// 15 + 0..4, and 15 gives 1 + 0..2.
        /// </summary>
        public void StashRandomizer(Random ran)
        {
            int factor = 3;

            int rand = ran.Next(0, 10);
            if (rand > 3)
            {
                hasItem1 = true;
                itemID1 = ran.Next(9, 16);
                if(itemID1 > 15) itemID1 = 15;

                int resultMod = 0;
                int resultConst = 0;

                if(itemID1 == 10 || itemID1 == 14)
                {
                    resultMod = 14;
                    resultConst = 10 * factor;
                }
                if (itemID1 == 12 || itemID1 == 13)
                {
                    resultMod = 4;
                    resultConst = 4 * factor;
                }
                if (itemID1 == 11)
                {
                    resultMod = 5;
                    resultConst = 5 * factor;
                }
                if (itemID1 == 15)
                {
                    resultMod = 3;
                    resultConst = 1;
                }

                itemAmount1 = resultConst + ran.Next(0, resultMod);
            }

            rand = ran.Next(0, 10);
            if (rand > 5)
            {
                moneyTotal = (100 * factor) + ran.Next(0, 75 * factor);
            }

            if(!hasItem1)
            {
                moneyTotal = moneyTotal + (100 * factor) + ran.Next(0, 50 * factor);
            }
        }
    }

}
