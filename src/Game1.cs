/*
 * Runs the whole game loop. The constructor fixes a 1280x720 back buffer. Initialize registers
 * gamer services, optional bloom and the storage data setup. LoadContent fills the texture, sound
 * and song arrays that the manager objects index by fixed slot. Each Update turns gamepad edges
 * into one-shot InputManager flags and drives a state machine held in GameManager.currentGameState
 * (start screen, main menu, level load, active level, save/load error); the world managers tick
 * only while the game is unpaused and no overlay is open. Saving and loading use a StorageDevice
 * picked on the start screen: GetDevice polls it every frame and, when the static saveGameNow or
 * loadGameNow flag is set, writes or reads XML files. Most state is shared through static classes
 * such as GameManager, DataStatic and SoundManager, and queued audio is played at the end of every
 * Update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;

namespace MyCatVsZombies
{
    /// <summary>
    /// Derives from the framework Game class, which calls Initialize, then LoadContent, then Update
    /// and Draw in a loop; every manager object below is created with the instance and lives for
    /// the whole run.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Polled from playerIndex near the start of each Update; CaptureGamepadInput compares it
        /// with lastGamePadState to find buttons that went from released to pressed, and the same
        /// state is handed to player.Update and the player draw calls.
        /// </summary>
        GamePadState currentGamePadState;
        /// <summary>
        /// Receives the old currentGamePadState just before the new poll, so the pair always spans
        /// one Update; both start as default (all released) states, so a button already held at the
        /// very first poll counts as a fresh press.
        /// </summary>
        GamePadState lastGamePadState;

        /// <summary>
        /// Stays null unless GameManager.enableBloom was true during Initialize; Draw calls
        /// BeginDraw under the same flag, so the flag must not be switched on after Initialize.
        /// </summary>
        BloomComponent bloom = null;

        /// <summary>
        /// Small font handed to zombieManager.Draw; the main spriteFont below is used for the
        /// player overlay, conversations, menus and the purchase prompts.
        /// </summary>
        SpriteFont spriteFontS = null;

        Player player = new Player();

        /// <summary>
        /// Selects which controller is read for input, which signed-in profile is checked for
        /// purchase rights, and which player the storage selector is shown for; it starts as One
        /// and is replaced by whichever pad presses Start on the start screen.
        /// </summary>
        PlayerIndex playerIndex = PlayerIndex.One;

        /// <summary>
        /// Seconds taken by the last frame, passed to CaptureGamepadInput so the left-stick repeat
        /// timers advance in real time rather than per frame.
        /// </summary>
        float elapsedTime = 0f;

        /// <summary>
        /// Holds the frame's one-shot button flags; code that acts on a flag sets it back to false,
        /// so a later consumer in the same frame does not react to the same press.
        /// </summary>
        InputManager inputManager = new InputManager();

        DrawByGamestate drawByGamestate = new DrawByGamestate();

        SpriteFont spriteFont = null;

        /// <summary>
        /// Random source used only by PlaySounds to vary pitch and to pick between hit sound
        /// variants.
        /// </summary>
        Random ran = new Random();

        MenuManager menuManager = new MenuManager();

        GunManager gunManager = new GunManager(null);

        LevelGrid levelGrid = new LevelGrid();

        ZombieManager zombieManager = new ZombieManager();

        OtherCatsManager otherCatsManager = new OtherCatsManager();

        SpriteEffectCustomManager spriteEffectCustomManager = new SpriteEffectCustomManager();

        Texture2D texFade2Black = null;

        ItemManager itemManager = new ItemManager();
        PerkManager perkManager = new PerkManager();

        StashManager stashManager = new StashManager();

        QuestManager questManager = new QuestManager();

        ConversationsManager conMan = new ConversationsManager();

        /// <summary>
        /// Guards StorageDevice.EndShowSelector so it is called once per selector request;
        /// StartScreenLogic sets it back to 0 whenever a pad presses Start, and GetDevice raises it
        /// after ending the selector.
        /// </summary>
        int runOnceStorage = 0;

        //storage devices
        StorageDevice device;
        /// <summary>
        /// Async handle from BeginShowSelector; it stays null until a selector is requested, and
        /// GetDevice polls it every frame while saving is enabled.
        /// </summary>
        IAsyncResult result;
        object stateobj;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Requested size is 1280x720, and every fixed screen position in Draw, such as the
            // purchase prompt at 1000,600, is an absolute pixel position within that space.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // All Content.Load asset names in LoadContent are relative to this folder.
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // Gamer services must be registered for Guide, Gamer.SignedInGamers and the storage
            // selector used by Update and StartScreenLogic to work.
            Components.Add(new GamerServicesComponent(this));

            // Bloom is added as a component here, before base.Initialize, so it is initialized and
            // drawn together with the other registered components.
            if (GameManager.enableBloom)
            {
                bloom = new BloomComponent(this);
                Components.Add(bloom);
            }

            // Runs before base.Initialize, and therefore before LoadContent, which the framework
            // calls from base.Initialize.
            StorageManager.DataIni();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // One sprite batch serves the whole frame; Draw opens it once and closes it once.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // ContentManager caches assets by name, so the small font loaded twice here gives the
            // field and GameManager.spriteFontSmall the same font object.
            spriteFont = Content.Load<SpriteFont>("spriteFontN");
            spriteFontS = Content.Load<SpriteFont>("spriteFontS");
            GameManager.spriteFontSmall = Content.Load<SpriteFont>("spriteFontS");

              // Static label texture shared by the drawing helpers; the same asset also fills
              // drawByGamestate slot 4 and conMan slot 2.
              DrawHelpers.texLabel = Content.Load<Texture2D>("label");

              // Portraits are stored by fixed index, not load order; whatever reads catPortraits
              // depends on each index holding the matching image, so indices 0 to 5 must not be
              // shuffled.
              GameManager.catPortraits[0] = Content.Load<Texture2D>("zpRascal");
              GameManager.catPortraits[5] = Content.Load<Texture2D>("zpBuster");
              GameManager.catPortraits[1] = Content.Load<Texture2D>("zpClover");
              GameManager.catPortraits[4] = Content.Load<Texture2D>("zpEmo");
              GameManager.catPortraits[2] = Content.Load<Texture2D>("zpLeo");
              GameManager.catPortraits[3] = Content.Load<Texture2D>("zpSprinkles");

              //player
            player.textures[0] = Content.Load<Texture2D>("player/playerHead");
            player.textures[2] = Content.Load<Texture2D>("player/playerTail");

            player.textures[3] = Content.Load<Texture2D>("player/playerArmsIdle");
            player.textures[4] = Content.Load<Texture2D>("player/playerArmsHandgun");
            player.textures[5] = Content.Load<Texture2D>("player/playerArmsRifle");

            player.textures[7] = Content.Load<Texture2D>("player/playerLegLF");
            player.textures[6] = Content.Load<Texture2D>("player/playerLegRF");

            player.textures[9] = Content.Load<Texture2D>("player/playerLegLS");
            player.textures[8] = Content.Load<Texture2D>("player/playerLegRS");

            player.textures[11] = Content.Load<Texture2D>("player/playerHeadArmor");

            player.textures[12] = Content.Load<Texture2D>("player/useStun");

            player.textures[10] = Content.Load<Texture2D>("player/fog");

            //buttons player controll
            player.buttonTex[0] = Content.Load<Texture2D>("inputTex/xboxControllerButtonA");
            player.buttonTex[1] = Content.Load<Texture2D>("inputTex/xboxControllerButtonB");
            player.buttonTex[2] = Content.Load<Texture2D>("inputTex/xboxControllerButtonX");
            player.buttonTex[3] = Content.Load<Texture2D>("inputTex/xboxControllerButtonY");
            player.buttonTex[4] = Content.Load<Texture2D>("inputTex/xboxControllerLeftTrigger");

            //zombies
            zombieManager.textures[0] = Content.Load<Texture2D>("zombies/armL");
            zombieManager.textures[1] = Content.Load<Texture2D>("zombies/armLBlood");

            zombieManager.textures[2] = Content.Load<Texture2D>("zombies/armR");
            zombieManager.textures[3] = Content.Load<Texture2D>("zombies/armRBlood");

            zombieManager.textures[4] = Content.Load<Texture2D>("zombies/body");

            zombieManager.textures[5] = Content.Load<Texture2D>("zombies/FmissingBoth");
            zombieManager.textures[6] = Content.Load<Texture2D>("zombies/FmissingEye");
            zombieManager.textures[7] = Content.Load<Texture2D>("zombies/FsomeBlood");

            zombieManager.textures[8] = Content.Load<Texture2D>("zombies/headNormal");
            zombieManager.textures[9] = Content.Load<Texture2D>("zombies/headSpitter");

            zombieManager.textures[10] = Content.Load<Texture2D>("zombies/Hfull");
            zombieManager.textures[11] = Content.Load<Texture2D>("zombies/HmissingSome");
            zombieManager.textures[12] = Content.Load<Texture2D>("zombies/Hmohawk");

            zombieManager.textures[13] = Content.Load<Texture2D>("zombies/legL");
            zombieManager.textures[14] = Content.Load<Texture2D>("zombies/legR");

            zombieManager.textures[16] = Content.Load<Texture2D>("zombies/nezratuArmL");
            zombieManager.textures[17] = Content.Load<Texture2D>("zombies/nezratuArmR");
            zombieManager.textures[15] = Content.Load<Texture2D>("zombies/nezratuHair");

            //zombie weapons
            GunManagerStaticZ.bulletTex[0] = Content.Load<Texture2D>("zombieWeapons/greenGlob");
            //gun wepons
            //gun textures
            gunManager.textures[8] = Content.Load<Texture2D>("weapons/assaultRifle");
            gunManager.textures[4] = Content.Load<Texture2D>("weapons/blackMamba");
            gunManager.textures[6] = Content.Load<Texture2D>("weapons/combatShotgun");
            gunManager.textures[0] = Content.Load<Texture2D>("weapons/compactPistol");
            gunManager.textures[9] = Content.Load<Texture2D>("weapons/flameThrower");
            gunManager.textures[2] = Content.Load<Texture2D>("weapons/greaseGun");
            gunManager.textures[7] = Content.Load<Texture2D>("weapons/huntingRifle");
            gunManager.textures[5] = Content.Load<Texture2D>("weapons/shotgun");
            gunManager.textures[1] = Content.Load<Texture2D>("weapons/specOpsPistol");
            gunManager.textures[3] = Content.Load<Texture2D>("weapons/superMag");


            //--bullets
            gunManager.bulletTex[0] = Content.Load<Texture2D>("bullets/bullet");
            gunManager.bulletTex[1] = Content.Load<Texture2D>("bullets/flash");
            gunManager.bulletTex[2] = Content.Load<Texture2D>("bullets/laser");
            gunManager.bulletTex[3] = Content.Load<Texture2D>("bullets/laserDot");

            //level textures
            levelGrid.levelTextures[0] = Content.Load<Texture2D>("levelTiles/testTile");
            levelGrid.levelTextures[1] = Content.Load<Texture2D>("levelTiles/bricks");
            levelGrid.levelTextures[2] = Content.Load<Texture2D>("levelTiles/bricksTop");
            levelGrid.levelTextures[3] = Content.Load<Texture2D>("levelTiles/road");
            levelGrid.levelTextures[4] = Content.Load<Texture2D>("levelTiles/sideWalk");
            levelGrid.levelTextures[5] = Content.Load<Texture2D>("levelTiles/sideWalkCorner");
            levelGrid.levelTextures[6] = Content.Load<Texture2D>("levelTiles/grate");

            levelGrid.levelTextures[23] = Content.Load<Texture2D>("levelTiles/wood");
            levelGrid.levelTextures[25] = Content.Load<Texture2D>("levelTiles/gWall2");

            levelGrid.levelTextures[26] = Content.Load<Texture2D>("levelTiles/grateN");

            levelGrid.levelTextures[24] = Content.Load<Texture2D>("levelTiles/floorB");
            levelGrid.levelTextures[8] = Content.Load<Texture2D>("levelTiles/bricksBorder");
            levelGrid.levelTextures[9] = Content.Load<Texture2D>("levelTiles/bricksTiny");

            levelGrid.levelTextures[12] = Content.Load<Texture2D>("levelTiles/tracks");

            levelGrid.levelTextures[13] = Content.Load<Texture2D>("levelTiles/stashB");
            levelGrid.levelTextures[14] = Content.Load<Texture2D>("levelTiles/stashT");

            levelGrid.levelTextures[15] = Content.Load<Texture2D>("levelTiles/dooBlood1");
            levelGrid.levelTextures[16] = Content.Load<Texture2D>("levelTiles/dooBlood2");
            levelGrid.levelTextures[17] = Content.Load<Texture2D>("levelTiles/dooBlood3");
            levelGrid.levelTextures[19] = Content.Load<Texture2D>("levelTiles/dooBone1");
            levelGrid.levelTextures[18] = Content.Load<Texture2D>("levelTiles/dooCrack1");
            levelGrid.levelTextures[20] = Content.Load<Texture2D>("levelTiles/dooLadder");
            levelGrid.levelTextures[21] = Content.Load<Texture2D>("levelTiles/grateBlock");
            levelGrid.levelTextures[22] = Content.Load<Texture2D>("levelTiles/bedSave");
            levelGrid.levelTextures[11] = Content.Load<Texture2D>("levelTiles/bricks2");

            levelGrid.levelTextures[10] = Content.Load<Texture2D>("blackScreen");

            // These four images are not drawn here: their pixels are copied into the LevelGrid
            // color arrays below, so the level layout comes from image pixels and each array must
            // be able to hold every pixel of its image.
            Texture2D texTiles = Content.Load<Texture2D>("masterGridTiles");
            Texture2D texTilesTop = Content.Load<Texture2D>("masterGridTilesTop");
            Texture2D texTilesStash = Content.Load<Texture2D>("masterGridStash");
            Texture2D texTilesDood = Content.Load<Texture2D>("dooLayer1");

            texTiles.GetData<Color>(levelGrid.colorArrayTiles);
            texTilesTop.GetData<Color>(levelGrid.colorArrayTilesTop);
            texTilesStash.GetData<Color>(levelGrid.colorStashArray);
            texTilesDood.GetData<Color>(levelGrid.colorDoodadArray);

            // Must run after the stash color array has been filled on the line above, because the
            // stash ids are derived from that array.
            stashManager.SetStashIDs(levelGrid.colorStashArray, levelGrid);

            //load sprte effects
            spriteEffectCustomManager.textures[0] = Content.Load<Texture2D>("spriteEffectsC/bloodSpat");
            spriteEffectCustomManager.textures[1] = Content.Load<Texture2D>("spriteEffectsC/bloodSpat");
            spriteEffectCustomManager.textures[2] = Content.Load<Texture2D>("spriteEffectsC/bulletImpact");
            spriteEffectCustomManager.textures[3] = Content.Load<Texture2D>("spriteEffectsC/spitImpact");

            // Game-state screens, map markers and inventory frames are stored by fixed index for
            // drawByGamestate; slot 16 below takes the small player head.
            drawByGamestate.textures[1] = Content.Load<Texture2D>("mycatvszombiesStart");
            drawByGamestate.textures[0] = Content.Load<Texture2D>("gridFront");
            drawByGamestate.textures[2] = Content.Load<Texture2D>("blackScreen");
            drawByGamestate.textures[3] = Content.Load<Texture2D>("arrows");

            drawByGamestate.textures[4] = Content.Load<Texture2D>("label");

            drawByGamestate.textures[5] = Content.Load<Texture2D>("map");
            drawByGamestate.textures[6] = Content.Load<Texture2D>("mapBorder");
            drawByGamestate.textures[7] = Content.Load<Texture2D>("mapBack");
            drawByGamestate.textures[8] = Content.Load<Texture2D>("dot");
            drawByGamestate.textures[9] = Content.Load<Texture2D>("dotBlue");
            drawByGamestate.textures[11] = Content.Load<Texture2D>("dotGreen");
            drawByGamestate.textures[10] = Content.Load<Texture2D>("dotRed");
            drawByGamestate.textures[12] = Content.Load<Texture2D>("dotArrow");
            drawByGamestate.textures[14] = Content.Load<Texture2D>("objArrow");
            drawByGamestate.textures[15] = Content.Load<Texture2D>("objX");

            drawByGamestate.textures[13] = Content.Load<Texture2D>("dollarSign");

            drawByGamestate.textures[17] = Content.Load<Texture2D>("inventoryLines");
            drawByGamestate.textures[18] = Content.Load<Texture2D>("inventoryLinesF");
            drawByGamestate.textures[19] = Content.Load<Texture2D>("inventoryLinesF2");

            drawByGamestate.textures[20] = Content.Load<Texture2D>("perkBack");

         //players small
            drawByGamestate.textures[16] = Content.Load<Texture2D>("player/playerHeadS");
            drawByGamestate.textures[21] = Content.Load<Texture2D>("tripOnNip");

            drawByGamestate.textures[22] = Content.Load<Texture2D>("UI_back");
            drawByGamestate.textures[23] = Content.Load<Texture2D>("catDied");

            drawByGamestate.textures[24] = Content.Load<Texture2D>("how2Play");

            drawByGamestate.textures[25] = Content.Load<Texture2D>("closingBack");

            //input textures
            drawByGamestate.texturesInput[0] = Content.Load<Texture2D>("inputTex/xboxControllerButtonA");
            drawByGamestate.texturesInput[1] = Content.Load<Texture2D>("inputTex/xboxControllerButtonB");
            drawByGamestate.texturesInput[2] = Content.Load<Texture2D>("inputTex/xboxControllerButtonX");
            drawByGamestate.texturesInput[3] = Content.Load<Texture2D>("inputTex/xboxControllerButtonY");
            drawByGamestate.texturesInput[4] = Content.Load<Texture2D>("inputTex/ExboxControllerLeftTrigger");

            //--otherCatManager
            otherCatsManager.catTextures[1] = Content.Load<Texture2D>("otherCats/body");
            otherCatsManager.catTextures[3] = Content.Load<Texture2D>("otherCats/eyePatchL");
            otherCatsManager.catTextures[4] = Content.Load<Texture2D>("otherCats/eyePatchR");
            otherCatsManager.catTextures[0] = Content.Load<Texture2D>("otherCats/face");
            otherCatsManager.catTextures[6] = Content.Load<Texture2D>("otherCats/justNose");
            otherCatsManager.catTextures[2] = Content.Load<Texture2D>("otherCats/tail");
            otherCatsManager.catTextures[5] = Content.Load<Texture2D>("otherCats/headStripe");
            otherCatsManager.catTextures[7] = Content.Load<Texture2D>("otherCats/glasses");

            otherCatsManager.catTextures[8] = Content.Load<Texture2D>("otherCats/legL");
            otherCatsManager.catTextures[9] = Content.Load<Texture2D>("otherCats/legR");

            otherCatsManager.catTextures[11] = Content.Load<Texture2D>("otherCats/revolver");

            otherCatsManager.catTextures[10] = Content.Load<Texture2D>("otherCats/bodyH");

            otherCatsManager.catTextures[12] = Content.Load<Texture2D>("bullets/bullet");
            otherCatsManager.catTextures[13] = Content.Load<Texture2D>("bullets/flash");

            //load sounds
            SoundManager.sounds[(int)eeSounds.scattershot] = Content.Load<SoundEffect>("audio/scattershotE");

            SoundManager.sounds[(int)eeSounds.shot] = Content.Load<SoundEffect>("audio/shot");
            SoundManager.sounds[(int)eeSounds.shot2] = Content.Load<SoundEffect>("audio/shot3");
            SoundManager.sounds[(int)eeSounds.stashRaided] = Content.Load<SoundEffect>("audio/pick");
            SoundManager.sounds[(int)eeSounds.enemyDied] = Content.Load<SoundEffect>("audio/enemyHit");
            SoundManager.sounds[(int)eeSounds.UD] = Content.Load<SoundEffect>("audio/Menu_UD");

            SoundManager.sounds[(int)eeSounds.meowTalk] = Content.Load<SoundEffect>("audio/meowshort");
            SoundManager.sounds[(int)eeSounds.meowLong] = Content.Load<SoundEffect>("audio/meowlong");
            SoundManager.sounds[(int)eeSounds.stunGun] = Content.Load<SoundEffect>("audio/stunGun");

            SoundManager.sounds[(int)eeSounds.playerHit] = Content.Load<SoundEffect>("audio/catHit");

            SoundManager.sounds[(int)eeSounds.shop] = Content.Load<SoundEffect>("audio/shop");

            SoundManager.sounds[(int)eeSounds.select] = Content.Load<SoundEffect>("audio/select");
            SoundManager.sounds[(int)eeSounds.back] = Content.Load<SoundEffect>("audio/back");
            SoundManager.sounds[(int)eeSounds.equip] = Content.Load<SoundEffect>("audio/equip");

            SoundManager.sounds[(int)eeSounds.eat] = Content.Load<SoundEffect>("audio/catEat");

            SoundManager.sounds[(int)eeSounds.acidHit] = Content.Load<SoundEffect>("audio/acidHit2");

            SoundManager.sounds[(int)eeSounds.catPur] = Content.Load<SoundEffect>("audio/catPur");
            SoundManager.sounds[(int)eeSounds.zombieG1] = Content.Load<SoundEffect>("audio/zombieG1");
            SoundManager.sounds[(int)eeSounds.zombieG2] = Content.Load<SoundEffect>("audio/zombieG2");
            SoundManager.sounds[(int)eeSounds.zombieG3] = Content.Load<SoundEffect>("audio/zombieG3");
            SoundManager.sounds[(int)eeSounds.catDead] = Content.Load<SoundEffect>("audio/catDead");

            //load songs
            SoundManager.songs[(int)eeSongs.menu] = Content.Load<Song>("audio/s_startscreen");
            SoundManager.songs[(int)eeSongs.boss] = Content.Load<Song>("audio/s_boss_3");

            SoundManager.songs[(int)eeSongs.level1] = Content.Load<Song>("audio/s_level");
            SoundManager.songs[(int)eeSongs.level2] = Content.Load<Song>("audio/s_level2");

            //ConMan
            conMan.textures[1] = Content.Load<Texture2D>("txtBack/txtBack");
            conMan.textures[0] = Content.Load<Texture2D>("txtBack/txtBorder");
            conMan.textures[3] = Content.Load<Texture2D>("txtBack/txtBorderName");
            conMan.textures[4] = Content.Load<Texture2D>("txtBack/txtBorderNameBack");
            conMan.textures[2] = Content.Load<Texture2D>("label");
            conMan.textures[5] = Content.Load<Texture2D>("inputTex/xboxControllerButtonA");

            //itemTextures


            itemManager.itemTex[8] = Content.Load<Texture2D>("itemtextures/itemCR");
            itemManager.itemTex[4] = Content.Load<Texture2D>("itemtextures/itemBM");
            itemManager.itemTex[11] = Content.Load<Texture2D>("itemtextures/itemAbuckshot");
            itemManager.itemTex[6] = Content.Load<Texture2D>("itemtextures/itemAutoShotgun");
            itemManager.itemTex[0] = Content.Load<Texture2D>("itemtextures/itemTexComp");
            itemManager.itemTex[13] = Content.Load<Texture2D>("itemtextures/itemA44");
            itemManager.itemTex[7] = Content.Load<Texture2D>("itemtextures/itemRifle");
            itemManager.itemTex[2] = Content.Load<Texture2D>("itemtextures/itemMAC");
            itemManager.itemTex[10] = Content.Load<Texture2D>("itemtextures/itemA9mm");
            itemManager.itemTex[5] = Content.Load<Texture2D>("itemtextures/itemShotgun");
            itemManager.itemTex[1] = Content.Load<Texture2D>("itemtextures/itemTexPistol2");
            itemManager.itemTex[3] = Content.Load<Texture2D>("itemtextures/itemSM");
            itemManager.itemTex[12] = Content.Load<Texture2D>("itemtextures/itemA357");
            itemManager.itemTex[15] = Content.Load<Texture2D>("itemtextures/itemTUNA");
            itemManager.itemTex[14] = Content.Load<Texture2D>("itemtextures/itemA223");
            itemManager.itemTex[16] = Content.Load<Texture2D>("itemtextures/itemCatNip");
            itemManager.itemTex[9] = Content.Load<Texture2D>("itemtextures/itemBodyArmor");

            itemManager.itemBack = Content.Load<Texture2D>("itemtextures/itemBack");
        }

        protected override void UnloadContent()
        {
            // Unload non ContentManager content here
        }

        /// <summary>
        /// Allows the game to run logic such as updating the game state at
        /// the desired time with a target of 60 fixed frames per second.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Both counters advance once per Update call, so they measure frames rather than
            // seconds.
            GameManager.timeFromMenuOpen++;
            GameManager.timeFromPerkShow++;

            if (GameManager.exitGameNow) Exit();

            // Trial status is re-read every frame, so a purchase made during play clears
            // GameManager.isTrial on the next Update.
            if (Guide.IsTrialMode) GameManager.isTrial = true;
            if (!Guide.IsTrialMode) GameManager.isTrial = false;

            //test to see if live is accessible?
            try
            {
                // GetDevice runs only while saving is enabled; any exception from the selector or
                // from file access, including the deserialize errors rethrown by the load methods,
                // lands in the catch below.
                if (GameManager.savingEnabled)
                    GetDevice(result);

            }
            catch
            {
                // A failure drops any pending save or load, shows the error screen and turns
                // saving off, so GetDevice is not called again unless other code re-enables
                // savingEnabled.
                GameManager.saveGameNow = false;
                GameManager.loadGameNow = false;
                GameManager.currentGameState = (int)eeGameStates.SaveLoadError;
                GameManager.savingEnabled = false;
            }

            // This check comes before the Reset and fresh capture below, so it reads APressed as
            // the previous frame left it; A returns from the error screen to the main menu.
            if (GameManager.currentGameState == (int)eeGameStates.SaveLoadError)
            {
                if (inputManager.APressed)
                {
                    inputManager.APressed = false;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                }
            }

            // Flags from the previous frame are cleared before the new poll so every press below
            // is counted for this frame only.
            inputManager.Reset();

            elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The old state is kept before polling so CaptureGamepadInput can compare two
            // consecutive frames; only the pad at playerIndex is read.
            lastGamePadState = currentGamePadState;
            currentGamePadState = GamePad.GetState(playerIndex);

            CaptureGamepadInput(elapsedTime);

            // Because && binds tighter than ||, this fires when Y was pressed in trial mode and
            // the game is at the main menu, paused, or at the end of the trial.
            if (inputManager.YPressed && GameManager.isTrial && GameManager.currentGameState == (int)eeGameStates.MainMenu || inputManager.YPressed && GameManager.isTrial && GameManager.isPaused == true || inputManager.YPressed && GameManager.isTrial && GameManager.thisIsTheEndOfTheTrial == true)
            {
                // The marketplace opens only for a signed-in profile allowed to buy content;
                // without one, the press does nothing.
                if (Gamer.SignedInGamers[playerIndex] != null && Gamer.SignedInGamers[playerIndex].Privileges.AllowPurchaseContent == true)
                {
                    Guide.ShowMarketplace(playerIndex);
                }

                // The Y flag is consumed whether or not the marketplace opened, so later code this
                // frame does not react to it.
                inputManager.YPressed = false;
            }

            // Runs every frame in every game state; the item manager is passed to its own method.
            itemManager.CheckifOwned(itemManager);

            // This branch runs for exactly one frame, since it ends by switching to LevelActive;
            // GameManager.saveFromLevel decides whether a saved level is resumed or a new game
            // starts.
            if (GameManager.currentGameState == (int)eeGameStates.LoadLevel)
            {
                // A resumed game restores which stashes were already looted, while a new game
                // resets all stashes.
                if (GameManager.saveFromLevel)
                    stashManager.CheckIfLootedOnLoad();
                if (!GameManager.saveFromLevel)
                {
                    stashManager.ResetStashes();
                }

                // Player, zombies and cats get one update pass here, with the input already
                // captured this frame, before the level becomes active.
                player.Update(currentGamePadState, levelGrid, gunManager, zombieManager, spriteEffectCustomManager, inputManager, stashManager, itemManager, otherCatsManager, perkManager, menuManager);
                zombieManager.Update(levelGrid, spriteEffectCustomManager);

                otherCatsManager.Update(player, levelGrid, spriteEffectCustomManager);

                GameManager.currentGameState = (int)eeGameStates.LevelActive;
                // The loading screen stays up while LevelActive counts loadScreenCurrent up from
                // 0; it hides once the count exceeds loadScreenLimit.
                GameManager.showLoadingScreen = true;
                GameManager.loadScreenCurrent = 0;

                menuManager.Reset();

                // Items, saved perks, quest state and guns are set up again every time a level
                // loads; perks are restored only when resuming a save.
                itemManager.SetItemsLoad();

                if (GameManager.saveFromLevel)
                {
                    perkManager.LoadPerksFromSave();
                    perkManager.UpdateHasLearnedDisplay();
                    perkManager.UpdateCanLearnDisplay();
                }

                questManager.SetQuestLoad(otherCatsManager);

                gunManager.UpdateGunLoadLevel();

                // Any level load switches the music to the first level song, which PlaySongs
                // starts at the end of this Update.
                SoundManager.playSongNow = true;
                SoundManager.song2Play = (int)eeSongs.level1;

                // A resumed game hides any conversation box; a new game leaves
                // ConManStatic.drawNow unchanged.
                if (GameManager.saveFromLevel)
                    ConManStatic.drawNow = false;

                GameManager.showClosing = false;

                // Death messages for the Leo and Buster characters are cleared so they do not show
                // again in the new session.
                ConManStatic.justkIlledLeoIndex = 0;
                ConManStatic.drawJustkilledLeo = false;
                ConManStatic.drawJustkilledBuster = false;
                ConManStatic.justkIlledBusterIndex = 0;
                ConManStatic.justkIlledLeoIndex = 0;
                GameManager.playerJustDied = false;
                // The death and closing overlays are reset together with their counters, so
                // neither overlay shows at the start of a level.
                GameManager.justDiedTranny = 1;

                GameManager.closingTranny = 1;

                // The saved level-up count is copied first and overwritten with 0 for a new game,
                // so the order of these two steps matters.
                GameManager.timesPlayerCanLevelUp = DataStatic.timesPlayerCanLevelUp;

                if (!GameManager.saveFromLevel)
                {
                    GameManager.timesPlayerCanLevelUp = 0;
                }
            }

            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                // Counts frames since the level became active; with a limit of 60 the loading
                // screen hides on the 61st active frame, when the count reaches 61.
                GameManager.loadScreenCurrent++;

                if (GameManager.loadScreenCurrent > GameManager.loadScreenLimit)
                    GameManager.showLoadingScreen = false;

                // Start toggles pause unless perk selection, the map, the death screen or the
                // closing screen is open; the flag is consumed so no later code reacts to the same
                // press.
                if (inputManager.startPressed && !PerkManagerStatic.selectPerkNow && !GameManager.showMap && !GameManager.playerJustDied && !GameManager.showClosing)
                {
                    GameManager.isPaused = !GameManager.isPaused;
                    inputManager.startPressed = false;
                }

                // Opening the system guide forces a pause under the same conditions, but closing
                // the guide does not unpause; the player resumes with B or Start.
                if (Guide.IsVisible && !PerkManagerStatic.selectPerkNow && !GameManager.showMap && !GameManager.playerJustDied && !GameManager.showClosing)
                {
                    GameManager.isPaused = true;
                }

                // The pause menu has two levels: B resumes and X asks to confirm quitting; in the
                // confirm step A quits to the main menu and B cancels.
                if (GameManager.isPaused)
                {
                    if (GameManager.areYouSureQuit == false)
                    {
                        if (inputManager.BPressed)
                        {
                            GameManager.isPaused = false;
                            inputManager.BPressed = false;
                        }

                        // X sets the confirm flag and the confirm block below runs in the same
                        // frame, so it acts at once only if A or B was also captured this frame.
                        if (inputManager.XPressed)
                        {
                            GameManager.areYouSureQuit = true;
                            inputManager.XPressed = false;
                        }
                    }

                    if (GameManager.areYouSureQuit)
                    {
                        if (inputManager.APressed)
                        {
                            // Quitting returns to the main menu with the menu song and closes
                            // every menu, shop, save screen and cat conversation so none reopens
                            // when a level starts again.
                            GameManager.currentGameState = (int)eeGameStates.MainMenu;
                            inputManager.APressed = false;
                            GameManager.isPaused = false;
                            SoundManager.song2Play = (int)eeSongs.menu;
                            SoundManager.playSongNow = true;
                            MenuManagerStatic.inventoryActive = false;
                            menuManager.currentSelection = 0;
                            GameManager.areYouSureQuit = false;
                            otherCatsManager.talkingToCatNow = false;
                            MenuManagerStatic.shopMenuActive = false;
                            MenuManagerStatic.saveMenuActive = false;
                            MenuManagerStatic.inventoryActive = false;
                            menuManager.currentMenu = 0;
                        }

                        if (inputManager.BPressed)
                        {
                            GameManager.areYouSureQuit = false;
                            inputManager.BPressed = false;
                        }
                    }
                }
            }

            // Nothing below runs while paused, so the world freezes, but the music and queued
            // sounds still play from the calls after this block.
            if (!GameManager.isPaused)
            {
                // The menu manager updates even while the inventory or perk screen is open, since
                // those screens are what it drives.
                menuManager.Update(inputManager, itemManager, perkManager, player, zombieManager, stashManager,gunManager);
                // World logic, including the start screen handling, stops while the inventory,
                // perk selection, death screen or closing screen is shown.
                if (!MenuManagerStatic.inventoryActive && !PerkManagerStatic.selectPerkNow && !GameManager.playerJustDied && !GameManager.showClosing)
                {
                    // Start screen input is read here, before the world updates, so it also waits
                    // for the game to be unpaused with no overlay open.
                    StartScreenLogic();

                    player.Update(currentGamePadState, levelGrid, gunManager, zombieManager, spriteEffectCustomManager, inputManager, stashManager, itemManager, otherCatsManager, perkManager, menuManager);
                    zombieManager.Update(levelGrid, spriteEffectCustomManager);
                    otherCatsManager.Update(player, levelGrid, spriteEffectCustomManager);

                    spriteEffectCustomManager.Update();

                    // Conversations run after the cats move, and quest state is then updated from
                    // the cats for this frame.
                    conMan.UpdateConversations(otherCatsManager, inputManager, questManager, player,itemManager);
                    questManager.SetQuestLevelActive(otherCatsManager);
                }
            }

            // Audio requests raised anywhere during this Update are played at its end.
            PlaySongs();
            PlaySounds();

            // Runs the registered components, including gamer services and bloom.
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The clear color is white; whatever the level layers do not cover shows as white.
            GraphicsDevice.Clear(Color.White);

            // SpriteBatch.Begin() with no arguments applies these same default states itself,
            // while the explicit settings also affect any drawing done outside the batch.
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

            // BeginDraw is called before any sprite drawing, so the bloom component receives
            // everything drawn this frame; base.Draw at the end draws the registered components.
            if (GameManager.enableBloom)
            {
                bloom.BeginDraw();
            }

            // One batch with default sorting draws in call order, so later calls land on top:
            // floor, top tiles, stashes, shadows, characters, effects, grates, player overlay,
            // bullets, conversation, then menus.
            spriteBatch.Begin();

            // Both tile passes are drawn first so every character and effect sits above them.
            levelGrid.Draw(spriteBatch);
            levelGrid.Draw2(spriteBatch);

            levelGrid.DrawStash(spriteBatch, stashManager);
            // The shadow is the player drawn 10 pixels lower in Color.Lerp(Black, Transparent,
            // 0.75), which is black at about a quarter alpha (255 x 0.25, roughly 64), so the
            // floor shows through.
            player.DrawShadow(spriteBatch, gunManager, currentGamePadState, new Vector2(0f, 10f),
                Color.Lerp(Color.Black,Color.Transparent,0.75f));

                player.Draw(spriteBatch, gunManager, currentGamePadState);

            zombieManager.Draw(spriteBatch, spriteFontS);

            // Cat shadows reuse the quarter-alpha black but are offset 10 pixels upward.
            otherCatsManager.DrawShadow(spriteBatch, Color.Lerp(Color.Black, Color.Transparent, 0.75f), new Vector2(0f, -10f));
            otherCatsManager.Draw(spriteBatch);

            spriteEffectCustomManager.Draw(spriteBatch);

            // Grates are drawn after the characters and effects, so they cover anything standing
            // under them.
            levelGrid.DrawGrates(spriteBatch, stashManager);

            // The second player pass gets the font, stash manager and cats, and it comes after the
            // grates, so whatever it draws stays visible above them.
            player.Draw2(spriteBatch, gunManager, currentGamePadState, spriteFont, stashManager, otherCatsManager);
            player.DrawBullets(spriteBatch, gunManager, currentGamePadState);

            conMan.DrawConversation(spriteBatch, spriteFont, otherCatsManager);

            // Called from Draw rather than Update and handed the open batch; it draws after the
            // world, so its menus and screens cover everything above.
            drawByGamestate.Update(spriteBatch, spriteFont, menuManager, player, zombieManager, gunManager, itemManager, perkManager,
                stashManager, zombieManager, otherCatsManager, questManager, gunManager);

            // The buy prompt shows only in trial mode, for a profile allowed to purchase, and only
            // at the main menu, while paused or at the end of the trial, matching where Update
            // accepts the Y press.
            if (GameManager.isTrial)
            {
                if (Gamer.SignedInGamers[playerIndex] != null && Gamer.SignedInGamers[playerIndex].Privileges.AllowPurchaseContent == true)
                {
                    if (GameManager.isPaused || GameManager.currentGameState == (int)eeGameStates.MainMenu || GameManager.thisIsTheEndOfTheTrial)
                    {

                        // The Y icon is a 35x35 square placed just left of the text, e.g. text at
                        // x 1000 puts the icon from x 965 to 1000 at y 600.
                        Vector2 posButtonUnpertinentInfo = new Vector2(1000f, 600f);

                        spriteBatch.Draw(drawByGamestate.texturesInput[3], new Rectangle((int)posButtonUnpertinentInfo.X - 35, (int)posButtonUnpertinentInfo.Y, 35, 35), Color.White);
                        DrawHelpers.DrawTxtSingle(spriteBatch, spriteFont, null, "Buy Now", Color.White,
                            new Vector2(posButtonUnpertinentInfo.X, posButtonUnpertinentInfo.Y));

                        // At the end of the trial a centred message is added to the prompt; Update
                        // opens the marketplace when Y is pressed here.
                        if (GameManager.thisIsTheEndOfTheTrial)
                        {
                            DrawHelpers.DrawTxtSingle(spriteBatch, spriteFont, null, "You must buy to continue.\nIf you got this far...\nYou should probably buy it.",
                                Color.White, new Vector2(400f, 300f));
                        }
                    }
                }
            }

            // The full version shows a Y prompt on the first main menu page instead, 50 pixels
            // further left than the buy prompt, so its icon starts at x 915.
            if (!GameManager.isTrial)
            {
                if (GameManager.currentGameState == (int)eeGameStates.MainMenu)
                {
                    if (menuManager.currentMenu == 0)
                    {
                        Vector2 posButtonUnpertinentInfo = new Vector2(950f, 600f);

                        spriteBatch.Draw(drawByGamestate.texturesInput[3], new Rectangle((int)posButtonUnpertinentInfo.X - 35, (int)posButtonUnpertinentInfo.Y, 35, 35), Color.White);
                        DrawHelpers.DrawTxtSingle(spriteBatch, spriteFont, null, "Got a cat?", Color.White, posButtonUnpertinentInfo);
                    }
                }
            }
       
            // The batch is ended before base.Draw so the sprites are drawn out before the
            // components draw.
            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Reads every controller on the start screen so the player can use any pad, then asks for
        /// a storage device for the chosen pad.
        /// </summary>
        public void StartScreenLogic()
        {
            if (GameManager.currentGameState == (int)eeGameStates.StartScreen)
            {
                // All four pads are checked in order and each match overwrites playerIndex, so if
                // several press Start in one frame the highest-numbered pad wins; each match also
                // moves the state to the main menu.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                {
                    playerIndex = PlayerIndex.One;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    runOnceStorage = 0;
                }
                if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                {
                    playerIndex = PlayerIndex.Two;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    runOnceStorage = 0;
                }
                if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed)
                {
                    playerIndex = PlayerIndex.Three;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    runOnceStorage = 0;
                }
                if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed)
                {
                    playerIndex = PlayerIndex.Four;
                    GameManager.currentGameState = (int)eeGameStates.MainMenu;
                    runOnceStorage = 0;
                }

                // This reads the chosen pad's Start directly, not through an edge flag, so it
                // holds for the same press that chose the pad, just after the state became
                // MainMenu.
                if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed)
                {
                    if (!Guide.IsVisible)
                    {
                        // The old device is dropped before a new selector is requested, so
                        // GetDevice cannot save or load until the new selection finishes.
                        device = null;

                        // Without a signed-in profile for the chosen pad no selector is shown and
                        // saving is turned off, so GetDevice never runs.
                        if (Gamer.SignedInGamers[playerIndex] != null)
                        {
                            result = StorageDevice.BeginShowSelector(playerIndex, null, null);
                        }
                        else
                        {
                            //Storage not enabled
                            GameManager.savingEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called every frame from Update while saving is enabled, with the result field as its
        /// argument; it finishes the selector once, then carries out any requested save or load on
        /// the chosen device.
        /// </summary>
        private void GetDevice(IAsyncResult result)
        {
            if (result != null)
            {
                // The selector is finished only once per request: runOnceStorage stays above 0
                // until StartScreenLogic resets it.
                if (result.IsCompleted && runOnceStorage == 0)
                {
                    device = StorageDevice.EndShowSelector(result);
                    runOnceStorage++;
                    // A null device means the selector was closed without a choice, so the game
                    // goes back to the start screen.
                    if (device == null)
                    {
                        GameManager.currentGameState = (int)eeGameStates.StartScreen;
                    }
                }
            }

            // Saving and loading need a connected device; when a device is unplugged these steps
            // are skipped each frame and the flags stay set until it returns.
            if (device != null)
            {
                if (device.IsConnected)
                {
                    if (GameManager.savingEnabled == true)
                    {
                        // The first time a device is ready, one load is requested automatically;
                        // loadAttemptedMainMenu keeps this from repeating.
                        if (GameManager.loadAttemptedMainMenu == false)
                        {
                            GameManager.loadAttemptedMainMenu = true;
                            GameManager.loadGameNow = true;
                        }

                        // Each Do method clears both saveGameNow and loadGameNow, so when both are
                        // set in one frame only this save group runs and the load below is
                        // skipped.
                        if (GameManager.saveGameNow)
                        {
                            DoSaveGame(device);
                            DoSaveGameZ(device);
                            DoSaveGameMaster(device);
                        }

                        // The slot's player data is read first, then the slot's zombie and stash
                        // flags, then the master slot list.
                        if (GameManager.loadGameNow)
                        {
                            DoLoadGame(device);
                            DoLoadGameZ(device);
                            DoLoadGameMaster(device);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Slot list kept in one shared container: whether each of the three slots holds a save and
        /// its stamp text; XmlSerializer writes each public field as an element named after it, so
        /// renaming a field makes existing files load that value as its default.
        /// </summary>
        public struct SaveGameDataMaster
        {
            public bool slot1Used;
            public String timeStamp1;

            public bool slot2Used;
            public String timeStamp2;

            public bool slot3Used;
            public String timeStamp3;
        }


        /// <summary>
        /// Everything written to a slot's main file; the field names are the XML element names, so
        /// they must stay stable for old saves to keep their values, and unknown or missing
        /// elements fall back to defaults.
        /// </summary>
        public struct SaveGameData
        {
            public bool openingHasBeenShown;
            public bool saveFromLevel;
            public Vector2 globalOffset;
            public int gatos;
            public int Stat_EXP;
            public int healthAtSave;
            public int currentEquppedGun;
            public bool gunIsEquipped;
            public bool armorEquipped;

            /// <summary>
            /// One flag per perk, matching perkManager.playerHasLearnedPerk indices 0 to 19 on save
            /// and DataStatic.perkLearned on load.
            /// </summary>
            public bool perk00;
            public bool perk01;
            public bool perk02;
            public bool perk03;
            public bool perk04;


            public bool perk05;
            public bool perk06;
            public bool perk07;
            public bool perk08;
            public bool perk09;

            public bool perk10;
            public bool perk11;
            public bool perk12;
            public bool perk13;
            public bool perk14;

            public bool perk15;
            public bool perk16;
            public bool perk17;
            public bool perk18;
            public bool perk19;


            /// <summary>
            /// Owned quantity per item type, taken from itemManager.playerOwned by eeItemType.
            /// </summary>
            public int itemComPis;
            public int itemSpecOp;
            public int itemMac;
            public int itemSupMag;
            public int itemBlackM;
            public int itemShot;
            public int itemComShot;
            public int itemHunRif;
            public int itemAssRif;
            public int itemNineNine;

           public int itemBodyArmor;

            public int itemBuck;
            public int itemThree57;
            public int itemFour4;
            public int itemTwo23;
            public int itemTuna;
            public int itemCatNip;

            /// <summary>
            /// Quest progress and each cat's conversation page; on load the talk states go into
            /// DataStatic.talkStates at fixed indices 1, 2, 4, 5 and 9 rather than through
            /// eeOtherCatNames.
            /// </summary>
            public int questState01;
            public int questStateMain;
            public int talkStateClover;
            public int talkStateSprinkles;
            public int talkStateEmo;
            public int talkStateBuster;
            public int talkStateLeo;

            public int baneSptterCurrent;

            /// <summary>
            /// Pending level-ups; on load it goes to DataStatic and the LoadLevel branch of Update
            /// copies it into GameManager only when resuming.
            /// </summary>
            public int timesPlayerCanLevelUp;
        }

        /// <summary>
        /// Writes the slot list to the shared "MCVZM" container; it is called on every save and
        /// also by DoLoadGameMaster when no list exists yet.
        /// </summary>
        private void DoSaveGameMaster(StorageDevice device)
        {
            // open a storage container
            SaveGameDataMaster data = new SaveGameDataMaster();


            // DataStatic.slotUsed and saveStamp must each have at least three entries, one per
            // slot.
            data.slot1Used  = DataStatic.slotUsed[0];
            data.slot2Used = DataStatic.slotUsed[1];
            data.slot3Used = DataStatic.slotUsed[2];

            data.timeStamp1 = DataStatic.saveStamp[0];
            data.timeStamp2 = DataStatic.saveStamp[1];
            data.timeStamp3 = DataStatic.saveStamp[2];

            // The wait below blocks the calling Update until the container opens, so the game
            // freezes for that time.
            IAsyncResult result = device.BeginOpenContainer("MCVZM", null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            // Every container in this class stores its data under the same file name; containers,
            // not file names, separate the data sets.
            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (container.FileExists(filename))
                // delete it so that we can create one fresh
                container.DeleteFile(filename);

            // Create the file
            Stream stream = container.CreateFile(filename);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameDataMaster));
            // A null stamp string is written as a missing element, and reading it back gives null
            // again.
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            // Clearing both flags ends the request, so GetDevice does not repeat it next frame.
            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Gathers the player, gun, perk, item, conversation and quest state into SaveGameData and
        /// writes it to the container of the current slot.
        /// </summary>
        private void DoSaveGame(StorageDevice device)
        {
            // open a storage container
            SaveGameData data = new SaveGameData();

            // The level scroll offset is saved so a resumed game reopens at the same place in the
            // level.
            data.globalOffset = LevelGridStatic.globalOffset;

            data.openingHasBeenShown = GameManager.showOpening;
            data.saveFromLevel = GameManager.saveFromLevel;

            // Experience and current health come straight from the live player object.
            data.Stat_EXP = player.STAT_exp;

            data.healthAtSave = player.HPcurrent;

            //current gun
            data.currentEquppedGun = gunManager.gunID;
            data.gunIsEquipped = gunManager.gunIsEquipped;

            //quest
            data.baneSptterCurrent = QuestManagerStatic.baneSpitterCurrent;

            //perks
            data.perk00 = perkManager.playerHasLearnedPerk[0];
            data.perk01 = perkManager.playerHasLearnedPerk[1];
            data.perk02 = perkManager.playerHasLearnedPerk[2];
            data.perk03 = perkManager.playerHasLearnedPerk[3];
            data.perk04 = perkManager.playerHasLearnedPerk[4];

            data.perk05 = perkManager.playerHasLearnedPerk[5];
            data.perk06 = perkManager.playerHasLearnedPerk[6];
            data.perk07 = perkManager.playerHasLearnedPerk[7];
            data.perk08 = perkManager.playerHasLearnedPerk[8];
            data.perk09 = perkManager.playerHasLearnedPerk[9];

            data.perk10 = perkManager.playerHasLearnedPerk[10];
            data.perk11 = perkManager.playerHasLearnedPerk[11];
            data.perk12 = perkManager.playerHasLearnedPerk[12];
            data.perk13 = perkManager.playerHasLearnedPerk[13];
            data.perk14 = perkManager.playerHasLearnedPerk[14];

            data.perk15 = perkManager.playerHasLearnedPerk[15];
            data.perk16 = perkManager.playerHasLearnedPerk[16];
            data.perk17 = perkManager.playerHasLearnedPerk[17];
            data.perk18 = perkManager.playerHasLearnedPerk[18];
            data.perk19 = perkManager.playerHasLearnedPerk[19];

            // Money is read from the static item state, not from the item manager instance.
            data.gatos = ItemManagerStatic.playerMoney;

            // Only quantities are saved; each item keeps its eeItemType slot, which must match the
            // slots used in DoLoadGame.
            data.itemAssRif = itemManager.playerOwned[(int)eeItemType.AssaultRifle].quantity;
            data.itemBlackM = itemManager.playerOwned[(int)eeItemType.BlackMamba].quantity;
            data.itemBuck = itemManager.playerOwned[(int)eeItemType.Buckshot].quantity;
            data.itemComShot = itemManager.playerOwned[(int)eeItemType.CombatShotgun].quantity;
            data.itemComPis = itemManager.playerOwned[(int)eeItemType.CompactPistol].quantity;
            data.itemFour4 = itemManager.playerOwned[(int)eeItemType.FourFourMag].quantity;
            data.itemHunRif = itemManager.playerOwned[(int)eeItemType.HuntingRifle].quantity;
            data.itemMac = itemManager.playerOwned[(int)eeItemType.MacDaddy].quantity;
            data.itemNineNine = itemManager.playerOwned[(int)eeItemType.NinemmAmmo].quantity;
            data.itemShot = itemManager.playerOwned[(int)eeItemType.Shotgun].quantity;
            data.itemSpecOp = itemManager.playerOwned[(int)eeItemType.SpecOpsPistol].quantity;
            data.itemSupMag = itemManager.playerOwned[(int)eeItemType.SuperMag].quantity;
            data.itemThree57 = itemManager.playerOwned[(int)eeItemType.ThreeFiveSeven].quantity;
            data.itemTuna = itemManager.playerOwned[(int)eeItemType.TunaCan].quantity;
            data.itemTwo23 = itemManager.playerOwned[(int)eeItemType.TwoTwoThree].quantity;
            data.itemCatNip = itemManager.playerOwned[(int)eeItemType.CatNip].quantity;

            data.itemBodyArmor = itemManager.playerOwned[(int)eeItemType.BodyArmor].quantity;

            // A cat's conversation progress is the current page index of its entry in
            // otherCatsArray.
            data.talkStateBuster = otherCatsManager.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex;
            data.talkStateClover = otherCatsManager.otherCatsArray[(int)eeOtherCatNames.Clover].pageIndex;
            data.talkStateEmo = otherCatsManager.otherCatsArray[(int)eeOtherCatNames.Emo].pageIndex;
            data.talkStateLeo = otherCatsManager.otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex;
            data.talkStateSprinkles = otherCatsManager.otherCatsArray[(int)eeOtherCatNames.Sprinkles].pageIndex;

            data.questStateMain = QuestManagerStatic.questStateMain;

            data.armorEquipped = ItemManagerStatic.armorEquipped;

            data.timesPlayerCanLevelUp = GameManager.timesPlayerCanLevelUp;

            // The container name is "MCVZ" plus the slot number, e.g. slot 1 writes to "MCVZ1";
            // the zombie and stash flags for the same slot go to "MCVZ21".
            IAsyncResult result = device.BeginOpenContainer("MCVZ"+GameManager.currentSaveSlot.ToString(), null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (container.FileExists(filename))
                // delete it so that we can create one fresh
                container.DeleteFile(filename);

            // Create the file
            Stream stream = container.CreateFile(filename);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Writes the shared bool array of zombie and stash flags to the slot's second container,
        /// "MCVZ2" plus the slot number.
        /// </summary>
        private void DoSaveGameZ(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer("MCVZ2" + GameManager.currentSaveSlot.ToString(), null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (container.FileExists(filename))
                // delete it so that we can create one fresh
                container.DeleteFile(filename);

            // Create the file
            Stream stream = container.CreateFile(filename);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(bool[]));
            // The whole array is serialized as it stands, so its length in the file is whatever
            // DataStatic held at save time.
            serializer.Serialize(stream, DataStatic.zombiesAliveANDStash);

            // Close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Writes the same zombie and stash array as DoSaveGameZ, but to the fixed container
        /// "MCVZ2" with no slot number.
        /// </summary>
        private void DoSaveGameINTS(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer("MCVZ2", null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (container.FileExists(filename))
                // delete it so that we can create one fresh
                container.DeleteFile(filename);

            // Create the file
            Stream stream = container.CreateFile(filename);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(bool[]));

            

            serializer.Serialize(stream, DataStatic.zombiesAliveANDStash);

            // Close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Reads the slot list; when no file exists yet it writes one from the current DataStatic
        /// values instead, so the first run creates the file.
        /// </summary>
        private void DoLoadGameMaster(StorageDevice device)
        {
            // open a storage container
            IAsyncResult result = device.BeginOpenContainer("MCVZM", null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (!container.FileExists(filename))
            {
                // Dispose the container because we are not using it
                container.Dispose();

                // The container was disposed above, and DoSaveGameMaster opens it again for
                // writing.
                DoSaveGameMaster(device);

                GameManager.saveGameNow = false;
                GameManager.loadGameNow = false;

                return;
            }

            // Open the file
            Stream stream = container.OpenFile(filename, FileMode.Open);

            // Read the data from the file
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameDataMaster));

            SaveGameDataMaster data;
            try { data = (SaveGameDataMaster)serializer.Deserialize(stream); }
            catch
            {
                // A corrupt or unreadable file still closes the file and the container before the
                // error reaches Update.
                stream.Close();
                container.Dispose();
                throw;
            }

            // Values are applied only after a successful parse, so a corrupt file leaves
            // DataStatic unchanged before the error reaches Update.
            DataStatic.slotUsed[0] = data.slot1Used;
            DataStatic.slotUsed[1] = data.slot2Used;
            DataStatic.slotUsed[2] = data.slot3Used;

            DataStatic.saveStamp[0] = data.timeStamp1;
            DataStatic.saveStamp[1] = data.timeStamp2;
            DataStatic.saveStamp[2] = data.timeStamp3;

            // close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            // The flags are cleared here, but the next step in GetDevice runs anyway, since the
            // calls there are made in sequence without rechecking.
            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Reads the current slot's main file into DataStatic and a few other statics; LoadLevel in
        /// Update later reads from those, e.g. the level-up count.
        /// </summary>
        private void DoLoadGame(StorageDevice device)
        {
            // open a storage container
            IAsyncResult result = device.BeginOpenContainer("MCVZ"+GameManager.currentSaveSlot.ToString(), null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (!container.FileExists(filename))
            {
                // Dispose the container because we are not using it
                container.Dispose();

                // A slot with no file yet is filled from the current game state rather than
                // loaded, so a new slot starts out holding the live values.
                DoSaveGame(device);

                GameManager.saveGameNow = false;
                GameManager.loadGameNow = false;

                return;
            }

            // Open the file
            Stream stream = container.OpenFile(filename, FileMode.Open);

            // Read the data from the file
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));

            SaveGameData data;
            try { data = (SaveGameData)serializer.Deserialize(stream); }
            catch
            {
                // A corrupt or unreadable file still closes the file and the container before the
                // error reaches Update.
                stream.Close();
                container.Dispose();
                throw;
            }

            // showOpening is saved from and restored to the same flag, so the opening either shows
            // or stays hidden as it did at save time.
            GameManager.showOpening = data.openingHasBeenShown;
            GameManager.saveFromLevel = data.saveFromLevel;
            // The scroll offset is applied to the level straight away, not staged in DataStatic.
            LevelGridStatic.globalOffset = data.globalOffset;

            DataStatic.playerHealthAtSave = data.healthAtSave;

            // These fixed talkStates indices must stay aligned with how the conversation code
            // reads DataStatic.talkStates.
            DataStatic.talkStates[1] = data.talkStateBuster;
            DataStatic.talkStates[2] = data.talkStateClover;
            DataStatic.talkStates[4] = data.talkStateEmo;
            DataStatic.talkStates[5] = data.talkStateLeo;
            DataStatic.talkStates[9] = data.talkStateSprinkles;

            DataStatic.questStateMain = data.questStateMain;

            // The gun choice is staged in DataStatic; LoadLevel then calls
            // gunManager.UpdateGunLoadLevel.
            DataStatic.currentlyEquipedGun = data.currentEquppedGun;
            DataStatic.gunIsEquipped = data.gunIsEquipped;

            DataStatic.baneSpitterCurrent = data.baneSptterCurrent;

            DataStatic.playerEXP = data.Stat_EXP;

            DataStatic.timesPlayerCanLevelUp = data.timesPlayerCanLevelUp;

            //gatos
            ItemManagerStatic.playerMoney = data.gatos;

            // Quantities go back to the eeItemType slots they were taken from in DoSaveGame.
            DataStatic.playerOwned[(int)eeItemType.AssaultRifle] = data.itemAssRif;
            DataStatic.playerOwned[(int)eeItemType.BlackMamba] = data.itemBlackM;
            DataStatic.playerOwned[(int)eeItemType.Buckshot] = data.itemBuck;
            DataStatic.playerOwned[(int)eeItemType.CombatShotgun] = data.itemComShot;
            DataStatic.playerOwned[(int)eeItemType.CompactPistol] = data.itemComPis;
            DataStatic.playerOwned[(int)eeItemType.FourFourMag] = data.itemFour4;
            DataStatic.playerOwned[(int)eeItemType.HuntingRifle] = data.itemHunRif;
            DataStatic.playerOwned[(int)eeItemType.MacDaddy] = data.itemMac;
            DataStatic.playerOwned[(int)eeItemType.NinemmAmmo] = data.itemNineNine;
            DataStatic.playerOwned[(int)eeItemType.Shotgun] = data.itemShot;
            DataStatic.playerOwned[(int)eeItemType.SpecOpsPistol] = data.itemSpecOp;
            DataStatic.playerOwned[(int)eeItemType.SuperMag] = data.itemSupMag;
            DataStatic.playerOwned[(int)eeItemType.ThreeFiveSeven] = data.itemThree57;
            DataStatic.playerOwned[(int)eeItemType.TunaCan] = data.itemTuna;
            DataStatic.playerOwned[(int)eeItemType.TwoTwoThree] = data.itemTwo23;
            DataStatic.playerOwned[(int)eeItemType.CatNip] = data.itemCatNip;
            DataStatic.playerOwned[(int)eeItemType.BodyArmor] = data.itemBodyArmor;

            // Armor and the twenty perk flags are staged in DataStatic; LoadLevel applies the
            // perks only when resuming a saved level.
            DataStatic.armorEquipped = data.armorEquipped;

            //perks
            DataStatic.perkLearned[0] = data.perk00;
            DataStatic.perkLearned[1] = data.perk01;
            DataStatic.perkLearned[2] = data.perk02;
            DataStatic.perkLearned[3] = data.perk03;
            DataStatic.perkLearned[4] = data.perk04;

            DataStatic.perkLearned[5] = data.perk05;
            DataStatic.perkLearned[6] = data.perk06;
            DataStatic.perkLearned[7] = data.perk07;
            DataStatic.perkLearned[8] = data.perk08;
            DataStatic.perkLearned[9] = data.perk09;

            DataStatic.perkLearned[10] = data.perk10;
            DataStatic.perkLearned[11] = data.perk11;
            DataStatic.perkLearned[12] = data.perk12;
            DataStatic.perkLearned[13] = data.perk13;
            DataStatic.perkLearned[14] = data.perk14;

            DataStatic.perkLearned[15] = data.perk15;
            DataStatic.perkLearned[16] = data.perk16;
            DataStatic.perkLearned[17] = data.perk17;
            DataStatic.perkLearned[18] = data.perk18;
            DataStatic.perkLearned[19] = data.perk19;

            // close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Reads the slot's zombie and stash flags; with no file yet it writes the current array
        /// instead.
        /// </summary>
        private void DoLoadGameZ(StorageDevice device)
        {
            // open a storage container
            IAsyncResult result = device.BeginOpenContainer("MCVZ2" + GameManager.currentSaveSlot.ToString(), null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (!container.FileExists(filename))
            {
                // Dispose the container because we are not using it
                container.Dispose();

                // Writing here also clears both request flags, the same as the lines after it.
                DoSaveGameZ(device);

                GameManager.saveGameNow = false;
                GameManager.loadGameNow = false;

                return;
            }

            // Open the file
            Stream stream = container.OpenFile(filename, FileMode.Open);

            // Read the data from the file
            XmlSerializer serializer = new XmlSerializer(typeof(bool[]));

            bool[] zms;

            try { zms = (bool[])serializer.Deserialize(stream); }
            catch
            {
                // A corrupt or unreadable file still closes the file and the container before the
                // error reaches Update.
                stream.Close();
                container.Dispose();
                throw;
            }

            // The array from the file replaces DataStatic's array as a whole, so its length comes
            // from the file rather than from the old array.
            DataStatic.zombiesAliveANDStash = zms;

            // close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Reads the zombie and stash array from the fixed "MCVZ2" container with no slot number,
        /// the same one DoSaveGameINTS writes.
        /// </summary>
        private void DoLoadGameINTS(StorageDevice device)
        {
            // open a storage container
            IAsyncResult result = device.BeginOpenContainer("MCVZ2", null, null);

            // wait for the WaitHandle to become signaled
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists
            if (!container.FileExists(filename))
            {
                // Dispose the container because we are not using it
                container.Dispose();

                DoSaveGame(device);

                GameManager.saveGameNow = false;
                GameManager.loadGameNow = false;

                return;
            }

            // Open the file
            Stream stream = container.OpenFile(filename, FileMode.Open);

            // Read the data from the file
            XmlSerializer serializer = new XmlSerializer(typeof(bool[]));

            bool[] zms = (bool[])serializer.Deserialize(stream);

            DataStatic.zombiesAliveANDStash = zms;

            // close the file
            stream.Close();

            // Dispose the container
            container.Dispose();

            GameManager.saveGameNow = false;
            GameManager.loadGameNow = false;
        }

        /// <summary>
        /// Makes sure an empty savegame.sav exists in the "MCVZ" container, creating it only when
        /// absent.
        /// </summary>
        static void DoCreate(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer("MCVZ", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            // Check to see whether the save exists.
            if (!container.FileExists(filename))
            {
                // Create the file.
                Stream stream = container.CreateFile(filename);
                stream.Close();
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Opens demobinary.sav in the "CaldeVio" container and closes it again; OpenFile with
        /// FileMode.Open fails when the file does not exist.
        /// </summary>
        static void DoOpen(StorageDevice device)
        {
            IAsyncResult result =
                device.BeginOpenContainer("CaldeVio", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "demobinary.sav";

            // Open the file.
            Stream stream =
              container.OpenFile(filename, FileMode.Open);

            // Close the file.
            stream.Close();

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Acts only when the source file exists and the copy name is free, so an existing copy
        /// file is never replaced.
        /// </summary>
        static void DoCopy(StorageDevice device)
        {
            IAsyncResult result =
                device.BeginOpenContainer("CaldeVio", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "demobinary.sav";
            string copyfile = "copybinary.sav";

            // Check to see whether the save exists.
            if ((container.FileExists(filename))
                && (!container.FileExists(copyfile)))
            {
                // Open the file.
                Stream stream = container.OpenFile(filename, FileMode.Open);

                // Create a second file.
                Stream copystream = container.CreateFile(copyfile);

                // Close the files.
                stream.Close();
                copystream.Close();
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Acts only when the source exists and the new name is free; the source is deleted after
        /// both streams are closed.
        /// </summary>
        static void DoRename(StorageDevice device)
        {
            IAsyncResult result =
                device.BeginOpenContainer("CaldeVio", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "demobinary.sav";
            string newfilename = "renamebinary.sav";

            // Check to see whether the save exists.
            if ((container.FileExists(filename))
                && (!container.FileExists(newfilename)))
            {
                // Open the file.
                Stream stream = container.OpenFile(filename, FileMode.Open);

                // Create the second file.
                Stream newstream = container.CreateFile(newfilename);

                stream.Close();
                newstream.Close();

                container.DeleteFile(filename);
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Writes every file name in the "CaldeVio" container to the console, one per line.
        /// </summary>
        static void DoEnumerate(StorageDevice device)
        {
            IAsyncResult result =
            device.BeginOpenContainer("CaldeVio", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // Get the file names.
            string[] filenames = container.GetFileNames();

            // Print the file names.
            foreach (string file in filenames)
                System.Console.WriteLine(file);

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Deletes demobinary.sav from the "CaldeVio" container when it exists; otherwise the
        /// container is just opened and disposed.
        /// </summary>
        static void DoDelete(StorageDevice device)
        {
            IAsyncResult result =
                device.BeginOpenContainer("CaldeVio", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "demobinary.sav";

            // Check to see whether the save exists.
            if (container.FileExists(filename))
            {
                // Delete the file.
                container.DeleteFile(filename);
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }

        /// <summary>
        /// Opens ship.dds from the title's own read-only storage and writes its length to the
        /// console; a missing file is ignored, while other errors still propagate.
        /// </summary>
        static void DoOpenFile()
        {
            try
            {
                // Open a storage container.
                Stream stream = TitleContainer.OpenStream("ship.dds");

                StreamReader reader = new StreamReader(stream);
                // Length is read before the stream is closed, since a closed stream no longer
                // reports it.
                System.Console.WriteLine("File Size: " + stream.Length);

                // Close the file.
                stream.Close();
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Runs at the end of every Update and applies at most one song change per frame, based on
        /// flags set anywhere in the game.
        /// </summary>
        public void PlaySongs()
        {
            if (SoundManager.playSongNow)
            {
                MediaPlayer.Play(SoundManager.songs[SoundManager.song2Play]);
                // Each song has its own volume in SoundManager.volumes, indexed like the songs
                // array, and it is applied as the song starts.
                MediaPlayer.Volume = SoundManager.volumes[SoundManager.song2Play];
                MediaPlayer.IsRepeating = true;

                // The request is cleared so the song starts once; repeat mode then loops it until
                // another song or a stop is requested.
                SoundManager.playSongNow = false;
            }

            // The stop check comes after the play check, so when both are requested in one frame
            // the new song starts and is stopped again at once.
            if (SoundManager.stopSongNow)
            {
                MediaPlayer.Stop();
                SoundManager.stopSongNow = false;
            }
        }

        /// <summary>
        /// Plays every queued sound id with a per-sound volume and pitch, throttles repeats of some
        /// sounds by frame count, and empties the queue each frame.
        /// </summary>
        public void PlaySounds()
        {
            // Each counter gains one per frame and is reset to 0 only when its sound actually
            // plays, so it measures frames since that sound was last heard.
            SoundManager.sinceLastHit++;
            SoundManager.sinceLastMove++;
            SoundManager.sinceLastMana2Low++;

            // i tracks the position of the foreach, so the current entry can be rewritten and
            // cleared through the index.
            int i = 0;

            foreach (int sound in SoundManager.soundsToPlay)
            {
                // An entry of 0 is an empty slot and is skipped; handled entries are set to
                // eeSounds.none at the end.
                if (SoundManager.soundsToPlay[i] != 0)
                {
                    // mod1 is the volume and mod2 the pitch passed to SoundEffect.Play; the
                    // default is 0.4 of the global sound factor at normal pitch, e.g. a factor of
                    // 1 gives volume 0.4.
                    float mod1 = 0.4f * SoundManager.globalSoundMod;
                    float mod2 = 0;

                    // The menu move sound plays at full global volume and half an octave lower,
                    // pitch -0.5.
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.UD)
                    {
                        mod1 = 1 * SoundManager.globalSoundMod;
                        mod2 = -0.5f;
                    }

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.playerHit) mod1 = 0.125f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.upgradedYay) mod1 = 0.15f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.gemCollected) mod1 = 0.4f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.shot) mod1 = 0.155f * SoundManager.globalSoundMod;
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.shot3) mod1 = 0.135f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.scattershot) mod1 = 0.2f * SoundManager.globalSoundMod;
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.reload) mod1 = 0.185f * SoundManager.globalSoundMod;
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.shop) mod1 = 0.25f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.swapguns) mod1 = 0.125f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.footSteps1) mod1 = 0.09f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.acidHit) mod1 = 0.2f * SoundManager.globalSoundMod;
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.catPur) mod1 = 0.5f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.zombieG1) mod1 = 0.175f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.zombieG2) mod1 = 0.175f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.zombieG3) mod1 = 0.175f * SoundManager.globalSoundMod;

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.shot2)
                    {
                        mod2 = -0.5f;
                        mod1 = 0.535f * SoundManager.globalSoundMod;
                    }

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.mana2Low)
                    {
                        mod1 = 0.225f * SoundManager.globalSoundMod;
                    }

                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.enemyDied)
                    {
                        mod1 = 0.25f * SoundManager.globalSoundMod;
                    }

                    // A throttled sound is not delayed but dropped, since its slot is cleared
                    // below whether or not it played.
                    bool canPlayThis = true;

                    // Enemy hits play at most once every 60 frames; e.g. hits queued on frames 0,
                    // 10 and 70 make sounds on frames 0 and 70 only.
                    if (SoundManager.sinceLastHit < 60 && SoundManager.soundsToPlay[i] == (int)eeSounds.enemyHit)
                    {
                        canPlayThis = false;
                    }

                    // Footsteps are limited to one every 25 frames, so a step queued every frame
                    // while walking is heard on every 25th frame.
                    if (SoundManager.sinceLastMove < 25 && SoundManager.soundsToPlay[i] == (int)eeSounds.footSteps1)
                    {
                        canPlayThis = false;
                    }

                    if (SoundManager.sinceLastMana2Low < 34 && SoundManager.soundsToPlay[i] == (int)eeSounds.mana2Low)
                    {
                        canPlayThis = false;
                    }

                    SoundManager.sinceLastSwap++;

                    if (SoundManager.sinceLastSwap > 30) SoundManager.sinceLastSwap = 0;

                    // About half of player hits play 0.1 higher in pitch, since ran.Next(0, 2)
                    // returns 0 or 1.
                    if (SoundManager.soundsToPlay[i] == (int)eeSounds.playerHit)
                    {
                        int rand = ran.Next(0, 2);
                        mod2 = 0;

                        if (rand == 0)
                        {
                        }
                        if (rand == 1 || rand == 2)
                        {
                            mod2 = 0.1f;
                        }
                        if (rand == 2)
                        {
                            mod2 = 0.2f;
                        }
                    }

                    // The throttle counter of a sound is reset only here, when it is actually
                    // played.
                    if (canPlayThis)
                    {
                        if (SoundManager.soundsToPlay[i] == (int)eeSounds.mana2Low)
                        {
                            SoundManager.sinceLastMana2Low = 0;
                        }

                        // The enemyHit id restarts its timer and, on about half of hits, is
                        // replaced by enemyHit2 before the lookup below plays it.
                        if (SoundManager.soundsToPlay[i] == (int)eeSounds.enemyHit)
                        {
                            SoundManager.sinceLastHit = 0;
                            int rand = ran.Next(0, 2);
                            if (rand == 0) SoundManager.soundsToPlay[i] = (int)eeSounds.enemyHit;
                            if (rand == 1) SoundManager.soundsToPlay[i] = (int)eeSounds.enemyHit2;
                            if (rand == 2) SoundManager.soundsToPlay[i] = (int)eeSounds.enemyHit2;
                        }

                        // A footstep that plays restarts its 25-frame gap, and about half of steps
                        // are lowered in pitch by 0.15.
                        if (SoundManager.soundsToPlay[i] == (int)eeSounds.footSteps1)
                        {
                            SoundManager.sinceLastMove = 0;

                            int rand = ran.Next(0, 2);

                            if (rand == 0)
                            {
                            }
                            if (rand == 1 || rand == 2)
                            {
                                mod2 = -0.15f;
                            }
                            if (rand == 2)
                            {
                                mod2 = -0.25f;
                            }
                        }

                        if (SoundManager.soundsToPlay[i] == (int)eeSounds.shot3)
                        {
                            int rand = ran.Next(0, 2);

                            if (rand == 0) SoundManager.soundsToPlay[i] = (int)eeSounds.shot3;
                            if (rand == 1 || rand == 2)
                            {
                                mod2 = -0.15f;
                            }
                            if (rand == 2)
                            {
                                mod2 = -0.25f;
                            }
                        }

                        // The volume is clamped because SoundEffect.Play accepts no volume above
                        // 1; e.g. a global factor of 3 makes catPur 1.5, which is cut to 1.
                        if (mod1 > 1) mod1 = 1;

                        SoundManager.sounds[SoundManager.soundsToPlay[i]].Play(mod1, mod2, 0);
                    }

                    // Played or not, the slot is emptied so the same request is not handled again
                    // next frame.
                    SoundManager.soundsToPlay[i] = (int)eeSounds.none;
                }

                i++;
            }
        }

        #region Helpers
        /// <summary>
        /// Turns the raw pad states into InputManager flags: buttons fire once on the frame they go
        /// down, while the left stick repeats at a fixed delay when held; the float argument is the
        /// frame time in seconds.
        /// </summary>
        private void CaptureGamepadInput(float gameTime)
        {
            // A button counts only on the frame it changes from released to pressed, so holding it
            // does not repeat the flag.
            if (lastGamePadState.Buttons.A == ButtonState.Released && currentGamePadState.Buttons.A == ButtonState.Pressed)
            {
                inputManager.APressed = true;
            }
            // Back sets the same flag as B, so every cancel handled through BPressed also responds
            // to Back.
            if (lastGamePadState.Buttons.B == ButtonState.Released && currentGamePadState.Buttons.B == ButtonState.Pressed || lastGamePadState.Buttons.Back == ButtonState.Released && currentGamePadState.Buttons.Back == ButtonState.Pressed)
            {
                inputManager.BPressed = true;
            }
            if (lastGamePadState.Buttons.X == ButtonState.Released && currentGamePadState.Buttons.X == ButtonState.Pressed)
            {
                inputManager.XPressed = true;
            }
            if (lastGamePadState.Buttons.Y == ButtonState.Released && currentGamePadState.Buttons.Y == ButtonState.Pressed)
            {
                inputManager.YPressed = true;
            }

            if (lastGamePadState.Buttons.Start == ButtonState.Released && currentGamePadState.Buttons.Start == ButtonState.Pressed)
            {
                inputManager.startPressed = true;
            }

            // D-pad presses set both the plain and the B-suffixed flags, while the stick below
            // sets only the plain ones, so code that reads the B-suffixed flags responds to the
            // d-pad alone.
            if (lastGamePadState.DPad.Up == ButtonState.Released && currentGamePadState.DPad.Up == ButtonState.Pressed)
            {
                inputManager.upPressed = true;
                inputManager.upPressedB = true;
            }
            if (lastGamePadState.DPad.Right == ButtonState.Released && currentGamePadState.DPad.Right == ButtonState.Pressed)
            {
                inputManager.rightPressed = true;
                inputManager.rightPressedB = true;
            }
            if (lastGamePadState.DPad.Down == ButtonState.Released && currentGamePadState.DPad.Down == ButtonState.Pressed)
            {
                inputManager.downPressed = true;
                inputManager.downPressedB = true;
            }
            if (lastGamePadState.DPad.Left == ButtonState.Released && currentGamePadState.DPad.Left == ButtonState.Pressed)
            {
                inputManager.leftPressed = true;
                inputManager.leftPressedB = true;
            }

            // The per-direction stick timers advance by the frame time before they are compared
            // below.
            inputManager.UpdateLeftStickLastMoved(gameTime);

            // Pushing past the dead zone fires once the direction's timer passes the delay, and
            // resetting the timer to 0 makes a held stick repeat at that interval, like menu key
            // repeat.
            if (currentGamePadState.ThumbSticks.Left.Y > inputManager.leftStickDeadZone &&
                inputManager.CompareLeftStickDelay(inputManager.leftStickUpLastMoved))
            {
                inputManager.upPressed = true;
                inputManager.leftStickUpLastMoved = 0f;
            }

            if (currentGamePadState.ThumbSticks.Left.Y < -inputManager.leftStickDeadZone &&
                inputManager.CompareLeftStickDelay(inputManager.leftStickDownLastMoved))
            {
                inputManager.downPressed = true;
                inputManager.leftStickDownLastMoved = 0f;
            }

            if (currentGamePadState.ThumbSticks.Left.X > inputManager.leftStickDeadZone &&
                inputManager.CompareLeftStickDelay(inputManager.leftStickRightLastMoved))
            {
                inputManager.rightPressed = true;
                inputManager.leftStickRightLastMoved = 0f;
            }

            if (currentGamePadState.ThumbSticks.Left.X < -inputManager.leftStickDeadZone &&
                inputManager.CompareLeftStickDelay(inputManager.leftStickLeftLastMoved))
            {
                inputManager.leftPressed = true;
                inputManager.leftStickLeftLastMoved = 0f;
            }

            // Triggers are level flags, not edges: they read as down on every frame they are
            // pulled past 0.05.
            if (currentGamePadState.Triggers.Right > 0.05) inputManager.RTDown = true;
            if (currentGamePadState.Triggers.Left > 0.05) inputManager.LTDown = true;

            if (lastGamePadState.Buttons.RightShoulder == ButtonState.Released && currentGamePadState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                inputManager.RBPressed = true;
            }

            if (lastGamePadState.Buttons.LeftShoulder == ButtonState.Released && currentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                inputManager.LBPressed = true;
            }

            // Stick vectors are stored only above a length of 0.05, so after release the last
            // direction stays in rsCAP and lsCAP instead of dropping to zero.
            if (currentGamePadState.ThumbSticks.Right.Length() > 0.05f)
            {
                inputManager.rsCAP = currentGamePadState.ThumbSticks.Right;
            }

            if (currentGamePadState.ThumbSticks.Left.Length() > 0.05f)
            {
                inputManager.lsCAP = currentGamePadState.ThumbSticks.Left;
            }
        }

        #endregion
    }
}
