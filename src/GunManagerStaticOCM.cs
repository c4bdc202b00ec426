/*
 * Holds per-gun stat tables and the live gun state for the player: the equipped gun, a ring of
 * bullet slots, the laser sight and muzzle flash offsets, and damage rolls. EquipGun copies one
 * gun's stats into a GunManagerOCM through GetGunStats. TiggerPulled spends one unit of the ammo
 * item named by currentAmmoType and fills bullet slots once enough updates have passed since the
 * last shot. UpdateBullets advances that cooldown counter, traces the laser and moves live bullets
 * until they hit the level grid. CalcANDShowDamage rolls a critical hit from the equipped gun's
 * stats and the player's boosts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace MyCatVsZombies
{
    public static class GunManagerStaticOCM
    {
        /// <summary>
        /// Bullet slot count; the arrays in GunManagerOCM are sized from
        /// GunManagerStatic.numBullets, not from this field.
        /// </summary>
        public static int numBullets = 100;
        /// <summary>
        /// Display names indexed by gun ID: ten entries, while GetGunStats has branches for IDs 0
        /// to 8.
        /// </summary>
        public static  string[] gunNames = {
                                              "Compact Pistol",  
                                              "Spec Ops Pistol",  
                                              "Mac Daddy",  
                                              "Super Mag",  
                                              "Black Mamba",  
                                              "Shotgun",  
                                              "Automatic Shotgun",  
                                              "Hunting Rifle",  
                                              "Assault Rifle",  
                                              "Flame Thrower"
        };

        /// <summary>
        /// Each ID from 0 to 8 has its own branch that sets every stat field; any other ID only
        /// resets HPbase and leaves the other stats as they were.
        /// </summary>
        public static void GetGunStats(int gunID, GunManagerOCM gunManager)
        {
            // Added to every barrel length Y, so the Mac Daddy's 57 becomes 67.
            float barrelOffset = 10f;
            // Added to every base crit rate: gun 1 ends at 8 + 20 = 28, so a roll below 28 plus
            // the player's crit boost counts as a crit in CalcANDShowDamage.
            int additionalCritChance = 20;

            
            
                // HPbase is copied into each single-shot bullet's bulletHP at firing; only gun 4
                // gets 2.
                gunManager.HPbase = 1;
                if (gunID == 4) gunManager.HPbase = 2;
                if (gunID == 0)//pistol
                {
                    gunManager.gunID = gunID;
                    // X is a sideways offset and Y a distance along the player's facing; bullets
                    // spawn at that point, and the laser and flash offsets are built from it.
                    gunManager.barrelLength = new Vector2(0, 30 + barrelOffset);
                    gunManager.damage = 18;
                    // The count lastShot must exceed before the next shot: 25 means 26
                    // UpdateBullets calls after a shot.
                    gunManager.fireRate = 25;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 2 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    // Index into the item manager's playerOwned list, whose quantity TiggerPulled
                    // checks and decrements.
                    gunManager.currentAmmoType = 10;
                }

                if (gunID == 1)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(0, 48 + barrelOffset);
                    gunManager.damage = 22;
                    gunManager.fireRate = 20;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 8 + additionalCritChance;
                    gunManager.critHitMod = 3;
                    gunManager.currentAmmoType = 10;
                }

                if (gunID == 2)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(0, 57 + barrelOffset);
                    gunManager.damage = 10;
                    gunManager.fireRate = 4;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 1 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    gunManager.currentAmmoType = 10;
                }

                if (gunID == 3)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(0, 52 + barrelOffset);
                    gunManager.damage = 64;
                    gunManager.fireRate = 45;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 2 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    gunManager.currentAmmoType = 12;
                }

                if (gunID == 4)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(0, 58 + barrelOffset);
                    gunManager.damage = 99;
                    gunManager.fireRate = 55;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 2 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    gunManager.currentAmmoType = 13;
                }
                if (gunID == 5)//shotty
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(5, 70 + barrelOffset);
                    // Damage is per pellet: TiggerPulled releases nine pellets of 6 each.
                    gunManager.damage = 6;
                    gunManager.fireRate = 55;
                    gunManager.isSpreadShot = true;
                    gunManager.critHitRate = 2 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    gunManager.currentAmmoType = 11;
                }
                if (gunID == 6)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(5, 68 + barrelOffset);
                    gunManager.damage = 7;
                    // With fire rate 4, nine pellets leave every fifth update.
                    gunManager.fireRate = 4;
                    gunManager.isSpreadShot = true;
                    gunManager.critHitRate = 3 + additionalCritChance;
                    gunManager.critHitMod = 3;
                    gunManager.currentAmmoType = 11;
                }
                if (gunID == 7)//rifle
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(5, 66 + barrelOffset);
                    gunManager.damage = 54;
                    gunManager.fireRate = 42;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 8 + additionalCritChance;
                    gunManager.critHitMod = 3;
                    gunManager.currentAmmoType = 14;
                }

                if (gunID == 8)
                {
                    gunManager.gunID = gunID;
                    gunManager.barrelLength = new Vector2(6, 68 + barrelOffset);
                    gunManager.damage = 36;
                    gunManager.fireRate = 4;
                    gunManager.isSpreadShot = false;
                    gunManager.critHitRate = 2 + additionalCritChance;
                    gunManager.critHitMod = 2;
                    gunManager.currentAmmoType = 14;
                }

            }       
    }


    public class GunManagerOCM
    {  
        public Texture2D[] textures = new Texture2D[10];
        public Texture2D[] bulletTex = new Texture2D[5];
        public int maxGuns = 9;

        public bool gunIsEquipped = false;
        public int gunID = 5;
        public int id2Check = 1;
        public int currentAmmoType = 0;

        public int numGunsOwned = 0;
        /// <summary>
        /// Filled by UpdateOwnedGuns; only the first numGunsOwned entries are meaningful.
        /// </summary>
        public int[] gunsOwnedItemIndex = new int[9];

        /// <summary>
        /// Bullet state lives in parallel arrays indexed by slot; currentBullet walks them as a
        /// ring and wraps to 0 after the last slot, overwriting the oldest shot.
        /// </summary>
        public Vector2[] bulletLoc = new Vector2[GunManagerStatic.numBullets];
        public Vector2[] bulletDirection = new Vector2[GunManagerStatic.numBullets];
        public Vector2[] bulletVelocityInit = new Vector2[GunManagerStatic.numBullets];
        public float[] bulletRotation = new float[GunManagerStatic.numBullets];

        public int[] bulletDamage = new int[GunManagerStatic.numBullets];
        public int[] bulletHP = new int[GunManagerStatic.numBullets];
        public int showDamLT = 30;
        public int HPbase = 1;
        public int currentBullet = 0;
        /// <summary>
        /// Starting at 60 lets the first trigger pull fire at once for any fire rate below 60,
        /// which covers every rate GetGunStats sets.
        /// </summary>
        public int lastShot = 60;
        public int fireRate = 50;
        public float bulletSpeed = 30;
        public Vector2 barrelLength = new Vector2(5, 70);
        public Vector2 flashOffset = Vector2.Zero;
        public bool[] bulletAlive = new bool[GunManagerStatic.numBullets];
        public LevelGridCollision LGC = new LevelGridCollision(1, 1, 1);

        public int damage = 10;


        public int magCapacity = 15;
        public int reloadSpeed = 30;
        public bool isSpreadShot = true;

        public int critHitRate = 1;
        public int critHitMod = 2;

        /// <summary>
        /// Set by CalcANDShowDamage for the slot currentBullet points at, which is the slot the
        /// next shot fills.
        /// </summary>
        public bool[] isCrit = new bool[GunManagerStatic.numBullets];

        public Random ran = new Random();

        public bool triggerDown = false;
        /// <summary>
        /// Stays true until UpdateBullets sees lastShot above 2.
        /// </summary>
        public bool shotFired = false;

        public float drawIncLaser = 5f;
        public int times2DrawMaxLaser = 135;
        public Vector2[] laserLoc = new Vector2[20];
        public bool[] laserAlive = new bool[20];
        public Vector2 laserDir = Vector2.Zero;
        public Vector2 laserLocBase = Vector2.Zero;

        /// <summary>
        /// Number of laser steps before the first blocked step, recomputed on each UpdateBullets
        /// call.
        /// </summary>
        public int maxDrawLaser = 35;
        public float laserRotation = 0f;

        public GunManagerOCM(ItemManager iM)
        {
            // Starts with the shotgun equipped.
            EquipGun(5);
        }

        public void EquipGun(int gunID2equip)//if 0 -pistol, 5-shotgun, 
        {
            // Sets the ID and stats and marks a gun as equipped, which TiggerPulled requires
            // before firing.
            gunID = gunID2equip;
            GunManagerStaticOCM.GetGunStats(gunID2equip, this);
            gunIsEquipped = true;
        }

        public void UpdateGunLoadLevel()
        {
            // Without a level save the player gets the shotgun; with one, the equip state saved in
            // DataStatic decides.
            if (!GameManager.saveFromLevel)
            {
                
                EquipGun(5);
            }

            if (GameManager.saveFromLevel)
            {
                // Cleared first so that a save without an equipped gun leaves the player unarmed.
                gunIsEquipped = false;
                
                if (DataStatic.gunIsEquipped)
                {
                    EquipGun(DataStatic.currentlyEquipedGun);
                }
            }
        }

        public void UpdateOwnedGuns(ItemManager iM) // this finds out which of the gun items are owned
        {
            // Treats item indices 0 to maxGuns - 1 as the guns and packs the owned ones: if items
            // 0, 3 and 5 are owned, the list starts {0, 3, 5} and numGunsOwned is 3.
            int i = 0;
            numGunsOwned = 0;
            while (i < maxGuns)//this shows item indexes
            {
                if (iM.playerOwned[i].isOwned)
                {
                    gunsOwnedItemIndex[numGunsOwned] = i;
                    numGunsOwned++;
                   
                }
                i++;
            }
        }

        public void UpdateLaser(Player player)
        {
            // Per-gun tweak added to the barrel offsets; an ID not listed keeps both tweaks at 0.
            float zOffset = 0;
            float xOff = 0;

            if (gunID == 8)
            {
                zOffset = 18;
                xOff = 1;
            }

            if (gunID == 4)
            {
                zOffset = 19;
                xOff = 0;
            }

            if (gunID == 6)
            {
                zOffset = 18;
                xOff = 1;
            }
            if (gunID == 0)
            {
                zOffset = 36;
                xOff = 1;
            }
            if (gunID == 7)
            {
                zOffset = 16;
                xOff = 2;
            }
            if (gunID == 2)
            {
                zOffset = 19;
                xOff = 1;
            }
            if (gunID == 5)
            {
                zOffset = 18;
                xOff = 1;
            }
            if (gunID == 1)
            {
                zOffset = 21;
                xOff = 1;
            }
            if (gunID == 3)
            {
                zOffset = 24;
                xOff = 0;
            }

            // The laser starts 20 units less forward than the barrel: gun 3, with barrel Y 62,
            // gives 62 - 20 + 24 = 66 forward and 0 sideways.
            laserLocBase = player.forwardFactorNormalized * (barrelLength.Y - 20) 
                + player.forwardFactorNormalized * zOffset 
                + player.rightFactorNormalized * barrelLength.X
                + player.rightFactorNormalized * xOff; 
        }

        public void TiggerPulled(Player player, ItemManager iM)
        {
            // Requires a positive quantity of the current ammo item and an equipped gun; the flash
            // offset at the end is recomputed whenever this holds, even if the cooldown blocks the
            // shot.
            if (iM.playerOwned[currentAmmoType].quantity > 0 && gunIsEquipped)
            {
                if (lastShot > fireRate)
                {

                    // Guns 3 and 4 appear in this list and in the shot2 list below, so two sounds
                    // are queued for them.
                    if (gunID == 8 
                        || gunID == 0 
                        || gunID == 2 
                        || gunID == 1 
                        || gunID == 7
                        || gunID == 4
                        || gunID == 3)
                    SoundManager.AddSound((int)eeSounds.shot);

                    if (gunID == 5
                        || gunID == 6
                       )
                        SoundManager.AddSound((int)eeSounds.scattershot);

                    if (gunID == 4
                        || gunID == 3
                       )
                        SoundManager.AddSound((int)eeSounds.shot2);

                    // One ammo unit per trigger pull, even for spread guns that release nine
                    // pellets.
                    iM.playerOwned[currentAmmoType].quantity--;
                }


                // lastShot is still above fireRate here because it is only reset at the end of
                // each firing branch, so the sound block above and this branch see the same
                // cooldown.
                if (lastShot > fireRate && !isSpreadShot)
                {
                    shotFired = true;
                    bulletAlive[currentBullet] = true;
                    bulletDamage[currentBullet] = damage;
                    bulletHP[currentBullet] = HPbase;
                    bulletDirection[currentBullet] = player.forwardFactorNormalized;

                    // The spawn point uses the sign convention of UpdateBullets, which subtracts
                    // each step of travel and tests collisions at the negated location.
                    bulletLoc[currentBullet] = LevelGridStatic.globalOffset - player.screenOffset
                        + (-player.forwardFactorNormalized * barrelLength.Y)
                        - (player.rightFactorNormalized * barrelLength.X);

                    // Carries the player's movement into the bullet's travel, with X negated to
                    // fit that convention.
                    bulletVelocityInit[currentBullet].Y = player.moveFactor.Y;
                    bulletVelocityInit[currentBullet].X = -player.moveFactor.X;
                    bulletRotation[currentBullet] = player.rotation;
                    currentBullet++;

                    if (currentBullet > GunManagerStatic.numBullets - 1)
                        currentBullet = 0;

                    lastShot = 0;
                }

                if (lastShot > fireRate && isSpreadShot)
                {
                    shotFired = true;
                    // Pellets start at -0.09 radians from the facing, and each next one adds a
                    // random 0 to 0.05, so the nine pellets fan out over at most 0.4 radians.
                    int i = 0; float spreadf = -.09f;

                    while (i < 9)
                    {

                        bulletDamage[currentBullet] = damage;

                        if (i == 9) spreadf = .09f;
                        Vector2 dir = Vector2.Zero;
                        // Each pellet's direction is rebuilt from rotation minus a quarter turn
                        // plus the spread, not taken from the forward vector used for single
                        // shots.
                        dir.X = (float)Math.Cos(player.rotation - Math.PI / 2 + spreadf);
                        dir.Y = (float)Math.Sin(player.rotation - Math.PI / 2 + spreadf);

                        bulletAlive[currentBullet] = true;
                        bulletDirection[currentBullet] = dir;

                        bulletLoc[currentBullet] = LevelGridStatic.globalOffset - player.screenOffset
                        + (-player.forwardFactorNormalized * barrelLength.Y)
                        - (player.rightFactorNormalized * barrelLength.X);
                        
                        bulletVelocityInit[currentBullet].Y = player.moveFactor.Y;
                        bulletVelocityInit[currentBullet].X = -player.moveFactor.X;
                        bulletRotation[currentBullet] = player.rotation;
                        currentBullet++;
                        i++;
                        spreadf += (float)ran.NextDouble() / 20;

                        if (currentBullet > GunManagerStatic.numBullets - 1)
                            currentBullet = 0;
                    }
                    
                    lastShot = 0;
                }

                // Per-gun muzzle flash tweaks; the flash starts 10 units less forward than the
                // barrel, where the laser starts 20 less.
                float zOffset = 0; float xOff = 0;

                if (gunID == 8) { zOffset = 18; xOff = 2; }
                if (gunID == 4) { zOffset = 19; xOff = 0; }
                if (gunID == 6) { zOffset = 18; xOff = 1; }
                if (gunID == 0) { zOffset = 36; xOff = 1; }
                if (gunID == 7) { zOffset = 16; xOff = 2; }
                if (gunID == 2) { zOffset = 19; xOff = 1; }
                if (gunID == 5) { zOffset = 18; xOff = 1; }
                if (gunID == 1) { zOffset = 21; xOff = 1; }
                if (gunID == 3) { zOffset = 24; xOff = 0; }

                flashOffset = player.forwardFactorNormalized * (barrelLength.Y-10)
                + player.forwardFactorNormalized * zOffset
                + player.rightFactorNormalized * barrelLength.X
                + player.rightFactorNormalized * xOff;
            }
        }

        /// <summary>
        /// The laser is checked in drawIncLaser steps (5 units, so 135 steps reach 675 units),
        /// starting at full length each call.
        /// </summary>
        public void UpdateBullets(LevelGrid levelGrid, SpriteEffectCustomManager SECM,Player player)
        {
            int i = 0;
            // A hit sets maxDrawLaser to the step index, which ends the loop at the next check, so
            // the trace stops at the first blocked step (0 if the base itself is blocked).
            maxDrawLaser = times2DrawMaxLaser;

            while (i < maxDrawLaser)
            {
                
                // Uses the laser base from the previous call, because UpdateLaser runs after this
                // trace.
                if (LGC.CheckIfCol(-(LevelGridStatic.globalOffset - player.screenOffset - laserLocBase - (player.forwardFactorNormalized * drawIncLaser * i)), levelGrid))
                {
                    maxDrawLaser = i;
                }

                i++;
            }
        
            UpdateLaser(player);


           // lastShot counts every update, so it goes on toward fireRate after shotFired is
           // cleared.
           if (lastShot > 2) shotFired = false;
           lastShot++;

           int bulletIndex = 0;

           // Only the running index is used; dead slots are skipped.
           foreach (bool tBullet in bulletAlive)
           {
              

               if (bulletAlive[bulletIndex])
               {
                   // Each update a bullet moves bulletSpeed units along its direction, shifted by
                   // the shooter's movement at firing.
                   bulletLoc[bulletIndex] -= ((bulletDirection[bulletIndex] * bulletSpeed) - bulletVelocityInit[bulletIndex]);

                   if (LGC.CheckIfCol(-bulletLoc[bulletIndex],levelGrid))
                   {

                       bulletAlive[bulletIndex] = false;
                       // Reports the hit at the screen position where the bullet stopped.
                       SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[bulletIndex]), 2);
                   }
               }

               bulletIndex++;
           }
        }

        public int CalcANDShowDamage(Player player)
        {

            // Reset first, so a roll without a crit clears an earlier result for this slot.
            isCrit[currentBullet] = false;

            // Example: damage 64 with a total boost of 1.5 gives (int)(64 × 1.5) = 96, and a crit
            // with critHitMod 2 makes it 192.
            int thisDamage = (int)(damage * CalcDamageBoost(player));

            // Yields 0 to 98, so a crit rate of 22 succeeds on 22 of 99 values.
            int randomDamage = ran.Next(0, 99);

            if (randomDamage < critHitRate + player.boostCRIT)
            {
                isCrit[currentBullet] = true;
                thisDamage *= critHitMod;

            }

            return thisDamage;
        }

        public float CalcDamageBoost(Player player)
        {
            // Boosts add to 1: a 0.2 all-weapon boost and a 0.3 pistol boost give 1.5 for gun 0,
            // and an ID outside every group gets only the all-weapon boost.
            float damageBoost = 1f;
            damageBoost += player.boostALLWEAP;

            if (gunID == 0 || gunID == 1 || gunID == 2) damageBoost += player.boostPISTOL;
            if (gunID == 8 || gunID == 7) damageBoost += player.boostRIFLE;
            if (gunID == 4 || gunID == 3) damageBoost += player.boostREVOLVER;
            if (gunID == 6 || gunID == 5) damageBoost += player.boostSHOTGUN;

            return damageBoost;
        }
    }
}
