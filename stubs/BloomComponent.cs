// Stand-in for the bloom post-process component (a renderer). It draws nothing; the game creates
// it only when GameManager.enableBloom is set, which it is not.
using Microsoft.Xna.Framework;

namespace MyCatVsZombies
{
    public class BloomComponent : DrawableGameComponent
    {
        public BloomComponent(Game game) : base(game) { }

        public void BeginDraw() { }
    }
}
