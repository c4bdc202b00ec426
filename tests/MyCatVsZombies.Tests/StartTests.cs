using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_LoadsEveryAssetAndStandsAtTheTitle()
        {
            GameHost.Frames(2);

            Assert.Equal(0, GameManager.currentGameState);
            Assert.NotNull(GameHost.Get<ItemManager>("itemManager").itemBack);
            Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.NotNull(SoundManager.songs[i]));
            Assert.NotNull(GameManager.spriteFontSmall);
        }
    }
}
