/*
 * Keeps a fixed pool of 1000 zombies for a level. It rebuilds the whole pool while the game is in
 * the LoadLevel state, and updates and draws it while the game is LevelActive. Update passes each
 * zombie a rotation and walk speed nudged by the sine of its array index, and it advances the
 * shared pulse that the draw methods use as their animation clock. Drawing runs shadows first,
 * then feet, then stacked body, blood, hair and effect sprites, so each later layer covers the
 * earlier ones. Crit zombies found while drawing are saved into small parallel buffers, which the
 * label loops then read to place "CRITICAL!!!" text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyCatVsZombies;

namespace MyCatVsZombies
{
    public class ZombieManager
    {


        /// <summary>
        /// Slots indexed by number in the draw methods. Slots 0, 2 and 4 are drawn for every
        /// visible zombie, 1, 3, 5, 6 and 7 are blood overlays, 8 to 12 are hair, 13 and 14 are the
        /// two feet, and 15 to 17 are drawn only for isNezratu zombies. Slots 18 and 19 are not
        /// read here.
        /// </summary>
        public Texture2D[] textures = new Texture2D[20];
        /// <summary>
        /// The loops here visit every slot, active or not. The slots stay null until SpawnZombies
        /// replaces each one with a fresh Zombie.
        /// </summary>
        public Zombie[] zombies = new Zombie[1000];
        public int numZombiesActive = 0;
        public int[] zombieActiveArray = new int[1000];

        /// <summary>
        /// Ring buffer of pool indices whose crit label should show. With a single slot, only the
        /// last crit zombie found in a DrawZombies pass is kept. Entries start at 0, so zombie 0 is
        /// checked until something is stored.
        /// </summary>
        public int[] indexOfZombiesCrit = new int[1];
        /// <summary>
        /// Next slot to write in indexOfZombiesCrit and offsetOfZombieCrit. It wraps to 0 once it
        /// reaches their length.
        /// </summary>
        public int currentZombieCrit = 0;
        /// <summary>
        /// Screen position stored next to each crit index, so the label stays where the zombie was
        /// when it was recorded.
        /// </summary>
        public Vector2[] offsetOfZombieCrit = new Vector2[1];

        /// <summary>
        /// Animation clock that grows by pulseSpeed on each active Update and feeds the sine and
        /// cosine sway of feet and body parts.
        /// </summary>
        public float pulse = 0;
        public float incYep = 0;
        public float pulseSpeed = 0.1f;
        public float baseRotationSpeed = 0.02f;
        public float speedBase = 3.5f;

        public ZombieManager()
        {
        }

        /// <summary>
        /// Spawning and simulation are gated on the global game state. LoadLevel has to be seen
        /// before LevelActive, because the pool holds nulls until SpawnZombies fills it.
        /// </summary>
        public void Update(LevelGrid levelGrid,SpriteEffectCustomManager SECM)
        {
            if (GameManager.currentGameState == (int)eeGameStates.LoadLevel)
            {
                SpawnZombies(levelGrid);
            }
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                int i = 0;
                foreach (Zombie zombZ in zombies)
                {
                    // Each zombie's values are perturbed by the sine of its index. For i = 1,
                    // sin(1) ≈ 0.841, which gives a rotation speed of 0.02 + 0.0056 ≈ 0.0256 and a
                    // speed of 3.5 + 0.0084 ≈ 3.508.
                    zombZ.Update(levelGrid, baseRotationSpeed+((float)Math.Sin(i)/150), speedBase+((float)Math.Sin(i) / 100),SECM);
                    i++;
                }
                // pulse only advances while the level is active, so every walk and sway animation
                // holds still in other states.
                pulse += pulseSpeed;
            }
        }
        public void Draw(SpriteBatch sb, SpriteFont sf)
        {
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                // Shadows are drawn first so the body sprites cover them. The colour is black
                // moved 75% of the way to transparent, roughly quarter opacity, and the shadow is
                // shifted by (0, 15).
                DrawZombiesShadows(sb, sf, new Vector2(0, 15), Color.Lerp(Color.Black, Color.Transparent, 0.75f));
                DrawZombies(sb, sf);
            }
        }
        /// <summary>
        /// Draws both feet of each visible zombie, then the crit labels. A zombie counts as visible
        /// when it is alive and active, or when it is justKilled; &amp;&amp; binds tighter than ||,
        /// so justKilled alone is enough. DrawZombies calls this before the body so the feet end up
        /// underneath.
        /// </summary>
        public void DrawZombiesFeet(SpriteBatch sb, SpriteFont sf)
        {
            float intermitter = 0;
            int zIndex = 0;
            foreach (Zombie zombZ in zombies)
            {
                if (zombZ.alive && zombZ.active || zombZ.justKilled)
                {
                    // The step rate is 1 for walkers and 2 for runners. It is 0 while stunned,
                    // which freezes the feet at sin(intermitter).
                    float speedwalk = 1;
                    if (zombZ.isRunner) speedwalk = 2;
                    if (zombZ.isStunnedCurrent < zombZ.isStunnedLimit) speedwalk = 0;
                    // This foot slides along the facing direction by 12·sin(phase) and is pulled 4
                    // units back. The other foot uses the negated phase, so its sine flips sign
                    // and the feet alternate. At phase π/2 this foot sits 12 forward and the other
                    // 12 back, before the pull-back.
                    DrawHelpers.DrawWithOffset(sb, textures[14], DrawHelpers.ConvertToScreenPos(zombZ.offset + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, 12 * (float)Math.Sin(speedwalk * pulse + intermitter)) + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, -4)), Vector2.Zero, zombZ.rotationCurrent, Color.Lerp(zombZ.color, Color.Transparent, zombZ.tranFactor));
                    DrawHelpers.DrawWithOffset(sb, textures[13], DrawHelpers.ConvertToScreenPos(zombZ.offset + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, 12 * (float)Math.Sin(speedwalk * -pulse - intermitter)) + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, -4)), Vector2.Zero, zombZ.rotationCurrent, Color.Lerp(zombZ.color, Color.Transparent, zombZ.tranFactor));
                }
                // Advanced for every slot, drawn or not, so a zombie's phase depends only on its
                // array index. For example, slot 5 runs 1.0 ahead of slot 0.
                intermitter += 0.2f;
                zIndex += 1;
            }
                // Walks the crit buffer. The foreach variable goes unused; indexofIndex addresses
                // both parallel arrays. A zombie's damageShowC is bumped while it is below
                // damageShowL, and nothing is drawn once the two meet.
                int indexofIndex = 0;
                            foreach (int index in indexOfZombiesCrit)
                            {
                                        if(zombies[indexOfZombiesCrit[indexofIndex]].damageShowC < zombies[indexOfZombiesCrit[indexofIndex]].damageShowL)
                                        {
                                            zombies[indexOfZombiesCrit[indexofIndex]].damageShowC += 1;
                                            if(zombies[indexOfZombiesCrit[indexofIndex]].damageIsCrit)
                                            {
                                                // The label is drawn at the saved screen offset plus
                                                // (-20, 20).
                                                DrawHelpers.DrawTxtSingle(sb, sf, null, "CRITICAL!!!", Color.Yellow, offsetOfZombieCrit[indexofIndex] - new Vector2(20, -20));
                                            }
                                        }
                            indexofIndex++;
                            }
        }
        /// <summary>
        /// Draws the feet, then each visible zombie as stacked sprites and its floating texts, then
        /// the crit labels. The order of the DrawWithOffset calls decides which part shows on top.
        /// </summary>
        public void DrawZombies(SpriteBatch sb, SpriteFont sf)
        {

            // Sway amplitude, in radians, added to each part's rotation.
            float intermit = 0.08f;
            float intermitter = 0;
            incYep += 0.01f;
            int zIndex = 0;

            DrawZombiesFeet(sb, sf);
            foreach (Zombie zombZ in zombies)
            {
                if (zombZ.alive && zombZ.active || zombZ.justKilled)
                {
                    float speedwalk = 1;
                    if (zombZ.isRunner) speedwalk = 2;
                    if (zombZ.isStunnedCurrent < zombZ.isStunnedLimit) speedwalk = 0;
                    // Torso layers sway with sin(phase), arms with cos(phase + 0.5) and head parts
                    // with cos(phase), so the parts lag one another. At pulse 0 for slot 0, the
                    // torso gets 0, the arms cos(0.5)·0.08 ≈ 0.070 and the head 0.08 radians.
                    DrawHelpers.DrawWithOffset(sb, textures[4], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, zombZ.color);
                    DrawHelpers.DrawWithOffset(sb, textures[0], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, zombZ.color);

                    //blood parts
                    if (zombZ.bloodArmL) DrawHelpers.DrawWithOffset(sb, textures[1], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    // Overlays use white faded by tranFactor instead of zombZ.color. They keep
                    // their own colours, while the base parts take the zombie's tint.
                    if (zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[16], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));

                    //base arms
                    DrawHelpers.DrawWithOffset(sb, textures[2], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + 0.5f + intermitter) * intermit, zombZ.color);

                    //blood arms
                    if (zombZ.bloodArmR) DrawHelpers.DrawWithOffset(sb, textures[3], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + 0.5f + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    if (zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[17], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + 0.5f + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));



                    //base hairs

                    if (!zombZ.isSpitter && !zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[8], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, zombZ.color);
                    // Exactly one of textures 8 and 9 is drawn: 9 for spitters and isNezratu
                    // zombies, 8 for all others.
                    if (zombZ.isSpitter || zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[9], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk *pulse + intermitter) * intermit, zombZ.color);

                    //blood face parts
                    if (zombZ.bloodEyeL) DrawHelpers.DrawWithOffset(sb, textures[6], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    if (zombZ.bloodEyeB) DrawHelpers.DrawWithOffset(sb, textures[5], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    if (zombZ.bloodFace) DrawHelpers.DrawWithOffset(sb, textures[7], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));

                    //Draw hair forelet
                    if (zombZ.hairType== 1) DrawHelpers.DrawWithOffset(sb, textures[10], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    if (zombZ.hairType== 2) DrawHelpers.DrawWithOffset(sb, textures[11], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));
                    if (zombZ.hairType == 3) DrawHelpers.DrawWithOffset(sb, textures[12], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));

                    if (zombZ.isNezratu)
                    {
                        DrawHelpers.DrawWithOffset(sb, textures[15], DrawHelpers.ConvertToScreenPos(zombZ.offset), Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, Color.Lerp(Color.White, Color.Transparent, zombZ.tranFactor));

                    }
                    if (zombZ.isSpitter)
                    {
                        // Spitters draw their shot through their own gunManagerZ, passing the
                        // shared pulse.
                        zombZ.DrawShot(sb, zombZ.gunManagerZ, pulse);
                    }






                    // While the damage label is still counting, a crit zombie's pool index and its
                    // screen position, 30 past its offset on each axis, go into the buffer. With
                    // one slot, currentZombieCrit wraps straight back to 0, so a later crit zombie
                    // in the same pass overwrites the earlier one.
                    if (zombZ.damageShowC < zombZ.damageShowL)
                    {
                        if (zombZ.damageIsCrit)
                        {
                            indexOfZombiesCrit[currentZombieCrit] = zIndex;
                            offsetOfZombieCrit[currentZombieCrit] = DrawHelpers.ConvertToScreenPos(zombZ.offset + new Vector2(30, 30));
                            currentZombieCrit += 1;
                            if (!(currentZombieCrit < indexOfZombiesCrit.Length))
                                currentZombieCrit = 0;
                        }
                    }
                }
                if (zombZ.isSpitter && zombZ.justKilled)
                {
                    zombZ.DrawShot(sb, zombZ.gunManagerZ, pulse);
                }


                if (zombZ.justKilled)
                {
                    // The cast makes this a floating division, so 15 of 60 gives 0.25 rather than
                    // 0. That ratio is passed as the transparency of the reward text.
                    DrawHelpers.DrawTxtSingleTran(sb, sf, null, "+" + zombZ.expGiven + " EXP" + "\n" + "+" + zombZ.gatosGiven + " GATOS", Color.Yellow, DrawHelpers.ConvertToScreenPos(zombZ.offset + new Vector2(30, 30)), (float)zombZ.timeSinceKilled / zombZ.timeSinceKilledLimit);
                }
                
                // Checked for every slot, outside the visibility test above. The kill timer ratio
                // is reused as its transparency.
                if(zombZ.isStunnedCurrent < zombZ.isStunnedLimit)
                {
                    DrawHelpers.DrawTxtSingleTran(sb, sf, null, "STUNNED!",Color.LightBlue, DrawHelpers.ConvertToScreenPos(zombZ.offset + new Vector2(35, 20)), (float)zombZ.timeSinceKilled / zombZ.timeSinceKilledLimit);
                }


                // Matches the 0.2 step in DrawZombiesFeet and DrawZombiesShadows, so the feet,
                // body and shadow of one zombie share a single phase.
                intermitter += 0.2f;
                zIndex += 1;
            }

            //Draw critical text;

            int indexofIndex = 0;
            // Same label pass as at the end of DrawZombiesFeet, this time reading the buffer that
            // was just filled above.
            foreach (int index in indexOfZombiesCrit)
            {
                if (zombies[indexOfZombiesCrit[indexofIndex]].damageShowC < zombies[indexOfZombiesCrit[indexofIndex]].damageShowL)
                {
                    zombies[indexOfZombiesCrit[indexofIndex]].damageShowC += 1;
                    if (zombies[indexOfZombiesCrit[indexofIndex]].damageIsCrit)
                    {
                        DrawHelpers.DrawTxtSingle(sb, sf, null, "CRITICAL!!!", Color.Yellow, offsetOfZombieCrit[indexofIndex] - new Vector2(20, -20));
                    }
                }
                indexofIndex++;
            }


        }
        /// <summary>
        /// Draws a one-colour silhouette of each alive, active zombie, shifted by offset. It covers
        /// the feet, torso, arms, base hair and isNezratu extras, but no blood, forelet or shot
        /// layers. justKilled zombies get no shadow. Rotations and phases match the other draw
        /// methods, so the shadow moves with the body.
        /// </summary>
        public void DrawZombiesShadows(SpriteBatch sb, SpriteFont sf, Vector2 offset, Color color)
            {
                float intermit = 0.08f;
                float intermitter = 0;
                int zIndex = 0;

                foreach (Zombie zombZ in zombies)
                { 
                    if (zombZ.alive && zombZ.active)
                    {
                        float speedwalk = 1;
                        if (zombZ.isRunner) speedwalk = 2;
                        if (zombZ.isStunnedCurrent < zombZ.isStunnedLimit) speedwalk = 0;
                        // Feet subtract offset in world space before conversion, while body parts
                        // add it in screen space. Screen space is world space negated, so both
                        // shadows shift the same way.
                        DrawHelpers.DrawWithOffset(sb, textures[14], DrawHelpers.ConvertToScreenPos(zombZ.offset + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, 12 * (float)Math.Sin(speedwalk * pulse + intermitter)) + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, -4) - offset), Vector2.Zero, zombZ.rotationCurrent, color);
                        DrawHelpers.DrawWithOffset(sb, textures[13], DrawHelpers.ConvertToScreenPos(zombZ.offset + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, 12 * (float)Math.Sin(speedwalk * -pulse - intermitter)) + ZombieStatic.ForwardOffsetFromRotaion(zombZ.rotationCurrent, -4) - offset), Vector2.Zero, zombZ.rotationCurrent, color);
                        DrawHelpers.DrawWithOffset(sb, textures[4], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, color);
                        DrawHelpers.DrawWithOffset(sb, textures[0], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk* pulse + intermitter) * intermit, color);
                        if (zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[16], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Sin(speedwalk * pulse + intermitter) * intermit, color);
                        DrawHelpers.DrawWithOffset(sb, textures[2], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + 0.5f + intermitter) * intermit, color);
                        if (zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[17], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + 0.5f + intermitter) * intermit, color);

                        if (!zombZ.isSpitter && !zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[8], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, color);
                        if (zombZ.isSpitter || zombZ.isNezratu) DrawHelpers.DrawWithOffset(sb, textures[9], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, color);

                        if (zombZ.isNezratu)
                        {
                            DrawHelpers.DrawWithOffset(sb, textures[15], DrawHelpers.ConvertToScreenPos(zombZ.offset) + offset, Vector2.Zero, zombZ.rotationCurrent + (float)Math.Cos(speedwalk * pulse + intermitter) * intermit, color);
                        }
                    }



                    intermitter += 0.2f;
                    zIndex += 1;
                }
            }

        /// <summary>
        /// Rebuilds the whole pool and then hands it to lg.SetZombieLoc. StatsRandomizer runs on
        /// each zombie only after that call, in a second loop.
        /// </summary>
        public void SpawnZombies(LevelGrid lg)
        {
            int i = 0;
            foreach (Zombie zombZ in zombies)
            {
                // Assigning array elements inside a foreach over the same array is allowed in C#.
                // zombZ itself is unused, and i addresses the slot.
                zombies[i] = new Zombie();
                // Seeding lastShot with the index gives each zombie its own starting value.
                zombies[i].gunManagerZ.lastShot = i;
                zombies[i].alive = true;
                // When loading from a save, alive comes from DataStatic.zombiesAliveANDStash,
                // which needs an entry for each of the 1000 slots.
                if(GameManager.saveFromLevel)
                    zombies[i].alive = DataStatic.zombiesAliveANDStash[i];



                // i / 10 is integer division, so the tweak steps once every ten zombies. Slots 0
                // to 9 get sin(0) = 0. Slots 10 to 19 gain sin(1)/1.75 ≈ 0.481 speed and lose
                // |sin(1)|/200 ≈ 0.0042 rotation speed.
                zombies[i].speed += (float)Math.Sin(i/10) / 1.75f;
                zombies[i].rotationSpeed -= (float)Math.Abs(Math.Sin(i / 10) / 200);
                i++;
            }

            // Called only once every slot holds a new Zombie.
            lg.SetZombieLoc(this);
            i = 0;
            foreach (Zombie zombZ in zombies)
            {
                zombies[i].StatsRandomizer();
                i++;
            }
        }
    }
}
