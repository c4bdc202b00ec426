/*
 * Keeps short-lived hit effects in fixed-size ring buffers and draws them fading out. The manager
 * owns four SpriteEffectCustom pools, each with its own capacity, lifetime and rotation flag. The
 * event methods write slots at a pool's currentIndex, mark them alive and reset their timer,
 * wrapping to zero so the oldest slots are overwritten. Draw renders the pools in a fixed order,
 * and each pool ages its live slots only while the game state is LevelActive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyCatVsZombies
{
    public class SpriteEffectCustomManager
    {
        /// <summary>
        /// The pool index also serves as the pool's effectType, which selects its texture.
        /// </summary>
        public SpriteEffectCustom[] spriteEffectsCustom = new SpriteEffectCustom[4];

        /// <summary>
        /// Each pool reads textures[effectType], so slots 0 to 3 must hold textures before Draw
        /// runs.
        /// </summary>
        public Texture2D[] textures = new Texture2D[5];
        public Random ranny = new Random();


        public SpriteEffectCustomManager()
        {
            int inc = 0;
            // The loop runs four times over the still-empty array just to count, and inc is both
            // the slot being filled and the effectType passed in.
            foreach (SpriteEffectCustom s in spriteEffectsCustom)
            {
                // maxdrawfor active draw, effectType, last parameter: draw for how long, turn on rotation
                if (inc == 0) spriteEffectsCustom[inc] = new SpriteEffectCustom(20, inc, 10, true);
                // Shot hits get the largest pool (100 slots) and a 15-frame life, without
                // rotation.
                if (inc == 1) spriteEffectsCustom[inc] = new SpriteEffectCustom(100, inc, 15, false);
                if (inc == 2) spriteEffectsCustom[inc] = new SpriteEffectCustom(20, inc, 10, true);
                if (inc == 3) spriteEffectsCustom[inc] = new SpriteEffectCustom(20, inc, 10, true);

                inc++;
            }
        }

        public void Update()
        {
           
        }


        /// <summary>
        /// Records one effect in the pool chosen by index; an index outside 0 to 3 throws.
        /// </summary>
        public void ShotHit(Vector2 offset, int index)
        {
            // Next(0, 25) yields 0 to 24, so the tint is at most 24% toward black; for example, 20
            // gives a light grey at 0.2.
            int colorRandomFactory = ranny.Next(0, 25);

            // effect shot
            spriteEffectsCustom[index].offsetArray[spriteEffectsCustom[index].currentIndex] = offset;
            spriteEffectsCustom[index].colorArray[spriteEffectsCustom[index].currentIndex] = Color.Lerp(Color.White, Color.Black, colorRandomFactory / 100f);
            spriteEffectsCustom[index].aliveArray[spriteEffectsCustom[index].currentIndex] = true;
            // Resetting the timer restarts the fade, even when the wrap has landed on a slot that
            // is still alive.
            spriteEffectsCustom[index].drawCurrentTimeArray[spriteEffectsCustom[index].currentIndex] = 0;

            spriteEffectsCustom[index].currentIndex++;

            // With 100 slots, writing slot 99 sends currentIndex back to 0.
            if (spriteEffectsCustom[index].currentIndex > spriteEffectsCustom[index].offsetArray.Length - 1) spriteEffectsCustom[index].currentIndex = 0;
        }


        /// <summary>
        /// Places times2Draw slots around offset; 0 writes nothing, and more than the pool's
        /// capacity makes later slots overwrite earlier ones from the same call.
        /// </summary>
        public void ZombieDead(Vector2 offset, int index, int times2Draw)
        {
            for (int times2DrawInc = 0; times2DrawInc < times2Draw; times2DrawInc++)
            {
                int colorRandomFactory = ranny.Next(0, 50);
                // The loop counter is used as an angle in radians and the random value as the
                // distance, so i = 0 with r = 30 gives offset + (0, 30); the same r also darkens
                // the colour, so farther pieces are darker.
                spriteEffectsCustom[index].offsetArray[spriteEffectsCustom[index].currentIndex] = offset + new Vector2((float)Math.Sin(times2DrawInc), (float)Math.Cos(times2DrawInc)) * colorRandomFactory; 

                // Dividing by 150 keeps the darkening below a third: r = 49 gives about 0.33.
                spriteEffectsCustom[index].colorArray[spriteEffectsCustom[index].currentIndex] = Color.Lerp(Color.White, Color.Black, colorRandomFactory / 150f);
                spriteEffectsCustom[index].aliveArray[spriteEffectsCustom[index].currentIndex] = true;
                spriteEffectsCustom[index].drawCurrentTimeArray[spriteEffectsCustom[index].currentIndex] = 0;

                spriteEffectsCustom[index].currentIndex++;

                if (spriteEffectsCustom[index].currentIndex > spriteEffectsCustom[index].offsetArray.Length - 1) spriteEffectsCustom[index].currentIndex = 0;
            }

           
        }


        /// <summary>
        /// Same spread as ZombieDead, but the radius and darkening only reach 24.
        /// </summary>
        public void PlayerHit(Vector2 offset, int index, int times2Draw)
        {
            for (int times2DrawInc = 0; times2DrawInc < times2Draw; times2DrawInc++)
            {
                int colorRandomFactory = ranny.Next(0, 25);
                spriteEffectsCustom[index].offsetArray[spriteEffectsCustom[index].currentIndex] = offset + new Vector2((float)Math.Sin(times2DrawInc), (float)Math.Cos(times2DrawInc)) * colorRandomFactory;

                spriteEffectsCustom[index].colorArray[spriteEffectsCustom[index].currentIndex] = Color.Lerp(Color.White, Color.Black, colorRandomFactory / 150f);
                spriteEffectsCustom[index].aliveArray[spriteEffectsCustom[index].currentIndex] = true;
                spriteEffectsCustom[index].drawCurrentTimeArray[spriteEffectsCustom[index].currentIndex] = 0;

                spriteEffectsCustom[index].currentIndex++;

                if (spriteEffectsCustom[index].currentIndex > spriteEffectsCustom[index].offsetArray.Length - 1) spriteEffectsCustom[index].currentIndex = 0;
            }
        }


        /// <summary>
        /// The tightest spread of the three: radius 0 to 14, darkening under 0.1.
        /// </summary>
        public void PlayerHitBySpit(Vector2 offset, int index, int times2Draw)
        {
            for (int times2DrawInc = 0; times2DrawInc < times2Draw; times2DrawInc++)
            {
                int colorRandomFactory = ranny.Next(0, 15);
                spriteEffectsCustom[index].offsetArray[spriteEffectsCustom[index].currentIndex] = offset + new Vector2((float)Math.Sin(times2DrawInc), (float)Math.Cos(times2DrawInc)) * colorRandomFactory;

                spriteEffectsCustom[index].colorArray[spriteEffectsCustom[index].currentIndex] = Color.Lerp(Color.White, Color.Black, colorRandomFactory / 150f);
                spriteEffectsCustom[index].aliveArray[spriteEffectsCustom[index].currentIndex] = true;
                spriteEffectsCustom[index].drawCurrentTimeArray[spriteEffectsCustom[index].currentIndex] = 0;

                spriteEffectsCustom[index].currentIndex++;

                if (spriteEffectsCustom[index].currentIndex > spriteEffectsCustom[index].offsetArray.Length - 1) spriteEffectsCustom[index].currentIndex = 0;
            }
        }


        /// <summary>
        /// Each pool's Draw also ages its slots, so calling this more than once per frame shortens
        /// every effect.
        /// </summary>
        public void Draw(SpriteBatch sb)
        {
            // zombieDead
            spriteEffectsCustom[0].Draw(sb, textures);

            // playerHit
            spriteEffectsCustom[2].Draw(sb, textures);

            // playerHitBySpit
            spriteEffectsCustom[3].Draw(sb, textures);

            // shotHit
            spriteEffectsCustom[1].Draw(sb, textures);
        }


    }

    /// <summary>
    /// A pool of parallel arrays in which one index across all arrays describes one effect
    /// instance.
    /// </summary>
    public class SpriteEffectCustom
    {
        public Vector2[] offsetArray = null;
        public float[] rotationArray = null;
        public bool[] aliveArray = null;
        public int[] SEArray = null;
        public Color[] colorArray = null;

        public int SEinc = 0;
        public int currentIndex = 0;
        public int maxDraw = 0;

        public int effectType = 0;
        public int[] drawCurrentTimeArray = null;
        public int drawMaxTime = 0;

        public SpriteEffects SE = SpriteEffects.None;

        public bool rotActive = false;
        public Color colorR = Color.White;

        /// <summary>
        /// Phase of the shared rotation wobble; sin keeps the added angle within ±1 radian,
        /// repeating about every 251 frames (2π / 0.025).
        /// </summary>
        private float drawPluse = 0;

        private Random ran = new Random();



        public SpriteEffectCustom(int _maxDraw, int _effectType, int _drawMaxTime, bool _rotActive)
        {
            maxDraw = _maxDraw;
            effectType = _effectType;

            offsetArray = new Vector2[maxDraw];
            rotationArray = new float[maxDraw];
            aliveArray = new bool[maxDraw];
            drawCurrentTimeArray = new int[maxDraw];
            SEArray = new int[maxDraw];
            colorArray = new Color[maxDraw];

            drawMaxTime = _drawMaxTime;
            rotActive = _rotActive;
        }


        public void Update()
        {
        }

        public void Draw(SpriteBatch sb, Texture2D[] textures)
        {
            // The phase advances even when the level is not active.
            if (rotActive) drawPluse += 0.025f;

            // Outside LevelActive nothing is drawn and the timers stay frozen.
            if (GameManager.currentGameState == (int)eeGameStates.LevelActive)
            {
                int offsetInc = 0;
                // This local counter restarts every frame and only counts live slots, so a slot's
                // flip can change as earlier slots die.
                int SEinc = 0;

                foreach (Vector2 offset in offsetArray)
                {
                    if (aliveArray[offsetInc])
                    {
                        if (SEinc == 0) SE = SpriteEffects.None;
                        if (SEinc == 1) SE = SpriteEffects.FlipHorizontally;
                        if (SEinc == 2) SE = SpriteEffects.FlipVertically;
                       


                        // Alpha fades linearly with age; with drawMaxTime 10 and timer 5 the
                        // colour is halfway to transparent. The added wobble is the same for every
                        // slot in the pool.
                        DrawHelpers.DrawWithOffsetSE(sb, textures[effectType],
                            offset, Vector2.Zero, (rotationArray[offsetInc] + (float)Math.Sin(drawPluse)), Color.Lerp(colorArray[offsetInc], Color.Transparent, (drawCurrentTimeArray[offsetInc] / (float)drawMaxTime)), SE);

                        drawCurrentTimeArray[offsetInc]++;

                        // A slot is drawn for timer values 0 to drawMaxTime, which is drawMaxTime
                        // + 1 frames, and its last frame is fully transparent.
                        if (drawCurrentTimeArray[offsetInc] > drawMaxTime) aliveArray[offsetInc] = false;
                                           
                        SEinc++;

                        // The flip cycles None, horizontal, vertical among the live slots.
                        if (SEinc > 2) SEinc = 0;
                    }

                    offsetInc++;
                } 
            }
        }

    }

}
