/*
 * Starts a new game and checks that the stash, bed and zombie-spawn cells in the level's colour
 * layer match the positions the stash and zombie managers hold.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class LevelTests
    {
        /// <summary>Cells of one exact colour in a loaded level layer, row by row.</summary>
        static List<Vector2> Cells(Color[] layer, Color colour)
        {
            List<Vector2> cells = new List<Vector2>();
            // Each index is one cell of a 1000-cell-wide grid, and each cell is 100 world units.
            // For example, index 727*1000+171 gives column 171 and row 727, which is world
            // position (17100, 72700).
            for (int i = 0; i < layer.Length; i++)
                if (layer[i] == colour) cells.Add(new Vector2(i % 1000 * 100, i / 1000 * 100));
            return cells;
        }

        [Fact]
        public void Level_StashesBedsAndSpawnsStandWhereTheImagesHaveThem()
        {
            Flow.NewGame();
            GameHost.Do(g =>
            {
                LevelGrid level = GameHost.Get<LevelGrid>("levelGrid");
                StashManager stashes = GameHost.Get<StashManager>("stashManager");
                ZombieManager zombies = GameHost.Get<ZombieManager>("zombieManager");

                List<Vector2> blue = Cells(level.colorStashArray, new Color(0, 0, 255));
                List<Vector2> yellow = Cells(level.colorStashArray, new Color(255, 255, 0));
                List<Vector2> red = Cells(level.colorStashArray, new Color(255, 0, 0));
                Assert.InRange(blue.Count, 3, 99);
                Assert.InRange(yellow.Count, 1, 9);
                // The first stashes must follow the same row-by-row order as the blue cells. Any
                // entries after them are not checked.
                Assert.Equal(blue, stashes.stashes.Take(blue.Count).Select(s => s.location));
                Assert.Equal(blue.Count, GameManager.showNumOfStashesTotal);
                Assert.Equal(yellow, stashes.saveLocations.Take(yellow.Count));
                // A zombie's offset is its negated world position, so negating it again gives the
                // spawn cell.
                Assert.Equal(red, zombies.zombies.Take(red.Count).Select(z => -z.offset));
                Assert.Equal(red.Count, ZombieStatic.NUMZOM);
                // At least 30 of the spawns must lie in the area with x above 44800 and y below
                // 53300.
                Assert.True(red.Count(c => c.X > 44800 && c.Y < 53300) >= 30);
                Assert.Contains(new Vector2(16000, 71800), blue);
                Assert.Contains(new Vector2(17600, 73600), yellow);
                Assert.Equal(new Color(255, 0, 0), level.colorArrayTiles[727 * 1000 + 171]);
            });
        }
    }
}
