/*
 * Draws one frame of the game's screen, choosing what to show from GameManager.currentGameState
 * and a set of static flags, then adding overlays such as the debug console, loading screen and
 * save or load notices. Update is the entry point; it hands off to StartScreen, MainMenu,
 * LevelActive and OpeningSequence, and those call the private map, HUD, death and scrolling-layer
 * helpers. Drawing also advances shared timers and fade values held in GameManager, so how fast
 * those fades run depends on how often Update is called. Every draw goes through the passed
 * SpriteBatch, so Begin must already have been called on it. The order of calls sets the layering
 * whenever the batch draws in submission order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace MyCatVsZombies
{
    /// <summary>
    /// Holds only its texture arrays and two pulse phases. All other state it reads or changes
    /// lives in static classes and in the manager objects passed to each call.
    /// </summary>
    public class DrawByGamestate
    {
        /// <summary>
        /// Slots are filled by index from outside this class; the code here reads indices 1 through
        /// 25. A slot that is still null makes SpriteBatch.Draw throw ArgumentNullException.
        /// </summary>
        public Texture2D[] textures = new Texture2D[26];
        /// <summary>
        /// Icons drawn beside on-screen prompts such as "Back", "Equip" and "Load Game"; indices 0
        /// to 4 are used.
        /// </summary>
        public Texture2D[] texturesInput = new Texture2D[5];
        /// <summary>
        /// Text drawn at (200, 200) when the state is SaveLoadError. The field is public, so
        /// callers can replace the message before it is drawn.
        /// </summary>
        public string saveLoadError = "A save or load error has occured. Saving has been disabled.\nPress A to continue.";
        /// <summary>
        /// Sine phase that DrawBigMapBack raises by 0.04 on every level frame, whether or not the
        /// map is open. It also serves as the white-to-pink blend amount in TripOnNip. With |sin|
        /// the map marker pulse repeats about every 79 frames (π / 0.04).
        /// </summary>
        private float pulseHere = 0;
        /// <summary>
        /// Phase for the "PRESS START" blink. It goes up by 0.05 per StartScreen call, so one |sin|
        /// pulse lasts about 63 frames (π / 0.05).
        /// </summary>
        private float pulseStart = 0;
        int move = 0;
        public DrawByGamestate()
        {

        }
        /// <summary>
        /// Despite its name, Update only draws. Each state test is a separate if, but
        /// currentGameState holds a single value, so at most one state block runs. The console,
        /// loading and save/load blocks below depend only on their own flags and draw over
        /// whichever state ran. zombieManager is read only by the console, and zM only by the maps.
        /// gunManager is read only by the console, and gM by the level drawing.
        /// </summary>
        public void Update(SpriteBatch sb, SpriteFont sf, MenuManager mM, Player player, ZombieManager zombieManager,GunManager gunManager, ItemManager iM, PerkManager pM,StashManager sM, ZombieManager zM, OtherCatsManager oM, QuestManager qM, GunManager gM)
        {
            // Only the message is drawn, with no background, so this state shows plain text on
            // whatever the frame was cleared to.
            if (GameManager.currentGameState == (int)eeGameStates.SaveLoadError)
            {
                DrawHelpers.DrawTxtSingle(sb, sf, null, saveLoadError, Color.White, new Vector2(200, 200));
            }
            if (GameManager.currentGameState == (int)eeGameStates.StartScreen)
                StartScreen(sb, sf);
            if (GameManager.currentGameState == (int)eeGameStates.MainMenu)
                MainMenu(sb, sf, mM);
            // Layer order inside a level: world overlays and inventory, then the full map, then
            // the HUD (skipped while the map or closing screen is up), then the perk chooser, the
            // pause layer and finally the death screen.
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                LevelActive(sb, sf, mM, iM, pM, sM, zM, oM, qM, player, gM);
                DrawBigMapBack(sb, player, sM, zM, oM, qM, sf);
                if (!GameManager.showMap && !GameManager.showClosing)
                    DrawUI(sb, sf, player, iM, gM);
                // Perk chooser overlay. Lerp(White, Transparent, 0.75f) keeps 25% of each
                // premultiplied channel, roughly 64 out of 255, so textures[2] darkens the scene
                // lightly before textures[20] goes on top at full strength.
                if (PerkManagerStatic.selectPerkNow)
                {
                    DrawHelpers.DrawLevelTile(sb, textures[2], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0.75f));
                    DrawHelpers.DrawLevelTile(sb, textures[20], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0f));
                    // The backing panel depends on how many perks are on offer: textures[3] for
                    // two or more, textures[4] for exactly one, and no panel at all when the count
                    // is zero.
                    if (pM.perksCanLearnNum > 1)
                        DrawHelpers.DrawWithOffset(sb, textures[3], new Vector2(320 + 162, 40 + 271), Vector2.Zero, 0f, Color.White);
                    if (pM.perksCanLearnNum == 1)
                        DrawHelpers.DrawWithOffset(sb, textures[4], new Vector2(320 + 228, 40 + 180), Vector2.Zero, 0f, Color.White);
                    // Lists perksCanLearnNum entries from perkCanLearnDisplay, using
                    // PerkManagerStatic.perkDesc as the text source. OpeningSequence calls this
                    // same listing for the backstory choice.
                    DrawHelpers.DrawMenuWhile2(sb, sf, mM, PerkManagerStatic.perkDesc, Color.White, Color.LightYellow, new Vector2(375, 200), new Vector2(0, 650), pM.perkCanLearnDisplay, pM.perksCanLearnNum);
                    sb.Draw(texturesInput[0], new Rectangle(328, 500, 40, 40), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, mM, "Select New Perk", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(370, 500));
                }
                // While paused, TripOnNip2 adds a slow dark scrolling layer. LevelActive has
                // already called TripOnNip this frame, so both advance the shared tripOnNipMoveC.
                if (GameManager.isPaused)
                    TripOnNip2(sb);
                // Called on every level frame; the method tests playerJustDied and the current
                // menu itself.
                PlayerJustDied(sb, sf, mM, player);
                // The TripOnNip effect only draws while this counter is below tripOnNipLimit.
                // Because the counter rises once per level frame, a limit of N keeps the effect on
                // screen for N frames after the counter is reset to zero.
                GameManager.tripOnNipCurrentTime++;
            }
            if (GameManager.currentGameState == (int)eeGameStates.OpeningSequence)
                OpeningSequence(sb, sf, mM, iM, pM);
            // Debug readout. It reads zombies[0] directly, so the zombies array must have at least
            // one element whenever showConsole is set.
            if (GameManager.showConsole)
            {
                if (zombieManager.zombies[0] != null)
                    sb.DrawString(sf, DrawHelpers.ConvertToScreenPos(zombieManager.zombies[0].offset).ToString(), new Vector2(0, 0),Color.White);
                // The player null check guards only this inner block; the line above reads only
                // the zombie.
                if (zombieManager.zombies[0] != null && player != null)
                {
                    sb.DrawString(sf, GameManager.ShowGlobalX().ToString() + "," + GameManager.ShowGlobalY().ToString(), new Vector2(128, 72), Color.White);
                    sb.DrawString(sf, "D " + GameManager.showRotDesired.ToString(), new Vector2(0, 100), Color.White);
                    sb.DrawString(sf, "C " + GameManager.showRotCurrent.ToString(), new Vector2(0, 150), Color.White);
                    sb.DrawString(sf, GameManager.showDistance.ToString("0.0"), new Vector2(0, 250), Color.White);
                    sb.DrawString(sf, gunManager.id2Check.ToString(), new Vector2(128, 300), Color.White);
                    sb.DrawString(sf, DrawHelpers.ConvertToScreenPos(LevelGridStatic.globalOffset).ToString(), new Vector2(128, 350), Color.White);
                    sb.DrawString(sf, "NUMZOM:" + ZombieStatic.NUMZOM.ToString(), new Vector2(128, 400), Color.White);
                    sb.DrawString(sf, player.STAT_exp.ToString(), new Vector2(128, 450), Color.White);

                }
            }
            // Drawn after every state block so it covers them. The save and load notices below
            // still appear above it.
            if (GameManager.showLoadingScreen)
            {
                sb.Draw(textures[2], Vector2.Zero, Color.White);
                sb.DrawString(sf, "Loading...", new Vector2(590, 340), Color.White);
            }



            // Countdown-style notice: the message shows while saveTimeCurrent is below
            // saveTimeLimit, and each frame adds one. Setting saveTimeCurrent to 0 elsewhere
            // restarts it; with a limit of 120 it stays for 120 frames. The load notice works the
            // same way at the same position, so the two overlap if both are running.
            if (GameManager.saveTimeCurrent < GameManager.saveTimeLimit)
            {
                GameManager.saveTimeCurrent++;
                DrawHelpers.DrawTxtSingle(sb, sf, null, "Game save successful!", Color.Yellow, new Vector2(490, 160));
            }
            if (GameManager.loadTimeCurrent < GameManager.loadTimeLimit)
            {
                GameManager.loadTimeCurrent++;
                DrawHelpers.DrawTxtSingle(sb, sf, null, "Game load successful!", Color.Yellow, new Vector2(490, 160));
            }

        }

        /// <summary>
        /// Death screen. justDiedTranny is the Lerp amount toward Transparent, so as it drops each
        /// frame by justDiedTrannyInc the overlay and the player image (drawn at -640, -360) go
        /// from invisible toward full strength. The value is lowered after drawing, so the new
        /// value shows on the next frame.
        /// </summary>
        private void PlayerJustDied(SpriteBatch sb, SpriteFont sf, MenuManager mM, Player player)
        {
            if (GameManager.playerJustDied)
            {
                sb.Draw(textures[23], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, GameManager.justDiedTranny));
                sb.Draw(player.textures[10], new Vector2(-640, -360), Color.Lerp(Color.White, Color.Transparent, GameManager.justDiedTranny));
                GameManager.justDiedTranny -= GameManager.justDiedTrannyInc;
            }
            // The respawn prompts are hidden once menu 7, the slot list, is open. "Load Game"
            // appears only if at least one of the three save slots is marked used; "Back To Main
            // Menu" always appears.
            if (GameManager.playerJustDied && mM.currentMenu != 7)
            {
                if (DataStatic.slotUsed[0] || DataStatic.slotUsed[1] || DataStatic.slotUsed[2])
                {
                    sb.Draw(texturesInput[0], new Rectangle(490, 360, 40, 40), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Load Game", Color.White, new Vector2(540, 360));
                }
                sb.Draw(texturesInput[2], new Rectangle(490, 410, 40, 40), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, null, "Back To Main Menu", Color.White, new Vector2(540, 410));
            }
            // This block does not test playerJustDied, so it draws whenever menu 7 is current
            // during a level, even while LevelActive's inventory branch is also drawing menu 7.
            if (mM.currentMenu == 7)
            {
                DrawHelpers.DrawMenu(sb, sf, mM, DataStatic.saveStamp, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                sb.Draw(texturesInput[0], new Rectangle(520, 500, 40, 40), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Load Game Now", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 500));
            }
        }


        /// <summary>
        /// Advances pulseHere on every call, even when the map is hidden, so colours that depend on
        /// it keep cycling. The map image is placed at globalOffset/25 plus the screen and pan
        /// offsets. For example, a globalOffset of (-2500, 1000) moves it by (-100, 40) before
        /// those offsets are added.
        /// </summary>
        private void DrawBigMapBack(SpriteBatch sb, Player player, StashManager sM, ZombieManager zM, OtherCatsManager oM, QuestManager qM, SpriteFont sf)
        {
            pulseHere += 0.04f;
            if (GameManager.showMap)
            {
                sb.Draw(textures[2], Vector2.Zero, Color.White);
                // DrawBigMap places a world point at baseOffset + (location + globalOffset)/25.
                // Placing the image origin at baseOffset + globalOffset/25 puts that point at
                // location/25 inside the image, so the 4000-pixel square covers 100000 world
                // units.
                Vector2 mapOffset = LevelGridStatic.globalOffset / 25 + LevelGridStatic.screenOffset + GameManager.mapOffset;
                sb.Draw(textures[5], new Rectangle((int)mapOffset.X, (int)mapOffset.Y, 4000, 4000), Color.Lerp(Color.White, Color.Transparent, 0f));
                DrawBigMap(sb, sM,zM,oM, qM, player, LevelGridStatic.screenOffset + new Vector2(0, 0) + GameManager.mapOffset);
                // The player marker stays fixed at base + (27, 15) while the map moves under it,
                // and it rotates with player.rotation. |sin|/3 ranges from 0 to 0.33, so the
                // yellow swings between full strength and about two-thirds.
                DrawHelpers.DrawWithOffsetANDSize(sb, textures[16], LevelGridStatic.screenOffset + new Vector2(27, 15)+ GameManager.mapOffset, new Vector2(10, 10), player.rotation, Color.Lerp(Color.Yellow, Color.Transparent, (float)Math.Abs(Math.Sin(pulseHere)) / 3 + 0f));
                
            }
        }

        public void StartScreen(SpriteBatch sb, SpriteFont sf)
        {
            DrawHelpers.DrawLevelTile(sb, textures[1], Vector2.Zero, Color.White);
            pulseStart += 0.05f;
            // The last argument runs from 0.25 (|sin| = 0) to 0.75 (|sin| = 1), so the prompt
            // never fully vanishes or reaches the extremes.
            DrawHelpers.DrawTxtSingleTran(sb, sf, null, "PRESS START", Color.White, new Vector2(590, 460), (float)Math.Abs(Math.Sin(pulseStart)) / 2 + 0.25f);
        }
        /// <summary>
        /// Menu 0 raises showCreditsTranny and how2PlayTranny toward 1 (clamped), which fades
        /// textures[25] and [24] out after returning from menus 11, 12 or 13. Those menus lower the
        /// values toward 0 (clamped), which fades the images in. With an increment of 0.05, either
        /// fade takes 20 frames.
        /// </summary>
        public void MainMenu(SpriteBatch sb, SpriteFont sf, MenuManager mM)
        {
            if(mM.currentMenu == 0)
            {
                DrawHelpers.DrawLevelTile(sb, textures[1], Vector2.Zero, Color.White);
                DrawHelpers.DrawMenu(sb, sf, mM, mM.texMainMenu, Color.White, Color.White, new Vector2(710, 300), new Vector2(0, 40));


                // Lerp(Gray, Transparent, t) gives a full gray tint at t = 0 and nothing visible
                // at t = 1. The textures are drawn before the values are raised, so this frame
                // shows last frame's value.
                sb.Draw(textures[25], Vector2.Zero, Color.Lerp(Color.Gray, Color.Transparent, GameManager.showCreditsTranny));
                sb.Draw(textures[24], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, GameManager.how2PlayTranny));
                GameManager.showCreditsTranny += GameManager.showCreditsTrannyInc;
                if(GameManager.showCreditsTranny > 1 )
                    GameManager.showCreditsTranny = 1;
                GameManager.how2PlayTranny += GameManager.how2PlayTrannyInc;
                if (GameManager.how2PlayTranny > 1)
                    GameManager.how2PlayTranny = 1;
            }

            // Load-slot list reached from the main menu. It uses the same saveStamp list and
            // layout as the in-level load screen.
            if (mM.currentMenu == 7)
            {
                DrawHelpers.DrawMenu(sb, sf, mM, DataStatic.saveStamp, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                sb.Draw(texturesInput[0], new Rectangle(520, 503, 35, 35 ), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Load Game Now", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 500));
                sb.Draw(texturesInput[1], new Rectangle(520, 543, 35, 35 ), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 540));
            }
            // How-to-play screen. The fade value is lowered before drawing, so the first frame
            // already shows one step of fade-in.
            if(mM.currentMenu == 11)
            {
                DrawHelpers.DrawLevelTile(sb, textures[1], Vector2.Zero, Color.White);
                
                GameManager.how2PlayTranny -= GameManager.how2PlayTrannyInc;
                if (GameManager.how2PlayTranny < 0)
                    GameManager.how2PlayTranny = 0;

                sb.Draw(textures[24], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, GameManager.how2PlayTranny));

                sb.Draw(texturesInput[1], new Rectangle(128, 500, 40, 40), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(170, 500));
            }
            // Credits screen. It shares showCreditsTranny with menu 13, so switching between the
            // two keeps whatever fade level was reached.
            if (mM.currentMenu == 12)
            {
                DrawHelpers.DrawLevelTile(sb, textures[1], Vector2.Zero, Color.White);
                sb.Draw(textures[25], Vector2.Zero, Color.Lerp(Color.Gray, Color.Transparent, GameManager.showCreditsTranny));

                GameManager.showCreditsTranny -= GameManager.showCreditsTrannyInc;
                if (GameManager.showCreditsTranny < 0)
                    GameManager.showCreditsTranny = 0;


                DrawHelpers.DrawTxtSingle(sb, sf, mM, ConManStatic.credits, Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(133, 100));
                sb.Draw(texturesInput[1], new Rectangle(128, 540, 40, 40 ), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(170, 540));
            }
            // Same layout as the credits screen, but it shows ConManStatic.gotACat and draws the
            // text at (200, 200).
            if (mM.currentMenu == 13)
            {
                DrawHelpers.DrawLevelTile(sb, textures[1], Vector2.Zero, Color.White);
                sb.Draw(textures[25], Vector2.Zero, Color.Lerp(Color.Gray, Color.Transparent, GameManager.showCreditsTranny));

                GameManager.showCreditsTranny -= GameManager.showCreditsTrannyInc;
                if (GameManager.showCreditsTranny < 0)
                    GameManager.showCreditsTranny = 0;


                DrawHelpers.DrawTxtSingle(sb, sf, mM, ConManStatic.gotACat, Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(200, 200));
                sb.Draw(texturesInput[1], new Rectangle(128, 500, 40, 40 ), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(170, 500));
            }
        }
        /// <summary>
        /// The minimap is drawn first on every level frame. The inventory layer goes on top only
        /// while MenuManagerStatic.inventoryActive is set, and within it currentMenu picks the
        /// sub-screen: 0 main, 1 items, 9 learned perks, 5 save menu, 6 save slots, 7 load slots, 8
        /// shop, 4 a full-screen texture.
        /// </summary>
        public void LevelActive(SpriteBatch sb, SpriteFont sf, MenuManager mM, ItemManager iM, PerkManager pM, StashManager sM, ZombieManager zM, OtherCatsManager oM, QuestManager qM, Player player, GunManager gM)
        {
            DrawMiniMap(sb, sM, zM, oM, qM, player);
            
            if (MenuManagerStatic.inventoryActive)
            {
                DrawHelpers.DrawLevelTile(sb, textures[2], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0.25f));
                sb.Draw(textures[17], new Vector2(0, 0), Color.Gray);
                // The money panel is hidden on the perk, save, load and menu 10 screens and while
                // the full map is shown, because those screens use that area.
                if (mM.currentMenu != 9 && mM.currentMenu != 10 && mM.currentMenu != 5 && mM.currentMenu !=7 && mM.currentMenu != 6 && !GameManager.showMap)
                {
                    sb.Draw(textures[4], new Vector2(150, 202), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, null, "Your Gatos: \n" + ItemManagerStatic.playerMoney.ToString(), Color.White, new Vector2(150, 200));
                }
                if (mM.currentMenu == 0)
                {
                    sb.Draw(textures[4], new Vector2(150, 302), Color.White);
                    // The level display stops at 20 learned perks. Below that it shows
                    // ExpToNextLevel for the current EXP; at 20 or more it shows MAX.
                    if(pM.totalPerksLearned < 20)
                        sb.DrawString(sf, "Next Level:\n"+player.ExpToNextLevel(player.STAT_exp).ToString() + " EXP", new Vector2(150, 300), Color.White);
                    if (!(pM.totalPerksLearned < 20))
                        sb.DrawString(sf, "Next Level:\nMAX", new Vector2(150, 300), Color.White);
                    DrawHelpers.DrawMenu(sb, sf, mM, mM.texInvMain, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                }
                if (mM.currentMenu == 1)
                {
                    sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);

                    DrawHelpers.DrawMenuWhile(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.itemDisplayArrayPlr, iM.numItemTypesPlr, iM, gM);
                    
                    
                    
                    // The prompt depends on the selected item's subType: 0 gets equip or unequip
                    // for guns, 4 for armor, and 2 or 3 get "Use". The lookup runs every frame
                    // while menu 1 is open, so currentSelection must index a valid slot of
                    // itemDisplayArrayPlr, and that slot must hold a valid index into playerOwned.
                    if(iM.playerOwned[iM.itemDisplayArrayPlr[mM.currentSelection]].subType == 0)
                    {
                        sb.Draw(texturesInput[2], new Rectangle(150, 490, 40, 40), Color.White);
                        // "Equip" shows when the selected gun is not the current gunID, or is the
                        // current one but unequipped. "Unequip" shows only when it is both current
                        // and equipped, so exactly one label appears.
                        if (!(gM.gunID == iM.itemDisplayArrayPlr[mM.currentSelection]))
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Equip", Color.White, new Vector2(200, 490));
                        if (gM.gunID == iM.itemDisplayArrayPlr[mM.currentSelection] && !gM.gunIsEquipped)
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Equip", Color.White, new Vector2(200, 490));
                        if (gM.gunID == iM.itemDisplayArrayPlr[mM.currentSelection] && gM.gunIsEquipped)
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Unequip", Color.White, new Vector2(200, 490));


                    }
                    if (iM.playerOwned[iM.itemDisplayArrayPlr[mM.currentSelection]].subType == 4)
                    {
                        sb.Draw(texturesInput[2], new Rectangle(150, 490, 40, 40), Color.White);
                        // Armor state is one global flag, so every subType 4 item shows the same
                        // Equip or Unequip label whichever piece is selected.
                        if (!ItemManagerStatic.armorEquipped)
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Equip", Color.White, new Vector2(200, 490));
                        if (ItemManagerStatic.armorEquipped)
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Unequip", Color.White, new Vector2(200, 490));
                    }
                    if (iM.playerOwned[iM.itemDisplayArrayPlr[mM.currentSelection]].subType == 2 || iM.playerOwned[iM.itemDisplayArrayPlr[mM.currentSelection]].subType == 3 )
                    {
                        sb.Draw(texturesInput[2], new Rectangle(150, 490, 40, 40), Color.White);
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "Use", Color.White, new Vector2(200, 490));
                    }
                }
                // Learned-perk viewer. It mirrors the perk chooser in Update but sizes the panel
                // and list from totalPerksLearned and lists perksHasLeanredDisplay.
                if (mM.currentMenu == 9)
                {
                    sb.Draw(textures[2], new Vector2(0, 0), Color.Lerp(Color.White, Color.Transparent, 0.25f));
                    if (pM.totalPerksLearned > 1)
                        DrawHelpers.DrawWithOffset(sb, textures[3], new Vector2(320 + 162, 40 + 271), Vector2.Zero, 0f, Color.White);
                    if (pM.totalPerksLearned == 1)
                        DrawHelpers.DrawWithOffset(sb, textures[4], new Vector2(320 + 228, 40 + 180), Vector2.Zero, 0f, Color.White);
                    DrawHelpers.DrawMenuWhile2(sb, sf, mM, PerkManagerStatic.perkDesc, Color.White, Color.LightYellow, new Vector2(375, 200), new Vector2(0, 650),pM.perksHasLeanredDisplay, pM.totalPerksLearned);
                }
                // Save menu options. Menu 6 then shows the slot stamps with a "Save Game Now"
                // prompt.
                if (mM.currentMenu == 5)
                    DrawHelpers.DrawMenu(sb, sf, mM, mM.texSave, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                if (mM.currentMenu == 6)
                {
                    DrawHelpers.DrawMenu(sb, sf, mM, DataStatic.saveStamp, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                    sb.Draw(texturesInput[0], new Rectangle(520, 503, 35, 35 ), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, mM, "Save Game Now", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 500));
                    sb.Draw(texturesInput[1], new Rectangle(520, 543, 35, 35 ), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 540));
                }
                if (mM.currentMenu == 7)
                {
                    DrawHelpers.DrawMenu(sb, sf, mM, DataStatic.saveStamp, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                    sb.Draw(texturesInput[0], new Rectangle(520, 503, 35, 35 ), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, mM, "Load Game Now", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 500));
                    sb.Draw(texturesInput[1], new Rectangle(520, 543, 35, 35 ), Color.White);
                    DrawHelpers.DrawTxtSingle(sb, sf, mM, "Back", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(560, 540));
                }
                if (mM.currentMenu == 8)
                {
                    // The shop shows its top-level menu only when neither buy nor sell mode is on.
                    if (!MenuManagerStatic.buyNow && !MenuManagerStatic.sellNow)
                    {
                        DrawHelpers.DrawMenu(sb, sf, mM, mM.texShopMenu, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40));
                    }
                    if (MenuManagerStatic.buyNow)
                    {
                        
                        // Each trader maps to one stock array, shop1 through shop5, and the list
                        // length is that array's Length. A catYouTalkTo value outside these five
                        // draws nothing in buy mode.
                        if(oM.catYouTalkTo == (int)eeOtherCatNames.Amy) {
                            sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                            DrawHelpers.DrawMenuWhileShopBuy(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.shop1, iM.shop1.Length, iM, player);
                            sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Buy", Color.White, new Vector2(930, 340));
                        }
                        if (oM.catYouTalkTo == (int)eeOtherCatNames.Oliver)
                        {
                            sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                            DrawHelpers.DrawMenuWhileShopBuy(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.shop2, iM.shop2.Length, iM, player);
                            sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Buy", Color.White, new Vector2(930, 340));
                        }
                        if (oM.catYouTalkTo == (int)eeOtherCatNames.Pooper)
                        {
                            sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                            DrawHelpers.DrawMenuWhileShopBuy(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.shop3, iM.shop3.Length, iM, player);
                            sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Buy", Color.White, new Vector2(930, 340));
                        }
                        if (oM.catYouTalkTo == (int)eeOtherCatNames.Nora)
                        {
                            sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                            DrawHelpers.DrawMenuWhileShopBuy(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.shop4, iM.shop4.Length, iM, player);
                            sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Buy", Color.White, new Vector2(930, 340));
                        }
                        if (oM.catYouTalkTo == (int)eeOtherCatNames.Taffy)
                        {
                            sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                            DrawHelpers.DrawMenuWhileShopBuy(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.shop5, iM.shop5.Length, iM, player);
                            sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                            DrawHelpers.DrawTxtSingle(sb, sf, null, "Buy", Color.White, new Vector2(930, 340));
                        }
                    }
                    // Sell mode lists the player's own items through itemDisplayArrayPlr, the same
                    // source the item screen uses.
                    if (MenuManagerStatic.sellNow)
                    {
                        sb.Draw(textures[6], new Rectangle(145, 290, 235, 200), Color.Gray);
                        DrawHelpers.DrawMenuWhileShopSell(sb, sf, mM, ItemManagerStatic.names, Color.White, Color.White, new Vector2(560, 300), new Vector2(0, 40), iM.itemDisplayArrayPlr, iM.numItemTypesPlr, iM, player);
                        sb.Draw(texturesInput[0], new Rectangle(880, 340, 40, 40), Color.White);
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "Sell", Color.White, new Vector2(930, 340));
                    }
                }
                if(mM.currentMenu == 4)
                    sb.Draw(textures[19], new Vector2(0, 0), Color.Gray);

            }
            // Runs on every level frame, even with the inventory open. It stops drawing by itself
            // once tripOnNipCurrentTime reaches the limit.
            TripOnNip(sb);
            if (GameManager.showClosing)
            {
                // closingTranny is lowered before drawing and has no lower clamp here, so the
                // ending image, text and Exit prompt fade in together as it falls.
                GameManager.closingTranny -= GameManager.closingTrannyInc;
                sb.Draw(textures[25], Vector2.Zero, Color.Lerp(Color.Gray, Color.Transparent, GameManager.closingTranny));
                // Quest state 9 picks ConManStatic.closingBad and state 8 picks closingGood. Any
                // other state shows only the background and the Exit prompt.
                if (QuestManagerStatic.questStateMain == 9)
                    DrawHelpers.DrawTxtSingleClosing(sb, sf, null, ConManStatic.closingBad, Color.Lerp(Color.Gray, Color.Transparent, GameManager.closingTranny), Color.Lerp(Color.Black, Color.Transparent, GameManager.closingTranny), new Vector2(128, 272));
                if (QuestManagerStatic.questStateMain == 8)
                    DrawHelpers.DrawTxtSingleClosing(sb, sf, null, ConManStatic.closingGood, Color.Lerp(Color.Gray, Color.Transparent, GameManager.closingTranny), Color.Lerp(Color.Black, Color.Transparent, GameManager.closingTranny), new Vector2(128, 272));
                sb.Draw(texturesInput[2], new Rectangle(490, 595, 40, 40), Color.Lerp(Color.Gray, Color.Transparent, GameManager.closingTranny));
                DrawHelpers.DrawTxtSingleClosing(sb, sf, null, "Exit", Color.Lerp(Color.Gray, Color.Transparent, GameManager.closingTranny), Color.Lerp(Color.Black, Color.Transparent, GameManager.closingTranny), new Vector2(540, 595));
            }
            // The pause layer has two forms chosen by areYouSureQuit: the normal pause choices, or
            // the quit confirmation. Both use the small font for their options.
            if (GameManager.isPaused && !GameManager.areYouSureQuit)
            {
                DrawHelpers.DrawLevelTile(sb, textures[2], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0.25f));
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "PAWSED", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(575, 300));
                sb.Draw(texturesInput[2], new Rectangle(490, 390, 30, 30), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Back To Main Menu", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(530, 390));
                sb.Draw(texturesInput[1], new Rectangle(490, 430, 30, 30), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Return To Game", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(530, 430));
            }
            if (GameManager.isPaused && GameManager.areYouSureQuit)
            {
                DrawHelpers.DrawLevelTile(sb, textures[2], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0.25f));
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Quit Game???", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(525, 300));
                sb.Draw(texturesInput[0], new Rectangle(490, 390, 30, 30), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Yes Quit Game", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(530, 390));
                sb.Draw(texturesInput[1], new Rectangle(490, 430, 30, 30), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "No Return to Game", Color.Lerp(Color.White, Color.Transparent, 0f), new Vector2(530, 430));
            }
        }

        /// <summary>
        /// Scrolling tinted layer of textures[21]. Two copies 1282 px apart move right and two move
        /// left, sharing tripOnNipMoveC. When it passes 1282 it wraps to 0, so the pairs repeat
        /// with no gap for an image 1282 px wide.
        /// </summary>
        private void TripOnNip(SpriteBatch sb)
        {
            // Strictly less than the limit, so the layer disappears on the frame where Update's
            // counter reaches tripOnNipLimit.
            if (GameManager.tripOnNipCurrentTime < GameManager.tripOnNipLimit)
            {
                GameManager.tripOnNipMoveC += GameManager.tripOnNipMoveInc;
                if (GameManager.tripOnNipMoveC > 1282)
                    GameManager.tripOnNipMoveC = 0;

                // The float cast keeps the division from being integer. The fade amount runs from
                // 0.8 at the start to 1.0 at the limit; halfway it is 0.9, leaving 10% strength.
                // The back pair starts at 0.925, or 7.5% strength.
                sb.Draw(textures[21], new Vector2(GameManager.tripOnNipMoveC, 0), Color.Lerp(Color.Lerp(Color.White, Color.Pink, pulseHere), Color.Transparent, 0.8f + (float)GameManager.tripOnNipCurrentTime / GameManager.tripOnNipLimit / 5));
                sb.Draw(textures[21], new Vector2(-1282 + GameManager.tripOnNipMoveC, 0), Color.Lerp(Color.Lerp(Color.White, Color.Pink, pulseHere), Color.Transparent, 0.8f + (float)GameManager.tripOnNipCurrentTime / GameManager.tripOnNipLimit / 5));
                sb.Draw(textures[21], new Vector2(-GameManager.tripOnNipMoveC, 0), Color.Lerp(Color.Lerp(Color.White, Color.Pink, pulseHere), Color.Transparent, 0.925f + (float)GameManager.tripOnNipCurrentTime / GameManager.tripOnNipLimit / 5));
                sb.Draw(textures[21], new Vector2(1282 + -GameManager.tripOnNipMoveC, 0), Color.Lerp(Color.Lerp(Color.Pink, Color.Pink, pulseHere), Color.Transparent, 0.925f + (float)GameManager.tripOnNipCurrentTime / GameManager.tripOnNipLimit / 5));
            }
        }
        /// <summary>
        /// Paused version of the scrolling layer. It moves at a tenth of the speed and uses a fixed
        /// dark tint at 17.5% and 5% strength. Its condition is also true whenever the game is
        /// paused, so it keeps drawing after the TripOnNip timer has run out.
        /// </summary>
        private void TripOnNip2(SpriteBatch sb)
        {
            if (GameManager.tripOnNipCurrentTime < GameManager.tripOnNipLimit || GameManager.isPaused)
            {
                // Adds to the same tripOnNipMoveC as TripOnNip. On a paused frame while the timer
                // is still running, the scroll therefore advances by the full increment plus a
                // tenth.
                GameManager.tripOnNipMoveC += GameManager.tripOnNipMoveInc/10;
                if (GameManager.tripOnNipMoveC > 1282)
                    GameManager.tripOnNipMoveC = 0;
                sb.Draw(textures[21], new Vector2(GameManager.tripOnNipMoveC, 0), 
                    Color.Lerp(Color.Lerp(Color.Black, Color.DarkGray, pulseHere/2), Color.Transparent, 0.825f));
                sb.Draw(textures[21], new Vector2(-1282 + GameManager.tripOnNipMoveC, 0), 
                    Color.Lerp(Color.Lerp(Color.Black, Color.DarkGray, pulseHere/2), Color.Transparent, 0.825f));
                sb.Draw(textures[21], new Vector2(-GameManager.tripOnNipMoveC, 0), 
                    Color.Lerp(Color.Lerp(Color.Black, Color.DarkGray, pulseHere/2), Color.Transparent, 0.95f));
                sb.Draw(textures[21], new Vector2(1282 + -GameManager.tripOnNipMoveC, 0), 
                    Color.Lerp(Color.Lerp(Color.Black, Color.DarkGray, pulseHere/2), Color.Transparent, 0.95f));
            }
        }

        /// <summary>
        /// Draws the radar in the top-right corner: a frame, a cropped window of the map texture,
        /// entity dots culled to a box around the player, the player arrow, the border, and finally
        /// the quest marker. World offsets become minimap pixels by dividing by 25.
        /// </summary>
        private void DrawMiniMap(SpriteBatch sb, StashManager sm, ZombieManager zm, OtherCatsManager om, QuestManager qm, Player player)
        {
            DrawHelpers.DrawLevelTile2WScale(sb, textures[7], new Vector2(996f, 66f), new Vector2(157, 157), Color.Lerp(Color.Gray, Color.Transparent, 0.7f));
            // Crops a 37×37 region of textures[5] and stretches it into 150×150, roughly 4×
            // magnification. The crop's top-left is the world position at 1/100 scale, moved back
            // 19 and 20 texels so the player sits near the middle.
            sb.Draw
                (
                    textures[5],
                    new Rectangle(1002, 72, 150, 150), //Where to draw 
                    new Rectangle(//What to crop
                        (int)((-(LevelGridStatic.globalOffset.X) / 100) + (LevelGridStatic.screenOffset.X / 100) - 19), 
                        (int)((-(LevelGridStatic.globalOffset.Y) / 100) + (LevelGridStatic.screenOffset.Y / 100) - 20),
                        37,
                        37
                    ),
                Color.Lerp(Color.White, Color.Transparent, 0.55f),
                    0,                                                                    //rotation of the img in rads
                    //center of which to rotate the img
                new Vector2
                (
                    (((-(LevelGridStatic.globalOffset.X) / 100) + (LevelGridStatic.screenOffset.X / 100) - 19) - (int)(((-(LevelGridStatic.globalOffset.X) / 100) + (LevelGridStatic.screenOffset.X / 100) - 19))),
                    (((-(LevelGridStatic.globalOffset.Y) / 100) + (LevelGridStatic.screenOffset.Y / 100) - 20) - (int)(((-(LevelGridStatic.globalOffset.Y) / 100) + (LevelGridStatic.screenOffset.Y / 100) - 20)))
                ),
                    SpriteEffects.None,
                    //depth
                    0
            );

            foreach(Stash s in sm.stashes)
            {
                if (!s.isLooted)
                {
                    float stashXToDraw = ((s.location.X) + LevelGridStatic.globalOffset.X);
                    float stashYToDraw = ((s.location.Y) + LevelGridStatic.globalOffset.Y);
                    // Culls to a 1900-unit box around (450, 100), which is 76 minimap pixels
                    // either way. For example, a stash at (1000, -500) after adding globalOffset
                    // passes (550 and -600 are both inside) and is drawn at (1052 + 40, 137 − 20)
                    // = (1092, 117).
                    if (Math.Abs(stashXToDraw - 450) < 1900 &&
                        Math.Abs(stashYToDraw - 100) < 1900)
                        DrawHelpers.DrawLevelTile2WScale(sb, textures[9], new Vector2(1052 + (stashXToDraw / 25), 137 + (stashYToDraw / 25)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.65f));
                }
            }
            foreach (Vector2 s in sm.saveLocations)
            {
                float saveXToDraw = ((s.X) + LevelGridStatic.globalOffset.X);
                float saveYToDraw = ((s.Y) + LevelGridStatic.globalOffset.Y);
                // Save points use the same box but centred on Y 90, 10 units above the stash
                // centre.
                if (Math.Abs(saveXToDraw - 450) < 1900 &&
                    Math.Abs(saveYToDraw - 90) < 1900)
                    DrawHelpers.DrawLevelTile2WScale(sb, textures[8], new Vector2(1052 + (saveXToDraw / 25), 137 + (saveYToDraw / 25)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.65f));
            }

            for (int i = 0; i < zm.numZombiesActive; i++)
            {
                // Zombie offsets are negated before globalOffset is added, the opposite sign from
                // stash and save locations. The box centre (525, 200) and the base point (1049,
                // 132) also differ.
                float zombieXToDraw = -((zm.zombies[zm.zombieActiveArray[i]].offset.X) - LevelGridStatic.globalOffset.X);
                float zombieYToDraw = -((zm.zombies[zm.zombieActiveArray[i]].offset.Y) - LevelGridStatic.globalOffset.Y);
                if(Math.Abs(zombieXToDraw - 525) < 1900 && 
                    Math.Abs(zombieYToDraw - 200) < 1900)
                    DrawHelpers.DrawLevelTile2WScale(sb, textures[10], new Vector2(1049 + (zombieXToDraw / 25), 132 + (zombieYToDraw / 25)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.5f));
            }

            foreach(OtherCats oc in om.otherCatsArray)
            {
                float OCxToDraw = -((oc.location.X) - LevelGridStatic.globalOffset.X);
                float OCyToDraw = -((oc.location.Y) - LevelGridStatic.globalOffset.Y);
                if (Math.Abs(OCxToDraw - 525) < 1900 &&
                    Math.Abs(OCyToDraw - 200) < 1900)
                {
                    // Friendly living cats get textures[11] and hostile living cats get the enemy
                    // icon textures[10]. Traders get textures[13], shifted 5 px up and left,
                    // whether or not they are alive.
                    if(!oc.isTrader && !oc.isHostle && oc.isAlive)
                    DrawHelpers.DrawLevelTile2WScale(sb, textures[11], new Vector2(1049 + (OCxToDraw / 25), 132 + (OCyToDraw / 25)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.65f));
                    if (!oc.isTrader && oc.isHostle && oc.isAlive)
                    DrawHelpers.DrawLevelTile2WScale(sb, textures[10], new Vector2(1049 + (OCxToDraw / 25), 132 + (OCyToDraw / 25)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.65f));
                    if (oc.isTrader)
                    DrawHelpers.DrawLevelTile2WScale(sb, textures[13], new Vector2(1049 + (OCxToDraw / 25 - 5), 132 + (OCyToDraw / 25 - 5)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.65f));
                }
                
            }
            // The player arrow is drawn after the dots so it sits on top. The two border draws
            // then follow: a black one offset 4 px as a shadow, and the dark gray border over the
            // edges.
            DrawHelpers.DrawWithOffset(sb, textures[12], new Vector2(1079, 152), new Vector2(10, 10), player.rotation, Color.Lerp(Color.Yellow, Color.Transparent, 0.55f));
            DrawHelpers.DrawLevelTile2WScale(sb, textures[6], new Vector2(996 + 4, 66 + 4), new Vector2(157, 157), Color.Lerp(Color.Black, Color.Transparent, 0.25f));
            DrawHelpers.DrawLevelTile2WScale(sb, textures[6], new Vector2(996, 66), new Vector2(157, 157), Color.Lerp(Color.Lerp(Color.DarkGray, Color.Black, 0.25f), Color.Transparent, 0f));
           

            // The quest marker is clamped instead of culled, so a distant objective stays pinned
            // at the radar edge. X is held in [-1300, 2300) and Y in [-1650, 1900); on screen that
            // keeps X between about 992 and 1136.
            if (qm.aQuestIsActive)
            {
                float questObjX = -((qm.activeQuestLocation.X) - LevelGridStatic.globalOffset.X);
                float questObjY = -((qm.activeQuestLocation.Y) - LevelGridStatic.globalOffset.Y);
                float ogBoundsX = 2000;
                if (questObjX < -ogBoundsX + 700) questObjX = -ogBoundsX + 700;
                if (questObjX >= ogBoundsX + 0 + 300) questObjX = ogBoundsX + 0 + 300;
                float ogBoundsY = 2000;
                if (questObjY < -ogBoundsY + 350) questObjY = -ogBoundsY + 350;
                if (questObjY >= ogBoundsY + -100) questObjY = ogBoundsY + -100;
                DrawHelpers.DrawLevelTile2WScale(sb, textures[15], new Vector2(1049 + (questObjX / 25 - 5), 132 + (questObjY / 25 - 5)), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.25f));
            }
        }

        /// <summary>
        /// Full-map version of the minimap markers. Every point is placed at baseOffset + world/25.
        /// Only stashes are culled, with a wider 3800-unit box; saves, zombies, cats and the
        /// objective are always drawn and may land outside the screen.
        /// </summary>
        private void DrawBigMap(SpriteBatch sb, StashManager sm, ZombieManager zm, OtherCatsManager om, QuestManager qm, Player player, Vector2 baseOffset)
        {
            foreach (Stash s in sm.stashes)
            {
                if (!s.isLooted)
                {
                    float stashXToDraw = ((s.location.X) + LevelGridStatic.globalOffset.X);
                    float stashYToDraw = ((s.location.Y) + LevelGridStatic.globalOffset.Y);
                    if (Math.Abs(stashXToDraw - 500) < 3800 &&
                        Math.Abs(stashYToDraw - 100) < 3800)
                        DrawHelpers.DrawLevelTile2WScale(sb, textures[9], baseOffset + new Vector2(stashXToDraw / 25, stashYToDraw / 25), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                }
            }
            foreach (Vector2 s in sm.saveLocations)
            {
                float saveXToDraw = ((s.X) + LevelGridStatic.globalOffset.X);
                float saveYToDraw = ((s.Y) + LevelGridStatic.globalOffset.Y);
                DrawHelpers.DrawLevelTile2WScale(sb, textures[8], baseOffset + new Vector2(saveXToDraw / 25, saveYToDraw / 25), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
            }

            for (int i = 0; i < zm.numZombiesActive; i++)
            {
                float zombieXToDraw = -((zm.zombies[zm.zombieActiveArray[i]].offset.X) - LevelGridStatic.globalOffset.X);
                float zombieYToDraw = -((zm.zombies[zm.zombieActiveArray[i]].offset.Y) - LevelGridStatic.globalOffset.Y);
                // Zombies are moved 5 px up and left here but not on the minimap. Cats get only
                // the vertical shift, and traders get an extra 5 px upward.
                DrawHelpers.DrawLevelTile2WScale(sb, textures[10], baseOffset + new Vector2(zombieXToDraw / 25 - 5, zombieYToDraw / 25 - 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
            }

            foreach (OtherCats oc in om.otherCatsArray)
            {
                float OCxToDraw = -((oc.location.X) - LevelGridStatic.globalOffset.X);
                float OCyToDraw = -((oc.location.Y) - LevelGridStatic.globalOffset.Y);
                    if (!oc.isTrader && !oc.isHostle && oc.isAlive)
                        DrawHelpers.DrawLevelTile2WScale(sb, textures[11], baseOffset + new Vector2(OCxToDraw / 25, OCyToDraw / 25 - 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                    if (!oc.isTrader && oc.isHostle && oc.isAlive)
                        DrawHelpers.DrawLevelTile2WScale(sb, textures[10], baseOffset + new Vector2(OCxToDraw / 25, OCyToDraw / 25 - 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                    if (oc.isTrader)
                        DrawHelpers.DrawLevelTile2WScale(sb, textures[13], baseOffset + new Vector2(OCxToDraw / 25 - 5, OCyToDraw / 25 - 5 - 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));

            }
            if (qm.aQuestIsActive)
            {
                float questObjX = -((qm.activeQuestLocation.X) - LevelGridStatic.globalOffset.X);
                float questObjY = -((qm.activeQuestLocation.Y) - LevelGridStatic.globalOffset.Y);
                DrawHelpers.DrawLevelTile2WScale(sb, textures[15], baseOffset + new Vector2(questObjX / 25 - 6, questObjY / 25 - 5 - 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
            }
            // mapShowLegend switches between a single "Show Legend" prompt at (975, 570) and the
            // legend panel with a "Hide" prompt above it.
            if (GameManager.mapShowLegend == false)
            {
                Vector2 drawTxtPosLegend = new Vector2(900, 350);
                sb.Draw(texturesInput[2], new Rectangle((int)drawTxtPosLegend.X - 25 + 100, (int)drawTxtPosLegend.Y - 27 + 250, 25, 25), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Show Legend", Color.White, drawTxtPosLegend + new Vector2(100, 220));
            }
            // Legend rows are 35 px apart from (900, 350): row 1 is the current location, rows 2
            // to 7 are cat, stash, save, enemy, shop and objective. Row 7 ends at y 595, inside
            // the 290-high backing panel, which runs from y 350 to 640.
            if (GameManager.mapShowLegend == true)
            {
                Vector2 drawTxtPos = new Vector2(900, 350);
                Vector2 temp = new Vector2(0, 35);
                sb.Draw(texturesInput[2], new Rectangle((int)drawTxtPos.X - 25 + 200, (int)drawTxtPos.Y - 27 + 0, 25, 25), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Hide", Color.White, drawTxtPos + new Vector2(200, -30));
                sb.Draw(textures[2], new Rectangle((int)drawTxtPos.X - 20, (int)drawTxtPos.Y, 275, 250 + 40), Color.Lerp(Color.White, Color.Transparent, 0.5f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Legend:", Color.Red, drawTxtPos);
                DrawHelpers.DrawLevelTile2WScale(sb, textures[11], drawTxtPos + (temp * 2) + new Vector2(0, 10), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Cat", Color.White, drawTxtPos + (temp * 2));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[16], drawTxtPos + temp + new Vector2(-40, -27), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "  Current Location", Color.White, drawTxtPos + (temp));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[9], drawTxtPos + (temp * 3) + new Vector2(0, 10), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Stash", Color.White, drawTxtPos + (temp * 3));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[8], drawTxtPos + (temp * 4) + new Vector2(0, 10), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Save", Color.White, drawTxtPos + (temp * 4));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[10], drawTxtPos + (temp * 5) + new Vector2(0, 10), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Enemy", Color.White, drawTxtPos + (temp * 5));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[13], drawTxtPos + (temp * 6) + new Vector2(-5, 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Shop", Color.White, drawTxtPos + (temp * 6));
                DrawHelpers.DrawLevelTile2WScale(sb, textures[15], drawTxtPos + (temp * 7) + new Vector2(-5, 5), new Vector2(10, 10), Color.Lerp(Color.White, Color.Transparent, 0.1f));
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, " Objective", Color.White, drawTxtPos + (temp * 7));

            }

           

            // Drawn last, at the origin in full gray, so it sits over the markers and the legend.
            // Menu 4 of the inventory draws the same texture.
            sb.Draw(textures[19], new Vector2(0, 0), Color.Lerp(Color.Gray, Color.Transparent, 0f));
            
        }

        /// <summary>
        /// currentSubState 0 reuses the perk chooser's list (perkCanLearnDisplay) for the backstory
        /// choice. Substate 1 draws TextStatic.opening with its Y starting at 400 and shifted by
        /// GameManager.txtScroll, which is changed elsewhere.
        /// </summary>
        public void OpeningSequence(SpriteBatch sb, SpriteFont sf, MenuManager mM, ItemManager iM, PerkManager pM)
        {

            if (GameManager.currentSubState == 0)
            {
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "    -Choose Your Backstory-" , Color.Lerp(Color.Red, Color.DarkRed, 0.5f), new Vector2(375, 100));
                DrawHelpers.DrawWithOffset(sb, textures[3], new Vector2(320 + 162, 40 + 271), Vector2.Zero, 0f, Color.White);
                DrawHelpers.DrawMenuWhile2(sb, sf, mM, PerkManagerStatic.perkDesc, Color.White, Color.LightYellow, new Vector2(375, 200), new Vector2(0, 650), pM.perkCanLearnDisplay, pM.perksCanLearnNum);
                sb.Draw(texturesInput[0], new Rectangle(128, 500, 40, 40), Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, mM, "Select", Color.Lerp(Color.White, Color.White, 0.5f), new Vector2(170, 500));
            }
            if(GameManager.currentSubState == 1)
            {
                DrawHelpers.DrawWithOffset(sb, textures[3], new Vector2(320 + 162, 40 + 271), Vector2.Zero, 0f, Color.White);
                DrawHelpers.DrawTxtSingle(sb, sf, null, TextStatic.opening, Color.White,  new Vector2(128,400) + new Vector2(0, GameManager.txtScroll));
            }
        }

        /// <summary>
        /// HUD for the level. It is skipped while the full map or closing screen shows, so
        /// timeSinceLevelUp stops counting during those frames.
        /// </summary>
        public void DrawUI(SpriteBatch sb, SpriteFont sf, Player player, ItemManager iM, GunManager gM)
        {
            float tempYOff = 40;
            Color hpCol = Color.Gray;
            sb.Draw(textures[22], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0.7f));
            // Below 40 HP the HP text turns red. The warning appears only when no pause, inventory
            // or ConManStatic.drawNow screen is up, and the heal hint only when at least one
            // TunaCan is owned.
            if (player.HPcurrent < 40)
            {
                hpCol = Color.Red;
                if (!GameManager.isPaused && !MenuManagerStatic.inventoryActive && !ConManStatic.drawNow)
                {
                    DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "HP LOW!!!", hpCol, new Vector2(590, 400));
                    if (iM.playerOwned[(int)eeItemType.TunaCan].quantity > 0)
                    {
                        DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "  TO HEAL", hpCol, new Vector2(590, 400 + 20));
                        sb.Draw(texturesInput[2], new Rectangle(590, 400 + 25, 20, 20), Color.White);
                    }
                }
            }
            // Counts up on every HUD frame. The "LEVEL UP!" banner shows while it is below
            // timeSincelevelUpLimit, so resetting it to 0 elsewhere shows the banner for that many
            // frames.
            GameManager.timeSinceLevelUp++;
            if (GameManager.timeSinceLevelUp < GameManager.timeSincelevelUpLimit)
            {
                sb.Draw(texturesInput[3], new Rectangle(580, 400 + 25, 20, 20), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "  LEVEL UP!", Color.Lerp(Color.Yellow, Color.LightYellow, 0.5f), new Vector2(580, 400 + 20));
            }
            // The stun prompt follows the same suppression rule as the low-HP warning.
            if (GameManager.showUseStunGun)
            {
                if (!GameManager.isPaused && !MenuManagerStatic.inventoryActive && !ConManStatic.drawNow)
                {
                    DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "STUN", Color.White, new Vector2(640, 280));
                    sb.Draw(texturesInput[4], new Rectangle(600, 280, 30, 60), Color.White);
                }
            }
            sb.Draw(GameManager.catPortraits[0], new Rectangle(147, 40 + 40, 40, 40), Color.White);
            DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, player.HPcurrent.ToString() + "/" + player.HPMax.ToString() , hpCol, new Vector2(187, 40 + 50));
            // The persistent "Level Up" prompt stays while any level-ups are still banked,
            // separate from the timed banner above.
            if(GameManager.timesPlayerCanLevelUp > 0)
            {
                sb.Draw(texturesInput[3], new Rectangle(145, 120, 30, 30), Color.White);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Level Up", Color.Lerp(Color.LightYellow, Color.Yellow, 0.5f), new Vector2(175, 122));
            }
            // The ammo count reads playerOwned at gM.currentAmmoType. A count from 1 to 10 adds
            // LOW AMMO and 0 or less adds NO AMMO, so only one warning shows at a time.
            if(gM.gunIsEquipped)
            {
                sb.Draw(iM.itemBack, new Vector2(387, 80), Color.Lerp(Color.Gray, Color.Transparent, 0.65f));
                sb.Draw(iM.itemTex[gM.gunID], new Vector2(387, 80), Color.Gray);
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "x" + iM.playerOwned[gM.currentAmmoType].quantity, Color.Gray, new Vector2(387 + (50 - 10), 90));

                if (iM.playerOwned[gM.currentAmmoType].quantity > 0 && iM.playerOwned[gM.currentAmmoType].quantity <= 10)
                {
                    DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "LOW AMMO!", Color.Red, new Vector2(387, 120));
                }
                if (!(iM.playerOwned[gM.currentAmmoType].quantity > 0))
                {
                    DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "NO AMMO!", Color.Red, new Vector2(387, 120));
                }
            }
            // The TunaCan slot is always drawn at (297, 80), with its quantity and the money total
            // to the right.
            sb.Draw(iM.itemBack, new Vector2(297, 80), Color.Lerp(Color.Gray, Color.Transparent, 0.75f));
            sb.Draw(iM.itemTex[15], new Vector2(297, 80), Color.Gray);
            DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "x" + iM.playerOwned[(int)eeItemType.TunaCan].quantity, Color.Gray, new Vector2(297 + (50 - 10), 90));
            sb.Draw(texturesInput[2], new Rectangle(302, 40+65, 20, 20), Color.White);
            DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "$" + ItemManagerStatic.playerMoney, Color.Gray, new Vector2(297 + (200 - 10), 90));
            // Quest states 4 and 5 add objective text at (637, 90): the kill count against the
            // limit, or the talk prompt. Other states show nothing here.
            if (QuestManagerStatic.questStateMain == 4)
            {
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Bane Spitters Killed:" + QuestManagerStatic.baneSpitterCurrent.ToString() + "/" + QuestManagerStatic.baneSpitterLimit.ToString(), Color.Lerp(Color.Yellow, Color.Gray, 0.5f + 0.05f), new Vector2(297 + (350 - 10), tempYOff + 50));
            }
            if (QuestManagerStatic.questStateMain == 5)
            {
                DrawHelpers.DrawTxtSingle(sb, GameManager.spriteFontSmall, null, "Talk to Leo!", Color.Lerp(Color.Yellow, Color.Gray, 0.5f + 0.05f), new Vector2(297 + (350 - 10), tempYOff + 50));
            }
        }



    }
}
