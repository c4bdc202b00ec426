/*
 * Runs the player's guns: GunManagerStatic.GetGunStats writes one gun's fixed stats into a
 * GunManager, which then spawns, moves and scores bullets. EquipGun applies those stats.
 * TiggerPulled spends ammo from the ItemManager and fills slots in a ring of parallel bullet
 * arrays. UpdateBullets is the update step: it shortens the laser at walls, moves each live
 * bullet, kills it on a wall hit and advances the lastShot counter that decides when the next pull
 * may fire. CalcANDShowDamage and CalcDamageBoost turn the equipped gun's damage and the player's
 * boosts into a hit value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    /// <summary>
    /// Gun IDs 0 to 8 each have their own stats block in GetGunStats.
    /// </summary>
    public static class GunManagerStatic
    {
        public static string[] gunNames = { "Compact Pistol", "Spec Ops Pistol", "Mac Daddy", "Super Mag", "Black Mamba", "Shotgun", "Automatic Shotgun", "Hunting Rifle", "Assault Rifle", "Flame Thrower" };
        /// <summary>
        /// Sets the length of every per-bullet array in GunManager; those arrays are sized when a
        /// GunManager is built, so changing this later does not resize existing instances.
        /// </summary>
        public static int numBullets = 100;

        /// <summary>
        /// Overwrites the given manager's stats for one gun ID. For IDs 0 to 8 it sets gunID,
        /// barrel offset, damage, fireRate, spread flag, crit values and ammo item index. For any
        /// other ID only HPbase is reset, and every other stat keeps what the previous gun left.
        /// </summary>
        public static void GetGunStats(int gunID, GunManager gunManager)
        {
            // Added to every barrel's forward (Y) length, so gun 0's barrel becomes (0, 40).
            float r = 10;

            // Added to every base crit rate: gun 1 ends with 8 + 20 = 28, which CalcANDShowDamage
            // compares against a roll of 0 to 98.
            int critBoost = 20;

           

            // Reset before the ID checks so that a previous gun 4 does not leave HPbase at 2;
            // TiggerPulled copies it into bulletHP when it spawns a single-shot bullet.
            gunManager.HPbase = 1;

            if (gunID == 4) gunManager.HPbase = 2;

            //STATS

            //UPDATES GUN MANAGER WITH ITS COUNTERPART
            if (gunID == 0)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(0, 30 + r);

                gunManager.damage = 18;
                // fireRate counts UpdateBullets calls: TiggerPulled fires only when lastShot
                // exceeds it, and a shot sets lastShot back to 0, so 25 allows at most one shot
                // every 26 updates.
                gunManager.fireRate = 25;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2 + critBoost;
                gunManager.critHitMod = 2;
                // Index into ItemManager.playerOwned whose quantity TiggerPulled checks and
                // decrements; guns 0 to 2 share item 10.
                gunManager.currentAmmoType = 10;
                
            }

            if (gunID == 1)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(0, 48 + r);

                gunManager.damage = 22;
                gunManager.fireRate = 20;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 8 + critBoost;
                gunManager.critHitMod = 3;
                gunManager.currentAmmoType = 10;
            }

            if (gunID == 2)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(0, 57 + r);

                gunManager.damage = 14;
                // A fireRate of 4 lets this gun fire at most on every fifth UpdateBullets call.
                gunManager.fireRate = 4;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 1 + critBoost;
                gunManager.critHitMod = 2;
                gunManager.currentAmmoType = 10;
            }

            if (gunID == 3)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(0, 52 + r);

                gunManager.damage = 64;
                gunManager.fireRate = 45;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2 + critBoost;
                gunManager.critHitMod = 2;
                gunManager.currentAmmoType = 12;
            }

            if (gunID == 4)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(0, 58 + r);

                gunManager.damage = 88;
                gunManager.fireRate = 64;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2 + critBoost;
                gunManager.critHitMod = 2;
                gunManager.currentAmmoType = 13;
            }

            if (gunID == 5)
            {
                gunManager.gunID = gunID;
                // A nonzero X moves the muzzle sideways along the player's right vector, and
                // isSpreadShot sends TiggerPulled to its nine-pellet branch.
                gunManager.barrelLength = new Vector2(5, 70 + r);

                gunManager.damage = 6;
                gunManager.fireRate = 55;

                gunManager.isSpreadShot = true;
                gunManager.critHitRate = 2 + critBoost;
                gunManager.critHitMod = 2;
                // Both spread guns draw from item 11, and a nine-pellet volley still spends only
                // one unit.
                gunManager.currentAmmoType = 11;
            }

            if (gunID == 6)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(5, 68 + r);

                gunManager.damage = 5;
                gunManager.fireRate = 4;

                gunManager.isSpreadShot = true;
                gunManager.critHitRate = 3 + critBoost;
                gunManager.critHitMod = 1;
                gunManager.currentAmmoType = 11;
            }

            if (gunID == 7)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(5, 66 + r);

                gunManager.damage = 54;
                gunManager.fireRate = 42;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 8 + critBoost;
                gunManager.critHitMod = 3;
                gunManager.currentAmmoType = 14;
            }

            if (gunID == 8)
            {
                gunManager.gunID = gunID;
                gunManager.barrelLength = new Vector2(6, 68 + r);

                gunManager.damage = 36;

                gunManager.fireRate = 4;

                gunManager.isSpreadShot = false;
                gunManager.critHitRate = 2 + critBoost;
                gunManager.critHitMod = 2;
                gunManager.currentAmmoType = 14;
            }
        }
    }

    /// <summary>
    /// Bullet arrays are parallel: slot i of each one describes the same bullet, and bulletAlive[i]
    /// decides whether the other entries in that slot are used.
    /// </summary>
    public class GunManager
    {
        #region member variables
        //shots

        public Texture2D[] textures = new Texture2D[10];
        public Texture2D[] bulletTex = new Texture2D[5];
        //GUNS
        public int maxGuns = 9;
        /// <summary>
        /// While false, TiggerPulled does nothing, even when ammo is available.
        /// </summary>
        public bool gunIsEquipped = false;
        public int gunID = 5;
        public int id2Check = 1;
        public int currentAmmoType = 0;

        public int numGunsOwned = 0;
        /// <summary>
        /// Filled by UpdateOwnedGuns: the first numGunsOwned entries are item indices of owned
        /// guns, and later entries keep older values. Its length of 9 must stay at least maxGuns.
        /// </summary>
        public int[] gunsOwnedItemIndex = new int[9];

        /// <summary>
        /// Positions use the sign convention of the collision check, which receives -bulletLoc, so
        /// movement in UpdateBullets subtracts the direction.
        /// </summary>
        public Vector2[] bulletLoc = new Vector2[GunManagerStatic.numBullets];
        public Vector2[] bulletDirection = new Vector2[GunManagerStatic.numBullets];
        /// <summary>
        /// The player's movement at the moment of firing, added on every step so that a bullet
        /// keeps the shooter's velocity.
        /// </summary>
        public Vector2[] bulletVelocityInit = new Vector2[GunManagerStatic.numBullets];
        public float[] bulletRotation = new float[GunManagerStatic.numBullets];
        public int[] bulletDamage = new int[GunManagerStatic.numBullets];
        public int[] bulletHP = new int[GunManagerStatic.numBullets];
        public bool[] bulletAlive = new bool[GunManagerStatic.numBullets];
        public bool[] isCrit = new bool[GunManagerStatic.numBullets];
        public int[] zombieThatWashit = new int[GunManagerStatic.numBullets];
        public int showDamLT = 30;
        public int HPbase = 1;
        /// <summary>
        /// Next slot to fill. It wraps from numBullets - 1 back to 0, so the 101st bullet reuses
        /// slot 0. CalcANDShowDamage also writes isCrit at this index.
        /// </summary>
        public int currentBullet = 0;

        /// <summary>
        /// Counts updates since the last shot. Starting at 60 lets the first pull fire at once for
        /// any gun whose fireRate is below 60, but gun 4 (fireRate 64) must still wait.
        /// </summary>
        public int lastShot = 60;
        public int fireRate = 50;
        /// <summary>
        /// Distance moved along bulletDirection per UpdateBullets call, on top of
        /// bulletVelocityInit.
        /// </summary>
        public float bulletSpeed = 60;

        public Vector2 barrelLength = new Vector2(5, 70);
        /// <summary>
        /// TiggerPulled recomputes this on every call that has ammo and a gun, whether or not a
        /// shot fires.
        /// </summary>
        public Vector2 flashOffset = Vector2.Zero;

        public LevelGridCollision LGC = new LevelGridCollision(1,1,1);

        //stats
        public int damage = 10;
        public int magCapacity = 15;
        public int reloadSpeed = 30;
        public bool isSpreadShot = true;
        public int critHitRate = 1;
        public int critHitMod = 2;
        /// <summary>
        /// Shared by the pellet spread and the crit roll.
        /// </summary>
        public Random ran = new Random();

        public bool triggerDown = false;
        /// <summary>
        /// Set by TiggerPulled on a shot and cleared by UpdateBullets once lastShot passes 2: after
        /// a shot sets lastShot to 0, it stays set through three update calls and clears on the
        /// fourth.
        /// </summary>
        public bool shotFired = false;

        /// <summary>
        /// Spacing of the points the laser search tests; with 35 steps, the last tested point is 34
        /// × 5 = 170 units from laserLocBase.
        /// </summary>
        public float drawIncLaser = 5;
        public int times2DrawMaxLaser = 27 * 5;
        public Vector2[] laserLoc = new Vector2[20];
        public bool[] laserAlive = new bool[20];
        public Vector2 laserDir = Vector2.Zero;
        public Vector2 laserLocBase = Vector2.Zero;
        public float laserRotation = 0;
        /// <summary>
        /// Number of laser steps to test; UpdateBullets lowers it to the index of the first step
        /// that hits a wall.
        /// </summary>
        public int maxDrawLaser = 35;
        #endregion
        #region methods
        /// <summary>
        /// Starts with gun 5 equipped, so every stat field holds that gun's values before the first
        /// update.
        /// </summary>
        public GunManager(ItemManager iM)
        {

            EquipGun(5);
         
        }

        /// <summary>
        /// gunID is set before GetGunStats so it holds the requested ID even when GetGunStats has
        /// no block for it.
        /// </summary>
        public void EquipGun(int gunID2equip)
        {
            
            gunID = gunID2equip;
            GunManagerStatic.GetGunStats(gunID2equip, this);
            gunIsEquipped = true;
        }
        /// <summary>
        /// Without a saved level, the default gun 5 is equipped. With one, the gun is first
        /// unequipped and then re-equipped only if the save says a gun was equipped. If it stays
        /// unequipped, the old stats remain, but TiggerPulled will not fire.
        /// </summary>
        public void UpdateGunLoadLevel()
        {
            if (GameManager.saveFromLevel == false)
            {
                EquipGun(5);
            }

            if (GameManager.saveFromLevel == true)
            {
                 gunIsEquipped = false;

                if (DataStatic.gunIsEquipped == true)
                {
                    EquipGun(DataStatic.currentlyEquipedGun);
                }
            }
        }
        /// <summary>
        /// Example: if slots 2 and 5 of the first nine are owned, gunsOwnedItemIndex starts 2, 5
        /// and numGunsOwned is 2. iM.playerOwned must hold at least maxGuns entries.
        /// </summary>
        public void UpdateOwnedGuns(ItemManager iM)
        {
            int i = 0;
            numGunsOwned = 0;

            while (i < maxGuns)
            {

                if (iM.playerOwned[i].isOwned == true)
                {
                    gunsOwnedItemIndex[numGunsOwned] = i;
                    numGunsOwned += 1;

                }
                i += 1;
            }
        }
        /// <summary>
        /// Places the laser origin forward by barrelLength.Y - 20 plus a per-gun y, and right by
        /// barrelLength.X plus a per-gun x. For gun 0 (barrel 0, 40; y 36, x 1) that is 56 forward
        /// and 1 right. IDs without a case get zero offsets.
        /// </summary>
        public void UpdateLaser(Player player)
        {
            float x = 0;
            float y = 0;

            if (gunID == 8)
            {
                y = 18;
                x = 1;
            }
            if (gunID == 4)
            {
                y = 19;
                x = 0;
            }
            if (gunID == 6)
            {
                y = 18;
                x = 1;
            }
            if (gunID == 0)
            {
                y = 36;
                x = 1;
            }
            if (gunID == 7)
            {
                y = 16;
                x = 2;
            }
            if (gunID == 2)
            {
                y = 19;
                x = 1;
            }
            if (gunID == 5)
            {
                y = 18;
                x = 1;
            }
            if (gunID == 1)
            {
                y = 21;
                x = 1;
            }
            if (gunID == 3)
            {
                y = 24;
                x = 0;
            }
           
            laserLocBase = player.forwardFactorNormalized * (barrelLength.Y - 20) + player.forwardFactorNormalized * y +
               player.rightFactorNormalized * barrelLength.X + player.rightFactorNormalized * x;
        }


        /// <summary>
        /// Needs ammo of currentAmmoType and an equipped gun. Firing also needs lastShot above
        /// fireRate, and the three blocks below test that same condition. Only the spawning blocks
        /// reset lastShot, so the sound and ammo block must come first or no bullet would spawn.
        /// </summary>
        public void TiggerPulled(Player player, ItemManager iM)
        {
            if (iM.playerOwned[currentAmmoType].quantity > 0 && gunIsEquipped == true)
            {
                if (lastShot > fireRate)
                {
                    if (gunID == 8 || gunID == 0 
                        || gunID == 2 || 
                        gunID == 1  || gunID == 7
                        || gunID == 4 || gunID == 3) 
                        SoundManager.AddSound((int)eeSounds.shot);

                    if (gunID == 5 || gunID == 6) 
                        SoundManager.AddSound((int)eeSounds.scattershot);

                    // Guns 3 and 4 also passed the first check, so they queue both shot and shot2.
                    if (gunID == 4 || gunID == 3) 
                        SoundManager.AddSound((int)eeSounds.shot2);

                    // One unit per pull, so a nine-pellet volley costs the same as a single
                    // bullet.
                    iM.playerOwned[currentAmmoType].quantity -= 1;
                }

                if (lastShot > fireRate && isSpreadShot == false)
                {
                    shotFired = true;
                    bulletAlive[currentBullet] = true;
                    bulletDamage[currentBullet] = damage;
                    bulletHP[currentBullet] = HPbase;
                    bulletDirection[currentBullet] = player.forwardFactorNormalized;

                    // The spawn point is the player's offset pushed back along the forward and
                    // right vectors by the barrel, in the convention UpdateBullets passes
                    // (negated) to the collision check.
                    bulletLoc[currentBullet] = LevelGridStatic.globalOffset - player.screenOffset + 
                                               -player.forwardFactorNormalized * barrelLength.Y - player.rightFactorNormalized * barrelLength.X;

                    bulletVelocityInit[currentBullet].Y = player.moveFactor.Y;
                    // X is negated to fit that convention; UpdateBullets adds this vector on every
                    // step.
                    bulletVelocityInit[currentBullet].X = -player.moveFactor.X;

                    
                    bulletRotation[currentBullet] = player.rotation;
                    zombieThatWashit[currentBullet] = -1;


                   

                    currentBullet += 1;
                    // Wraps the ring; the oldest slot is overwritten whether its bullet is alive
                    // or not.
                    if (currentBullet > GunManagerStatic.numBullets - 1) currentBullet = 0;

                    lastShot = 0;
                }


                if (lastShot > fireRate && isSpreadShot == true)
                {
                    shotFired = true;

                    int j = 0;

                    // Pellets start at -0.09 radians from player.rotation - π/2, and each pellet
                    // adds a random 0 to 0.05, so the ninth lands less than 8 × 0.05 = 0.4 radians
                    // from the first.
                    float spreadVal = -0.09f;
                    //vary from straight forward a bit



                    while (j < 9)
                    {
                        bulletDamage[currentBullet] = damage;


                        


                        if (j == 9) spreadVal = 0.09f;

                        Vector2 spreadVec = Vector2.Zero;
                        // The direction comes from the rotation angle rather than
                        // forwardFactorNormalized, so spreadVal can be added to it.
                        spreadVec.X = (float)Math.Cos(player.rotation -(float)(Math.PI / 2) + spreadVal);
                        spreadVec.Y = (float)Math.Sin(player.rotation - (float)(Math.PI / 2) + spreadVal);


                        bulletAlive[currentBullet] = true;
                        bulletDirection[currentBullet] = spreadVec;

                        bulletLoc[currentBullet] = LevelGridStatic.globalOffset - player.screenOffset + 
                            -player.forwardFactorNormalized * barrelLength.Y - player.rightFactorNormalized * barrelLength.X;

                        bulletVelocityInit[currentBullet].Y = player.moveFactor.Y;
                        bulletVelocityInit[currentBullet].X = -player.moveFactor.X;

                        bulletRotation[currentBullet] = player.rotation;
                        zombieThatWashit[currentBullet] = -1;


                       

                        currentBullet += 1;
                        j += 1;

                        spreadVal += (float)ran.NextDouble() / 20;

                        // Each pellet takes its own slot, so one volley uses 9 of the numBullets
                        // slots.
                        if (currentBullet > GunManagerStatic.numBullets - 1) currentBullet = 0;
                    }
                    lastShot = 0;
                }

                // These per-gun offsets match UpdateLaser's table except for gun 8's sideways
                // value, and the forward base below is barrelLength.Y - 10 instead of - 20.
                float spreadOffset = 0;
                float barrelOffset = 0;
                if (gunID == 8)
                {
                    barrelOffset = 18;
                    spreadOffset = 2;
                }
                if (gunID == 4)
                {
                    barrelOffset = 19;
                    spreadOffset = 0;
                }
                if (gunID == 6)
                {
                    barrelOffset = 18;
                    spreadOffset = 1;
                }
                if (gunID == 0)
                {
                    barrelOffset = 36;
                    spreadOffset = 1;
                }
                if (gunID == 7)
                {
                    barrelOffset = 16;
                    spreadOffset = 2;
                }
                if (gunID == 2)
                {
                    barrelOffset = 19;
                    spreadOffset = 1;
                }
                if (gunID == 5)
                {
                    barrelOffset = 18;
                    spreadOffset = 1;
                }
                if (gunID == 1)
                {
                    barrelOffset = 21;
                    spreadOffset = 1;
                }
                if (gunID == 3)
                {
                    barrelOffset = 24;
                    spreadOffset = 0;
                }
                


                // Example for gun 5 (barrel 5, 80; offsets 18 and 1): 88 forward and 6 right.
                flashOffset = player.forwardFactorNormalized * (barrelLength.Y - 10) + player.forwardFactorNormalized *  barrelOffset +
                    player.rightFactorNormalized * barrelLength.X + player.rightFactorNormalized * spreadOffset;


            }

        }


        /// <summary>
        /// Advances the gun by one update. It trims the laser to the first wall, refreshes the
        /// laser origin and ages lastShot and shotFired. Then it moves every live bullet and
        /// removes any that hit a wall, with a hit effect.
        /// </summary>
        public void UpdateBullets(LevelGrid levelGrid, SpriteEffectCustomManager SECM, Player player)
        {
            int laserSearch = 0;
            
            // Walks along the laser in steps of drawIncLaser and cuts maxDrawLaser at the first
            // wall hit. CollisionDetection.BulletVZombie puts it back to full length each frame
            // before this runs.
            while (laserSearch < maxDrawLaser)
            {
                if (LGC.CheckIfCol(-(LevelGridStatic.globalOffset - player.screenOffset - laserLocBase -
            player.forwardFactorNormalized * drawIncLaser * laserSearch), levelGrid) == true)
                {
                    maxDrawLaser = laserSearch;

                }
                laserSearch += 1;
            }


           

            // Runs after the wall search, so that search used the laser origin from the previous
            // call.
            UpdateLaser(player);

            if (lastShot > 2) shotFired = false;
            lastShot += 1;
            int i = 0;
            // i runs alongside the foreach so each slot's parallel arrays can be read and written
            // by index.
            foreach (bool active in bulletAlive)
            {
                if (bulletAlive[i] == true)
                {
                    // With bulletSpeed 60 and a still player, each call moves the stored position
                    // 60 units along -bulletDirection.
                    bulletLoc[i] -= bulletDirection[i] * bulletSpeed - bulletVelocityInit[i];

                   
                  

                    if(LGC.CheckIfCol(-bulletLoc[i], levelGrid) == true)
                    {
                        bulletAlive[i] = false;
                        // The hit effect goes at the bullet's last position, converted to screen
                        // space.
                        SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[i]), 2);

                    }

                }

                i += 1;
            }

        }

        /// <summary>
        /// Writes isCrit at currentBullet, where the caller reads it back for this hit. The random
        /// roll covers 0 to 98, so for example a rate of 22 plus a boost of 5 crits on 27 of 99
        /// rolls. Truncation happens before the crit multiply: damage 18 × 1.15 gives 20, and a
        /// crit then gives 40.
        /// </summary>
        public int CalcANDShowDamage(Player player)
        {
            // Cleared first so a crit from an earlier hit in this slot does not carry over.
            isCrit[currentBullet] = false;
            int finalDamage = (int)(damage * CalcDamageBoost(player));

            int damageRandom = ran.Next(0, 99);
            if (damageRandom < critHitRate + player.boostCRIT)
            {
                isCrit[currentBullet] = true;
                finalDamage *= critHitMod;
            }

            return finalDamage;
        }

        /// <summary>
        /// Returns 1 plus the all-weapons boost plus one class boost: IDs 0 to 2 are pistols, 3 and
        /// 4 revolvers, 5 and 6 shotguns, 7 and 8 rifles. The sets do not overlap, so at most one
        /// class boost applies, and other IDs get only the all-weapons boost. If boostALLWEAP is
        /// 0.1 and boostPISTOL 0.15, gun 0 gets 1.25.
        /// </summary>
        public float CalcDamageBoost(Player player)
        {
            float totalBoost = 1;

            
            totalBoost += player.boostALLWEAP;

            if (gunID == 0 || gunID == 1 || gunID == 2)
                totalBoost += player.boostPISTOL;

            if (gunID == 8 || gunID == 7)
                totalBoost += player.boostRIFLE;

            if (gunID == 4 || gunID == 3)
                totalBoost += player.boostREVOLVER;

            if (gunID == 6 || gunID == 5)
                totalBoost += player.boostSHOTGUN;

            return totalBoost;
        }
       

    }
#endregion
}
