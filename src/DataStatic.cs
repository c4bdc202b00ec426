namespace MyCatVsZombies
{
    /// <summary>
    /// Global save buffers, copied to and from game objects by index.
    /// </summary>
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
        public static void SetZombieAlive(ZombieManager zM)
        {
            int barn = 0;
            foreach (Zombie z in zM.zombies)
            {
                zombiesAliveANDStash[barn] = zM.zombies[barn].alive;
                barn++;
            }
        }
        public static void SetZombieAliveANDStash(ZombieManager zM, StashManager sM)
        {
            int barn = 0;
            foreach (Zombie z in zM.zombies)
            {
                zombiesAliveANDStash[barn] = zM.zombies[barn].alive;
                barn++;
            }
            int b2 = 0;
            foreach (Stash s in sM.stashes)
            {
                zombiesAliveANDStash[barn] = sM.stashes[b2].isLooted;
                barn++;
                b2++;
            }
        }

        public static void GetZombieAlive(ZombieManager zM)
        {
            int barn = 0;
            foreach (Zombie z in zM.zombies)
            {
                zM.zombies[barn].alive = zombiesAliveANDStash[barn];
                barn++;
            }
        }

        public static void SetStash(StashManager sM)
        {
            int barn = 0;
            foreach (Stash s in sM.stashes)
            {
                // Stored from index 1000, right after the 1000 zombies, where GetStash and
                // StashManager.CheckIfLootedOnLoad read them back.
                zombiesAliveANDStash[barn+1000] = sM.stashes[barn].isLooted;
                barn++;
            }
        }

        public static void GetStash(StashManager sM)
        {
            int barn = 0;
            foreach (Stash s in sM.stashes)
            {
                sM.stashes[barn].isLooted = zombiesAliveANDStash[barn+1000];
                barn++;
            }
        }
    }
}
