/*
 * Gives unit vectors and angles pointing from a second position to a first, taken from matrix
 * translations, 3D vectors or 2D vectors. Equal positions normalize a zero vector, which gives NaN
 * components.
 */
using System;
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    public static class DirectionBetweenObjects
    {
        public static Vector3 Direction(Matrix m1, Matrix m2)
        {
            Vector3 v = m1.Translation - m2.Translation;
            v.Normalize();
            return v;
        }

        public static Vector3 DirectionV(Vector3 v1, Vector3 v2)
        {
            Vector3 v = v1 - v2;
            v.Normalize();
            return v;
        }

        public static Vector2 DirectionV2(Vector2 v1, Vector2 v2)
        {
            Vector2 v = v1 - v2;
            v.Normalize();
            return v;
        }

        /// <summary>
        /// Result is in radians, from -π to π; v1 (0,1) with v2 (0,0) gives π/2.
        /// </summary>
        public static float ReturnAngle(Vector2 v1, Vector2 v2)
        {
            float angle = (float)Math.Atan2(v1.Y - v2.Y, v1.X - v2.X);
            return angle;
        }
    }
}
