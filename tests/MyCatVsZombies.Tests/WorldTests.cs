/*
 * Plays through the level world: hostile and friendly cats, the shop, main quest steps, a stash,
 * the ending and the trial's end wall. TalkUntil walks the player to a cat and presses A until a
 * condition read through Flow.Read holds, or fails after 20 presses. Trial-dependent behaviour is
 * switched by setting Guide.SimulateTrialMode inside GameHost.Do.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class WorldTests : GameTests
    {
        /// <summary>Talks to a cat and presses A, always on the first reply, until done says so.</summary>
        static void TalkUntil(eeOtherCatNames cat, Func<bool> done)
        {
            Flow.NextToCat((int)cat);
            // The condition is read before each press, so no press is spent once it already holds.
            for (int i = 0; i < 20 && !Flow.Read(done); i++) Pad.Press("a");
            Assert.True(Flow.Read(done));
        }

        [Fact]
        public void OtherCats_HostileCatsShootAndFriendsOfferATalk()
        {
            Flow.InLevel();
            OtherCats buster = Cats.otherCatsArray[(int)eeOtherCatNames.Buster];
            // The bullet slots hold the flight time of earlier shots.
            GameHost.Do(g => { buster.isHostle = true; Cats.hostleCatID = (int)eeOtherCatNames.Buster; Array.Fill(Cats.bulletFlightTime, 6000); });
            // With Buster hostile and the player 500 units below him, the first HP drop within 300
            // frames must be exactly 20.
            Flow.PlayerAt(-buster.location.X, -buster.location.Y + 500);
            int hp = Player.HPcurrent;
            for (int i = 0; i < 300 && Player.HPcurrent == hp; i++) GameHost.Frames(1);
            Assert.Equal(hp - 20, Player.HPcurrent);

            GameHost.Do(g => { buster.isHostle = false; });
            // With Buster friendly again, standing by Clover must set closeToCat and catYouTalkTo,
            // and A then starts the talk.
            Flow.NextToCat((int)eeOtherCatNames.Clover);
            Assert.True(Cats.closeToCat);
            Assert.Equal((int)eeOtherCatNames.Clover, Cats.catYouTalkTo);
            Pad.Press("a");
            Assert.True(Cats.talkingToCatNow);
            Assert.True(ConManStatic.drawNow);
        }

        [Fact]
        public void Shop_BuysAPackAndSellsItBack()
        {
            Flow.InLevel();
            Flow.NextToCat((int)eeOtherCatNames.Amy);
            // Amy's A opens menu 8 and the next A enters buying. Six downs and A then buy a pack
            // for 125, taking 9mm from 80 to 90.
            Pad.Press("a");
            Assert.Equal(8, Menu.currentMenu);
            Pad.Press("a");
            Assert.True(MenuManagerStatic.buyNow);

            Pad.Press("down", 6);
            Pad.Press("a");
            Assert.Equal(500 - 125, ItemManagerStatic.playerMoney);
            Assert.Equal(90, Items.playerOwned[(int)eeItemType.NinemmAmmo].quantity);

            // B leaves buying, down and A enter selling, and the third entry sells the pack back
            // for 62, half of 125 rounded down, which returns 9mm to 80.
            Pad.Press("b");
            Pad.Press("down");
            Pad.Press("a");
            Assert.True(MenuManagerStatic.sellNow);
            Pad.Press("down", 2);
            Pad.Press("a");
            Assert.Equal(500 - 125 + 62, ItemManagerStatic.playerMoney);
            Assert.Equal(80, Items.playerOwned[(int)eeItemType.NinemmAmmo].quantity);

            // With everything sold, up past the top and A leave the cursor on the empty list.
            Flow.OwnNothing();
            Pad.Press("up", 2);
            Pad.Press("a");
            Assert.Equal(0, Menu.currentSelection);
        }

        [Fact]
        public void MainQuest_CloverSprinklesBusterAndLeoMoveItOn()
        {
            Flow.InLevel();
            // Each talk must move questStateMain on by exactly one step, and Clover also hands
            // over one CatNip.
            TalkUntil(eeOtherCatNames.Clover, () => QuestManagerStatic.questStateMain == 1);
            Assert.Equal(1, Items.playerOwned[(int)eeItemType.CatNip].quantity);
            TalkUntil(eeOtherCatNames.Sprinkles, () => QuestManagerStatic.questStateMain == 2);
            TalkUntil(eeOtherCatNames.Buster, () => QuestManagerStatic.questStateMain == 3);

            // Leo's step is reached only after the trial is switched off, and it moves the quest
            // marker to baneNextLoc.
            GameHost.Do(g => { Guide.SimulateTrialMode = false; });
            TalkUntil(eeOtherCatNames.Leo, () => QuestManagerStatic.questStateMain == 4);
            Assert.Equal(QuestManagerStatic.baneNextLoc, Flow.Get<QuestManager>("questManager").activeQuestLocation);
        }

        [Fact]
        public void Stash_AOpensItForGatosAndTuna()
        {
            Flow.InLevel();
            Flow.PlayerAt(16200, 71850);
            // From (16200, 71850), twenty frames of left stick bring the player against the stash
            // at (16000, 71800), the same one the collision rule finds.
            Flow.HoldStick("left", -1, 0, 20);
            StashManager stashes = Flow.Get<StashManager>("stashManager");
            Stash stash = stashes.stashes[stashes.indexOfCollision];
            Assert.Equal(new Vector2(16000, 71800), stash.location);
            int money = ItemManagerStatic.playerMoney;

            Pad.Press("a");
            Assert.True(stash.isLooted);
            // Money rises by moneyTotal × boostSTASHLOOT truncated to an int, and tuna cans must
            // reach 5.
            Assert.Equal(money + (int)(stash.moneyTotal * Player.boostSTASHLOOT), ItemManagerStatic.playerMoney);
            Assert.Equal(5, Items.playerOwned[(int)eeItemType.TunaCan].quantity);
        }

        [Fact]
        public void Ending_BustersLastLineEndsTheGameAndXShowsTheCredits()
        {
            Flow.InLevel();
            // Puts the game on main quest step 9 with Buster at page 16, so that talking to him
            // reaches showClosing.
            GameHost.Do(g =>
            {
                Guide.SimulateTrialMode = false;
                QuestManagerStatic.questStateMain = 9;
                Cats.otherCatsArray[(int)eeOtherCatNames.Buster].pageIndex = 16;
            });
            TalkUntil(eeOtherCatNames.Buster, () => GameManager.showClosing);

            // X from the closing must return to state 2 with menu 12, the credits menu opened in
            // the title tests.
            Pad.Press("x");
            Assert.Equal(2, GameManager.currentGameState);
            Assert.Equal(12, Menu.currentMenu);
        }

        [Fact]
        public void TrialWall_StopsTheUnpaidPlayerAndYOpensTheMarketplace()
        {
            Flow.InLevel();
            Flow.PlayerAt(26000, 70500);
            Pad.Stick("left", 1, 0);
            // Thirty frames of right stick from X 26000 must stop near 26250 and set
            // thisIsTheEndOfTheTrial.
            GameHost.Frames(30);
            Assert.True(GameManager.thisIsTheEndOfTheTrial);
            Assert.InRange(Flow.PlayerWorld().X, 26240, 26260);

            // Y here must leave the inventory closed, and isTrial must stay true.
            Pad.Press("y");
            Assert.False(MenuManagerStatic.inventoryActive);
            Assert.True(GameManager.isTrial);

            // With the trial off and the stick still held, ten more frames must carry the player
            // past 26400.
            GameHost.Do(g => { Guide.SimulateTrialMode = false; });
            GameHost.Frames(10);
            Pad.Stick("left", 0, 0);
            Assert.True(Flow.PlayerWorld().X > 26400);
        }
    }
}
