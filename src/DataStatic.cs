/*
 * Holds save-game data in static arrays and fields that the rest of the program shares. The
 * methods copy between this store and live game objects: the Set methods read each zombie's alive
 * flag and each stash's isLooted flag into zombiesAliveANDStash by position, and the Get methods
 * write them back from the same positions. Slots are matched by order alone, so zombies and
 * stashes must come in the same order when saved and when restored.
 */
namespace MyCatVsZombies
{
    public static  class DataStatic
    {
        /// <summary>
        /// Zombies fill slots from 0, and SetZombieAliveANDStash appends stashes right after them.
        /// SetStash and GetStash use the same stash slots, from 1000, so more than 1000 zombies
        /// would overlap the stashes, and slot 1000 plus the stash count must stay within 1150.
        /// </summary>
        public static bool[] zombiesAliveANDStash = new bool[1150];
        public static bool[] stashLooted = new bool[100];
        public static int[] catStuffOwned = new int[250];
        public static int[] saveIntStuff = new int[500];
        public static int[] playerOwned = new int[17];
        public static bool[] perkLearned = new bool[20];
        public static int playerEXP = 0;
        public static int playerHealthAtSave = 0;
        public static bool[] slotUsed = new bool[3];
        /// <summary>
        /// One label per save slot, in step with the three entries of slotUsed.
        /// </summary>
        public static string[] saveStamp = new string[]{"-EMPTY-","-EMPTY-", "-EMPTY-" };
        public static int[] talkStates = new int[20];
        public static int questStateMain = 0;
        public static int currentlyEquipedGun = 0;
        public static bool gunIsEquipped = false;
        public static int baneSpitterCurrent = 0;
        public static bool armorEquipped = false;
        public static bool leoIsHostle = false;
        public static bool busterIsHostle = false;
        public static int timesPlayerCanLevelUp = 0;
        /// <summary>
        /// Writes only zombie flags, from slot 0 in list order, and leaves every stash slot as it
        /// was.
        /// </summary>
        public static void SetZombieAlive(ZombieManager zM)
        {
            int index = 0;
            foreach (Zombie z in zM.zombies)
            {
                zombiesAliveANDStash[index] = zM.zombies[index].alive;
                index++;
            }
        }
        /// <summary>
        /// With 3 zombies, their flags land in slots 0 to 2 and the first stash's isLooted lands in
        /// slot 3.
        /// </summary>
        public static void SetZombieAliveANDStash(ZombieManager zM, StashManager sM)
        {
            int index = 0;
            foreach (Zombie z in zM.zombies)
            {
                zombiesAliveANDStash[index] = zM.zombies[index].alive;
                index++;
            }
            int stashIndex = 0;
            foreach (Stash s in sM.stashes)
            {
                zombiesAliveANDStash[index] = sM.stashes[stashIndex].isLooted;
                index++;
                stashIndex++;
            }
        }

        /// <summary>
        /// Restores zombies only. Stash flags come back through GetStash, which reads from slot
        /// 1000, not from right after the zombies.
        /// </summary>
        public static void GetZombieAlive(ZombieManager zM)
        {
            int index = 0;
            foreach (Zombie z in zM.zombies)
            {
                zM.zombies[index].alive = zombiesAliveANDStash[index];
                index++;
            }
        }

        public static void SetStash(StashManager sM)
        {
            int index = 0;
            foreach (Stash s in sM.stashes)
            {
                // Stored from index 1000, right after the 1000 zombies, where GetStash and
                // StashManager.CheckIfLootedOnLoad read them back.
                zombiesAliveANDStash[index+1000] = sM.stashes[index].isLooted;
                index++;
            }
        }

        public static void GetStash(StashManager sM)
        {
            int index = 0;
            foreach (Stash s in sM.stashes)
            {
                sM.stashes[index].isLooted = zombiesAliveANDStash[index+1000];
                index++;
            }
        }
    }
}
