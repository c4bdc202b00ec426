/*
 * Runs the non-player cats. SetCatStats gives each of the eleven cats its look, position and
 * trader flag by index. OtherCatsManager spawns the cats, turns them to face the player, tracks
 * which one is close enough to talk to, and lets hostile cats shoot. Update is driven by game
 * state: on LoadLevel it respawns the cats and reads the saved talk pages to make Leo or Buster
 * hostile or dead, and on LevelActive it runs LevelActiveUpdate. The player's world position is
 * always LevelGridStatic.globalOffset minus screenOffset, and one bullet pool, shot timer and
 * muzzle flash serve every hostile cat.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    public static class OtherCatsStatic
    {
        /// <summary>
        /// Copied from catYouTalkTo whenever a cat is in talking range. It is never cleared, so it
        /// keeps the last such index after the player walks away.
        /// </summary>
        public static int catYouTalkingTo = 0;
        /// <summary>
        /// Indexed by cat id, the same index used for otherCatsArray. Buster is 1 and Leo is 5,
        /// which matches the hostleCatID values that Update sets.
        /// </summary>
        public static string[] catNames = { "Merchant Amy", "Buster", "Clover", "Crapper", "Emo", "Leo", "Merchant Nora", "Trader Oliver", "Merchant Pooper", "Sprinkles", "Merchant Taffy" };
        /// <summary>
        /// Resets HP to the maximum, then applies the block whose id matches. Fields a block
        /// doesn't set, such as isTrader for non-traders or hasGlasses outside id 2, keep whatever
        /// the object already held.
        /// </summary>
        public static void SetCatStats(OtherCats o, int id)
        {
            o.HPCURRENT = o.HPMAX;
            if (id == 0)
            {
                o.catID = id;
                o.color = Color.Lerp(Color.Honeydew, Color.GreenYellow, 0.25f);
                o.hasPatchR = false;
                o.cPatchR = Color.White;
                o.hasPatchL = false;
                o.cPatchL = Color.White;
                o.quest2Offer = 0;
                o.faceColor = Color.White;
                o.noseColor = Color.White;
                o.location = new Vector2(-15900, -65300);
                o.isTrader = true;
            }

            if (id == 1)
            {
                o.catID = id;
                o.color = Color.Lerp(Color.Chocolate, Color.White, 0.5f);
                o.hasPatchR = false;
                o.cPatchR = Color.White;
                o.hasPatchL = false;
                o.cPatchL = Color.White;
                o.quest2Offer = 0;
                o.faceColor = Color.YellowGreen;
                o.noseColor = Color.White;
                o.location = new Vector2(-18100, -66800);
            }

            if (id == 2)
            {
                o.catID = id;
                o.color = Color.BurlyWood;
                o.hasPatchR = true;
                o.cPatchR = Color.SaddleBrown;
                o.hasPatchL = true;
                o.cPatchL = Color.SaddleBrown;
                o.quest2Offer = 0;
                o.faceColor = Color.LightGreen;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-17350, -75500);
                o.hasGlasses = true;
            }

            // No block handles id 3, so on a fresh object cat 3 keeps white colors, location (0,
            // 0) and catID 0.
            if (id == 4)
            {
                o.catID = id;
                o.color = Color.Gray;
                o.hasPatchR = true;
                o.cPatchR = Color.WhiteSmoke;
                o.hasPatchL = true;
                o.cPatchL = Color.WhiteSmoke;
                o.quest2Offer = 0;
                o.faceColor = Color.Yellow;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-18800, -64700);
            }

            if (id == 5)
            {
                o.catID = id;
                o.color = Color.Orange;
                o.hasPatchR = true;
                o.cPatchR = Color.Lerp(Color.White, Color.Black, 0.9f);
                o.hasPatchL = false;
                o.cPatchL = Color.SaddleBrown;
                o.quest2Offer = 0;
                o.faceColor = Color.Yellow;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-44000, -59400);
            }

            if (id == 6)
            {
                o.catID = id; 
                o.color = Color.PowderBlue;
                o.hasPatchR = false;
                o.cPatchR = Color.Brown;
                o.hasPatchL = true;
                o.cPatchL = Color.DarkGray;
                o.quest2Offer = 0;
                o.faceColor = Color.White;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-42300, -57500);
                o.isTrader = true;
            }

            if (id == 7)
            {
                o.catID = id;
                o.color = Color.Lerp(Color.LightGreen, Color.White, 0.25f);
                o.hasPatchR = false;
                o.cPatchR = Color.LightGreen;
                o.hasPatchL = false;
                o.cPatchL = Color.White;
                o.quest2Offer = 0;
                o.faceColor = Color.LightGreen;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-34200, -69800);
                o.isTrader = true;
            }

            if (id == 8)
            {
                o.catID = id;
                o.color = Color.Peru;
                o.hasPatchR = false;
                o.cPatchR = Color.Plum;
                o.hasPatchL = false;
                o.cPatchL = Color.Plum;
                o.quest2Offer = 0;
                o.faceColor = Color.LightGreen;
                o.noseColor = Color.White;
                o.location = new Vector2(-28400, -49600);
                o.isTrader = true;
            }

            if (id == 9)
            {
                o.catID = id;
                o.color = Color.Azure;
                o.hasPatchR = false;
                o.cPatchR = Color.Plum;
                o.hasPatchL = false;
                o.cPatchL = Color.LightSteelBlue;
                o.quest2Offer = 0;
                o.faceColor = Color.White;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-21300, -73200);
            }

            if (id == 10)
            {
                o.catID = id;
                o.color = Color.Pink;
                o.hasPatchR = false;
                o.cPatchR = Color.Plum;
                o.hasPatchL = false;
                o.cPatchL = Color.White;
                o.quest2Offer = 0;
                o.faceColor = Color.White;
                o.noseColor = Color.LightBlue;
                o.location = new Vector2(-18000, -75300);
                o.isTrader = true;
            }
        }
    }

    public class OtherCatsManager
    {
        /// <summary>
        /// Field initializers run before this body, so otherCatsArray already has 11 null slots.
        /// The loop fills each slot by index, which a foreach over an array allows; without this,
        /// every later loop would meet null cats.
        /// </summary>
        public OtherCatsManager()
        {
            int barn = 0;
            foreach (OtherCats c in otherCatsArray)
            {
                otherCatsArray[barn] = new OtherCats();
                barn++;
            }
        }

        public Texture2D[] catTextures = new Texture2D[16];
        public OtherCats[] otherCatsArray = new OtherCats[11];

        public bool closeToCat = false;
        public bool aboveCat = false;
        public int catYouTalkTo = 0;
        public bool talkingToCatNow = false;

        public bool canTrade = false;
        //buster
        public int lastShot = 0;
        public bool shotFired = false;
        /// <summary>
        /// Ten bullet slots shared by all hostile cats. The parallel arrays hold, per slot, whether
        /// the bullet is flying, its position, direction, frames flown and sprite rotation.
        /// </summary>
        public bool[] bulletAlive = new bool[10];
        public Vector2[] bulletLoc = new Vector2[10];
        public Vector2[] bulletDirection = new Vector2[10];
        public int[] bulletFlightTime = new int[10];
        public float bulletSpeed = 20;
        public float range = 5000;
        /// <summary>
        /// lastShot must exceed 50 before a shot, so with one hostile cat shots come at most every
        /// 51 frames.
        /// </summary>
        public float fireRate = 50;
        public Vector2 flashOffset = Vector2.Zero;
        public LevelGridCollision LGC = new LevelGridCollision(1, 1, 1);
        public int currentBullet = 0;
        public Vector2 barrelLength = Vector2.Zero;
        public float[] bulletRotation = new float[10];
        public int flashC = 10;
        public int flashL = 2;
        public int hostleCatID = 5;
        /// <summary>
        /// Fires only when lastShot exceeds fireRate and the cat is within 2000 units of the
        /// player. A shot plays both sounds, restarts the flash and launches the current slot from
        /// 50 units in front of the cat.
        /// </summary>
        public void TiggerPulled(OtherCats o)
        {
            // Counts calls since the last shot. A shot sets it to 0, and DrawBullets shows the
            // flash while it is below flashL, so the flash appears at 0 and 1 and hides at 2.
            flashC++;
            if (lastShot > fireRate && CenterDistance.DistanceV2(o.location, LevelGridStatic.globalOffset - LevelGridStatic.screenOffset) < 2000)
            {
                SoundManager.AddSound((int)eeSounds.shot);//shot1
                SoundManager.AddSound((int)eeSounds.shot2);//shot2

                // The flash shows only for a shot fired.
                flashC = 0;
                shotFired = true;
                bulletAlive[currentBullet] = true;
                bulletFlightTime[currentBullet] = 0;
                // (sin(-r), cos(r)) is a unit vector that points along +Y at rotation 0. The same
                // expression places the spawn point and the flash in DrawBullets.
                bulletDirection[currentBullet] = new Vector2((float)Math.Sin(-o.rotation), (float)Math.Cos(o.rotation));
                bulletLoc[currentBullet] = o.location + new Vector2((float)Math.Sin(-o.rotation), (float)Math.Cos(o.rotation)) * 50;
                bulletRotation[currentBullet] = o.rotation;
                currentBullet++;
                // Wraps one short of the array length, so with 10 slots currentBullet runs from 0
                // to 8 and then back to 0.
                if (currentBullet >= (bulletAlive.GetLength(0) - 1)) currentBullet = 0;
                lastShot = 0;
            }
        }

        /// <summary>
        /// Moves each live bullet by bulletSpeed along its direction and retires it on a wall hit
        /// or once it is past range, with a hit effect at its screen position either way. It also
        /// advances lastShot, which is what paces fireRate.
        /// </summary>
        public void UpdateBullets(LevelGrid levelGrid, SpriteEffectCustomManager SECM)
        {
            // The check runs before the increment, so shotFired stays true for three calls after a
            // shot, while lastShot reads 0, 1 and 2.
            if (lastShot > 2) shotFired = false;
            lastShot++;
            int barn = 0;
            foreach (bool b in bulletAlive)
            {
                if (bulletAlive[barn])
                {
                    bulletLoc[barn] += bulletDirection[barn] * bulletSpeed;
                    bulletFlightTime[barn]++;
                    if (LGC.CheckIfCol(-bulletLoc[barn], levelGrid))
                    {
                        SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[barn]), 2);
                        bulletAlive[barn] = false;
                    }
                    // range is a distance: frames flown times bulletSpeed. For example, 5000 units
                    // at 20 units per frame is 250 frames.
                    if (bulletFlightTime[barn] * bulletSpeed > range)
                    {
                        SECM.ShotHit(DrawHelpers.ConvertToScreenPos(bulletLoc[barn]), 2);
                        bulletAlive[barn] = false;
                    }
                }
                barn++;
            }
        }
        private float tailRot = 0;
        /// <summary>
        /// Picks its work from GameManager.currentGameState; in any other state it changes nothing.
        /// </summary>
        public void Update(Player player, LevelGrid levelGrid, SpriteEffectCustomManager SECM)
        {
            // Runs on every frame spent in LoadLevel. SpawnCats rebuilds the stats and talk pages,
            // then Leo and Buster are reset to friendly and alive before their pages are read.
            // Page 100 sets them hostile and page 200 sets them dead, so no earlier hostility or
            // death carries over.
            if (GameManager.currentGameState == (int)eeGameStates.LoadLevel)
            {
                SpawnCats();
                otherCatsArray[(int)eeOtherCatNames.Leo].isHostle = false;
                otherCatsArray[(int)eeOtherCatNames.Buster].isHostle = false;
                otherCatsArray[(int)eeOtherCatNames.Leo].isAlive = true;
                otherCatsArray[(int)eeOtherCatNames.Buster].isAlive = true;
                //leo
                if (otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 100)
                {
                    otherCatsArray[(int)eeOtherCatNames.Leo].isHostle = true;
                    hostleCatID = 5;
                }
                if (otherCatsArray[(int)eeOtherCatNames.Leo].pageIndex == 200)
                {
                    otherCatsArray[(int)eeOtherCatNames.Leo].isAlive = false;
                }
                if (otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 200)
                {
                    otherCatsArray[(int)eeOtherCatNames.Buster].isAlive = false;
                }
                // Checked after Leo, so if both pages read 100, hostleCatID ends at 1.
                if (otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex == 100)
                {
                    otherCatsArray[(int)eeOtherCatNames.Buster].isHostle = true;
                    hostleCatID = 1;
                }
            }
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {

                LevelActiveUpdate(player, levelGrid, SECM);
                //quest 1
                if (QuestManagerStatic.questStateMain == 7 || QuestManagerStatic.questStateMain == 9)
                {
                    // While the main quest state is 7 or 9, Buster is pinned to killBusterLoc on
                    // every active frame, overriding his spawn position.
                    otherCatsArray[(int)eeOtherCatNames.Buster].location = QuestManagerStatic.killBusterLoc;
                }
            }
         
        }

        /// <summary>
        /// Turns every cat, alive or not, toward the player, flags whether any cat is within 110
        /// units, and runs shooting for hostile cats. closeToCat and aboveCat are cleared first, so
        /// they reflect this frame only.
        /// </summary>
        public void LevelActiveUpdate(Player player, LevelGrid levelGrid, SpriteEffectCustomManager SECM)
        {
            int barn = 0;
            closeToCat = false;
            aboveCat = false;
            foreach (OtherCats c in otherCatsArray)
            {
                OtherCats o = c;
               
                // Recomputed each frame, so any rotation set elsewhere is overwritten here.
                float angleTo = -MathHelper.PiOver2 + DirectionBetweenObjects.ReturnAngle(LevelGridStatic.globalOffset-LevelGridStatic.screenOffset, o.location);
                otherCatsArray[barn].rotation = angleTo;
                // When several cats are within 110 units, the one latest in the array becomes the
                // talk target.
                if (CenterDistance.DistanceV2(LevelGridStatic.globalOffset - LevelGridStatic.screenOffset, o.location) < 110)
                {
                    closeToCat = true;
                    catYouTalkTo = barn;
                    OtherCatsStatic.catYouTalkingTo = catYouTalkTo;
                    // Set when the player's Y exceeds the cat's; for example, the player at -65200
                    // and the cat at -65300 give 100.
                    if (CenterDistance.DiffYV2(LevelGridStatic.globalOffset - LevelGridStatic.screenOffset, o.location) > 0)
                    {
                        aboveCat = true;
                    }
                }
                // Runs once per hostile cat, so with two hostile cats the shared bullets move and
                // lastShot advances twice per frame.
                if (o.isHostle)
                {
                    TiggerPulled(o);
                    UpdateBullets(levelGrid, SECM);
                }
                barn++;
            }
        }

        //draw
        public void Draw(SpriteBatch sb)
        {
            // Draw order sets the layering: body layers (or hostile layers and bullets) first,
            // then patches, face, nose and glasses. Dead cats are skipped.
            int barn = 0;
            tailRot += 0.05f;
            foreach (OtherCats oC in otherCatsArray)
            {
                OtherCats o = oC;
                if (o.isAlive)
                {
                    if (!o.isHostle)
                    {
                        // Only catTextures[2] sways, by sin(tailRot)/20, which is at most 0.05
                        // radians either side of the facing.
                        DrawHelpers.DrawWithOffset(sb, catTextures[2], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation + (float)Math.Sin(tailRot) / 20, o.color);
                        DrawHelpers.DrawWithOffset(sb, catTextures[1], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.color);
                    }
                    if (o.isHostle)
                    {
                        DrawHelpers.DrawWithOffset(sb, catTextures[8], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.color);
                        DrawHelpers.DrawWithOffset(sb, catTextures[9], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.color);
                        DrawHelpers.DrawWithOffset(sb, catTextures[10], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.color);
                        DrawHelpers.DrawWithOffset(sb, catTextures[11], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, Color.White);
                        DrawBullets(sb, o);
                    }
                    if (o.hasPatchR) DrawHelpers.DrawWithOffset(sb, catTextures[4], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.cPatchR);//patchr
                    if (o.hasPatchL) DrawHelpers.DrawWithOffset(sb, catTextures[3], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.cPatchL);//patch l
                     DrawHelpers.DrawWithOffset(sb, catTextures[0], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.faceColor);
                     DrawHelpers.DrawWithOffset(sb, catTextures[6], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, o.noseColor);
                    
                    if (o.hasGlasses) DrawHelpers.DrawWithOffset(sb, catTextures[7], DrawHelpers.ConvertToScreenPos(o.location), Vector2.Zero, o.rotation, Color.White);
                    barn++;
                }

            }
        }

        public void DrawBullets(SpriteBatch sb, OtherCats o)
        {
            int barn = 0;
            // The flash sits 75 units ahead, past the 50-unit spawn point. Every live bullet in
            // the shared pool is drawn, whichever cat fired it.
            if (flashC < flashL) DrawHelpers.DrawWithOffset(sb, catTextures[13], DrawHelpers.ConvertToScreenPos(o.location + new Vector2((float)Math.Sin(-o.rotation) * 75, (float)Math.Cos(o.rotation) * 75)), Vector2.Zero, o.rotation, Color.White);
            foreach (Vector2 v in bulletLoc)
            {
                if (bulletAlive[barn]) DrawHelpers.DrawWithOffset(sb, catTextures[12], DrawHelpers.ConvertToScreenPos(bulletLoc[barn]), Vector2.Zero, bulletRotation[barn], Color.White);
                barn++;
            }
        }
        /// <summary>
        /// Draws living cats again at the offset position in one given color. It also advances
        /// tailRot, so a frame that calls both this and Draw sways twice as fast.
        /// </summary>
        public void DrawShadow(SpriteBatch sb, Color color, Vector2 offset)
        {
            int barn = 0;
            tailRot += 0.05f;
            foreach (OtherCats oC in otherCatsArray)
            {
                OtherCats o = oC;
                if (!o.isHostle && o.isAlive)
                {
                    DrawHelpers.DrawWithOffset(sb, catTextures[2], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation + (float)Math.Sin(tailRot) / 20, color);
                    DrawHelpers.DrawWithOffset(sb, catTextures[1], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation, color);
                }
                if (o.isHostle && o.isAlive)
                {
                    DrawHelpers.DrawWithOffset(sb, catTextures[9], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation, color);
                    DrawHelpers.DrawWithOffset(sb, catTextures[8], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation, color);
                    DrawHelpers.DrawWithOffset(sb, catTextures[1], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation, color);
                    DrawHelpers.DrawWithOffset(sb, catTextures[11], DrawHelpers.ConvertToScreenPos(o.location + offset), Vector2.Zero, o.rotation, color);
                }
                barn++;
            }
        }
        /// <summary>
        /// Gives each slot its index as its id through SetCatStats. pageIndex is set to 0, or to
        /// DataStatic.talkStates at the same index when GameManager.saveFromLevel is set.
        /// </summary>
        public void SpawnCats()
        {
            int barn = 0;
            foreach (OtherCats oC in otherCatsArray)
            {
                OtherCats o = oC;
                OtherCatsStatic.SetCatStats(o, barn);
                otherCatsArray[barn].pageIndex = 0;
                if (GameManager.saveFromLevel) otherCatsArray[barn].pageIndex = DataStatic.talkStates[barn];
                barn++;
            }
        }
    }
    public class OtherCats
    {
        public OtherCats()
        {

        }
        public bool isTrader = false;
        public bool isAlive = true;
        public int catID = 0;
        public Color color = Color.White;
        public Color cPatchR = Color.White;
        public Color cPatchL = Color.White;
        public Color faceColor = Color.White;
        public Color noseColor = Color.White;
        public bool hasPatchR = false;
        public bool hasPatchL = false;
        public bool hasGlasses = false;
        public Vector2 location = Vector2.Zero;
        public Vector2 forwardVector = Vector2.Zero;
        public float rotation = 0;
        public int quest2Offer = 0;
        public bool isHostle = false;
        /// <summary>
        /// One entry fewer than ItemManagerStatic.names, sized when each cat is created.
        /// </summary>
        public int[] itemsForSaleAmt = new int[ItemManagerStatic.names.Length-1];
        public int HPCURRENT = 5000;
        public int HPMAX = 5000;
        public int questState = 0;
        public int pageIndex = 0;

        }
}
