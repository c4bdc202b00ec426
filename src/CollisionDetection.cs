/*
 * Runs the per-frame hit tests between the player, zombies, hostile cats and their projectiles,
 * and applies damage, stuns, rewards, sounds and effects directly to the objects passed in. The
 * first three methods also rebuild ZombieManager's active list: each alive zombie within 2000
 * units of the player's world position (globalOffset minus screenOffset) is flagged active and its
 * index is appended to zombieActiveArray. Zombie.Update moves only active zombies, and
 * BulletVZombie tests only active ones. Player damage is divided by boostDefense and truncated to
 * int, and is gated by player.lastHit against invulnerableLimit, except for cat bullets.
 * BulletVZombie resets the laser draw length, and BulletVOtherCats can only shorten it further.
 */
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    public static class CollisionDetection
    {
        /// <summary>
        /// Counts BulletVOtherCats calls since the last hit sound. The sound plays only once the
        /// count exceeds timeSinceLastBHitLimit, so rapid hits on a cat give at most one hit sound
        /// per 21 calls.
        /// </summary>
        public static int timeSinceLastBHit = 0;
        public static int timeSinceLastBHitLimit = 20;

        //player +
        public static void PlayerVZombie(Player player, ZombieManager zombieManager, SpriteEffectCustomManager spriteEffectCustomManager)
        {
            // The foreach gives no position, so index tracks each zombie's slot in zombies; that
            // slot is what goes into zombieActiveArray.
            int index = 0;
            // The active list is rebuilt from zero on each call, so zombieActiveArray needs room
            // for every zombie that can be in range at once, and entries past numZombiesActive are
            // left over from earlier calls.
            zombieManager.numZombiesActive = 0;
            foreach (Zombie zombie in zombieManager.zombies)
            {
                // Cleared first, so dead or distant zombies drop out of the active set on this
                // call.
                zombie.active = false;
                if (zombie.alive)
                {
                    if (CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 2000)
                    {
                        zombie.active = true;
                        zombieManager.zombieActiveArray[zombieManager.numZombiesActive] = index;
                        zombieManager.numZombiesActive++;

                        // A zombie bites only when it is not stunned (its counter has climbed back
                        // to isStunnedLimit) and it is within 70 units of the player.
                        if (zombie.alive && zombie.active && zombie.isStunnedCurrent >= zombie.isStunnedLimit && CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 70)
                        {
                            // lastHit must exceed invulnerableLimit, and resetting it to 0
                            // restarts the window, so several touching zombies still land only one
                            // hit until lastHit is above the limit again.
                            if (player.lastHit > player.invulnerableLimit)
                            {
                                player.lastHit = 0;
                                // Example: boostDefense 1.5 gives 10 / 1.5 = 6.67, truncated to 6;
                                // a Nezratu, spitter or runner subtracts the same again, for 12.
                                player.HPcurrent -= (int)((10f/player.boostDefense));
                                if (zombie.isNezratu || zombie.isSpitter || zombie.isRunner) player.HPcurrent -= (int)((10f / player.boostDefense));
                                SoundManager.AddSound((int)eeSounds.playerHit);
                                spriteEffectCustomManager.ZombieDead(player.screenOffset, 1, 25);
                            }
                        }
                    }
                }
                index++;

            }
        }
        

        /// <summary>
        /// Rebuilds the active list like PlayerVZombie but stuns instead of biting. The test point
        /// is 65 units ahead of the player along forwardFactorNormalized, and any active zombie
        /// within 70 of it while player.usingStun has isStunnedCurrent reset to 0. That freezes it
        /// in Zombie.Update until the counter climbs back to isStunnedLimit.
        /// </summary>
        public static void StungunVZombie(Player player, ZombieManager zombieManager)
        {
            int index = 0;
            zombieManager.numZombiesActive = 0;
            foreach (Zombie zombie in zombieManager.zombies)
            {
                zombie.active = false;
                if (zombie.alive)
                {
                    if (CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 2000)
                    {
                        zombie.active = true;
                        zombieManager.zombieActiveArray[zombieManager.numZombiesActive] = index;
                        zombieManager.numZombiesActive++;

                        if (zombie.alive && zombie.active && CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset - player.forwardFactorNormalized * 65) < 70)
                        {
                            if (player.usingStun) zombie.isStunnedCurrent = 0;
                        }
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Does PlayerVZombie's and StungunVZombie's work in one pass, and adds a growl and the
        /// stun-gun prompt. Its damage bonuses differ: a runner adds 5 / boostDefense and a Nezratu
        /// adds 10. StatsRandomizer also marks every Nezratu a runner, so a Nezratu hit at
        /// boostDefense 1 costs 10 + 5 + 10 = 25.
        /// </summary>
        public static void PlayerANDStungunVZombie(Player player, ZombieManager zombieManager, SpriteEffectCustomManager spriteEffectCustomManager)
        {
            int index = 0;
            zombieManager.numZombiesActive = 0;
            // Cleared on each call, so the prompt shows only while some zombie stands in front of
            // the player during this call.
            GameManager.showUseStunGun = false;
            foreach (Zombie zombie in zombieManager.zombies)
            {
                zombie.active = false;
                if (zombie.alive)
                {
                    if (CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 2000)
                    {
                        zombie.active = true;
                        zombieManager.zombieActiveArray[zombieManager.numZombiesActive] = index;
                        zombieManager.numZombiesActive++;

                        if (zombie.alive && zombie.active)
                        {
                            // justFoundplayer is set and never cleared here, so each zombie growls
                            // once. Voices 3 and 4 from StatsRandomizer's 0..4 range match none of
                            // the checks and stay silent.
                            if (!zombie.justFoundplayer && CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 400)
                            {
                                if (zombie.zombieVoice == 0) SoundManager.AddSound((int)eeSounds.zombieG1);
                                if (zombie.zombieVoice == 1) SoundManager.AddSound((int)eeSounds.zombieG2);
                                if (zombie.zombieVoice == 2) SoundManager.AddSound((int)eeSounds.zombieG3);
                                zombie.justFoundplayer = true;
                            }

                            if (zombie.isStunnedCurrent >= zombie.isStunnedLimit && CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 70)
                            {
                                if (player.lastHit > player.invulnerableLimit)
                                {
                                    player.lastHit = 0;
                                    player.HPcurrent -= (int)((10f / player.boostDefense));
                                    if (zombie.isRunner) player.HPcurrent -= (int)((5f / player.boostDefense));
                                    if (zombie.isNezratu) player.HPcurrent -= (int)((10f / player.boostDefense));
                                    SoundManager.AddSound((int)eeSounds.playerHit);
                                    spriteEffectCustomManager.PlayerHit(player.screenOffset, 1, 5);
                                }
                            }

                            // The stun test point is 70 units ahead here, against 65 in
                            // StungunVZombie.
                            if (CenterDistance.DistanceV2(zombie.offset, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset - player.forwardFactorNormalized * 70) < 70)
                            {
                                // The prompt needs the gun idle and useStunC above twice useStunL;
                                // for example, useStunL 60 needs useStunC of at least 121.
                                if(!player.usingStun && player.useStunC > player.useStunL*2) GameManager.showUseStunGun = true;
                                if (player.usingStun) zombie.isStunnedCurrent = 0;
                            }
                        }
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Tests each spitter's acid bullets against the player in screen space: bullet positions
        /// go through ConvertToScreenPos and are compared with LevelGridStatic.screenOffset, using
        /// a 35-unit hit radius.
        /// </summary>
        public static void PlayerVSpit(Player player, ZombieManager zombieManager, SpriteEffectCustomManager spriteEffectCustomManager)
        {
            int index = 0;

            foreach (Zombie zombie in zombieManager.zombies)
            {
                // Bullets of a just-killed spitter still count, because Zombie.Update keeps
                // updating them after death.
                if((zombie.alive && zombie.active) || (zombie.justKilled && zombie.isSpitter))
                {
                    int indexZ = 0;
                    foreach (Vector2 bullet in zombie.gunManagerZ.bulletLoc)
                    {
                        if (zombie.gunManagerZ.bulletAlive[indexZ] && CenterDistance.DistanceV2(DrawHelpers.ConvertToScreenPos(bullet), LevelGridStatic.screenOffset) < 35)
                        {
                            // Damage waits on the invulnerability window, but the bullet is
                            // consumed and the splash plays even when no damage is dealt.
                            if (player.lastHit > player.invulnerableLimit)
                            {
                                player.lastHit = 0;
                                // 15 / boostDefense, plus 5 / boostDefense from a Nezratu; at
                                // boostDefense 2 that is 7 + 2 = 9 after truncation.
                                player.HPcurrent -= (int)((15f / player.boostDefense));
                                if(zombie.isNezratu) player.HPcurrent -= (int)((5f / player.boostDefense));
                                SoundManager.AddSound((int)eeSounds.playerHit);
                            }
                            zombieManager.zombies[index].gunManagerZ.bulletAlive[indexZ] = false;
                            SoundManager.AddSound((int)eeSounds.acidHit);
                            spriteEffectCustomManager.PlayerHitBySpit(player.screenOffset, 3, 3); //green slime
                        }
                        indexZ++;
                    }
                }
                index++;
            }
        }
        //zombie + & -
        public static void BulletVZombie(GunManager gunManager, ZombieManager zombieManager, SpriteEffectCustomManager spriteEffectCustomManager, Player player, OtherCatsManager ocm)
        {
            int index = 0;

            // The laser's drawn length is reset to full on each call, then cut to the first sample
            // step that touches an active zombie. Because the loop bound reads maxDrawLaser,
            // setting it to i ends the loop, and later zombies scan only up to the shorter value,
            // so the result is the nearest blocking step across all zombies.
            gunManager.maxDrawLaser = gunManager.times2DrawMaxLaser;

            foreach (Zombie zombie in zombieManager.zombies)
            {
                if (zombie.alive && zombie.active)
                {
                    //check the active zombies for the location of laser
                    for (int i = 0; i < gunManager.maxDrawLaser; i++)
                        {
                            // Sample i lies at laserLocBase plus i × drawIncLaser along the facing
                            // direction from the player's screen position, and within 40 units of
                            // the zombie counts as blocked. A zombie near the fourth sample (i =
                            // 3) leaves maxDrawLaser at 3.
                            if (CenterDistance.DistanceV2(DrawHelpers.ConvertToScreenPos(zombie.offset), player.screenOffset + gunManager.laserLocBase + player.forwardFactorNormalized * gunManager.drawIncLaser * i) < 40)
                                gunManager.maxDrawLaser = i;
                        }

                    // index2 pairs each bullet flag with the same slot in bulletLoc, bulletHP,
                    // bulletDirection and zombieThatWashit.
                    int index2 = 0;
                    foreach (bool bulletAlive in gunManager.bulletAlive)
                    {
                        // 60 units in world space. zombieThatWashit stops a piercing shot from
                        // hitting the same zombie again on the following frames while it overlaps
                        // it.
                        // A zombie killed by an earlier bullet this frame lets the rest pass on.
                        if (bulletAlive && zombie.alive && CenterDistance.DistanceV2(zombie.offset, gunManager.bulletLoc[index2]) < 60 && index != gunManager.zombieThatWashit[index2])
                        {
                            // Damage is rolled once per hit by CalcANDShowDamage and subtracted
                            // from the zombie's current hit points.
                            zombieManager.zombies[index].damageDone2Zombie = gunManager.CalcANDShowDamage(player);
                            zombieManager.zombies[index].hitPointsC -= zombieManager.zombies[index].damageDone2Zombie;
                            
                            zombieManager.zombies[index].damageIsCrit = gunManager.isCrit[gunManager.currentBullet];
                            // Restarts the zombie's damage display counter for this hit.
                            zombieManager.zombies[index].damageShowC = 0;
                            gunManager.zombieThatWashit[index2] = index;
                            // Each hit costs the bullet one HP and it dies at 0, so a bullet with
                            // bulletHP 3 passes through two zombies and stops in the third.
                            gunManager.bulletHP[index2]--;
                            // The alive check makes the rewards and death effect happen once, on
                            // the hit that takes HP to 0 or below.
                            if (zombieManager.zombies[index].hitPointsC <= 0 && zombieManager.zombies[index].alive)
                            {
                                zombieManager.zombies[index].active = false;
                                zombieManager.zombies[index].alive = false;
                                // justKilled starts the fade in Zombie.Update and keeps a
                                // spitter's bullets live for PlayerVSpit.
                                zombieManager.zombies[index].justKilled = true;
                                zombieManager.zombies[index].timeSinceKilled = 0;
                                spriteEffectCustomManager.ZombieDead(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index2] - gunManager.bulletDirection[index2] * 25), 1, 50);
                                SoundManager.AddSound((int)eeSounds.enemyDied);
                                // Experience and money come from the values StatsRandomizer set on
                                // this zombie; tryLevelUp asks the player to check for a level-up.
                                player.STAT_exp += zombieManager.zombies[index].expGiven;
                                player.expJustGained = zombieManager.zombies[index].expGiven;
                                ItemManagerStatic.playerMoney += zombieManager.zombies[index].gatosGiven;
                                player.tryLevelUp = true;

                                // Nezratu kills advance the quest counter. Reaching
                                // baneSpitterLimit while the main quest is at 4 moves it to 5 and
                                // sets Leo's page to 8.
                                if(zombie.isNezratu)
                                {
                                    QuestManagerStatic.baneSpitterCurrent++;
                                    if(QuestManagerStatic.baneSpitterCurrent >= QuestManagerStatic.baneSpitterLimit && QuestManagerStatic.questStateMain == 4)
                                    {
                                        QuestManagerStatic.questStateMain = 5;
                                        ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 8;
                                    }
                                }

                            }
                            if(!(gunManager.bulletHP[index2] > 0)) gunManager.bulletAlive[index2] = false;
                                // A spark is drawn 10 units back along the bullet path on every
                                // hit, whether or not the bullet survives.
                                spriteEffectCustomManager.ShotHit(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index2] - gunManager.bulletDirection[index2] * 10), 0);

                            // Gun 4 draws three more sparks at 20, 35 and 50 units behind the
                            // bullet, making a trail.
                            if(gunManager.gunID == 4)
                                {

                            spriteEffectCustomManager.ShotHit(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index2] - gunManager.bulletDirection[index2] * 20), 0);
                            spriteEffectCustomManager.ShotHit(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index2] - gunManager.bulletDirection[index2] * 35), 0);
                            spriteEffectCustomManager.ShotHit(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index2] - gunManager.bulletDirection[index2] * 50), 0);
                                }
                        }
                        index2++;
                    }
                }
                index++;
            }
        }

        //other cats +
        public static void BulletVOtherCats(GunManager gunManager, SpriteEffectCustomManager spriteEffectCustomManager, Player player, OtherCatsManager ocm)
        {
            // Counted once per call, not per hit, which is what throttles the hit sound.
            timeSinceLastBHit++;
            int index = 0;
            foreach (OtherCats oc in ocm.otherCatsArray)
            {
                if (oc.isHostle)
                {

                    // Shortens the laser as in BulletVZombie with a 35-unit radius. It does not
                    // reset maxDrawLaser first, so it only cuts further from the value already
                    // there.
                    for (int i = 0; i < gunManager.maxDrawLaser; i++)
                    {
                        if (CenterDistance.DistanceV2(DrawHelpers.ConvertToScreenPos(oc.location), player.screenOffset + gunManager.laserLocBase + player.forwardFactorNormalized * gunManager.drawIncLaser * i) < 35)
                            gunManager.maxDrawLaser = i;
                    }

                    int bulletIndex = 0;
                    foreach (bool bulletAlive in gunManager.bulletAlive)
                    {
                        // Once the cat dies, the rest of this frame's bullets pass on.
                        if (bulletAlive && oc.isHostle && CenterDistance.DistanceV2(oc.location, gunManager.bulletLoc[bulletIndex]) < 50)
                        {
                            int damage = gunManager.CalcANDShowDamage(player);
                            // Damage goes to the cat at ocm.hostleCatID rather than to oc. Each
                            // overlap of a live bullet within 50 world units costs the bullet one
                            // HP.
                            ocm.otherCatsArray[ocm.hostleCatID].HPCURRENT -= damage;

                            gunManager.bulletHP[bulletIndex]--;

                            if(timeSinceLastBHit > timeSinceLastBHitLimit)
                            {
                                SoundManager.AddSound((int)eeSounds.playerHit);
                                timeSinceLastBHit = 0;
                            }
                            // Death clears isHostle, which also skips the remaining bullet checks
                            // for this cat; it sets the cat's page to 200 and switches the music
                            // back to the level1 song.
                            if (!(ocm.otherCatsArray[ocm.hostleCatID].HPCURRENT > 0))
                                {
                                ocm.otherCatsArray[ocm.hostleCatID].isHostle = false;
                                ocm.otherCatsArray[ocm.hostleCatID].isAlive = false;
                                ocm.otherCatsArray[ocm.hostleCatID].pageIndex = 200;
                                spriteEffectCustomManager.ZombieDead(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[bulletIndex] - gunManager.bulletDirection[bulletIndex] * 25), 1, 50);

                                    SoundManager.playSongNow = true;
                                    SoundManager.song2Play = (int)eeSongs.level1;

                                // Cats 5 and 1 each move the main quest (to 9 and 8) and raise the
                                // matching ConManStatic flag with drawNow and talkingToCatNow so a
                                // conversation opens. Each also sets the other cat's page.
                                if (ocm.hostleCatID == 5)
                                {
                                    QuestManagerStatic.questStateMain = 9;
                                    ConManStatic.drawJustkilledLeo = true;
                                    ConManStatic.drawNow = true;
                                    ocm.talkingToCatNow = true;
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 16;
                                }
                                if (ocm.hostleCatID == 1)
                                {
                                    QuestManagerStatic.questStateMain = 8;
                                    ConManStatic.drawJustkilledBuster = true;
                                    ConManStatic.drawNow = true;
                                    ocm.talkingToCatNow = true;
                                    ocm.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex = 14;
                                }
                            }
                            if(!(gunManager.bulletHP[bulletIndex] > 0)) gunManager.bulletAlive[bulletIndex] = false;
                            spriteEffectCustomManager.ShotHit(DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[bulletIndex] - gunManager.bulletDirection[bulletIndex] * 10), 0);



                        }
                        bulletIndex++;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Tests the shared cat bullet pool in ocm against the player's screen position with a
        /// 35-unit radius. Each hit costs 20 / boostDefense with no invulnerability check, removes
        /// the bullet, and plays the hit sound and a spark.
        /// </summary>
        public static void BulletVPlayer(Player player, OtherCatsManager ocm, SpriteEffectCustomManager spriteEffectCustomManager)
        {
            foreach (OtherCats oc in ocm.otherCatsArray)
            {
                // The pool is scanned once per hostile cat, but a bullet is cleared on its first
                // hit, so with two hostile cats it still damages only once.
                if (oc.isHostle)
                {
                    int index2 = 0;
                    foreach (Vector2 bullet in ocm.bulletLoc)
                    {
                        if (ocm.bulletAlive[index2] )
                        if (CenterDistance.DistanceV2(DrawHelpers.ConvertToScreenPos(bullet), LevelGridStatic.screenOffset) < 35)
                        {
                            player.HPcurrent -= (int)((20f / player.boostDefense));
                            ocm.bulletAlive[index2] = false;
                            SoundManager.AddSound((int)eeSounds.playerHit);
                            spriteEffectCustomManager.ShotHit(player.screenOffset, 0);
                        }
                        index2++;
                    }
                }
            }
        }
    }
}
