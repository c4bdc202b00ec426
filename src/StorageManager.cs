/*
 * Static per-slot flags for up to 100 stashes; DataIni marks every slot as having items.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    public static class StorageManager
    {
        public static bool[] stashHasItems = new bool[100];

        public static void DataIni()
        {
            int index = 0;
            foreach(bool val in stashHasItems)
            {
                stashHasItems[index] = true;
                index++;
            }
        }
    }
}
