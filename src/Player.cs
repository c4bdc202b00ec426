/*
 * Holds the player's stats and per-frame behaviour, and draws the player and its on-screen
 * prompts. Update branches on the game state. On LoadLevel it restores health and experience from
 * the save or starts fresh. On LevelActive it rebuilds perk boosts, checks for a level-up, runs
 * the stun gun, consumables, stash looting and collisions, then handles firing, gun swapping,
 * aiming and movement. The player stays at screenOffset while movement shifts
 * LevelGridStatic.globalOffset, so the world scrolls under it. Draw, DrawShadow, DrawBullets and
 * Draw2 read the moveFactor, pulse, rotation and stun timer that Update leaves behind.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace MyCatVsZombies
{
    public class Player
    {
        /// <summary>
        /// Used only in stash looting, where Next(0, 4) adds 0 to 3 extra rounds of ammo.
        /// </summary>
        Random ranny = new Random();
        /// <summary>
        /// Total experience. Levels are derived from it by GetCurrentLevel. It is set to 45 on a
        /// fresh start and copied from DataStatic.playerEXP when loading from a save.
        /// </summary>
        public int STAT_exp = 100;
        public int HPcurrent = 100;
        public int HPMax = 100;
        /// <summary>
        /// These initial values only hold until the first SetPerkANDArmorBoost call, which rebuilds
        /// every boost from its base each LoadLevel and LevelActive frame. For example,
        /// boostSTASHLOOT starts at 0 here but is reset to 1 there.
        /// </summary>
        public float boostALLWEAP = 0;
        public float boostSHOTGUN = 0;
        public float boostPISTOL = 0;
        public float boostRIFLE = 0;
        public float boostREVOLVER = 0;
        public float boostSTASHLOOT = 0;
        public float boostCRIT = 0;
        public float boostSHOP = 1;
        public float boostDefense = 1;
        public bool hasRegen = false;
        public int critBase = 0;

        /// <summary>
        /// Movement per frame at full stick deflection. It is evaluated once when the Player is
        /// constructed, so later changes to GameManager.globalSpeedMod do not reach it.
        /// </summary>
        public float moveSpeed = 4.25f * GameManager.globalSpeedMod;
        /// <summary>
        /// The Draw methods use slots 0, 2 to 7 and 10 to 12. Slot 11 replaces 0 when armor is
        /// equipped, and 12 replaces the arm sprites while the stun gun is active.
        /// </summary>
        public Texture2D[] textures= new Texture2D[13];
        /// <summary>
        /// Only slot 0 is drawn, as the button icon beside the prompts in Draw2.
        /// </summary>
        public Texture2D[] buttonTex = new Texture2D[5];
        public Vector2 position = Vector2.Zero;
        /// <summary>
        /// Fixed screen position where every player layer is drawn. Because Vector2 is a struct,
        /// this is a copy of LevelGridStatic.screenOffset taken at construction.
        /// </summary>
        public Vector2 screenOffset = LevelGridStatic.screenOffset;
        public Vector2 screenOffsetBase = new Vector2(1280/2,720/2);
        public float screenOffsetLimitH = 0;
        public float screenOffsetLimitW = 0;
        /// <summary>
        /// Facing angle in the Atan2(stickX, stickY) convention, so 0 means stick up and the angle
        /// grows clockwise. It keeps this initial value until the right stick is first pushed.
        /// </summary>
        public float rotation = 2.6415927f;
        /// <summary>
        /// Scales how far the two leg sprites swing away from the body in Draw and DrawShadow.
        /// </summary>
        public float feetMoveFactor = 1.1f;
        /// <summary>
        /// This frame's movement after collision limiting. It is zeroed each controlled frame and
        /// also drives the leg animation.
        /// </summary>
        public Vector2 moveFactor = Vector2.Zero;
        /// <summary>
        /// Raw aim direction in screen space, which can be shorter than one. Its Y is the negated
        /// stick Y because the stick points up for positive Y while screen Y grows downward.
        /// </summary>
        public Vector2 forwardFactor = new Vector2(1,0);
        public Vector2 forwardFactorNormalized = new Vector2(1, 0);
        public Vector2 rightFactorNormalized = new Vector2(0, 1);
        /// <summary>
        /// Walking phase. It grows with left-stick deflection and feeds the sine and cosine used
        /// for the leg swing, head bob and arm sway.
        /// </summary>
        public float pulse = 0;
        public float rotationPulse = 0;
        /// <summary>
        /// Collision probe around the player. It is replaced on LoadLevel by an instance that knows
        /// the stash manager, and its colStash and colSave flags drive StashCollision and the
        /// prompts in Draw2.
        /// </summary>
        public LevelGridCollision LGC = new LevelGridCollision(40, 3, 0);
        /// <summary>
        /// False until the facing block first runs, which forces a default aim direction on the
        /// first controlled frame even without stick input.
        /// </summary>
        public bool iniDirection = false;
        public bool aimingNow = false;
        public int lastHit = 0;
        public int invulnerableLimit = 30 + 25;
        /// <summary>
        /// CheckLevelUp reads these as a pair. It compares the level at STAT_exp minus
        /// expJustGained with the level at STAT_exp, then clears tryLevelUp.
        /// </summary>
        public bool tryLevelUp = false;
        public int expJustGained = 0;
        /// <summary>
        /// Stun timer in frames since the last stun. The stun is active while useStunC is below
        /// useStunL, and it can be used again only once useStunC exceeds twice useStunL. Starting
        /// at 100 means the stun is inactive at spawn.
        /// </summary>
        public int useStunC = 100;
        public int useStunL = 60;
        public bool usingStun = false;
        public bool levelUpNow = false;

        /// <summary>
        /// Step of the triangular level curve used by GetCurrentLevel and ExpToNextLevel, and the
        /// first threshold of the doubling curve in the BACKN variants.
        /// </summary>
        public int EXP_4LEVELUP = 95;
        public int EXP_BASE = 100;

        public Player()
        { 
        
        }

        public void Update(GamePadState gamePad, LevelGrid levelGrid, GunManager gunManager, ZombieManager zM, SpriteEffectCustomManager spriteEffectCustomManager, InputManager inputManager, StashManager stashManger, ItemManager itemManger, OtherCatsManager otherCats, PerkManager pM, MenuManager mM)
        {
            if (GameManager.currentGameState == (int)eeGameStates.LoadLevel)
            {
                // Health is taken from the save before SetPerkANDArmorBoost recomputes HPMax. A
                // fresh start then overwrites it with the new HPMax, places the world at its
                // starting offset and sets experience to 45.
                HPcurrent = DataStatic.playerHealthAtSave;
                SetPerkANDArmorBoost(pM);
                if (!GameManager.saveFromLevel)
                {
                    LevelGridStatic.globalOffset = new Vector2(-16460, -72340);
                    HPcurrent = HPMax;
                    STAT_exp = 45;
                }
                // The collision probe is rebuilt with the stash manager so that stash contact can
                // raise colStash.
                LGC = new LevelGridCollision(40, 3, 0, stashManger);
                if(GameManager.saveFromLevel)
                {
                    STAT_exp = DataStatic.playerEXP; 
                }
            }
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
			{
                // Boosts are rebuilt every active frame, which also advances the nine-lives
                // regeneration counter once per frame.
                SetPerkANDArmorBoost(pM);
                CheckLevelUp(pM, mM);
				//Start input load items in gun mang
				gunManager.UpdateOwnedGuns(itemManger);
                // Stun timing: a use sets useStunC to 0. When the counter reaches 60, usingStun
                // clears. Another use needs useStunC above 120, which comes 121 frames after the
                // previous use. LTDown is consumed so that a held trigger fires only once.
                useStunC++;
                if (useStunC >= useStunL) usingStun = false;
                if (inputManager.LTDown && !usingStun && useStunC > (useStunL * 2))
                {
                    useStunC = 0;
                    usingStun = true; 
                    inputManager.LTDown = false;
                    SoundManager.AddSound((int)eeSounds.stunGun);
                }
                // X uses one tuna can consumable, and the press is cleared so it is not reused
                // next frame.
                if (inputManager.XPressed)
                {
                    itemManger.UseConsumable((int)eeItemType.TunaCan, this);
                    inputManager.XPressed = false;
                }
                // Death is checked before this frame's collision passes, so health lost in them is
                // only noticed on the next Update.
                CheckIfDead();
                StashCollision(inputManager, stashManger, itemManger, gunManager);
                lastHit++;
                // The collision passes run in a fixed order: player and stun gun against zombies,
                // bullets against zombies, spit against the player, enemy bullets against the
                // player, then player bullets against other cats.
                CollisionDetection.PlayerANDStungunVZombie(this, zM, spriteEffectCustomManager);
                CollisionDetection.BulletVZombie(gunManager, zM, spriteEffectCustomManager, this, otherCats);
                CollisionDetection.PlayerVSpit(this, zM, spriteEffectCustomManager);
                CollisionDetection.BulletVPlayer(this, otherCats, spriteEffectCustomManager);
                CollisionDetection.BulletVOtherCats(gunManager, spriteEffectCustomManager, this, otherCats);
                //Start Control
                gunManager.triggerDown = false;
                // All stick and trigger control is skipped while a cat conversation or the opening
                // is shown. globalOffset is then left unchanged.
                if (!otherCats.talkingToCatNow && !ConManStatic.drawOpening)
                {
                    //Start Gun Swap
                    if(gunManager.numGunsOwned > 0)
                    {
                        // Firing needs the right trigger past 0.25 and no active stun. triggerDown
                        // was cleared just above, so Draw sees it true only on frames the trigger
                        // is held.
                        if (gamePad.Triggers.Right > 0.25f && !usingStun)
                        {
                            gunManager.TiggerPulled(this, itemManger);
                            gunManager.triggerDown = true;
                        }
                        // RB steps forward through owned guns with wrap-around. With 3 guns,
                        // id2Check goes 2 to 3, which wraps to 0. The list is refreshed first so
                        // the index matches the current inventory, and the equip sound plays only
                        // when there is a real choice.
                        if (inputManager.RBPressed)
                        {
                            gunManager.UpdateOwnedGuns(itemManger);
                            gunManager.id2Check++;
                            if (gunManager.id2Check >= gunManager.numGunsOwned) gunManager.id2Check = 0;
                            gunManager.EquipGun(gunManager.gunsOwnedItemIndex[gunManager.id2Check]);
                            inputManager.RBPressed = false;
                            if(gunManager.numGunsOwned > 1) SoundManager.AddSound((int)eeSounds.equip);
                        }
                        // LB steps backward. id2Check at 0 becomes -1 and wraps to numGunsOwned -
                        // 1.
                        if (inputManager.LBPressed)
                        {
                            gunManager.UpdateOwnedGuns(itemManger);
                            gunManager.id2Check--;
                            if (gunManager.id2Check < 0) gunManager.id2Check = gunManager.numGunsOwned - 1;
                            gunManager.EquipGun(gunManager.gunsOwnedItemIndex[gunManager.id2Check]);
                            inputManager.LBPressed = false;
                            if (gunManager.numGunsOwned > 1) SoundManager.AddSound((int)eeSounds.equip);
                        }
                    }
                   
                    //End Gun Swap
                    //Start Facing
                    if (Math.Abs(gamePad.ThumbSticks.Right.X) > 0.2f || Math.Abs(gamePad.ThumbSticks.Right.Y) > 0.2f || !iniDirection)
                    {
                        // Entered when either right-stick axis passes 0.2, or once on the first
                        // frame to seed a direction.
                        aimingNow = true;
                        if (iniDirection)
                        {
                            rotation = (float)Math.Atan2(gamePad.ThumbSticks.Right.X, gamePad.ThumbSticks.Right.Y);
                            forwardFactor.X = gamePad.ThumbSticks.Right.X;
                            forwardFactor.Y = -gamePad.ThumbSticks.Right.Y;
                        }
                        else
                        {
                            // The default aim normalizes to about (0.474, 0.881), pointing down
                            // and slightly right. rotation is not changed here, so the sprite
                            // keeps its initial angle.
                            forwardFactor.X = 0.35f;
                            forwardFactor.Y = 0.65f;
                        }
                        // forwardFactorNormalized is a normalized copy of forwardFactor. It cannot
                        // be a zero vector here, because either a stick axis passed the dead zone
                        // or the default was set.
                        forwardFactorNormalized = forwardFactor;
                        forwardFactorNormalized.Normalize();
                        // cos and sin of rotation minus 2π equal those of rotation, so this is the
                        // unit vector at the facing angle.
                        rightFactorNormalized.X = (float)Math.Cos(rotation - Math.PI * 2);
                        rightFactorNormalized.Y = (float)Math.Sin(rotation - Math.PI * 2);
                        rightFactorNormalized.Normalize();
                        rotationPulse = 0;
                        iniDirection = true;
                    }
                    //End Facing
                    //Start level collision
                    moveFactor = Vector2.Zero;
                    // Movement dead zone is 0.05 per axis. The probe is updated at the player's
                    // world position, which is the negated global offset plus the screen offset.
                    if (Math.Abs(gamePad.ThumbSticks.Left.X) > 0.05f || Math.Abs(gamePad.ThumbSticks.Left.Y) > 0.05f)
                    {
                        LGC.Update(levelGrid, -LevelGridStatic.globalOffset + screenOffset);
                        moveFactor = gamePad.ThumbSticks.Left * moveSpeed;
                        // With noClip set, the collision limiter is bypassed and the player moves
                        // freely through walls.
                        if(!GameManager.noClip)moveFactor = LGC.MovementLimiter(moveFactor);

                        // Example: a diagonal stick of (0.7, 0.7) adds 0.14 to pulse per frame, so
                        // the walk cycle speeds up with deflection.
                        pulse += (Math.Abs(gamePad.ThumbSticks.Left.X) + Math.Abs(gamePad.ThumbSticks.Left.Y)) / 10f;
                    }
                    // The trial-end flag is recomputed every frame. Past X offset -25600 only
                    // rightward motion is blocked, because positive moveFactor.X pushes
                    // globalOffset.X further negative.
                    GameManager.thisIsTheEndOfTheTrial = false;
                    if (GameManager.isTrial && LevelGridStatic.globalOffset.X < -25600)
                    {
                        if (moveFactor.X > 0) moveFactor.X = 0;
                        GameManager.thisIsTheEndOfTheTrial = true; 
                    }
                    // The world moves opposite to the player. X is subtracted, and Y is added
                    // because the stick's up direction is positive Y.
                    LevelGridStatic.globalOffset.X-= moveFactor.X;
                    LevelGridStatic.globalOffset.Y+= moveFactor.Y;
                    //End level collision
                }
				//End Control
			
				gunManager.UpdateBullets(levelGrid, spriteEffectCustomManager, this);
                // This runs after StashCollision, which clears APressed when it loots, so one
                // press cannot both loot a stash and start a conversation.
                InteractWithOtherCats(otherCats, inputManager);

			}
        }

        /// <summary>
        /// Loots the touched stash when A is pressed. With at least 3 tuna cans and current ammo at
        /// or below pakSize*8+18, it grants pakSize*3*boostSTASHLOOT plus 0 to 3 ammo. For example,
        /// pakSize 10 with boost 1 gives 30 to 33 when holding 98 or fewer. With ammo above the
        /// threshold, the stash's own item is given instead, if it has one. Below 3 tuna cans,
        /// exactly 3 cans are given. Money is always added, scaled by boostSTASHLOOT.
        /// </summary>
        private void StashCollision(InputManager inputManager, StashManager stashManger, ItemManager itemManger, GunManager gunManager)
        {
            if (LGC.colStash)
            {
                if (inputManager.APressed)
                {
                    // The collision flag and the press are cleared so the same press cannot loot
                    // twice or also talk to a cat. The pop-up timers are reset for the new pickup
                    // message.
                    LGC.colStash = false;
                    inputManager.APressed = false;
                    ItemManagerStatic.showItemCollected = false;
                    ItemManagerStatic.showMoneyCollected = false;
                    ItemManagerStatic.showCollectedCurrent = 0;
                    // This check only decides whether the raid sound plays. Looting below still
                    // happens for an empty stash.
                    if(stashManger.stashes[stashManger.indexOfCollision].moneyTotal > 0 || stashManger.stashes[stashManger.indexOfCollision].hasItem1)
                    {
                        SoundManager.AddSound((int)eeSounds.stashRaided);
                    }
                    
                    bool gotAmmoStash = false;
                    Item ammoItemC;
                    
                    if (itemManger.playerOwned[(int)eeItemType.TunaCan].quantity >= 3) 
                    {
                        ammoItemC = new Item();
                        ammoItemC.type = gunManager.currentAmmoType;
                        ItemManagerStatic.SetItemStats(ammoItemC);
                        //Pak First Logic

                        if (itemManger.playerOwned[gunManager.currentAmmoType].quantity <= ammoItemC.pakSize * 8 + 18)
                        {
                            itemManger.PlayerGotItem(gunManager.currentAmmoType, (int)((ammoItemC.pakSize * 3 * boostSTASHLOOT) + ranny.Next(0, 4)));

                            gotAmmoStash = true;
                            ItemManagerStatic.showItemCollected = true;
                        }
                        if (itemManger.playerOwned[gunManager.currentAmmoType].quantity > ammoItemC.pakSize * 8 + 18 && !gotAmmoStash && stashManger.stashes[stashManger.indexOfCollision].hasItem1)
                        {
                            itemManger.PlayerGotItem(stashManger.stashes[stashManger.indexOfCollision].itemID1, (int)(stashManger.stashes[stashManger.indexOfCollision].itemAmount1 * boostSTASHLOOT));
                            ItemManagerStatic.showItemCollected = true;
                        }
                    }
                   
                    // gotAmmoStash is always false when fewer than 3 cans are held, since the ammo
                    // branch needs 3 or more. So low tuna always takes priority over ammo.
                    if (itemManger.playerOwned[(int)eeItemType.TunaCan].quantity < 3 && !gotAmmoStash)
                    {
                        itemManger.PlayerGotItem((int)eeItemType.TunaCan, 3);
                        ItemManagerStatic.showItemCollected = true;
                    }
                   
                    // The scaled money is truncated. For example, 25 money with boost 1.1 gives
                    // 27.
                    ItemManagerStatic.playerMoney += (int)(stashManger.stashes[stashManger.indexOfCollision].moneyTotal * boostSTASHLOOT);
                    stashManger.stashes[stashManger.indexOfCollision].isLooted = true;
                    if (stashManger.stashes[stashManger.indexOfCollision].moneyTotal > 0) ItemManagerStatic.showMoneyCollected = true;
                    // The same truncated amount is stored for the pickup pop-up that Draw2 shows.
                    ItemManagerStatic.showMoneyJustCollected = (int)(stashManger.stashes[stashManger.indexOfCollision].moneyTotal * boostSTASHLOOT);
                }
               
            }
        }

        /// <summary>
        /// Gaining several levels from one experience grant still refills health and adds only one
        /// pending level-up. No level-up is added once 20 perks are learned.
        /// </summary>
        public void CheckLevelUp(PerkManager pM, MenuManager mM)
        {
            if (tryLevelUp)
            {
                int oldLevel = GetCurrentLevel(STAT_exp - expJustGained);
                int newLevel = GetCurrentLevel(STAT_exp);
                if (newLevel > oldLevel)
                {
                    HPcurrent = HPMax;
                    pM.UpdateHasLearnedDisplay();
                    if (pM.totalPerksLearned < 20)
                    {
                        GameManager.timesPlayerCanLevelUp++;
                    }
                    pM.UpdateCanLearnDisplay();
                    SoundManager.AddSound((int)eeSounds.catPur);
                    GameManager.timeFromPerkShow = 0;
                    GameManager.timeSinceLevelUp = 0;
                }
                tryLevelUp = false;
            }
        }

        /// <summary>
        /// Same level comparison as CheckLevelUp, but it opens perk selection directly through
        /// PerkManagerStatic.selectPerkNow instead of counting pending level-ups, and it does not
        /// reset timeSinceLevelUp.
        /// </summary>
        public void CheckLevelUpBackup(PerkManager pM, MenuManager mM)
        {
            if (tryLevelUp)
            {
                int oldLevel = GetCurrentLevel(STAT_exp - expJustGained);
                int newLevel = GetCurrentLevel(STAT_exp);
                if (newLevel > oldLevel)
                {
                    HPcurrent = HPMax;
                    pM.UpdateHasLearnedDisplay();
                    if (pM.totalPerksLearned < 20)
                    {
                        PerkManagerStatic.selectPerkNow = true;
                    }
                    pM.UpdateCanLearnDisplay();
                    SoundManager.AddSound((int)eeSounds.catPur);
                    GameManager.timeFromPerkShow = 0;
                }
                tryLevelUp = false;
            }
        }

        /// <summary>
        /// Every boost is reset to its base before the learned perks are added, so calling this
        /// each frame never stacks bonuses. With all perks learned, HPMax reaches 200, boostALLWEAP
        /// 0.35, each single-weapon boost 0.30 and boostSTASHLOOT 1.10. Equipped armor sets defense
        /// to 1.25.
        /// </summary>
        public void SetPerkANDArmorBoost(PerkManager pM)
		{
            HPMax = 100;
            boostALLWEAP = 0;
            boostSHOTGUN = 0;
            boostPISTOL = 0;
            boostRIFLE = 0;
            boostREVOLVER = 0;
            boostSTASHLOOT = 1;
            boostCRIT = 0;
            boostSHOP = 1;
            boostDefense = 1;
            if (ItemManagerStatic.armorEquipped) boostDefense = 1.25f;

            if (pM.HasLearned(0))
            {
                HPMax += 20;
                boostSTASHLOOT += 0.10f;
            }

            if (pM.HasLearned(1))
            {
                boostSHOP += 0.20f;
            }
            
            if (pM.HasLearned(2))
            {
                boostALLWEAP += 0.1f;
                boostCRIT += 5;
            }
            if (pM.HasLearned(3))
            {
                boostALLWEAP += 0.05f;
            }
            if (pM.HasLearned(4))
            {
                boostALLWEAP += 0.1f;
            }
            if (pM.HasLearned(5))
            {
                boostALLWEAP += 0.1f;
            }
            
            if (pM.HasLearned(6)) HPMax += 10;
            if (pM.HasLearned(7)) HPMax += 10;
            if (pM.HasLearned(8)) HPMax += 15;
            if (pM.HasLearned(9)) HPMax += 20;
            if (pM.HasLearned(10)) HPMax += 25;
            
            if (pM.HasLearned(11))
            {
                boostPISTOL += 0.15f;
            }
            if (pM.HasLearned(12))
            {
                boostPISTOL += 0.15f;
            }
            if (pM.HasLearned(13))
            {
                boostREVOLVER += 0.15f;
            }
            if (pM.HasLearned(14))
            {
                boostREVOLVER += 0.15f;
            }
            if (pM.HasLearned(15))
            {
                boostRIFLE += 0.15f;
            }
            if (pM.HasLearned(16))
            {
                boostRIFLE += 0.15f;
            }
            if (pM.HasLearned(17))
            {
                boostSHOTGUN += 0.15f;
            }
            if (pM.HasLearned(18))
            {
                boostSHOTGUN += 0.15f;
            }
            
            // Regeneration: the counter rises on every call, and once it exceeds nineLivesLimit
            // with health below max, one HP is restored and the counter restarts. This gives one
            // HP every nineLivesLimit + 1 frames. The counter keeps climbing while health is full,
            // so the first point after taking damage comes on the next call.
            if (pM.HasLearned(19) )
            {
                pM.nineLivesCurrent++;
                if (pM.nineLivesCurrent > pM.nineLivesLimit && HPcurrent < HPMax)
                {
                    HPcurrent += 1;
                    pM.nineLivesCurrent = 0;
                }
            }
        }

        /// <summary>
        /// Doubling curve: the threshold starts at EXP_4LEVELUP and doubles until it reaches exp.
        /// For exp 200 the thresholds go 95 to 190 to 380, which returns 2. Any exp of 95 or less
        /// returns 0.
        /// </summary>
        public int GetCurrentLevelBACKN(int exp)
        {
            int level = 0;
            int totalEXP = exp;
            int currentEXPBar = EXP_4LEVELUP;
            
            while(currentEXPBar < totalEXP)
            {
                currentEXPBar += currentEXPBar;
                level++;
            }

            return level;
        }

        /// <summary>
        /// The level comes from STAT_exp through the triangular GetCurrentLevel, while exp only
        /// enters the final subtraction. The threshold is 95 doubled that many times, and the
        /// result is clamped at 0.
        /// </summary>
        public int ExpToNextLevelBACKN(int exp)
        {
            int result = 0;
            int currentEXPBar = EXP_4LEVELUP;
            int currentLevel = GetCurrentLevel(STAT_exp);
            int currentLevelFind = 0;

            while (currentLevelFind < currentLevel)
            {
                currentEXPBar += currentEXPBar;
                currentLevelFind++;
            }

            result = currentEXPBar - exp;
            if (result < 0) result = 0;
            return result;
        }

        /// <summary>
        /// Triangular curve: after k passes the bar is 95*k(k-1)/2, and the first k whose bar
        /// exceeds exp is returned. exp 0 and 45 give 2, exp 95 gives 3, and exp 285 gives 4. Any
        /// non-negative exp gives at least 2, and a negative exp gives 0.
        /// </summary>
        public int GetCurrentLevel(int exp)
        {
            int level = 0;
            int totalEXP = exp;
            int currentEXPBar = 0;

            while(currentEXPBar <= totalEXP)
            {
                currentEXPBar += EXP_4LEVELUP * level;
                level++;
            }
    
            return level;
        }

        /// <summary>
        /// Replays the same sum for the current level, so the bar ends at 95*L(L-1)/2, the first
        /// threshold above exp. For exp 45 this is 95 - 45 = 50. For exp 95, at level 3, it is 285
        /// - 95 = 190.
        /// </summary>
        public int ExpToNextLevel(int exp)
        {
            int result = 0;
            int currentEXPBar = 0;
            int currentLevelsInc = 0;
            int currentLevel = GetCurrentLevel(exp);
            int currentLevelFind = 0;

            while (currentLevelFind < currentLevel)
            {
                currentEXPBar += EXP_4LEVELUP * currentLevelsInc;
                currentLevelsInc++;
                currentLevelFind++;
            }

            result = currentEXPBar - exp;
            if (result < 0) result = 0;
            return result;
        }

        /// <summary>
        /// Fires on every call while HPcurrent is at or below zero, repeating the death sound and
        /// timer reset. This method itself changes neither health nor game state.
        /// </summary>
        public void CheckIfDead()
        {
            if (HPcurrent <= 0)
            {
                GameManager.playerJustDied = true;
                SoundManager.AddSound((int)eeSounds.catDead);
                GameManager.timeSincePlayerDied = 0; 
            }
        }

        /// <summary>
        /// An A press next to a living, non-hostile cat is consumed here. An ordinary cat opens a
        /// conversation starting at its pageIndex. A trader opens the shop menu instead.
        /// </summary>
        public void InteractWithOtherCats(OtherCatsManager otherCats, InputManager iM)
        {
            //Start Do conversation w/ cats
            if (otherCats.closeToCat && iM.APressed
                && !otherCats.talkingToCatNow && !otherCats.otherCatsArray[otherCats.catYouTalkTo].isHostle
                && otherCats.otherCatsArray[otherCats.catYouTalkTo].isAlive)
            {
                iM.APressed = false;
                if (!otherCats.otherCatsArray[otherCats.catYouTalkTo].isTrader)
                {
                    otherCats.talkingToCatNow = true;
                    ConManStatic.drawNow = true;
                    ConManStatic.currentControl = 0;
                    ConManStatic.startIndex = otherCats.otherCatsArray[otherCats.catYouTalkTo].pageIndex;
                    ConManStatic.wasInitized = false;
                    SoundManager.AddSound((int)eeSounds.meowTalk);
                }
                if (otherCats.otherCatsArray[otherCats.catYouTalkTo].isTrader)
                {
                    MenuManagerStatic.shopMenuActive = true;
                }
            }
            if (otherCats.talkingToCatNow)
            {
                if (iM.BPressed)
                {
                }
            }
            //End Do Conversation w/t cats
        }

        /// <summary>
        /// Layers are drawn back to front: legs, head, arms (stun, pistol-hold, rifle-hold or
        /// bare), muzzle flash and gun, then the body, armored or not. All layers are drawn only
        /// during LevelActive.
        /// </summary>
        public void Draw(SpriteBatch sb, GunManager gunManager, GamePadState gamePadState)
        {
            float backwards = 1;
            float backwardsBias = 0;
            // When the facing points into the lower half (rotation beyond ±π/2) and the left stick
            // pushes up, dividing by -1 flips the legs' vertical swing so they do not move against
            // the walk. backwardsBias stays 0 in every case.
            if (rotation < -MathHelper.PiOver2 || rotation > MathHelper.PiOver2)
            {
                if (gamePadState.ThumbSticks.Left.Y > 0.05f)
                {
                    backwards = -1;
                    backwardsBias = 0;
                }
            }
            // Each leg is offset along moveFactor, scaled by |sin pulse| for one and |cos pulse|
            // for the other, so the two legs alternate. Both sit still when moveFactor is zero.
            Vector2 kneeVector = feetMoveFactor * new Vector2(moveFactor.X, (-moveFactor.Y / backwards) + backwardsBias) * (float)Math.Abs(Math.Sin(pulse));
            Vector2 kneeVector2 = feetMoveFactor * new Vector2(moveFactor.X, (-moveFactor.Y / backwards) + backwardsBias) * (float)Math.Abs((float)Math.Cos(pulse));
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive) {
                //Start Draw player
                DrawHelpers.DrawWithOffset(sb, textures[7], screenOffset + kneeVector, Vector2.Zero, rotation, Color.White);
                DrawHelpers.DrawWithOffset(sb, textures[6], screenOffset + kneeVector2, Vector2.Zero, rotation, Color.White);


                // Arm and body sway follows sin(pulse), but it is zeroed while firing or aiming
                // past 0.1 so the gun stays steady. During a conversation the sway is kept
                // regardless.
                float recoilfactor = (float)Math.Sin(pulse);
                if(!ConManStatic.drawNow)if (gunManager.triggerDown || CenterDistance.DistanceV2(Vector2.Zero, gamePadState.ThumbSticks.Right) > 0.1f) recoilfactor = 0;
                DrawHelpers.DrawWithOffset(sb, textures[2], screenOffset, Vector2.Zero, rotation + (float)Math.Sin(pulse + 1) / 14f, Color.White);  //HEAD
                if (useStunC < useStunL)
                {
                    DrawHelpers.DrawWithOffset(sb, textures[12], screenOffset, Vector2.Zero, rotation + (float)System.Math.Sin(pulse) / 12f, Color.White); //ARMS STUNGUN
                }
                if (useStunC >= useStunL)
                {
                    if (gunManager.gunIsEquipped)
                    {
                        // Gun ids up to 4 use the pistol-hold arms, drawn 2 pixels back along the
                        // aim. Higher ids use the rifle-hold arms at the body position.
                        if (gunManager.gunID <= 4)
                        {
                            DrawHelpers.DrawWithOffset(sb, textures[4], screenOffset - forwardFactorNormalized * 2, Vector2.Zero, rotation + recoilfactor / 28f, Color.White); //ARMS HOLDPISTOL  
                        }
                        if (gunManager.gunID > 4) DrawHelpers.DrawWithOffset(sb, textures[5], screenOffset, Vector2.Zero, rotation + recoilfactor / 28f, Color.White); //ARMS HOLDRIFLE
                    }
                    else
                    {
                        DrawHelpers.DrawWithOffset(sb, textures[3], screenOffset, Vector2.Zero, rotation + (float)System.Math.Sin(pulse) / 12f, Color.White); //ARMS
                    }
                }

                //END CARRY DECIS
                if (useStunC >= useStunL)
                {
                    if (gunManager.gunIsEquipped)
                    {
                        if (gunManager.gunID <= 4)
                        {
                            // The muzzle flash is drawn only on frames with shotFired, at half
                            // opacity, offset by the gun manager's flashOffset.
                            if (gunManager.shotFired) DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[1], screenOffset - forwardFactorNormalized * 2 + gunManager.flashOffset, Vector2.Zero, rotation + recoilfactor / 28f, Color.Lerp(Color.White, Color.Transparent, 0.5f));
                            DrawHelpers.DrawWithOffset(sb, gunManager.textures[gunManager.gunID], screenOffset - forwardFactorNormalized * 2, Vector2.Zero, rotation + recoilfactor / 28f, Color.White);
                        }
                        else
                        {
                            if (gunManager.shotFired) DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[1], screenOffset + gunManager.flashOffset, Vector2.Zero, rotation + recoilfactor / 28f , Color.Lerp(Color.White, Color.Transparent, 0.5f));
                            DrawHelpers.DrawWithOffset(sb, gunManager.textures[gunManager.gunID], screenOffset, Vector2.Zero, rotation + recoilfactor / 28f, Color.White);
                        }
                    }
                }
                // Exactly one body layer is drawn on top: the armored sprite in slot 11 when armor
                // is equipped, otherwise slot 0.
                if (!ItemManagerStatic.armorEquipped) DrawHelpers.DrawWithOffset(sb, textures[0], screenOffset, Vector2.Zero, rotation + recoilfactor / 32f, Color.White);
                if (ItemManagerStatic.armorEquipped) DrawHelpers.DrawWithOffset(sb, textures[11], screenOffset, Vector2.Zero, rotation + recoilfactor / 32f, Color.White);
                //End Draw player
            }
        }
        /// <summary>
        /// Mirrors Draw with every layer shifted by offset and tinted by color. It differs in that
        /// it draws no muzzle flash and always uses the unarmored body sprite in slot 0.
        /// </summary>
        public void DrawShadow(SpriteBatch sb, GunManager gunManager, GamePadState gamePadState, Vector2 offset, Color color)
        {
            float backwards = 1;
            float backwardsBias = 0;
            if (rotation < -MathHelper.PiOver2 || rotation > MathHelper.PiOver2)
            {
                if (gamePadState.ThumbSticks.Left.Y > 0.05f)
                {
                    backwards = -1;
                    backwardsBias = 0;
                }
            }
            Vector2 kneeVector = feetMoveFactor * new Vector2(moveFactor.X, (-moveFactor.Y / backwards) + backwardsBias) * (float)Math.Abs(Math.Sin(pulse));
            Vector2 kneeVector2 = feetMoveFactor * new Vector2(moveFactor.X, (-moveFactor.Y / backwards) + backwardsBias) * (float)Math.Abs((float)Math.Cos(pulse));
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                //Start Draw player
                DrawHelpers.DrawWithOffset(sb, textures[7], screenOffset + kneeVector + offset, Vector2.Zero, rotation, color);
                DrawHelpers.DrawWithOffset(sb, textures[6], screenOffset + kneeVector2 + offset, Vector2.Zero, rotation, color);


                float recoilfactor = (float)Math.Sin(pulse);
                if (!ConManStatic.drawNow) if (gunManager.triggerDown || CenterDistance.DistanceV2(Vector2.Zero, gamePadState.ThumbSticks.Right) > 0.1f) recoilfactor = 0;
                DrawHelpers.DrawWithOffset(sb, textures[2], screenOffset + offset, Vector2.Zero, rotation + (float)Math.Sin(pulse + 1) / 14f, color);  //HEAD


                // The arm layers are the same as in Draw, but the stun arms are drawn after the
                // gun-hold arms rather than before. Only one of the two conditions holds in any
                // frame.
                if (useStunC >= useStunL)
                {
                    if (gunManager.gunIsEquipped)
                    {
                        if (gunManager.gunID <= 4)
                        {
                            DrawHelpers.DrawWithOffset(sb, textures[4], screenOffset - forwardFactorNormalized * 2 + offset, Vector2.Zero, rotation + recoilfactor / 28f, color); //ARMS HOLDPISTOL  
                        }
                        if (gunManager.gunID > 4) DrawHelpers.DrawWithOffset(sb, textures[5], screenOffset + offset, Vector2.Zero, rotation + recoilfactor / 28f, color); //ARMS HOLDRIFLE
                    }
                    else DrawHelpers.DrawWithOffset(sb, textures[3], screenOffset + offset, Vector2.Zero, rotation + (float)System.Math.Sin(pulse) / 12f, color); //ARMS
                }
                if (useStunC < useStunL)
                {
                    DrawHelpers.DrawWithOffset(sb, textures[12], screenOffset + offset, Vector2.Zero, rotation + (float)System.Math.Sin(pulse) / 12f, color); //ARMS
                }
                //END CARRY DECIS
                if (useStunC >= useStunL)
                {
                    if (gunManager.gunID <= 4 && gunManager.gunIsEquipped)
                    {
                        DrawHelpers.DrawWithOffset(sb, gunManager.textures[gunManager.gunID], screenOffset - forwardFactorNormalized * 2 + offset, Vector2.Zero, rotation + recoilfactor / 28f, color);
                    }
                    else if (gunManager.gunIsEquipped)
                    {
                        DrawHelpers.DrawWithOffset(sb, gunManager.textures[gunManager.gunID], screenOffset + offset, Vector2.Zero, rotation + recoilfactor / 28f, color);
                    }
                }
                //END Guns
                DrawHelpers.DrawWithOffset(sb, textures[0], screenOffset + offset, Vector2.Zero, rotation + recoilfactor / 32f, color);
                //End Draw player
            }
        }
        public void DrawBullets(SpriteBatch sb, GunManager gunManager, GamePadState gamePadState)
        {
            // The unbraced if governs only the while loop. The laser sight shows only when aiming
            // past 0.1, outside conversations, with a gun equipped and no active stun.
            int iDrawLaserC = 0;
           if(CenterDistance.DistanceV2(Vector2.Zero, gamePadState.ThumbSticks.Right) > 0.1f && !ConManStatic.drawNow && gunManager.gunIsEquipped && useStunC >= useStunL)
            while (iDrawLaserC < gunManager.maxDrawLaser)
           {
                // maxDrawLaser segments are spaced drawIncLaser apart along the aim, at 25%
                // opacity. The last one also gets an end cap at 85% opacity.
                DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[2], screenOffset + gunManager.laserLocBase + (forwardFactorNormalized * gunManager.drawIncLaser * iDrawLaserC), Vector2.Zero, rotation, Color.Lerp(Color.White, Color.Transparent, 1f * (1f - 0.25f)));
                if (iDrawLaserC + 1 == gunManager.maxDrawLaser) DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[3], screenOffset + gunManager.laserLocBase + (forwardFactorNormalized * gunManager.drawIncLaser * iDrawLaserC), Vector2.Zero, rotation, Color.Lerp(Color.White, Color.Transparent, 1f * (1f - 0.85f)));
                iDrawLaserC++;
            }
            int bulletID = 0;
            // bulletAlive, bulletLoc and bulletRotation are parallel arrays indexed by bulletID.
            // Each live bullet is drawn twice at its world position converted to screen space, the
            // second pass at half opacity.
            foreach (bool b in gunManager.bulletAlive)
            {
                if (b)
                {
                    DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[0], DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[bulletID]), Vector2.Zero, gunManager.bulletRotation[bulletID], Color.White);
                    DrawHelpers.DrawWithOffset(sb, gunManager.bulletTex[0], DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[bulletID]), Vector2.Zero, gunManager.bulletRotation[bulletID], Color.Lerp(Color.White, Color.Transparent, 0.5f));
                }
                bulletID++;
            }
        }

        /// <summary>
        /// Draws interaction prompts and the pickup pop-up. The stash, save and talk prompts share
        /// one position, and each adds 40 to currentLocMod, which only pushes the pickup text
        /// further down.
        /// </summary>
        public void Draw2(SpriteBatch sb, GunManager gunManager, GamePadState gamePadState, SpriteFont sf, StashManager sM, OtherCatsManager oCM)
        {
            int currentLocMod = 0;
            int width;
            int height;
            if (!MenuManagerStatic.inventoryActive && GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                width = 40;
                height = 40;
                
                if (LGC.colStash)
                {
                    int adjustX = -50;
                    int adjustY = 40;
                    sb.Draw(buttonTex[0], new Rectangle((int)screenOffset.X - (50) + 5 + adjustX, (int)screenOffset.Y - 5 + adjustY + 5, width, height), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Investigate", Color.White, screenOffset + new Vector2(adjustX, adjustY));
                    currentLocMod += 40;
                }
                if (LGC.colSave)
                {
                    int adjustX = -50;
                    int adjustY = 40;
                    sb.Draw(buttonTex[0], new Rectangle((int)screenOffset.X - (50) + 5 + adjustX, (int)screenOffset.Y - 5 + adjustY + 5, width, height), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Save/Load Game", Color.White, screenOffset + new Vector2(adjustX, adjustY));
                    currentLocMod += 40;
                }
                if (oCM.closeToCat && !ConManStatic.drawNow
                    && !oCM.otherCatsArray[oCM.catYouTalkTo].isHostle && oCM.otherCatsArray[oCM.catYouTalkTo].isAlive
                    && !GameManager.showClosing)
                {
                    int adjustX = -50;
                    int adjustY = 40;
                    int extraY = 0;
                    // When the player stands above the cat, the talk prompt moves up by 110
                    // pixels.
                    if (oCM.aboveCat) extraY = -(40 + 70);
                    sb.Draw(buttonTex[0], new Rectangle((int)screenOffset.X - (50) + 5 + adjustX, (int)screenOffset.Y - 5 + adjustY + extraY + 5, width, height), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Talk to " + OtherCatsStatic.catNames[oCM.catYouTalkTo], Color.White, screenOffset + new Vector2(adjustX, adjustY + extraY));
                    currentLocMod += 40;
                }
            }
            if (ItemManagerStatic.showItemCollected || ItemManagerStatic.showMoneyCollected)
            {
                int adjustX = -90;
                int adjustY = 40;
                if (ItemManagerStatic.showItemCollected)
                {
                    DrawHelpers.DrawTxtSingle(sb, sf, null, ItemManagerStatic.names[ItemManagerStatic.itemIDJustCollected] + " x " + ItemManagerStatic.itemAmountJustCollected, Color.White, screenOffset + new Vector2(adjustX, currentLocMod + adjustY));
                    currentLocMod += 30;
                }
                // The pop-up timer is advanced here, once per Draw2 call, and restarted by
                // StashCollision. When it passes showCollectedLimit, both the item and money lines
                // hide.
                ItemManagerStatic.showCollectedCurrent++;
                if (ItemManagerStatic.showCollectedCurrent > ItemManagerStatic.showCollectedLimit)
                {
                    ItemManagerStatic.showItemCollected = false;
                    ItemManagerStatic.showMoneyCollected = false;
                }
                if (ItemManagerStatic.showMoneyCollected)
                {

                    // The money line sits 30 pixels below the item line when both show, because
                    // the item line added 30 to currentLocMod.
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Gatos x " + ItemManagerStatic.showMoneyJustCollected.ToString(), Color.White, screenOffset + new Vector2(adjustX, currentLocMod + adjustY));
                }
            }
            // Slot 10 is drawn at 90% opacity, unrotated, on every call, whatever the game state
            // or menu.
            DrawHelpers.DrawWithOffset(sb, textures[10], screenOffset, Vector2.Zero, 0, Color.Lerp(Color.White, Color.Transparent, 0.1f));
        }

    }
}
