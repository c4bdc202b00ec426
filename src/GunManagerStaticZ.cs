/*
 * Holds the gun data shared by every GunManagerZ: the bullet count that sizes each manager's
 * bullet arrays, the display names, the texture slots, and a stat table keyed by gun ID.
 * GunManagerZ.EquipGun passes a gun ID and the manager itself to GetGunStats, which writes that
 * gun's stats into the manager's fields. TiggerPulled and UpdateBullets then read those fields on
 * every call. The bullet arrays take their length from numBullets when a manager is constructed,
 * so changing numBullets afterwards leaves existing arrays at their old length.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
/*
 * Defines all of the initial stats for guns, when a change is made to gun, gun utility functions will take care of changing each instance of a gun manager class based off the attributes defined here.
 */
namespace MyCatVsZombies
{
    public static class GunManagerStaticZ
    {
        /// <summary>
        /// This is the length of every bullet array in GunManagerZ and the wrap point for
        /// currentBullet. With 10, the eleventh shot reuses slot 0 and overwrites that bullet even
        /// if it is still alive.
        /// </summary>
        public static int numBullets = 10;
        /// <summary>
        /// Entries are indexed by gun ID, in the same order as eeGuns.
        /// </summary>
        public static string[] gunNames = new string[] { "Compact Pistol", "Spec Ops Pistol", "Mac Daddy", "Super Mag", "Black Mamba", "Shotgun", "Combat Shotgun", "Hunting Rifle", "Assault Rifle", "Flame Thrower" };
        /// <summary>
        /// There is one slot per gun name, and every element is null until it is assigned.
        /// </summary>
        public static Texture2D[] textures = new Texture2D[10];
        /// <summary>
        /// There are five slots, and every element starts null.
        /// </summary>
        public static Texture2D[] bulletTex = new Texture2D[5];

        /// <summary>
        /// For gunID 0 to 8, this overwrites eight fields of gunManager. It never touches
        /// bulletSpeed, range, magCapacity or reloadSpeed, so those keep their current values. Any
        /// other ID, such as 9 or -1, matches no branch and leaves the manager unchanged, including
        /// its old gunID.
        /// </summary>
        public static void GetGunStats( int gunID, GunManagerZ gunManager) {
            if (gunID == 0)
            {
                gunManager.gunID = gunID;
                // ammoType holds an eeAmmoTypes value as a raw int; for example, 0 is NinemmAmmo
                // and 3 is ForForMag.
                gunManager.ammoType = 0;
                gunManager.barrelLength = new Vector2(0f, 30f);
                // damage is copied into bulletDamage when each bullet is fired, so re-equipping
                // does not change bullets already in flight.
                gunManager.damage = 10;
                // fireRate is a cooldown counted in UpdateBullets calls. TiggerPulled fires only
                // when lastShot > fireRate and then resets lastShot to 0, so 60 allows one shot
                // every 61 updates.
                gunManager.fireRate = 60;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2;
                gunManager.critHitMod = 2;
            }
            if (gunID == 1)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 0;
                gunManager.barrelLength = new Vector2(0f, 50f);
                gunManager.damage = 14;
                // TiggerPulled sets fireRate to 40 whenever the zombie is Nezratu, replacing the
                // value set here.
                gunManager.fireRate = 20;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 8;
                gunManager.critHitMod = 3;
            }
            if (gunID == 2)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 0;
                gunManager.barrelLength = new Vector2(0f, 57f);
                gunManager.damage = 8;
                // A fireRate of 4 is the shortest cooldown in this table, giving one shot every 5
                // updates; ID 8 uses the same value.
                gunManager.fireRate = 4;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 1;
                gunManager.critHitMod = 2;
            }
            if (gunID == 3)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 2;
                gunManager.barrelLength = new Vector2(0f,52f);
                gunManager.damage = 38;
                gunManager.fireRate = 45;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2;
                gunManager.critHitMod = 2;
            }
            if (gunID == 4)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 3;
                gunManager.barrelLength = new Vector2(0f, 58f);
                gunManager.damage = 99;
                gunManager.fireRate = 55;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2;
                gunManager.critHitMod = 2;
            }
            if (gunID == 5)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 1;
                gunManager.barrelLength = new Vector2(5f, 70f);
                gunManager.damage = 5;
                gunManager.fireRate = 55;
                // TiggerPulled's single-bullet path requires isSpreadShot to be false, so IDs 5
                // and 6 are excluded from it.
                gunManager.isSpreadShot = true;
                gunManager.critHitRate = 2;
                gunManager.critHitMod = 2;
            }
            if (gunID == 6)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 1;
                gunManager.barrelLength = new Vector2(5f, 68f);
                gunManager.damage = 7;
                gunManager.fireRate = 45;
                gunManager.isSpreadShot = true;
                gunManager.critHitRate = 3;
                gunManager.critHitMod = 3;
            }
            if (gunID == 7)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 4;
                gunManager.barrelLength = new Vector2(5f, 66f);
                gunManager.damage = 32;
                gunManager.fireRate = 42;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 8;
                gunManager.critHitMod = 3;
            }
            if (gunID == 8)
            {
                gunManager.gunID = gunID;
                gunManager.ammoType = 4;
                gunManager.barrelLength = new Vector2(5f, 68f);
                gunManager.damage = 42;
                gunManager.fireRate = 4;
                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2;
                gunManager.critHitMod = 2;
            }
        }
    }

}
