/*
 * Tests positions against a 2D grid of cells, where lGrid maps each cell to an index into a
 * caller's transform array and that transform's height and position decide blocking. FindGridIDALL
 * converts a centre point and eight probe points into cell coordinates. CompareAll then tests the
 * cell of each probe and stores one flag per probe, and Reset clears the flags. CompareGridBullet
 * tests a single point without the stored probe cells.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace MyCatVsZombies
{
    public class LevelGridCol
    {
        /// <summary>
        /// Maps each cell to an index into the instanceTransforms array passed to the compare
        /// methods; the third dimension has one layer.
        /// </summary>
        public int[, ,] lGrid = new int[200, 200, 1];
        /// <summary>
        /// Both start at 0, so only cells with x below 2 and z below 1 count as in range until they
        /// are set.
        /// </summary>
        public int maxX = 0;
        public int maxZ = 0;
        /// <summary>
        /// Cell coordinates for the nine probe points, indexed like eeColPoints.
        /// </summary>
        public int[] gridIDX = new int[9];
        public int[] gridIDZ = new int[9];

        public bool colCenter = false;
        public bool colXP = false;
        public bool colXM = false;
        public bool colZP = false;
        public bool colZM = false;
        public bool colXPZM = false;
        public bool colXPZP = false;
        public bool colXMZM = false;
        public bool colXMZP = false;

        public float standardOffest = 5;
        public float reduce = 10;
        public float distanceCompare= 2.5f;
        public float padding = 3.25f;
        /// <summary>
        /// Probe order, matching the slots FindGridIDALL writes and the flags CompareAll sets.
        /// </summary>
        public enum eeColPoints
        {
            Center = 0,
            XP = 1,
            XM = 2,
            ZP = 3,
            ZM = 4,
            XPZP = 5,
            XPZM = 6,
            XMZP = 7,
            XMZM = 8
        }

        public LevelGridCol()
        {
        }

        /// <summary>
        /// Cells are 4 units wide, and +2 centres them: X in [-2, 2) maps to cell 0 and X = 5 to
        /// cell 1. Rounding down sends X below -2 to a negative cell, which CompareGrid flags, so a
        /// probe point off the map is caught even while the centre is on it.
        /// </summary>
        public void FindGridID(Vector3 offset, int item2Check)
        {
            gridIDX[item2Check] = (int)Math.Floor((offset.X + 2)/ 4);
            gridIDZ[item2Check] = (int)Math.Floor((offset.Z + 2)/ 4); 
        }

        /// <summary>
        /// Side probes sit standardOffset away along X or Z; diagonal probes are pulled in by
        /// reduce, so with 5 and 10 they lie 0.5 away on each axis. Both values overwrite the
        /// fields.
        /// </summary>
        public void FindGridIDALL(Vector3 offset,float _standardOffset, float _reduce) //always take the dude and check 9 different points with this, doing it here will save calculations
        {
            standardOffest = _standardOffset;
            reduce = _reduce;

            FindGridID(offset, (0));
            FindGridID(offset + (new Vector3(standardOffest, 0, 0)), (1));
            FindGridID(offset + (new Vector3(-standardOffest,0,0)),(2));
            FindGridID(offset + (new Vector3(0, 0, standardOffest)), (3));
            FindGridID(offset + (new Vector3(0, 0, -standardOffest)), (4));
            FindGridID(offset + (new Vector3(standardOffest / reduce, 0, standardOffest/reduce)), (5));
            FindGridID(offset + (new Vector3(standardOffest / reduce, 0, -standardOffest / reduce)), (6));
            FindGridID(offset + (new Vector3(-standardOffest / reduce, 0, standardOffest / reduce)), (7));
            FindGridID(offset + (new Vector3(-standardOffest / reduce, 0, -standardOffest / reduce)), (8));
        }

        /// <summary>
        /// Needs FindGridIDALL first, because CompareGrid picks cells from the stored probe IDs;
        /// every probe is then tested against this one centre offset for the edge and padding
        /// checks.
        /// </summary>
        public void CompareAll(Vector3 offset, Matrix[] instanceTransforms, float _distanceCompare, float _padding)
        {
            distanceCompare = _distanceCompare;
            padding = _padding;
            colCenter = CompareGrid(offset, instanceTransforms, (0),distanceCompare);
            colXP = CompareGrid(offset, instanceTransforms, (1), distanceCompare);
            colXM = CompareGrid(offset, instanceTransforms, (2), distanceCompare);
            colZP = CompareGrid(offset, instanceTransforms, (3), distanceCompare);
            colZM = CompareGrid(offset, instanceTransforms, (4), distanceCompare);
            colXPZP = CompareGrid(offset, instanceTransforms, (5), distanceCompare);
            colXPZM = CompareGrid(offset, instanceTransforms, (6), distanceCompare);
            colXMZP = CompareGrid(offset, instanceTransforms, (7), distanceCompare);
            colXMZM = CompareGrid(offset, instanceTransforms, (8), distanceCompare);
        }

        public void Reset()
        {
            colCenter = false;
            colXP = false;
            colXM = false;
            colZP = false;
            colZM = false;
            colXPZM = false;
            colXPZP = false;
            colXMZM = false;
            colXMZP = false;
        }

        public bool CompareGrid(Vector3 offset, Matrix[] instanceTransforms, int item2check, float distance)
        {
            bool colGrid = false;

            int x = gridIDX[item2check];
            int z = gridIDZ[item2check]; 

            // Off-map cells count as collisions: a negative index or a position at or below -2 is
            // flagged and clamped to 0, so the lookup below still has a cell to read.
            if (x < 0 || offset.X <= -2)
            {
                x = 0; colGrid = true;
            }

            if (z < 0 || offset.Z <= -2)
            {
                z = 0; colGrid = true;
            }

            // The upper bounds differ by axis: X is in range below maxX + 2, Z below maxZ + 1.
            if (!(x < maxX + 2)) 
            {
                colGrid = true;
            }

            if (!(z < maxZ + 1))
            {
                colGrid = true;
            }
            
            // With Y zeroed, the test asks whether the cell instance's height times 100 exceeds
            // distance: a Translation.Y of 0.05 gives 5, above the default 2.5. Such a cell blocks
            // only if the offset is within padding of the instance on both X and Z.
            offset.Y = 0;

            if (Math.Abs(offset.Y - instanceTransforms[lGrid[x, z, 0]].Translation.Y * 100) > distance)
            {
                if ((float)Math.Abs(offset.X -instanceTransforms[lGrid[x, z, 0]].Translation.X) < padding 
                    &&(float)Math.Abs(offset.Z - instanceTransforms[lGrid[x, z, 0]].Translation.Z) < padding)
                {
                    colGrid = true;
                }
            }

            return colGrid;

        }


        public bool CompareGridBullet(Vector3 offset, Matrix[] instanceTransforms, int item2check, float distance)
        {
            bool colGrid = false;

            // Truncates instead of flooring: X = 5 gives (5 + 2) / 4 = 1.75, so cell 1.
            int x = (int)((offset.X + 2) / 4);
            int z = (int)((offset.Z + 2) / 4); 

            if (x < 0 || offset.X <= -2)
            {
                x = 0; colGrid = true;
            }

            if (z < 0 || offset.Z <= -2)
            {
                z = 0; colGrid = true;
            }

            if (!(x < maxX + 2))
            {
               
                colGrid = true;
            }

            if (!(z < maxZ + 1))
            {
               
                colGrid = true;
            }

            offset.Y = 0;

            // Any cell whose instance is tall enough blocks, with no padding test.
            if (Math.Abs(offset.Y - instanceTransforms[lGrid[x, z, 0]].Translation.Y * 100) > distance)
                colGrid = true;

            return colGrid;

        }
    }
}
