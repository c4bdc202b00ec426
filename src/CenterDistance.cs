/*
 * Measures distances between game positions: full 3D, ground-plane (X and Z only) and 2D lengths,
 * plus signed per-axis differences. Each method stores its result in the shared static fields
 * before returning it, so those fields hold only the latest call's values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    public static class CenterDistance
    {
        public static float distance = 5000;
        public static Vector3 dv;
        public static Vector2 dv2;
        /// <summary>
        /// Uses only the matrices' Translation, so rotation and scale play no part; translations
        /// (3,0,4) and (0,0,0) give 5.
        /// </summary>
        public static float Distance(Matrix m1, Matrix m2)
        {
            dv = m1.Translation - m2.Translation;
            distance = (float)Math.Sqrt(dv.X * dv.X + dv.Y * dv.Y + dv.Z * dv.Z);
            return distance;
        }

        /// <summary>
        /// Ignores Y, so translations (3,10,4) and (0,0,0) also give 5.
        /// </summary>
        public static float DistanceXZ(Matrix m1, Matrix m2)
        {
            dv = m1.Translation - m2.Translation;
            distance = (float)Math.Sqrt(dv.X * dv.X + dv.Z * dv.Z);
            return distance;
        }
        public static float DistanceXZV(Vector3 v1, Vector3 v2)
        {
            dv = v1 - v2;
            distance = (float)Math.Sqrt(dv.X * dv.X + dv.Z * dv.Z);
            return distance;
        }

        public static float DistanceV(Vector3 v1, Vector3 v2)
        {
            dv = v1 - v2;
            distance = (float)Math.Sqrt(dv.X * dv.X + dv.Y * dv.Y + dv.Z * dv.Z);
            return distance;
        }

        public static float DistanceV2(Vector2 v1, Vector2 v2)
        {
            dv2 = v1 - v2;
            distance = (float)Math.Sqrt(dv2.X * dv2.X + dv2.Y * dv2.Y);
            return distance;
        }
        /// <summary>
        /// Signed: v1 = (0,5) and v2 = (0,2) give 3, and swapping them gives -3.
        /// </summary>
        public static float DiffYV2(Vector2 v1, Vector2 v2)
        {
            dv2 = v1 - v2;
            distance = (v1.Y - v2.Y);
            return distance;
        }
        /// <summary>
        /// Leaves distance untouched and hands back v1 - v2 split into the three out values.
        /// </summary>
        public static void DiffV_XYZ(Vector3 v1, Vector3 v2, out float disX, out float disY, out float disZ)
        {
            dv = v1 - v2;
            disX = dv.X;
            disY = dv.Y;
            disZ = dv.Z;
        }
    }
}
