/*
 * Models one zombie: its random type and looks, steering toward the player, stun timing, wall
 * escape, spitter shooting, and fade-out after death. Update runs per frame and does its movement
 * and shooting only for zombies flagged alive and active by CollisionDetection; the death fade
 * runs on justKilled alone. Movement turns rotationCurrent toward the player by rotationSpeed per
 * update through RotationLimiter2, then moves along the facing through LevelGridCollision. Angles
 * are treated as lying between -π/2 and 3π/2, the range FindQuadByAngle splits into four
 * quadrants.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyCatVsZombies
{
    public class Zombie
    {
        /// <summary>
        /// Rewards paid out by BulletVZombie on the kill; StatsRandomizer raises them for special
        /// types.
        /// </summary>
        public int expGiven = 10;
        public int gatosGiven = 25;

        public int damageDone2Zombie = 0;
        public bool damageIsCrit = false;
        public int damageShowC = 100, damageShowL = 60;

        /// <summary>
        /// active is recomputed by CollisionDetection for alive zombies within 2000 units of the
        /// player.
        /// </summary>
        public bool alive = false;
        public bool active = false;

        /// <summary>
        /// The zombie's position; LevelGridCollision calls receive it negated.
        /// </summary>
        public Vector2 offset = Vector2.Zero;

        public int hitPointsC = 125, hitPointsM = 125;

        public float rotationPrev = 0;
        public float rotationCurrent = 0;
        float rotationDesiredPrev = 0;
        float rotationDesired = 0;
        public float rotationSpeed = 0.03f;
        public float speed = 4.75f;

        public LevelGridCollision LGC = new LevelGridCollision(70, 4, 2);

        private Vector2 forwardVector = Vector2.Zero; //forward

        public enum eeRotationQuadrant
        {
            Right = 0, Down = 1, Left = 2, Up = 3
        }

        /// <summary>
        /// Speed divisors: speed / factor gives 4.75 / 1.25 = 3.8 for spitters, 4.75 / 0.8 ≈ 5.94
        /// for runners, and 4.75 / 0.9 ≈ 5.28 for a Nezratu, whose factor wins because it is
        /// checked last.
        /// </summary>
        public float spitterSlow = 1.25f;

        public bool justKilled = false;
        public bool isSpitter = false;
        public bool isRunner = false;
        public bool isNezratu = false;

        public float runnerFast = 0.8f;
        public float nezzieFast = 0.9f;

        public bool bloodEyeL = false;
        public bool bloodEyeB = false;
        public bool bloodArmR = false;
        public bool bloodArmL = false;
        public bool bloodFace = false;

        public int hairType = 0;

        public int timeSinceKilled = 0;
        /// <summary>
        /// After death the zombie fades for 200 updates, then justKilled is cleared.
        /// </summary>
        public int timeSinceKilledLimit = 200;

        public GunManagerZ gunManagerZ = new GunManagerZ();

        public Color color = Color.White;
        public float tranFactor = 0;
        public float tranFactorL = 0;

        /// <summary>
        /// Counts blocked updates; past 200, the zombie backs off for backTrackLimit updates.
        /// </summary>
        public int timeInWall = 0;
        public int timeInWallLimit = 200;

        public bool backTrack = false;
        public int backTrackTime = 0;
        public int backTrackLimit = 100;

        /// <summary>
        /// Starting at 1000, well above isStunnedLimit 180, a new zombie is not stunned. A stun
        /// sets the counter to 0 and it counts up on each active update, so a stun lasts 180
        /// updates.
        /// </summary>
        public int isStunnedCurrent = 1000;
        public int isStunnedLimit = 180;

        public int zombieVoice = 0;

        public bool justFoundplayer = false;

        public void Update(LevelGrid levelGrid, float rotRandom, float speedRandom, SpriteEffectCustomManager SECM)
        {
            // The stun counter advances only while the zombie is alive and active, so a stunned
            // zombie that leaves the active range stays stunned.
            if(alive && active)
            {
                isStunnedCurrent++;
            }

            if (alive && active && isStunnedCurrent >= isStunnedLimit)
            {
                
                // rotationSpeed is replaced on each update by the caller's rotRandom.
                rotationSpeed = rotRandom;
                LGC.Update(levelGrid, -offset);

                // The previous target heading is kept for RotationLimiter2's sign-change check
                // before the new heading toward the player's world position is computed.
                rotationDesiredPrev = rotationDesired;
                float factor = 1;
                if(isSpitter) factor = spitterSlow;
                if(isRunner) factor = runnerFast;
                if(isNezratu) factor = nezzieFast;
                rotationDesired = (float)(Math.PI / 2.0) + DirectionBetweenObjects.ReturnAngle(LevelGridStatic.globalOffset - LevelGridStatic.screenOffset, offset);

                // Built from the rotation before this update's turn, so the zombie walks along its
                // turning arc.
                forwardVector = ZombieStatic.ForwardOffsetFromRotaion(rotationCurrent, speed / factor); //z forward
                GameManager.showRotDesired = rotationDesired;

                rotationPrev = rotationCurrent;
                GameManager.showRotCurrent = rotationCurrent;

                // Turning happens only when the gap exceeds one step, which keeps the zombie from
                // flipping back and forth around the target.
                if (Math.Abs(rotationCurrent - rotationDesired) > rotationSpeed) rotationCurrent = RotationLimiter2();
                
                // The wall probe looks 20 forward steps ahead; at speed 4.75 with factor 1 that is
                // 95 units.
                if(LGC.CheckIfColZomForward(-offset - forwardVector * 20, levelGrid) && !backTrack)
                {
                    timeInWall++;
                    if(timeInWall > timeInWallLimit)
                    {
                        backTrack = true;
                        timeInWall = 0;
                    }
                }
                if(backTrack)
                {
                    backTrackTime++;
                    if(backTrackTime > backTrackLimit)
                    {
                        backTrack = false;
                        backTrackTime = 0;
                    }
                }
                offset += LGC.MovementLimiterZombie(forwardVector); //zomebies dont have the force of the player behind them
            }

            if(alive && active)
            {
                // Spitters move their bullets on each update but fire only when not stunned.
                if(isSpitter)
                {
                    gunManagerZ.UpdateBullets(levelGrid, SECM);
                    if(isStunnedCurrent >= isStunnedLimit) gunManagerZ.TiggerPulled(this);
                }
            }

            // tranFactor reaches 1 after a fifth of the limit (40 updates at 200), while
            // tranFactorL climbs linearly. color is lerped from its own current value on each
            // update, so the fade compounds and is near transparent well before tranFactorL
            // reaches 1.
            if(justKilled)
            {
                timeSinceKilled++;
                if (timeSinceKilled > timeSinceKilledLimit) justKilled = false;

                tranFactor = ((float)timeSinceKilled / timeSinceKilledLimit) * 5;
                if (tranFactor > 1) tranFactor = 1;

                tranFactorL = ((float)timeSinceKilled / timeSinceKilledLimit);
                if (tranFactorL > 1) tranFactorL = 1;

                color = Color.Lerp(color, Color.Transparent, tranFactorL);

                // A dead spitter keeps updating its bullets, so acid already in flight still moves
                // and can hit the player in PlayerVSpit.
                if(isSpitter)
                {
                    gunManagerZ.UpdateBullets(levelGrid, SECM);
                    gunManagerZ.TiggerPulled(this);
                }
            }

        }
        /// <summary>
        /// Draws this zombie's own gunManagerZ bullets through DrawBullets.
        /// </summary>
        public void DrawShot(SpriteBatch sb, GunManagerZ gunManager, float pulse)
        {
            
            DrawBullets(sb, gunManagerZ, pulse);

        }

        /// <summary>
        /// Each live bullet is drawn three times at half opacity, at 0, 3 and 6 units back along
        /// its direction, with rotations offset by pulse, -pulse and 1.2 × pulse so the copies spin
        /// against each other.
        /// </summary>
        public void DrawBullets(SpriteBatch sb, GunManagerZ gunManager, float pulse)
        {
            int index = 0;
            foreach (bool alive in gunManager.bulletAlive)
            {
                if (alive)
                {
                    DrawHelpers.DrawWithOffset(sb, GunManagerStaticZ.bulletTex[0], DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index] - gunManager.bulletDirection[index] * 6),
                        Vector2.Zero, gunManager.bulletRotation[index] + pulse * 1.2f, Color.Lerp(Color.White, Color.Transparent, 0.5f));

                    DrawHelpers.DrawWithOffset(sb, GunManagerStaticZ.bulletTex[0], DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index] - gunManager.bulletDirection[index] * 3),
                        Vector2.Zero, gunManager.bulletRotation[index] - pulse, Color.Lerp(Color.White, Color.Transparent, 0.5f));


                    DrawHelpers.DrawWithOffset(sb, GunManagerStaticZ.bulletTex[0], DrawHelpers.ConvertToScreenPos(gunManager.bulletLoc[index]),
                        Vector2.Zero, gunManager.bulletRotation[index] + pulse, Color.Lerp(Color.White, Color.Transparent, 0.5f));
                }

                index++;
            }
        }

        public void Draw2(SpriteBatch sb, GunManagerZ gunManager, GamePadState gamePadState)
        {
            // Draws texture 10 over the player's screen position at 90% opacity.
            DrawHelpers.DrawWithOffset(sb, GunManagerStaticZ.textures[10], LevelGridStatic.screenOffset, Vector2.Zero,
                0, Color.Lerp(Color.White, Color.Transparent, 0.1f));
        }

        //public ranomizer
        public void StatsRandomizer()
        {
            // Only these looks and the spitter flag are reset before the type is rolled from the
            // spawn position.
            isSpitter = false;
            bloodEyeL = false;
            bloodEyeB = false;
            bloodArmR = false;
            bloodArmL = false;
            bloodFace = false;
            hairType = 0;
            color = Color.White;

            bool allowSpecial = true; //some spawn in no special area
            int changeSpitter = 0;
            int changeRunner = 0;
            int nesting = 0;


            // The area with X > -24200 and Y < -74400 spawns no special zombies. The larger area
            // with Y < -67000 gets changeRunner -10, so runners there would need a roll above 17
            // and never appear.
            if(offset.X > -24200 && offset.Y < -74400)
            {
                allowSpecial = false;
            }

            if (offset.X > -24200 && offset.Y < -67000)
            {
                changeRunner = -10;
            }
            
            

            // Spitter odds: a 0..9 roll must exceed 7 - changeSpitter, which is 2 in 10 by
            // default. In the band -33300 < X < -30000 the threshold is -3, so every zombie
            // becomes a spitter; X < -33300 makes it 4 in 10, and X < -47500, which also passes
            // that test, makes it 6 in 10.
            if (offset.X < -30000 && offset.X > -33300)
            {
                changeSpitter = 10;
            }
            if (offset.X < -47500)
            {
                nesting = 2;
                changeSpitter += 2;
                changeRunner += 2;
            }
            if (offset.X < -33300)
            {
                changeSpitter += 2;
                changeRunner += 2;
            }

            if (ZombieStatic.ran.Next(0, 10) > (7 - changeSpitter) && allowSpecial) //lower the odds of spitter
            {
                isSpitter = true;
                color = Color.Lerp(Color.Green, Color.White, 0.55f);
            }

            if(!isSpitter)
            {
                if (ZombieStatic.ran.Next(0, 10) > (7 - changeRunner) && allowSpecial) //lower the odds
                {
                    isRunner = true;
                    color = Color.Lerp(Color.Red, Color.White, 0.45f);
                    // Runners start at full hitPointsM.
                    hitPointsC = hitPointsM;
                }
            }

            // Each blood mark has a 3-in-10 chance and the face mark 1 in 10. Hair 4 folds to 0,
            // so style 0 has 2-in-5 odds, and the face mark survives only with hair 1.
            if (ZombieStatic.ran.Next(0, 10) > 6) bloodEyeL = true;
            if (ZombieStatic.ran.Next(0, 10) > 6) bloodEyeB = true;
            if (ZombieStatic.ran.Next(0, 10) > 6) bloodArmR = true;
            if (ZombieStatic.ran.Next(0, 10) > 6) bloodArmL = true;
            if (ZombieStatic.ran.Next(0, 10) > 8) bloodFace = true;
            hairType = ZombieStatic.ran.Next(0, 5);
            if (!(hairType < 4)) hairType = 0;

            if(!(hairType == 1))
            {
                bloodFace = false;
            }

            // Past X -33300, a Nezratu needs a 0..14 roll plus nesting above 12: 2 in 15, or 4 in
            // 15 beyond X -47500 where nesting is 2. With X < -44800 and Y > -53300, every zombie
            // becomes one.
            if(offset.X < -33300)
            {
                if(ZombieStatic.ran.Next(0, 15) + nesting> 12)
                {
                    isNezratu = true;
                }
            }
            if (offset.X < -44800 && offset.Y > -53300)
            {
                isNezratu = true;
            }
            // A Nezratu overrides the looks, is also a spitter and runner, and has 1100 HP.
            if(isNezratu)
            {
                color = Color.Lerp(Color.Red, Color.White, 0.45f);
                hitPointsM = 1100;
                hairType = 3;
                bloodEyeB = true;
                isSpitter = true;
                isRunner = true;
                hitPointsC = hitPointsM;
            }

            // Reward checks run in rising order, so a Nezratu, being spitter and runner too, ends
            // at 100 exp and 250 money.
            if(isSpitter)
            {
                expGiven = 20;
                gatosGiven = 50;
            }
            if (isRunner)
            {
                expGiven = 15;
                gatosGiven = 40;
            }
            if (isNezratu)
            {
                expGiven = 100;
                gatosGiven = 250;
            }

            zombieVoice = ZombieStatic.ran.Next(0, 5);
            if (zombieVoice > 4) zombieVoice = 4;
        }

        /// <summary>
        /// update zomebies rotation
        /// </summary>
        public float RotationLimiter2()
        {

            float result;
            result = rotationCurrent;

            float margin = 0.1f; //0.1 settles much nicer then 0.01f

            // Steps one rotationSpeed toward the target.
            if(rotationCurrent < rotationDesired)
            {
                result += rotationSpeed;
            }
            if(rotationCurrent > rotationDesired)
            {
                result -= rotationSpeed;
            }

            // When the target changes sign between updates and the current angle is within margin
            // of either range end, the zombie snaps to the target instead of turning the long way
            // round.
            if ((rotationDesired < 0 && rotationDesiredPrev > 0) || (rotationDesired > 0 && rotationDesiredPrev < 0))
            {
                if (rotationCurrent > (float)(Math.PI * 1.5 - margin) || rotationCurrent < -(Math.PI / 2) + margin) result = rotationDesired;
            }

            // The grid collision flag LGC.colXM also snaps straight to the target.
            if (LGC.colXM) result = rotationDesired; //z only
            // Checked last, so backing off overrides the snaps above. It faces the opposite way,
            // kept within the range of the angles above.
            if (backTrack)
            {
                // Example: a target of 2.0 gives 5.14, which is above 4.71, so the result becomes
                // -1.14.
                result = rotationDesired + (float)Math.PI;
                if (result > (float)(Math.PI * 1.5)) result -= (float)(Math.PI * 2);
            }

            return result;
        }

        ////working but a bit faster
        public float RotationLimiter()
        {
            // Quadrant-based stepping: within one quadrant it moves toward the target, and across
            // quadrants it picks a direction per quadrant pair, clamping near the -π/2 and 3π/2
            // ends. It compares rotationPrev rather than rotationCurrent.
            float result;
            result = rotationCurrent;

            float margin = 0.01f;
            int currentQuad = FindQuadByAngle(rotationPrev);
            int desiredQuad = FindQuadByAngle(rotationDesired);

            if (currentQuad == desiredQuad)
            {
                if (rotationPrev > rotationDesired)
                {
                    result -= rotationSpeed;
                    if (result < -(Math.PI / 2)) result = rotationDesired - margin;
                }
                if (rotationPrev < rotationDesired)
                {
                    result += rotationSpeed;
                    if (result > (float)(Math.PI * 1.5))
                    {
                        result = rotationDesired;
                    }
                }
            }
            else if (!(currentQuad == desiredQuad))
            {
                if (currentQuad == 0)
                {
                    if (desiredQuad == 3)
                    {
                        result -= rotationSpeed;
                        if (result < -(Math.PI / 2))
                        {
                            result = rotationDesired - margin;
                        }
                    }
                    if (desiredQuad == 1) result += rotationSpeed;
                    if (desiredQuad == 2) result += rotationSpeed;
                }
                if (currentQuad == 1)
                {
                    if (desiredQuad == 0) result -= rotationSpeed;
                    if (desiredQuad == 2) result += rotationSpeed;
                    if (desiredQuad == 3) result += rotationSpeed;
                }
                if (currentQuad == 2)
                {
                    if (desiredQuad == 1) result -= rotationSpeed;
                    if (desiredQuad == 3) result += rotationSpeed;
                    if (desiredQuad == 0) result += rotationSpeed;
                }
                if (currentQuad == 3)
                {
                    if (desiredQuad == 2) result -= rotationSpeed;
                    if (desiredQuad == 0)
                    {
                        result += rotationSpeed;
                        if (result < -(Math.PI / 2))
                        {
                            result = (float)(Math.PI * 1.5) - margin; //margin
                        }
                    }
                    if (desiredQuad == 1) result += rotationSpeed;
                }
            }

            return result;
        }

        /// <summary>
        /// Maps -π/2..0 to 0, 0..π/2 to 1, π/2..π to 2 and π..3π/2 to 3; any angle outside that
        /// range returns 0.
        /// </summary>
        public int FindQuadByAngle(float angle)
        {
            int result = 0;
            if (angle >= -(Math.PI / 2) && angle < 0) result = 0;
            if (angle >= 0 && angle < (Math.PI / 2)) result = 1;
            if (angle >= (Math.PI / 2) && angle < (Math.PI)) result = 2;
            if (angle >= (Math.PI) && angle < (Math.PI * 1.5)) result = 3;
            return result;
        }
    }
}
