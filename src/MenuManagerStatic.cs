/*
 * Global flags for which menus are open (inventory, save, shop) and whether a sell or buy is
 * pending. They start false, hold no logic, and any code can set them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyCatVsZombies
{
    public static class MenuManagerStatic
    {
        #region variables
        

        public static bool inventoryActive = false;

        public static bool saveMenuActive = false;

        public static bool shopMenuActive = false;

        public static bool sellNow = false;

        public static bool buyNow = false;
        #endregion
    }
}
