// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (sign-in and billing services),
// which MonoGame lacks. Only the members the game calls are here. Every local profile is signed
// in and may purchase; the game is in trial (unpaid) and the marketplace buys nothing.
// Only a test's own call may change SimulateTrialMode.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class SignedInGamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; private set; }

        internal SignedInGamer(PlayerIndex index)
        {
            PlayerIndex = index;
            Privileges = new GamerPrivileges();
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers =
        {
            new SignedInGamer(PlayerIndex.One), new SignedInGamer(PlayerIndex.Two),
            new SignedInGamer(PlayerIndex.Three), new SignedInGamer(PlayerIndex.Four)
        };

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }
}
