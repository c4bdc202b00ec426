using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace MyCatVsZombies
{
    /// <summary>
    /// Runs one gun and its fixed pool of bullets; bullets are reused in a ring rather than
    /// allocated per shot.
    /// </summary>
    public class GunManagerZ
    {
        public int maxGuns = 9;

        /// <summary>
        /// Replaced by the stats of gun 0 when the constructor calls EquipGun.
        /// </summary>
        public int gunID = 5;
        public bool gunIsEquipped = true;

        // Bullets will be managed by simple arrays with their attributes being their position/locations, active status, rotation etc.
        public Vector2[] bulletLoc = new Vector2[GunManagerStaticZ.numBullets];
        public Vector2[] bulletDirection = new Vector2[GunManagerStaticZ.numBullets];
        public float[] bulletRotation = new float[GunManagerStaticZ.numBullets];
        public int[] bulletDamage = new int[GunManagerStaticZ.numBullets];
        public bool[] bulletAlive = new bool[GunManagerStaticZ.numBullets];
        public int[] bulletFlightTime = new int[GunManagerStaticZ.numBullets];
        /// <summary>
        /// Counted in frames of flight, not distance: at bulletSpeed 11 a bullet lives 251 frames
        /// and travels about 2761 units.
        /// </summary>
        public int range = 250;
        public int currentBullet = 0;
        /// <summary>
        /// Starts above fireRate so the first trigger pull can fire at once once a gun with a lower
        /// rate is equipped.
        /// </summary>
        public int lastShot = 125;
        public int fireRate = 120;

        // Stats for this gun. They are all defined in the static class.
        public int ammoType = 0;
        public float bulletSpeed = 11;
        public Vector2 barrelLength = new Vector2(5, 70);
        public Vector2 flashOffset = Vector2.Zero;

        /// <summary>
        /// Used only for wall checks on bullet positions.
        /// </summary>
        public LevelGridCollision LGC = new LevelGridCollision(1,1,1);

        public int damage = 10;
        public int magCapacity = 15;
        public int reloadSpeed = 30;
        public bool isSpreadShot = true;
        public int critHitRate = 1;
        public int critHitMod = 2;

        /// <summary>
        /// Created per instance; instances made in the same clock tick may share a seed.
        /// </summary>
        public Random ran = new Random();


        // Constructor
        public GunManagerZ() {

            // Sets the gun ID and carries out a initiation of all invarients
            EquipGun( 0);
        }

        public bool triggerDown = false;
        public bool shotFired = false;

        /// <summary>
        ///  This function sets all the gun stats by calling functions in the GunManagerStatic.cs file and by itializing some values.
        /// </summary>
        public void EquipGun(int gunID2equip) {
            GunManagerStaticZ.GetGunStats(gunID2equip, this);

            gunIsEquipped = true;
        }


        /// <summary>
        /// Fires one bullet from the zombie's facing, limited by fireRate; zombies with isNezratu
        /// set always use a rate of 40, overriding the gun table.
        /// </summary>
        public void TiggerPulled(Zombie zombie)
        {
            if (zombie.isNezratu) fireRate = 40;
            if (lastShot > fireRate && !isSpreadShot && zombie.alive && zombie.active) {
                shotFired = true;
                bulletAlive[currentBullet] = true;
                bulletDamage[currentBullet] = damage;
                bulletFlightTime[currentBullet] = 0;

                // Adds a quarter turn so rotation zero points along the Y axis, matching the
                // barrel offsets.
                Vector2 b = new Vector2((float)Math.Cos(zombie.rotationCurrent + MathHelper.PiOver2), (float)Math.Sin(zombie.rotationCurrent + MathHelper.PiOver2));
                b.Normalize();
                bulletDirection[currentBullet] = b;

                // Starts the bullet 35 units ahead of the zombie; bullets move by subtracting the
                // direction, so "ahead" is minus b.
                bulletLoc[currentBullet] = zombie.offset - (b * 35);
                bulletRotation[currentBullet] = zombie.rotationCurrent + MathHelper.Pi;

                // Wraps to slot 0 after the last slot, so the oldest bullet is overwritten if all
                // slots are live.
                currentBullet++;
                if (currentBullet > GunManagerStaticZ.numBullets - 1) currentBullet = 0;
                lastShot = 0;
            }
        }

        /// <summary>
        /// Call once per frame: lastShot counts frames and bullets move one step per call.
        /// </summary>
        public void UpdateBullets(LevelGrid levelGrid, SpriteEffectCustomManager SECM)
        {
            // Keeps shotFired true for the first three frames after a shot, so effects tied to it
            // can show.
            if (lastShot > 2) shotFired = false;

            lastShot++;
            int i = 0;
            // Uses the counter i rather than y so the array entries can be changed inside the
            // loop.
            foreach (bool y in bulletAlive) {
                if (bulletAlive[i]) {
                    // First Move the bullet
                    bulletLoc[i] -= bulletDirection[i] * bulletSpeed;
                    // Add flight time
                    bulletFlightTime[i]++;
                    // Deactivate the bullet first if it hits a wall, some goes over the borders
                    if (LGC.CheckIfCol(-bulletLoc[i], levelGrid)) {
                        SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[i]), (int)eeSpriteEffects.spitImpact);
                        bulletAlive[i] = false;
                    }
                    // Deactivate if bullet hits it's max Range, aka flight time is greater than it's range
                    if (bulletFlightTime[i] > range) {
                        SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[i]), (int)eeSpriteEffects.spitImpact);
                        bulletAlive[i] = false;
                    }
                }
                i++;
            }
        }
    }
}
