using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace MyCatVsZombies
{
    /// <summary>
    /// Sets per-character collision flags from the colour of map tiles around a position. Update
    /// must run before MovementLimiter or MovementLimiterZombie, which only read the flags it sets.
    /// </summary>
    public class LevelGridCollision
    {


        // when checking to see if the character can move to a new
        // position a circle of radius standardOffset is created
        // around the requested offset position. If any part of
        // the circle's circumference lands on a colidable tile,
        // then collision occurs and the player
        // has to stay in their current position
        public int standardOffset = 1;

        /// <summary>
        /// Divisor for the diagonal probes. It uses integer division, so with standardOffset 20 and
        /// cornerReduce 2 the corners are probed 10 units out on each axis. A value of 0 throws
        /// DivideByZeroException in Update.
        /// </summary>
        public int cornerReduce = 2;

        // 0 is a regular collision checker which checks for stashes and saves
        // 1 is a zombie collision checker which only checks bounds and obstacles
        public int colType = 0;

        /// <summary>
        /// Only the four-argument constructor sets this. While it is null, stash collisions are
        /// never flagged.
        /// </summary>
        public StashManager stashManager = null;

        // constuctor
        public LevelGridCollision(int _standardOffset, int _cornerReduce, int _colType)
        {
            standardOffset = _standardOffset;
            cornerReduce = _cornerReduce;
            colType = _colType;

        }


        // constuctor overriden, this one passes in the stash manager
        public LevelGridCollision(int _standardOffset, int _cornerReduce, int _colType, StashManager _stashManger)
        {
            standardOffset = _standardOffset;
            cornerReduce = _cornerReduce;
            colType = _colType;
            stashManager = _stashManger;

        }


        // update which sets all collision flags in the character based upon the current offset
        public void Update(LevelGrid levelGrid, Vector2 offset)
        {
            // reset all collision bools
            Reset();

            // detect collisions all around circumference of circle around offset
            colXP = CheckIfCol(offset + new Vector2(standardOffset, 0), levelGrid);
            // The Y probes are inverted against the names: colYP probes at -standardOffset and
            // colYM at +standardOffset. MovementLimiter depends on this pairing.
            colXM = CheckIfCol(offset + new Vector2(-standardOffset, 0), levelGrid);
            colYP = CheckIfCol(offset + new Vector2(0, -standardOffset), levelGrid);
            colYM = CheckIfCol(offset + new Vector2(0, standardOffset), levelGrid);

            // In the corner names, YM is the +Y side and YP the -Y side, matching the axis probes
            // above.
            colXPYM = CheckIfCol(offset + new Vector2(standardOffset / cornerReduce, standardOffset / cornerReduce), levelGrid);
            colXPYP = CheckIfCol(offset + new Vector2(standardOffset / cornerReduce, -standardOffset / cornerReduce), levelGrid);
            colXMYM = CheckIfCol(offset + new Vector2(-standardOffset / cornerReduce, standardOffset / cornerReduce), levelGrid);
            colXMYP = CheckIfCol(offset + new Vector2(-standardOffset / cornerReduce, -standardOffset / cornerReduce), levelGrid);

        }


        // tiles are assigned colors where
        // blue and black tiles are colidable
        // on the item layer blue (stash) is colidable,
        // cyan (shop) is colidable when colType is zombie
        // and yellow (save) is colidable when colType is regular
        // others are non colidable

        public bool CheckIfCol(Vector2 offsetFinal, LevelGrid levelGrid)
        {
            // A tile blocks movement unless every clause inside the negation holds. Pure blue or
            // pure black terrain blocks, and so does a pure blue item. A pure cyan item blocks
            // only when colType is not 0, and a pure yellow item blocks only when colType is 0.
            bool val = false;

            // convert the updated offset to an index;
            // the index represents what tile of the level grid is being occupied.
            int idx = levelGrid.IndexFromOffset(offsetFinal);

            // get the tile of current index
            Color tile = levelGrid.colorArrayTiles[idx];
            // Both colour arrays are indexed by the same idx, so they must be the same size as the
            // grid IndexFromOffset maps into.
            Color tileItem = levelGrid.colorStashArray[idx];

            if (!((tile.B != 255 || tile.G != 0 || tile.R != 0) &&
                (tile.R != 0 || tile.G != 0 || tile.B != 0) &&
                (tileItem.B != 255 || tileItem.G != 0 || tileItem.R != 0) &&
                ((colType == 0 || tileItem.R != 0 || tileItem.G != 255 || tileItem.B != 255)) &&
                !(colType == 0 && tileItem.R == 255 && tileItem.G == 255 && tileItem.B == 0)))
            {
                val = true;
                if (colType == 0 && stashManager != null)
                {
                    // A stash is flagged only while it is unlooted. A looted stash still blocks,
                    // because val is already true at this point.
                    if (tileItem.R == 0 && tileItem.G == 0 && tileItem.B == 255)
                    {
                        if (stashManager.stashes[stashManager.StashIndexFromColorIndex(idx)].isLooted == false)
                        {
                            colStash = true;
                            // The last probe to hit an unlooted stash in Update sets this index.
                            stashManager.indexOfCollision = stashManager.StashIndexFromColorIndex(idx);
                        }
                    }
                }

                if (colType == 0 && tileItem.R == 255 && tileItem.G == 255 && tileItem.B == 0)
                {
                    // colSave is set whenever a save tile is touched, and it also makes the tile
                    // block movement.
                    colSave = true;
                }



            }
            

            // colStash and colSave are never cleared here. They build up across the probes until
            // the next Reset.
            return val;
        }


        // specifically made for zomebies who are going forawing
        // to make thier ants more aggressive, they ignore cover if they are
        // not blocked by an obstacle going foward.

        public bool CheckIfColZomForward(Vector2 offsetFinal, LevelGrid levelGrid)
        {
            bool val = false;

            // convert the updated offset to an index;
            // the index represents what tile of the level grid is being occupied.
            int idx = levelGrid.IndexFromOffset(offsetFinal);

            // get the tile of current index
            Color tile = levelGrid.colorArrayTiles[idx];
            Color tileItem = levelGrid.colorStashArray[idx];

            // This matches CheckIfCol with colType treated as nonzero, so cyan and yellow items
            // always block, whatever this instance's colType is.
            if (!((tile.B != 255 || tile.G != 0 || tile.R != 0) &&
                (tile.R != 0 || tile.G != 0 || tile.B != 0) &&
                (tileItem.B != 255 || tileItem.G != 0 || tileItem.R != 0) &&
                (tileItem.R != 0 || tileItem.G != 255 || tileItem.B != 255) &&
                !(tileItem.R == 255 && tileItem.G == 255 && tileItem.B == 0)))
            {
                // Because of the condition above, the colSave branch below can never be reached,
                // since a yellow tile never lets this block run with colType 0.
                val = true;
                if (colType == 0 && stashManager != null)
                {
                    if (tileItem.R == 0 && tileItem.G == 0 && tileItem.B == 255)
                    {
                        if (stashManager.stashes[stashManager.StashIndexFromColorIndex(idx)].isLooted == false)
                        {
                            colStash = true;
                            stashManager.indexOfCollision = stashManager.StashIndexFromColorIndex(idx);
                        }
                    }
                }

                if (colType == 0 && tileItem.R == 255 && tileItem.G == 255 && tileItem.B == 0)
                {
                    colSave = true;
                }



            }            

            return val;
        }


        // not using this
        public bool StashCol(Vector2 offsetFinal, LevelGrid levelGrid)
        {
            bool val = false;

            return val;
        }




        /// <summary>
        /// Zeroes each axis of the move that heads into a blocked probe. A corner hit cancels both
        /// of its axes, so diagonal sliding along a wall stops when a corner probe hits.
        /// </summary>
        public Vector2 MovementLimiter(Vector2 _moveVector)
        {
            Vector2 _moveVectorNew = _moveVector;


            if ((colXP == true && _moveVectorNew.X > 0) ||
                (colXPYM == true && _moveVectorNew.X > 0) ||
                (colXPYP == true && _moveVectorNew.X > 0))
            {
                _moveVectorNew.X = 0;
            }




            if ((colXM == true && _moveVectorNew.X < 0) ||
                (colXMYM == true && _moveVectorNew.X < 0) ||
                (colXMYP == true && _moveVectorNew.X < 0))
            {
                _moveVectorNew.X = 0;
            }



            // Y positive here is paired with the YP probes, which sit on the -Y side. This only
            // works if the caller applies move.Y with the opposite sign to offset Y.
            if ((colYP == true && _moveVectorNew.Y > 0) ||
                (colXMYP == true && _moveVectorNew.Y > 0) ||
                (colXPYP == true && _moveVectorNew.Y > 0))
            {
                _moveVectorNew.Y = 0;
            }



            if ((colYM == true && _moveVectorNew.Y < 0) ||
                (colXMYM == true && _moveVectorNew.Y < 0) ||
                (colXPYM == true && _moveVectorNew.Y < 0))
            {
                _moveVectorNew.Y = 0;
            }






            return _moveVectorNew;
        }




        /// <summary>
        /// Same as MovementLimiter, except the X tests are reversed. This suits a caller whose X
        /// move has the opposite sign to offset X.
        /// </summary>
        public Vector2 MovementLimiterZombie(Vector2 _moveVector)
        {
            Vector2 _moveVectorNew = _moveVector;


            if ((colXP == true && _moveVectorNew.X < 0) ||
                (colXPYM == true && _moveVectorNew.X < 0) ||
                (colXPYP == true && _moveVectorNew.X < 0))
            {
                _moveVectorNew.X = 0;
            }




            if ((colXM == true && _moveVectorNew.X > 0) ||
                (colXMYM == true && _moveVectorNew.X > 0) ||
                (colXMYP == true && _moveVectorNew.X > 0))
            {
                _moveVectorNew.X = 0;
            }



            if ((colYP == true && _moveVectorNew.Y > 0) ||
                (colXMYP == true && _moveVectorNew.Y > 0) ||
                (colXPYP == true && _moveVectorNew.Y > 0))
            {
                _moveVectorNew.Y = 0;
            }



            if ((colYM == true && _moveVectorNew.Y < 0) ||
                (colXMYM == true && _moveVectorNew.Y < 0) ||
                (colXPYM == true && _moveVectorNew.Y < 0))
            {
                _moveVectorNew.Y = 0;
            }






            return _moveVectorNew;
        }





        // reset all collision bools
        public void Reset()
        {
            colCenter = false;
            colXP = false;
            colXM = false;
            colYP = false;
            colYM = false;
            colXPYM = false;
            colXPYP = false;
            colXMYM = false;
            colXMYP = false;

            colStash = false;
            colShop = false;
            colSave = false;
        }








        /// <summary>
        /// YM is spelled ZM in this enum.
        /// </summary>
        public enum eeColPoints
        {
            Center,
            XP,
            XM,
            YP,
            ZM,

            XPYP,
            XPYM,
            XMYP,
            XMYM
        }


        // max x index (a multiple of 16)
        public int maxX = 0;
        public int maxZ = 0;




        // assume object is 16 tiles by 16 tiles in size
        // 16x16

        // | 0 | 1 | 2 |
        // | 3 | 4 | 5 |
        // | 6 | 7 | 8 |

        public int[] gridIDX = new int[9];
        public int[] gridIDY = new int[9];



        // colisions


        public bool colCenter = false;

        public bool colXP = false;
        public bool colXM = false;
        public bool colYP = false;
        public bool colYM = false;

        public bool colXPYM = false;
        public bool colXPYP = false;
        public bool colXMYM = false;
        public bool colXMYP = false;


        public bool colStash = false;
        public bool colShop = false;
        public bool colSave = false;



    }
}
