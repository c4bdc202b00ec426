/*
 * Shares one Random and an int field, and turns a rotation into a forward offset: (cos(r - π/2),
 * sin(r - π/2)) times the factor, so rotation 0 with factor 10 gives (0, -10).
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace MyCatVsZombies
{
    public static class ZombieStatic
    {
        public static int NUMZOM = 0;
        public static Random ran = new Random();
        public static Vector2 ForwardOffsetFromRotaion(float rotation, float forwardFactor)
        {
            return new Vector2((float)Math.Cos(rotation - MathHelper.PiOver2), (float)Math.Sin(rotation - MathHelper.PiOver2)) * forwardFactor;
        }


    }
}
