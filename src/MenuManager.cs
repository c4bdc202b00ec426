/*
 * Turns controller input into navigation for the title menu, in-level inventory, map, save/load
 * slots, cat shops, perk picker, prologue, death screen and ending. Update is one pass of
 * independent if blocks keyed on GameManager.currentGameState, the integer currentMenu and static
 * flags, so a screen change made by one block can be handled by a later block in the same call.
 * Each block moves currentSelection with up/down, then wraps or clamps it to its list length. Used
 * button flags are set to false so later blocks ignore the same press, and saving or loading is
 * only requested through GameManager flags.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion


namespace MyCatVsZombies
{
    /// <summary>
    /// Holds the cursor state of the open menu, while the flags saying which overlays are open live
    /// in static classes shared with the rest of the game.
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        /// Screen code used throughout Update: 0 is the title root or the in-level inventory root,
        /// 1 items, 4 map, 5 save/load choice, 6 save slots, 7 load slots, 8 shop, 9 learned perks,
        /// 11 how to play, 12 and 13 credits.
        /// </summary>
        public int currentMenu = 0;
        /// <summary>
        /// Index into whichever list the current screen shows; every screen and the perk picker
        /// share it, so each transition sets it explicitly, and it can sit at -1 or one past the
        /// end until MenuLRCycle or MenuLRNOCycle runs.
        /// </summary>
        public int currentSelection = 0;
        public int currentSubMenu = 0;

        public int fromZoomMenuDelay = 18;  //18
        public int fromZoomMenuCurrent = 0;

        public bool menuActive = false;
        
        /// <summary>
        /// The title block relies on this order in its index checks, where 0 starts a new game and
        /// 4 exits; the length bounds the clamp.
        /// </summary>
        public string[] texMainMenu = { "New Game", "Continue", "How to Play", "Credits",  "Exit" };
        /// <summary>
        /// Order matters: the inventory root opens items at 0, learned perks at 1 and the map at 2,
        /// and closing a subscreen puts the cursor back on its own entry.
        /// </summary>
        public string[] texInvMain = { "Inventory", "Learned Perks", "Map" };
        public string[] texPerkMenu = { "Show Perks", "Learn New Perk" };
        /// <summary>
        /// Only the length is used here, giving the save/load choice two rows: 0 goes to slot
        /// saving and 1 to slot loading.
        /// </summary>
        public string[] texSave = { "Save Game", "Load Game" };
        /// <summary>
        /// Index 0 starts buying and 1 starts selling in the shop block.
        /// </summary>
        public string[] texShopMenu = { "Buy", "Sell" };

        
        public MenuManager()
        {

        }


        /// <summary>
        /// Returns to the root screen with the cursor at the top and the inventory closed; called
        /// when the inventory is closed with Y or B.
        /// </summary>
        public void Reset()
        {
            currentMenu = 0;
            currentSelection = 0;
            currentSubMenu = 0;
            MenuManagerStatic.inventoryActive = false;
        }


        /// <summary>
        /// The order of the blocks below is part of the behaviour, since a block that changes
        /// currentMenu or the game state can hand control to a block further down before this call
        /// returns.
        /// </summary>
        public void Update(InputManager inputManager, ItemManager iM, PerkManager pM, 
                           Player player, ZombieManager zM, StashManager sM, GunManager gM)
        {
            #region Prelude Menu
            
            // Runs only on the title root; once New Game switches the state, or another entry
            // changes currentMenu, this block stops taking input.
            if (GameManager.currentGameState == (int)eeGameStates.MainMenu &&  currentMenu == 0)
            {
                //Interaction
                if (inputManager.upPressed)
                {
                    // The sound plays only while the new index is still on the list, so up on the
                    // first entry is silent; MenuLRNOCycle below pulls -1 back to 0 instead of
                    // wrapping.
                    currentSelection--;
                    if (currentSelection >= 0)
                        SoundManager.AddSound((int)eeSounds.UD);
                }
                if (inputManager.downPressed)
                {
                    currentSelection++;
                    if (currentSelection < texMainMenu.Length)
                        SoundManager.AddSound((int)eeSounds.UD);
                }

                // Clamps rather than wraps: with five entries, down from 4 gives 5, which becomes
                // 4 again.
                MenuLRNOCycle(texMainMenu.Length);

                //New Game
                if (inputManager.APressed)
                {
                    if (currentSelection == 0)
                    {
                        // State 1 with selectPerkNow set shows the perk choice first; LearnPerk
                        // then opens the prologue, and A there moves the game to state 3.
                        GameManager.currentGameState = (int)eeGameStates.OpeningSequence;
                        PerkManagerStatic.selectPerkNow = true;
                        GameManager.saveFromLevel = false;  //New game, dont show save menu after
                        GameManager.currentSubState = (int)eeSubStateOpening.SelectBackground;
                        // New games start with 250 money, and pM.ResetPerks below clears perks
                        // from a previous run before the perk picker opens.
                        ItemManagerStatic.playerMoney = 250;
                        // The perk picker shares currentSelection, so zeroing it here makes the
                        // picker start on its first perk.
                        currentSelection = 0;
                        ConManStatic.openingIndex = 0;
                        ConManStatic.drawOpening = true;
                        ConManStatic.drawNow = true;
                        // globalOffset also feeds the map clamp, divided by 25, so it is zeroed
                        // for the new run.
                        LevelGridStatic.globalOffset = Vector2.Zero;
                        pM.ResetPerks();
                    }

                    //Continue -- Load Game
                    if (currentSelection == 1)
                    {
                        // The state stays MainMenu, so slot input is handled by the Prelude /
                        // Epilogue block further down, which loads with loadBasic set.
                        currentMenu = 7;
                        GameManager.loadGameNow = true;
                        currentSelection = 0;
                    }

                    //How to Play
                    if (currentSelection == 2)
                    {
                        currentMenu = 11;
                        GameManager.how2PlayTranny = 1;
                    }

                    //Credits
                    if (currentSelection == 3)
                    {
                        currentMenu = 12;
                        GameManager.showCreditsTranny = 1;
                    }

                    //Exit Game
                    if (currentSelection == 4)
                    {
                        GameManager.exitGameNow = true;
                    }
                    // Clearing A here matters: Continue sets currentMenu to 7, and without this
                    // the title slot block later in the same call would see the same press and
                    // load slot 0 at once.
                    inputManager.APressed = false;
                }

                //Special Hidden Code
                if (inputManager.YPressed && !GameManager.isTrial)
                {
                    // Y on the title root, only when not a trial, opens screen 13, which the
                    // credits block leaves with B the same way as 12.
                    inputManager.YPressed = false;
                    currentMenu = 13; //hidden credits screen
                    GameManager.showCreditsTranny = 1;
                }
            }
            #endregion

            #region How to Play

            // Only B is read here; the screen has no cursor, so currentSelection keeps the value
            // it had on the title menu.
            if (currentMenu == 11)
            {
                if (inputManager.BPressed)
                {
                    currentMenu = 0;
                    inputManager.BPressed = false;  
                }
            }
            #endregion

            #region Credits
            // Screens 12 and 13 share one exit; B returns to the title root with the cursor left
            // as it was.
            if (currentMenu == 12 || currentMenu == 13)
            {
                if (inputManager.BPressed)
                {
                    currentMenu = 0;
                    inputManager.BPressed = false;
                }
            }
            #endregion




            #region In-Game Menu
            
            // Every in-level screen is handled inside this state; the blocks test currentMenu one
            // after another, so a change made in one can be picked up further down in the same
            // call.
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                #region Inventory Main Menu
                // Root of the in-level overlay; it also watches for the save point and the shop so
                // they can take over the screen.
                if (currentMenu == 0)
                {
                    //Save menu
                    if (inputManager.APressed && player.LGC.colSave && !MenuManagerStatic.inventoryActive)
                    {
                        // A is consumed before switching to screen 5, so the save/load block
                        // below, which runs later in this call, does not treat the same press as
                        // choosing Save.
                        inputManager.APressed = false;
                        MenuManagerStatic.inventoryActive = true;
                        currentMenu = 5;
                        currentSelection = 0;
                    }
                    
                    //Shop menu
                    if(MenuManagerStatic.shopMenuActive)
                    {
                        // While shopMenuActive is set, every call that finds currentMenu at 0
                        // redirects to shop screen 8; leaving the shop with B clears the flag so
                        // the player is not sent straight back.
                        MenuManagerStatic.inventoryActive = true;
                        currentMenu = 8;
                        currentSelection = 0;
                    }


                    //Open / Close Inventory
                    if (inputManager.YPressed && !GameManager.isPaused &&
                         !ConManStatic.drawNow && !PerkManagerStatic.selectPerkNow 
                         && GameManager.timesPlayerCanLevelUp <= 0)
                    {
                        // Y toggles the overlay only while no level-ups are pending; closing runs
                        // Reset, and opening restarts timeFromMenuOpen so the list ignores input
                        // until that value passes timeWaitLimit.
                        MenuManagerStatic.inventoryActive = !MenuManagerStatic.inventoryActive;
                        inputManager.YPressed = false;
                        if (!MenuManagerStatic.inventoryActive)
                            Reset();

                        GameManager.timeFromMenuOpen = 0;
                        currentSelection = 0; 
                    }

                    //Open Perk Selection immediately!
                    if (inputManager.YPressed && !GameManager.isPaused &&
                         !ConManStatic.drawNow && !PerkManagerStatic.selectPerkNow
                         && GameManager.timesPlayerCanLevelUp >= 1)
                    {
                        // Both perk lists are rebuilt before selectPerkNow is set, so the picker
                        // block indexes perkCanLearnDisplay with current data; each such Y press
                        // spends one pending level-up.
                        pM.UpdateHasLearnedDisplay();
                        pM.UpdateCanLearnDisplay();
                        PerkManagerStatic.selectPerkNow = true;
                        GameManager.timesPlayerCanLevelUp--;
                        inputManager.YPressed = false;
                        SoundManager.AddSound((int)eeSounds.catPur);
                    }

                    //Close inventory with B button
                    if (inputManager.BPressed)
                    {
                        // B closes the overlay and clears the menu state through Reset.
                        MenuManagerStatic.inventoryActive = false;
                        if (!MenuManagerStatic.inventoryActive)
                            Reset();
                    }

                    //Inventory Menu
                    if (MenuManagerStatic.inventoryActive && GameManager.timeFromMenuOpen > GameManager.timeWaitLimit)
                    {
                        //Interaction
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }
                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // Wraps, so up and down always click: with three entries, up from 0 gives
                        // -1, which becomes 2.
                        MenuLRCycle(texInvMain.Length);

                        if (inputManager.APressed)
                        {
                            //Items
                            if (currentSelection == 0)
                            {
                                currentMenu = 1;
                                // Rebuilds itemDisplayArrayPlr, which the items screen uses to
                                // turn a cursor row into a playerOwned index.
                                iM.UpdatePlayerInvDisplayArray();
                            }

                            //Map
                            if (currentSelection == 2)
                            {
                                currentMenu = 4;
                                GameManager.showMap = true;
                                GameManager.mapOffset = Vector2.Zero;
                            }

                            //Learned Perks
                            if (currentSelection == 1)
                            {
                                currentMenu = 9;
                                pM.UpdateHasLearnedDisplay();
                            }
                            // The select sound and the cursor reset happen whichever entry was
                            // chosen, so every subscreen opens on its first row.
                            SoundManager.AddSound((int)eeSounds.select);
                            currentSelection = 0;
                            inputManager.APressed = false;
                        }

                    }
                }
                //End Inventory Main Menu
                #endregion



                #region Inventory - Items Menu
                if (currentMenu == 1)
                {
                    //Menu Options
                    if (inputManager.upPressed)
                    {
                        currentSelection--;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }
                    if (inputManager.downPressed)
                    {
                        currentSelection++;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }

                    // Wraps over iM.numItemTypesPlr rows.
                    MenuLRCycle(iM.numItemTypesPlr);


                    //Back - B Button
                    if (inputManager.BPressed)
                    {
                        currentMenu = 0;
                        currentSelection = 0;
                        inputManager.BPressed = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }
                    //Equip items, gun, armor
                    if (inputManager.XPressed)
                    {
                        // The cursor row is looked up in itemDisplayArrayPlr to find the owned
                        // item; its type and subType then pick the action, and the checks below
                        // are separate ifs, not a chain.
                        int itemType = iM.playerOwned[iM.itemDisplayArrayPlr[currentSelection]].type;
                        int itemSubType = iM.playerOwned[iM.itemDisplayArrayPlr[currentSelection]].subType;

                        //Gun
                        if (itemType <= 8)
                        {
                            // Choosing the gun already held toggles gunIsEquipped; any other gun
                            // type up to 8 goes to EquipGun.
                            if (gM.gunID == itemType)
                            {
                                gM.gunIsEquipped = !gM.gunIsEquipped;
                                SoundManager.AddSound((int)eeSounds.equip);
                            }
                            else if (gM.gunID != itemType)
                            {
                                gM.EquipGun(itemType);
                                SoundManager.AddSound((int)eeSounds.equip);
                            }
                        }

                        //WOOD - Armor
                        if(itemSubType == 4)
                        {
                            ItemManagerStatic.armorEquipped = !ItemManagerStatic.armorEquipped;
                            SoundManager.AddSound((int)eeSounds.equip);
                        }

                        //Heal
                        if(itemSubType == 2)
                        {
                            // UseConsumable is given the item type constant, not the selected row.
                            iM.UseConsumable((int)eeItemType.TunaCan, player);
                            SoundManager.AddSound((int)eeSounds.eat);
                        }

                        //Extra Life
                        if(itemSubType == 3)
                        {
                            iM.UseConsumable((int)eeItemType.CatNip, player);
                            SoundManager.AddSound((int)eeSounds.meowLong);
                        }
                        inputManager.XPressed = false;
                    }
                }
                //End Inventory - Items Menu
                #endregion


                #region Perk List Menu
                if (currentMenu == 9)
                {
                    //Menu Options
                    if (inputManager.upPressed && pM.totalPerksLearned > 1)
                    {
                        // Reached only with two or more learned perks, so a one-row list neither
                        // moves nor clicks.
                        currentSelection--;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }
                    if (inputManager.downPressed  && pM.totalPerksLearned > 1)
                    {
                        currentSelection++;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }

                    MenuLRCycle(pM.totalPerksLearned);


                    //Back - B Button
                    if (inputManager.BPressed)
                    {
                        currentMenu = 0;
                        // Puts the cursor back on Learned Perks, index 1 of texInvMain.
                        currentSelection = 1;
                        inputManager.BPressed = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }
                }
                //End Perk List Menu
                #endregion




                #region World Map Menu
                if (currentMenu == 4)
                {
                    // The left stick pans the map by 5 per unit of deflection each call; X is
                    // negated, so full right deflection of 1.0 lowers mapOffset.X by 5.
                    float mapManual = 5;
                    GameManager.mapOffset.X += (-mapManual * inputManager.lsCAP.X);
                    GameManager.mapOffset.Y += ( mapManual * inputManager.lsCAP.Y);

                    // MrHelpful.NumLimiter gets the bounds -4000 and 0 plus the level's
                    // globalOffset divided by 25.
                    GameManager.mapOffset.X = MrHelpful.NumLimiter(GameManager.mapOffset.X, -4000, 0, LevelGridStatic.globalOffset.X / 25);
                    GameManager.mapOffset.Y = MrHelpful.NumLimiter(GameManager.mapOffset.Y, -4000, 0, LevelGridStatic.globalOffset.Y / 25);

                    if (inputManager.XPressed)
                    {
                        inputManager.XPressed = false;
                        // X toggles the legend and is consumed so no later block reacts to it.
                        GameManager.mapShowLegend = !GameManager.mapShowLegend;
                        SoundManager.AddSound((int)eeSounds.select);
                    }

                    //Close Map
                    if (inputManager.BPressed)
                    {
                        currentMenu = 0;
                        // Puts the cursor back on Map, index 2 of texInvMain, and clears showMap.
                        currentSelection = 2;
                        inputManager.BPressed = false;
                        GameManager.showMap = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }
                }
                #endregion


                #region Save and Load
                //Main Menu
                if(currentMenu == 5)
                {
                    //Menu Options
                    if (inputManager.upPressed)
                    {
                        currentSelection--;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }
                    if (inputManager.downPressed)
                    {
                        currentSelection++;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }

                    MenuLRCycle(texSave.Length);


                    if (inputManager.APressed)
                    {
                        //Save
                        if (currentSelection == 0)
                        {
                            // Save and load both open a slot list; screens 6 and 7 share one block
                            // below and differ only in what A does.
                            currentMenu = 6;
                            currentSelection = 0;
                            SoundManager.AddSound((int)eeSounds.select);
                        }

                        //Load
                        if (currentSelection == 1)
                        {
                            currentMenu = 7;
                            currentSelection = 0;
                            SoundManager.AddSound((int)eeSounds.select);
                        }

                        inputManager.APressed = false;
                    }

                    //Back - B Button
                    if (inputManager.BPressed)
                    {
                        // B from this choice closes the whole overlay instead of returning to the
                        // inventory root.
                        currentMenu = 0;
                        MenuManagerStatic.inventoryActive = false;
                        currentSelection = 0;
                        inputManager.BPressed = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }
                }

                if (currentMenu == 6 || currentMenu == 7)
                {
                    //Menu Options
                    if (inputManager.upPressed)
                    {
                        currentSelection--;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }
                    if (inputManager.downPressed)
                    {
                        currentSelection++;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }

                    // The number of slots comes from the length of DataStatic.saveStamp.
                    MenuLRCycle(DataStatic.saveStamp.Length);


                    //Save
                    if (inputManager.APressed && GameManager.savingEnabled)
                    {
                        // Read once so the stamp's date and time agree; both use the current
                        // culture's short formats.
                        DateTime currentTime = DateTime.Now;

                        //Save Game
                        if (currentMenu == 6)
                        {
                            GameManager.saveGameNow = true;
                            // Zombie alive state and stash contents go to DataStatic through
                            // SetZombieAliveANDStash in the same call that raises saveGameNow.
                            DataStatic.SetZombieAliveANDStash(zM, sM);
                            GameManager.saveFromLevel = true;
                            MenuManagerStatic.inventoryActive = false;
                            GameManager.currentSaveSlot = currentSelection;
                            // Example: with 1200 money the stamp reads "Gatos:1200 " followed by
                            // the short date, a space and the short time.
                            DataStatic.saveStamp[currentSelection] = "Gatos:" + ItemManagerStatic.playerMoney + " " +
                                                                      currentTime.ToShortDateString() + " " +
                                                                      currentTime.ToShortTimeString();
                            DataStatic.slotUsed[currentSelection] = true;
                            // After a save the overlay closes and the cursor returns to the root.
                            currentMenu = 0;
                            currentSelection = 0;
                            currentSubMenu = 0;
                            GameManager.saveTimeCurrent = 0;
                            SoundManager.AddSound((int)eeSounds.select);
                        }

                        //Load Game
                        if (currentMenu == 7 && DataStatic.slotUsed[currentSelection])
                        {
                            // Loading needs a used slot; on an empty slot A is consumed with no
                            // effect. In-level loads set loadBasic false, while the title-screen
                            // path sets it true.
                            GameManager.loadGameNow = true;
                            MenuManagerStatic.inventoryActive = false;
                            GameManager.currentGameState = (int)eeGameStates.LoadLevel;
                            GameManager.currentSaveSlot = currentSelection;
                            GameManager.loadBasic = false;
                            currentMenu = 0;
                            currentSelection = 0;
                            currentSubMenu = 0;
                            GameManager.loadTimeCurrent = 0;
                            SoundManager.AddSound((int)eeSounds.select);
                        }
                        inputManager.APressed = false;
                    }

                    //Back - B Button
                    if (inputManager.BPressed && !GameManager.playerJustDied)
                    {
                        // Normal case: B goes back to the save/load choice.
                        currentMenu = 5;
                        currentSelection = 0;
                        inputManager.BPressed = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }

                    //Back to main game (bypass inventory menu)
                    if (inputManager.BPressed && GameManager.playerJustDied)
                    {
                        // After a death the slot list was opened from the death screen, so B
                        // closes it straight to the level view and clears saveMenuActive.
                        currentMenu = 0;
                        MenuManagerStatic.saveMenuActive = false;
                        currentSelection = 0;
                        inputManager.BPressed = false;
                        SoundManager.AddSound((int)eeSounds.back);
                    }
                }
                #endregion


                #region Cat Buy and Sell Menu

                // With neither buyNow nor sellNow set this shows the Buy/Sell choice; once one is
                // set, only that sub-list reads input.
                if (currentMenu == 8)
                {
                    //Buy / Sell
                    if (!MenuManagerStatic.buyNow && !MenuManagerStatic.sellNow)
                    {
                        //Menu Options
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }
                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        MenuLRCycle(texShopMenu.Length);

                        if (inputManager.APressed)
                        {
                            //Bouy
                            if (currentSelection == 0)
                            {
                                // Buy is index 0, so the stock list opens with its cursor already
                                // at 0.
                                MenuManagerStatic.buyNow = true;
                                SoundManager.AddSound((int)eeSounds.select);
                            }

                            //Sell
                            if (currentSelection == 1)
                            {
                                // Selling resets the cursor and rebuilds the display array that
                                // the sell list indexes.
                                MenuManagerStatic.sellNow = true;
                                currentSelection = 0;
                                iM.UpdatePlayerInvDisplayArray();
                                SoundManager.AddSound((int)eeSounds.select);
                            }
                            inputManager.APressed = false;
                        }


                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            currentMenu = 0;
                            MenuManagerStatic.inventoryActive = false;
                            // Clearing shopMenuActive stops the root from reopening screen 8 on
                            // the next call.
                            MenuManagerStatic.shopMenuActive = false;
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            SoundManager.AddSound((int)eeSounds.back);
                        }

                    }

                    //Sell Items
                    if (MenuManagerStatic.sellNow)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        MenuLRCycle(iM.numItemTypesPlr);

                        if (inputManager.APressed)
                        {
                            // The sale goes through itemDisplayArrayPlr, then the array is rebuilt
                            // so the rows show what is left.
                            iM.PlayerSoldItem(iM.itemDisplayArrayPlr[currentSelection], player, gM);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            // Puts the cursor back on Sell, index 1 of texShopMenu.
                            currentSelection = 1;
                            inputManager.BPressed = false;
                            MenuManagerStatic.sellNow = false;
                        }
                    }

                    //Buy Items - Grim
                    if(MenuManagerStatic.buyNow && OtherCatsStatic.catYouTalkingTo == (int)eeOtherCatNames.Amy)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // This cat's stock is iM.shop1; the next four blocks repeat these steps
                        // over shop2 to shop5, chosen by OtherCatsStatic.catYouTalkingTo.
                        MenuLRCycle(iM.shop1.Length);

                        if (inputManager.APressed)
                        {
                            // Passes the row's type and pakSize to PlayerPurchasedItem, then
                            // rebuilds the inventory display.
                            iM.PlayerPurchasedItem(iM.shop1[currentSelection].type, iM.shop1[currentSelection].pakSize, player);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            // Back from buying lands on Buy, index 0.
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            MenuManagerStatic.buyNow = false;
                        }
                    }


                    //Buy Items - Leonid
                    if (MenuManagerStatic.buyNow && OtherCatsStatic.catYouTalkingTo == (int)eeOtherCatNames.Oliver)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // Same flow as the block above, over iM.shop2.
                        MenuLRCycle(iM.shop2.Length);

                        if (inputManager.APressed)
                        {
                            iM.PlayerPurchasedItem(iM.shop2[currentSelection].type, iM.shop2[currentSelection].pakSize, player);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            MenuManagerStatic.buyNow = false;
                        }
                    }


                    //Buy Items - Jinx
                    if (MenuManagerStatic.buyNow && OtherCatsStatic.catYouTalkingTo == (int)eeOtherCatNames.Pooper)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // Same flow, over iM.shop3.
                        MenuLRCycle(iM.shop3.Length);

                        if (inputManager.APressed)
                        {
                            iM.PlayerPurchasedItem(iM.shop3[currentSelection].type, iM.shop3[currentSelection].pakSize, player);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            MenuManagerStatic.buyNow = false;
                        }
                    }

                    //Buy Items - Honeybunny
                    if (MenuManagerStatic.buyNow && OtherCatsStatic.catYouTalkingTo == (int)eeOtherCatNames.Nora)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // Same flow, over iM.shop4.
                        MenuLRCycle(iM.shop4.Length);

                        if (inputManager.APressed)
                        {
                            iM.PlayerPurchasedItem(iM.shop4[currentSelection].type, iM.shop4[currentSelection].pakSize, player);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            MenuManagerStatic.buyNow = false;
                        }
                    }

                    //Buy Items - Hairball
                    if (MenuManagerStatic.buyNow && OtherCatsStatic.catYouTalkingTo == (int)eeOtherCatNames.Taffy)
                    {
                        if (inputManager.upPressed)
                        {
                            currentSelection--;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        if (inputManager.downPressed)
                        {
                            currentSelection++;
                            SoundManager.AddSound((int)eeSounds.UD);
                        }

                        // Same flow, over iM.shop5.
                        MenuLRCycle(iM.shop5.Length);

                        if (inputManager.APressed)
                        {
                            iM.PlayerPurchasedItem(iM.shop5[currentSelection].type, iM.shop5[currentSelection].pakSize, player);
                            iM.UpdatePlayerInvDisplayArray();
                        }

                        //Back - B Button
                        if (inputManager.BPressed)
                        {
                            currentSelection = 0;
                            inputManager.BPressed = false;
                            MenuManagerStatic.buyNow = false;
                        }
                    }

                }

                #endregion


            }
            //End - In-Game Menu Code
            #endregion



            #region Prelude / Epilogue Code

            if (GameManager.currentGameState == (int)eeGameStates.MainMenu)
            {
                //Load Menu for continue
                if (currentMenu == 6 || currentMenu == 7)
                {
                    //Menu Options
                    if (inputManager.upPressed)
                    {
                        currentSelection--;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }
                    if (inputManager.downPressed)
                    {
                        currentSelection++;
                        SoundManager.AddSound((int)eeSounds.UD);
                    }

                    // Same slot count as the in-level list.
                    MenuLRCycle(DataStatic.saveStamp.Length);


                    //Load
                    if (inputManager.APressed && GameManager.savingEnabled)
                    {
                        //Load Game
                        if (currentMenu == 7 && DataStatic.slotUsed[currentSelection])
                        {
                            // Title-screen loads set loadBasic true and move the state to
                            // LoadLevel; an empty slot consumes A with no change.
                            GameManager.loadGameNow = true;
                            GameManager.loadBasic = true;
                            MenuManagerStatic.inventoryActive = false;
                            GameManager.currentGameState = (int)eeGameStates.LoadLevel;
                            GameManager.currentSaveSlot = currentSelection;
                            currentMenu = 0;
                            currentSelection = 0;
                            currentSubMenu = 0;
                            SoundManager.AddSound((int)eeSounds.select);
                        }
                        inputManager.APressed = false;
                    }

                    //Back - B Button
                    if (inputManager.BPressed)
                    {
                        if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
                            currentMenu = 5;

                        if (GameManager.currentGameState == (int)eeGameStates.MainMenu)
                            currentMenu = 0;
                        
                        // B drops back to the title root with the cursor on its first entry.
                        currentSelection = 0;
                        inputManager.BPressed = false;
                    }
                }

            }
            #endregion

            #region Perk Menu

            // The picker runs in any game state once selectPerkNow is set and timeFromPerkShow
            // exceeds timeWaitLimit, and it shares currentSelection with whatever screen is open
            // beneath it.
            if (PerkManagerStatic.selectPerkNow && GameManager.timeFromPerkShow > GameManager.timeWaitLimit)
            {
                //Menu Options
                if (inputManager.upPressed)
                {
                    currentSelection--;
                    // Clicks only when there is more than one perk to choose; the index still
                    // moves and MenuLRCycle wraps it back.
                    if (pM.perksCanLearnNum > 1)
                        SoundManager.AddSound((int)eeSounds.UD);
                }
                if (inputManager.downPressed)
                {
                    currentSelection++;
                    if (pM.perksCanLearnNum > 1)
                        SoundManager.AddSound((int)eeSounds.UD);
                }

                MenuLRCycle(pM.perksCanLearnNum);


                //Learn Perk
                if (inputManager.APressed)
                {
                    // The cursor indexes perkCanLearnDisplay; the in-level Y path rebuilds that
                    // list before opening the picker.
                    pM.LearnPerk(pM.perkCanLearnDisplay[currentSelection]);

                    //Do not set new game state while in level.
                    if (GameManager.currentGameState != (int)eeGameStates.LevelActive)
                    {
                        // Outside a level this is the new-game path, so learning the first perk
                        // opens the prologue and resets the text scroll.
                        GameManager.currentSubState = (int)eeSubStateOpening.OpeningStory;
                        GameManager.txtScroll = 0;
                    }
                    SoundManager.AddSound((int)eeSounds.select);
                    inputManager.APressed = false;
                    // Clearing selectPerkNow closes the picker; in level, Y can reopen it while
                    // timesPlayerCanLevelUp is still positive.
                    PerkManagerStatic.selectPerkNow = false;
                }
            }

            #endregion


            #region Prologue

            if (GameManager.currentGameState == (int)eeGameStates.OpeningSequence)
            {
                //Prologue
                if (GameManager.currentSubState == 1)
                {
                    // Stick Y changes txtScroll by 2 per unit each call; A moves on to loading the
                    // level.
                    GameManager.txtScroll += inputManager.lsCAP.Y * 2f;
                    if (inputManager.APressed)
                    {
                        inputManager.APressed = false;
                        GameManager.currentGameState = (int)eeGameStates.LoadLevel;
                        SoundManager.AddSound((int)eeSounds.select);
                    }
                }
            }
            #endregion


            #region Player Dies

            if (GameManager.playerJustDied)
            {
                // Counts Update calls since death; both buttons are ignored until the count passes
                // 45, so a press right at death is not taken.
                GameManager.timeSincePlayerDied++;

                if (inputManager.APressed && currentMenu != 7 && GameManager.timeSincePlayerDied > 45)
                {
                    // The slot list opens only if one of the first three slots holds a save;
                    // otherwise A is consumed and the death screen stays.
                    if (DataStatic.slotUsed[0] || DataStatic.slotUsed[1] || DataStatic.slotUsed[2])
                    {
                        currentMenu = 7;
                        // The slot block checks playerJustDied to decide where B leads.
                        MenuManagerStatic.saveMenuActive = true;
                    }
                    inputManager.APressed = false;
                    currentSelection = 0;
                }

                if (inputManager.XPressed && GameManager.timeSincePlayerDied > 45)
                {
                    GameManager.playerJustDied = false;
                    inputManager.XPressed = false;
                    // Closes the load slots A may have opened, so the title shows its main menu.
                    currentMenu = 0;
                    MenuManagerStatic.saveMenuActive = false;
                    // Clearing playerJustDied above stops this block from running again, and menu
                    // music is queued for the title.
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    SoundManager.playSongNow = true;
                    SoundManager.song2Play = (int)eeSongs.menu; //back to menu
                }
            }
            #endregion



            #region Epilogue

            if (GameManager.showClosing)
            {
                if (inputManager.XPressed)
                {
                    // X on the ending returns to the title state, opening straight onto credits
                    // screen 12 with menu music queued.
                    GameManager.showClosing = false;
                    inputManager.XPressed = false;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    currentMenu = 12;
                    SoundManager.playSongNow = true;
                    SoundManager.song2Play = (int)eeSongs.menu; //back to menu
                }
            }
            #endregion



        }

        #region MenuLRCycle
        //Cycle to both sides of the menu
        private void MenuLRCycle(int numElements)
        {
            // Wraps both ways; with zero elements the index stays at 0.
            if (currentSelection > numElements - 1)
                currentSelection = 0;

            // Example with 3 entries: 3 wraps to 0 and -1 wraps to 2.
            if (currentSelection < 0)
                currentSelection = Math.Max(numElements - 1, 0);
        }


        /// <summary>
        /// Clamps instead of wrapping and is used only by the title menu: with 5 entries, 5 becomes
        /// 4 and -1 becomes 0; with 0 entries the index ends at 0.
        /// </summary>
        private void MenuLRNOCycle(int numElements)
        {
            if (currentSelection > numElements - 1)
                currentSelection = numElements - 1;

            if (currentSelection < 0)
                currentSelection = 0;
        }

        #endregion
    }
}
