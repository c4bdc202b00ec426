/*
 * Holds a 1000 by 1000 cell map as four flat Color arrays, one entry per cell in row-major order,
 * and turns exact colour values in them into tile, overlay, edge, doodad, stash and grate draws.
 * LevelGridStatic carries the shared cell size, map size and the scrolling globalOffset that every
 * draw adds to a cell's world position to get its screen position. The Set*Loc methods scan
 * colorStashArray once to place zombies, stashes and save points by colour. The viewport draw
 * methods walk only a 14 by 9 block of cells starting at the view origin, and convert positions to
 * array indices through IndexFromOffset. levelTextures entries must be set before any draw, since
 * the constructor only allocates the colour arrays and the texture array starts empty.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCatVsZombies
{
    //each square in the grid is 100x100 
    public static class LevelGridStatic
    {

        /// <summary>
        /// World units per cell; IndexFromOffset divides by it and the draw loops multiply cell
        /// counts by it, so with 100 a world position of (250, 370) falls in cell (2, 3).
        /// </summary>
        public static float gridSize = 100;

        /// <summary>
        /// Cells per row and number of rows; their product, 1,000,000, must match the array lengths
        /// allocated in the LevelGrid constructor, because both index helpers clamp to that
        /// product.
        /// </summary>
        public static int gridWidthX = 1000;
        public static int gridWidthY = 1000;

        /// <summary>
        /// Added to every cell's world position when drawing; the draw loops take the absolute
        /// value of globalOffset divided by gridSize as the first visible cell, so it is expected
        /// to be zero or negative as the view moves right and down.
        /// </summary>
        public static Vector2 globalOffset = new Vector2(0, 0);

        public static Vector2 screenOffset = new Vector2(640, 360);

        public static Vector2 bulletChange = new Vector2(0, 0);
        public static Vector2 bulletChangeZ = new Vector2(0, 0);

    }

    public class LevelGrid
    {

        /// <summary>
        /// Allocates one Color per cell for each of the four maps; entries start as Color's default
        /// with all channels 0, which passes the black test used by Draw and Draw2 until something
        /// writes them.
        /// </summary>
        public LevelGrid()
        {
            colorArrayTiles = new Color[1000000];
            colorArrayTilesTop = new Color[1000000];
            colorStashArray = new Color[1000000];
            colorDoodadArray = new Color[1000000];
        }

        /// <summary>
        /// Scans colorStashArray row by row (y outer, x inner) and hands each pure red cell (255,
        /// 0, 0) to the next entry of zM.zombies, so zombies are filled in reading order of the
        /// map; alpha is not checked. The stored offset is the negated world position of the cell,
        /// e.g. cell (12, 4) gives (-1200, -400).
        /// </summary>
        public void SetZombieLoc(ZombieManager zM)
        {
            int x = 0;
            int y = 0;
            int currentIndex = 0;

            // Both counters are reset before the scan, so repeated calls do not add to earlier
            // totals.
            ZombieStatic.NUMZOM = 0;
            GameManager.showNumOfZombiesTotal = 0;

            while (y < 1000)
            {
                while (x < 1000)
                {

                    // IndexFromCount takes cell coordinates rather than world units, so (x, y)
                    // maps straight to y * 1000 + x.
                    Color currentCol = colorStashArray[IndexFromCount(new Vector2(x, y))];
                    if (currentCol.R == 255 && currentCol.G == 0 && currentCol.B == 0)
                    {

                        ZombieStatic.NUMZOM++;

                        zM.zombies[currentIndex].offset = new Vector2(-x * 100, -y * 100);
                        currentIndex++;
                        if (currentIndex > zM.zombies.Length - 1)
                            currentIndex = 999;
                        GameManager.showNumOfZombiesTotal++;

                    }

                    x++;
                }
                x = 0;
                y++;
            }

        }

        /// <summary>
        /// Same row-major scan as SetZombieLoc, but for pure blue cells (0, 0, 255), storing the
        /// cell's positive world position, e.g. cell (3, 7) becomes (300, 700); stashes are
        /// numbered in the order their cells are met. DrawStash tests the same blue colour when
        /// drawing stash tiles.
        /// </summary>
        public void SetStashLoc(StashManager sM)
        {
            int x = 0;
            int y = 0;
            int currentIndex = 0;

            while (y < 1000)
            {
                while (x < 1000)
                {

                    Color currentCol = colorStashArray[IndexFromCount(new Vector2(x, y))];
                    if (currentCol.R == 0 && currentCol.G == 0 && currentCol.B == 255)
                    {

                        sM.stashes[currentIndex].location = new Vector2(x * 100, y * 100);
                        currentIndex++;
                        if (currentIndex > sM.stashes.Length - 1)
                            currentIndex = 99;

                    }

                    x++;
                }
                x = 0;
                y++;
            }

        }

        /// <summary>
        /// Row-major scan for yellow cells (255, 255, 0), writing each cell's world position into
        /// the next saveLocations slot; DrawStash draws levelTextures[22] on the same colour.
        /// </summary>
        public void SetSaveLoc(StashManager sM)
        {
            int x = 0;
            int y = 0;
            int currentIndex = 0;

            while (y < 1000)
            {
                while (x < 1000)
                {

                    Color currentCol = colorStashArray[IndexFromCount(new Vector2(x, y))];
                    if (currentCol.R == 255 && currentCol.G == 255 && currentCol.B == 0)
                    {

                        sM.saveLocations[currentIndex] = new Vector2(x * 100, y * 100);
                        currentIndex++;
                        if (currentIndex > sM.saveLocations.Length - 1)
                            currentIndex = 9;

                    }

                    x++;
                }
                x = 0;
                y++;
            }

        }

        /// <summary>
        /// Draws the base layer: levelTextures[10] at the screen origin, then for each visible cell
        /// a texture chosen by the exact colour in colorArrayTiles, with overlays taken from
        /// colorArrayTilesTop. Example: globalOffset (-1250, -430) gives first cell (12, 4), so
        /// columns 12 to 25 and rows 4 to 12 are drawn, and cell (12, 4) lands at screen position
        /// (-50, -30).
        /// </summary>
        public void Draw(SpriteBatch sb)
        {

            // Lerp with amount 0 returns Color.White unchanged.
            DrawHelpers.DrawLevelTile(sb, levelTextures[10], Vector2.Zero, Color.Lerp(Color.White, Color.Transparent, 0));

            // Casting to int truncates to the cell holding the view's top-left corner; because of
            // Math.Abs a positive globalOffset would select the same cells as its negation.
            int currentOffsetX = (int)Math.Abs(LevelGridStatic.globalOffset.X / LevelGridStatic.gridSize);
            int currentOffsetY = (int)Math.Abs(LevelGridStatic.globalOffset.Y / LevelGridStatic.gridSize);

            int i = currentOffsetX;
            int j = currentOffsetY;


            // Columns are the outer loop and rows the inner, so j is reset to the first visible
            // row for every column.
            while (i < drawTimesW + currentOffsetX)
            {
                j = currentOffsetY;
                while (j < drawTimesH + currentOffsetY)
                {

                    //just using this as a number lookup
                    Vector2 newOffset = new Vector2(i * LevelGridStatic.gridSize, j * LevelGridStatic.gridSize);

                    // Black cells (R, G and B all 0, alpha ignored) get levelTextures[1]; this
                    // includes cells never written, since Color's default is all zero.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].R == 0
                        && colorArrayTiles[IndexFromOffset(newOffset)].B == 0
                        && colorArrayTiles[IndexFromOffset(newOffset)].G == 0)
                    {

                        DrawHelpers.DrawLevelTile2(sb, levelTextures[1], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[1].Width, levelTextures[1].Height), Color.White);
                    }

                    // A cell with R or G at 255 gets at most one overlay from colorArrayTilesTop,
                    // because the six exact colours tested below are all different: (255,0,0),
                    // (0,255,0), (0,0,255), (255,255,0), (150,0,0) and (0,150,0).
                    if (colorArrayTiles[IndexFromOffset(newOffset)].R == 255
                        || colorArrayTiles[IndexFromOffset(newOffset)].G == 255)
                    {

                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].R == 255
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].G == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].B == 0)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[6], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[6].Width, levelTextures[6].Height), Color.Gray);
                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].G == 255
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].R == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].B == 0)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[23], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[23].Width, levelTextures[23].Height), Color.Lerp(Color.DarkGray, Color.Black, 0.25f));
                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].B == 255
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].R == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].G == 0)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[11], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[4].Width, levelTextures[4].Height), Color.DarkGray);
                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].B == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].R == 255
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].G == 255)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[25], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[4].Width, levelTextures[4].Height), Color.Lerp(Color.White, Color.Black, 0.25f));
                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].B == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].R == 150
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].G == 0)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[26], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[4].Width, levelTextures[4].Height), Color.DarkGray);
                        if (colorArrayTilesTop[IndexFromOffset(newOffset)].B == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].R == 0
                            && colorArrayTilesTop[IndexFromOffset(newOffset)].G == 150)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[24], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[4].Width, levelTextures[4].Height), Color.DarkGray);

                    }

                    // Tested independently of the branches above, so a cell with B at 255 and also
                    // R or G at 255 issues both the overlay draw and this levelTextures[2] draw,
                    // overlay first.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].B == 255)
                    {

                        DrawHelpers.DrawLevelTile2(sb, levelTextures[2], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[2].Width, levelTextures[2].Height), Color.White);

                    }

                    j++;
                }

                i++;
            }

        }

        /// <summary>
        /// Draws the second layer: green-cell tops, edge strips along blue and black cells, and
        /// doodads on cells with R or G at 255. Columns run from one left of the view to one past
        /// its right, and rows from the view's first row to one past its last, so strips of partly
        /// visible neighbours are still drawn. Edge strips use levelTextures[8] through
        /// DrawWithOffset2 with one angle per side: north π, south 0, east -π/2, west π/2.
        /// </summary>
        public void Draw2(SpriteBatch sb)
        {

            int currentOffsetX = (int)Math.Abs(LevelGridStatic.globalOffset.X / LevelGridStatic.gridSize);
            int currentOffsetY = (int)Math.Abs(LevelGridStatic.globalOffset.Y / LevelGridStatic.gridSize);

            int i = currentOffsetX - 1;
            int j = currentOffsetY - 1;

            while (i < drawTimesW + currentOffsetX + 1)
            {
                j = currentOffsetY;
                while (j < drawTimesH + currentOffsetY + 1)
                {

                    //just using this as a number lookup
                    Vector2 newOffset = new Vector2(i * LevelGridStatic.gridSize, j * LevelGridStatic.gridSize);



                    // Green cells get levelTextures[12]; a cell with both G and B at 255 also goes
                    // through the edge block below.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].G == 255)
                    {

                        DrawHelpers.DrawLevelTile2(sb, levelTextures[12], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[12].Width, levelTextures[12].Height), Color.White);

                    }

                    // For a blue cell, CheckIfEdgeDraw tells for each side whether the neighbour
                    // has R at 255 or is black, and a strip is drawn on every side where it does.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].B == 255)
                    {

                        if (CheckIfEdgeDraw(0, newOffset))
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2, levelTextures[8].Height / 2), Vector2.Zero, (float)Math.PI, Color.Gray);
                        // East strips may get extra copies shifted 10 units up or down: the upper
                        // one only when this cell has no north strip and the cell above has no
                        // east strip, the lower one only when there is no south strip and the cell
                        // below has no east strip.
                        if (CheckIfEdgeDraw(3, newOffset))
                        {
                            if (!CheckIfEdgeDraw(0, newOffset) && !CheckIfEdgeDraw(3, newOffset - new Vector2(0, LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + -10), Vector2.Zero, -(float)Math.PI / 2, Color.Gray);
                            if (!CheckIfEdgeDraw(1, newOffset) && !CheckIfEdgeDraw(3, newOffset - new Vector2(0, -LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 10), Vector2.Zero, -(float)Math.PI / 2, Color.Gray);
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 1), Vector2.Zero, -(float)Math.PI / 2, Color.Gray);
                        }
                        // West strips mirror the east ones with angle π/2, testing side 2 on the
                        // cells above and below.
                        if (CheckIfEdgeDraw(2, newOffset))
                        {
                            if (!CheckIfEdgeDraw(0, newOffset) && !CheckIfEdgeDraw(2, newOffset - new Vector2(0, LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + -10), Vector2.Zero, (float)Math.PI / 2, Color.Gray);
                            if (!CheckIfEdgeDraw(1, newOffset) && !CheckIfEdgeDraw(2, newOffset - new Vector2(0, -LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 10), Vector2.Zero, (float)Math.PI / 2, Color.Gray);
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 1), Vector2.Zero, (float)Math.PI / 2, Color.Gray);
                        }
                        if (CheckIfEdgeDraw(1, newOffset))
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 1), Vector2.Zero, 0f, Color.Gray);


                    }

                    // Black cells get white strips, but CheckIfEdgeDrawW only counts neighbours
                    // with R at 255, so two adjacent black cells produce no strip between them
                    // while a blue cell next to a black one does get one.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].R == 0
                        && colorArrayTiles[IndexFromOffset(newOffset)].G == 0
                        && colorArrayTiles[IndexFromOffset(newOffset)].B == 0)
                    {

                        Color drawColor = Color.White;

                        if (CheckIfEdgeDrawW(0, newOffset))
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2, levelTextures[8].Height / 2), Vector2.Zero, (float)Math.PI, drawColor);

                        if (CheckIfEdgeDrawW(1, newOffset))
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 1), Vector2.Zero, 0f, drawColor);
                        if (CheckIfEdgeDrawW(3, newOffset))
                        {
                            if (!CheckIfEdgeDrawW(0, newOffset) && !CheckIfEdgeDrawW(3, newOffset - new Vector2(0, LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + -10), Vector2.Zero, -(float)Math.PI / 2, drawColor);
                            if (!CheckIfEdgeDrawW(1, newOffset) && !CheckIfEdgeDrawW(3, newOffset - new Vector2(0, -LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 10), Vector2.Zero, -(float)Math.PI / 2, drawColor);
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 1), Vector2.Zero, -(float)Math.PI / 2, drawColor);
                        }
                        if (CheckIfEdgeDrawW(2, newOffset))
                        {
                            if (!CheckIfEdgeDrawW(0, newOffset) && !CheckIfEdgeDrawW(2, newOffset - new Vector2(0, LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + -10), Vector2.Zero, (float)Math.PI / 2, drawColor);
                            if (!CheckIfEdgeDrawW(1, newOffset) && !CheckIfEdgeDrawW(2, newOffset - new Vector2(0, -LevelGridStatic.gridSize)))
                                DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2 + 10), Vector2.Zero, (float)Math.PI / 2, drawColor);
                            DrawHelpers.DrawWithOffset2(sb, levelTextures[8], newOffset + LevelGridStatic.globalOffset + new Vector2(levelTextures[8].Width / 2 + 1, levelTextures[8].Height / 2), Vector2.Zero, (float)Math.PI / 2, drawColor);
                        }
                    }


                    // Doodads come from colorDoodadArray at the same index: B above 150, G above
                    // 200 and R in one of three ranges (176–199, 200–220, 221–255) each add a
                    // draw, so one cell can carry up to three. The channel value itself is passed
                    // as DrawWithOffset's fifth argument, with R divided by 5 first, e.g. R 210
                    // selects levelTextures[16] and passes 42.
                    if (colorArrayTiles[IndexFromOffset(newOffset)].R == 255
                        || colorArrayTiles[IndexFromOffset(newOffset)].G == 255)
                    {
                        if (colorDoodadArray[IndexFromOffset(newOffset)].B > 150)
                            DrawHelpers.DrawWithOffset(sb, levelTextures[18], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[2].Width, levelTextures[2].Height), colorDoodadArray[IndexFromOffset(newOffset)].B, Color.Lerp(Color.White, Color.Transparent, 0));
                        if (colorDoodadArray[IndexFromOffset(newOffset)].R > 175 && colorDoodadArray[IndexFromOffset(newOffset)].R < 200)
                            DrawHelpers.DrawWithOffset(sb, levelTextures[17], newOffset + LevelGridStatic.globalOffset + new Vector2(50, 50), new Vector2(levelTextures[2].Width, levelTextures[2].Height), colorDoodadArray[IndexFromOffset(newOffset)].R / 5, Color.Lerp(Color.White, Color.Transparent, 0.5f));
                        if (colorDoodadArray[IndexFromOffset(newOffset)].R >= 200 && colorDoodadArray[IndexFromOffset(newOffset)].R <= 220)
                            DrawHelpers.DrawWithOffset(sb, levelTextures[16], newOffset + LevelGridStatic.globalOffset + new Vector2(50, 50), new Vector2(levelTextures[2].Width, levelTextures[2].Height), colorDoodadArray[IndexFromOffset(newOffset)].R / 5, Color.Lerp(Color.White, Color.Transparent, 0.5f));
                        if (colorDoodadArray[IndexFromOffset(newOffset)].R > 220)
                            DrawHelpers.DrawWithOffset(sb, levelTextures[15], newOffset + LevelGridStatic.globalOffset + new Vector2(50, 50), new Vector2(levelTextures[2].Width, levelTextures[2].Height), colorDoodadArray[IndexFromOffset(newOffset)].R / 5, Color.Lerp(Color.White, Color.Transparent, 0.5f));
                        if (colorDoodadArray[IndexFromOffset(newOffset)].G > 200)
                            DrawHelpers.DrawWithOffset(sb, levelTextures[19], newOffset + LevelGridStatic.globalOffset + new Vector2(50, 50), new Vector2(levelTextures[2].Width, levelTextures[2].Height), colorDoodadArray[IndexFromOffset(newOffset)].G, Color.Lerp(Color.White, Color.Transparent, 0));
                    }

                    j++;
                }
                i++;
            }

        }

        /// <summary>
        /// Draws levelTextures[21] grateOffset.Length - 1 times, 99 with the array's 100 entries,
        /// along one fixed world row at y 72900, starting at x 17250 and stepping 100 units; the
        /// positions come from these constants, not from the entries of grateOffset.
        /// </summary>
        public void DrawGrates(SpriteBatch sb)
        {

            int i = 0;

            while (i < grateOffset.Length - 1)
            {
                DrawHelpers.DrawWithOffset(sb, levelTextures[21], new Vector2(17300 + (i * 100), 72900) + LevelGridStatic.globalOffset + new Vector2(-50, 0), new Vector2(levelTextures[21].Width, levelTextures[21].Height), 0, Color.Lerp(Color.White, Color.Transparent, 0));

                i++;
            }

        }

        /// <summary>
        /// Draws markers for the visible cells from exact colours in colorStashArray: blue
        /// (0,0,255) cells get levelTextures[13] and, while the matching stash is not looted,
        /// levelTextures[14] as well; green (0,255,0) cells get levelTextures[20] shifted by (50,
        /// 3); yellow (255,255,0) cells get levelTextures[22]. Red cells draw nothing here.
        /// </summary>
        public void DrawStash(SpriteBatch sb, StashManager stashManager)
        {

            int currentOffsetX = (int)Math.Abs(LevelGridStatic.globalOffset.X / LevelGridStatic.gridSize);
            int currentOffsetY = (int)Math.Abs(LevelGridStatic.globalOffset.Y / LevelGridStatic.gridSize);

            int i = currentOffsetX;
            int j = currentOffsetY;


            while (i < drawTimesW + currentOffsetX)
            {
                j = currentOffsetY;
                while (j < drawTimesH + currentOffsetY)
                {

                    //just using this as a number lookup
                    Vector2 newOffset = new Vector2(i * LevelGridStatic.gridSize, j * LevelGridStatic.gridSize);

                    if (colorStashArray[IndexFromOffset(newOffset)].R == 0
                        && colorStashArray[IndexFromOffset(newOffset)].B == 255
                        && colorStashArray[IndexFromOffset(newOffset)].G == 0)
                    {
                        DrawHelpers.DrawLevelTile2(sb, levelTextures[13], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[13].Width, levelTextures[13].Height), Color.White);

                        // The flat cell index is turned into a slot of stashManager.stashes by
                        // StashManager, and that slot's isLooted decides whether the second
                        // texture is drawn.
                        int stashIndex = stashManager.StashIndexFromColorIndex(IndexFromOffset(newOffset));

                        if (!stashManager.stashes[stashIndex].isLooted)
                            DrawHelpers.DrawLevelTile2(sb, levelTextures[14], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[14].Width, levelTextures[14].Height), Color.White);
                    }

                    if (colorStashArray[IndexFromOffset(newOffset)].R == 0
                        && colorStashArray[IndexFromOffset(newOffset)].B == 0
                        && colorStashArray[IndexFromOffset(newOffset)].G == 255)
                    {
                        DrawHelpers.DrawLevelTile2(sb, levelTextures[20], newOffset + LevelGridStatic.globalOffset + new Vector2(50, 3), new Vector2(levelTextures[13].Width, levelTextures[13].Height), Color.White);
                    }

                    if (colorStashArray[IndexFromOffset(newOffset)].R == 255
                        && colorStashArray[IndexFromOffset(newOffset)].B == 0
                        && colorStashArray[IndexFromOffset(newOffset)].G == 255)
                    {
                        DrawHelpers.DrawLevelTile2(sb, levelTextures[22], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[22].Width, levelTextures[22].Height), Color.White);
                    }

                    j++;
                }
                i++;
            }

        }

        /// <summary>
        /// Overload that places levelTextures[21] on every visible cyan (0,255,255) cell of
        /// colorStashArray instead of using fixed coordinates.
        /// </summary>
        public void DrawGrates(SpriteBatch sb, StashManager stashManager)
        {

            int currentOffsetX = (int)Math.Abs(LevelGridStatic.globalOffset.X / LevelGridStatic.gridSize);
            int currentOffsetY = (int)Math.Abs(LevelGridStatic.globalOffset.Y / LevelGridStatic.gridSize);

            int i = currentOffsetX;
            int j = currentOffsetY;


            while (i < drawTimesW + currentOffsetX)
            {
                j = currentOffsetY;
                while (j < drawTimesH + currentOffsetY)
                {

                    //just using this as a number lookup
                    Vector2 newOffset = new Vector2(i * LevelGridStatic.gridSize, j * LevelGridStatic.gridSize);

                    if (colorStashArray[IndexFromOffset(newOffset)].R == 0
                        && colorStashArray[IndexFromOffset(newOffset)].B == 255
                        && colorStashArray[IndexFromOffset(newOffset)].G == 255)
                    {
                        DrawHelpers.DrawLevelTile2(sb, levelTextures[21], newOffset + LevelGridStatic.globalOffset, new Vector2(levelTextures[21].Width, levelTextures[21].Height), Color.White);
                    }

                    j++;
                }
                i++;
            }

        }

        /// <summary>
        /// Converts a world position to a row-major cell index by dividing each axis by gridSize
        /// and truncating toward zero, e.g. (250, 370) gives 3 * 1000 + 2 = 3002. Results below 0
        /// become 0 and results past the last cell become 999999, so the returned index is always
        /// inside the arrays, and positions off the map read an edge cell instead.
        /// </summary>
        public int IndexFromOffset(Vector2 currentOffset)
        {
            int retIndex = ((int)(currentOffset.Y / LevelGridStatic.gridSize) * LevelGridStatic.gridWidthX) + (int)(currentOffset.X / LevelGridStatic.gridSize);
            if (retIndex < 0)
                retIndex = 0;
            if (retIndex >= LevelGridStatic.gridWidthX * LevelGridStatic.gridWidthY)
                retIndex = LevelGridStatic.gridWidthX * LevelGridStatic.gridWidthY - 1;

            return retIndex;
        }

        /// <summary>
        /// Same clamped row-major index, but from cell coordinates with no division by gridSize, so
        /// (2, 3) gives 3002.
        /// </summary>
        public int IndexFromCount(Vector2 currentOffset)
        {
            int retIndex = ((int)(currentOffset.Y) * LevelGridStatic.gridWidthX) + (int)(currentOffset.X);
            if (retIndex < 0)
                retIndex = 0;
            if (retIndex >= LevelGridStatic.gridWidthX * LevelGridStatic.gridWidthY)
                retIndex = LevelGridStatic.gridWidthX * LevelGridStatic.gridWidthY - 1;

            return retIndex;
        }


        //check outward directions to find if edge adjacent to a "grass" tile
        public bool CheckIfEdgeDraw(int edgeType, Vector2 offset2Check)
        {
            bool retOutput = false;

            //n e s w
            int IndexCheck = 0;
            if (edgeType == 0)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, -100)); }
            if (edgeType == 3)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(100, 0)); }
            if (edgeType == 1)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, 100)); }
            if (edgeType == 2)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(-100, 0)); }
            if (edgeType == 4)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, 0)); }

            // R at 255 counts whatever G and B are; otherwise only exact black (0,0,0) also
            // counts.
            if (colorArrayTiles[IndexCheck].R == 255)
            {
                retOutput = true;
            }
            else if (colorArrayTiles[IndexCheck].R == 0
                && colorArrayTiles[IndexCheck].G == 0
                && colorArrayTiles[IndexCheck].B == 0)
            {
                retOutput = true;
            }

            return retOutput;

        }

        /// <summary>
        /// Same neighbour lookup as CheckIfEdgeDraw, but only a neighbour with R at 255 returns
        /// true; Draw2 uses it for black cells so that black neighbours add no strips.
        /// </summary>
        public bool CheckIfEdgeDrawW(int edgeType, Vector2 offset2Check)
        {
            bool retOutput = false;

            //n e s w
            int IndexCheck = 0;
            if (edgeType == 0)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, -100)); }
            if (edgeType == 3)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(100, 0)); }
            if (edgeType == 1)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, 100)); }
            if (edgeType == 2)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(-100, 0)); }
            if (edgeType == 4)
            { IndexCheck = IndexFromOffset(offset2Check + new Vector2(0, 0)); }

            if (colorArrayTiles[IndexCheck].R == 255)
            {
                retOutput = true;
            }

            return retOutput;

        }

        //special case for rotating the sidewalks. 
        public float SideWalkRot()
        {
            float retRot = 0f;

            return retRot;

        }

        /// <summary>
        /// Returns 0 on every call.
        /// </summary>
        public int SideWalkTex()
        {
            int retTex = 0;


            return retTex;

        }

        /// <summary>
        /// Base colour per cell, read by Draw, Draw2 and both edge checks; the constructor replaces
        /// this null with a 1,000,000-entry array.
        /// </summary>
        public Color[] colorArrayTiles = null;
        /// <summary>
        /// Overlay colour per cell, read by Draw only for cells whose base colour has R or G at
        /// 255.
        /// </summary>
        public Color[] colorArrayTilesTop = null;

        /// <summary>
        /// Read by the three Set*Loc scans, DrawStash and DrawGrates(sb, stashManager); this one
        /// map holds the red, blue, yellow, green and cyan cell colours they test.
        /// </summary>
        public Color[] colorStashArray = null;

        /// <summary>
        /// Read only by Draw2, where separate channels choose separate doodads.
        /// </summary>
        public Color[] colorDoodadArray = null;

        /// <summary>
        /// Indexed directly by the draw methods with indices up to 26, so every slot they use must
        /// hold a loaded texture before drawing.
        /// </summary>
        public Texture2D[] levelTextures = new Texture2D[28];

        public Vector2[] grateOffset = new Vector2[100];

        /// <summary>
        /// Visible columns and rows walked per call by each viewport draw method; Draw2 adds one
        /// column on each side and one row below.
        /// </summary>
        private int drawTimesW = 14;
        private int drawTimesH = 9;

    }
}
