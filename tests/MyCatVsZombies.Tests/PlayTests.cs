/*
 * Drives a running game through pad input inside a level, then checks walking, aiming, shooting,
 * gun switching, stunning, healing and zombie attacks by reading game state. Each test starts from
 * Flow.InLevel, sets input with Pad, and advances time with GameHost.Frames or Pad.Press. It reads
 * results directly or through Flow.Read, and it writes game state only inside GameHost.Do.
 */
using System;
using Microsoft.Xna.Framework;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    public class PlayTests : GameTests
    {
        /// <summary>
        /// The zombie's offset is negated before it is compared with the player's world position,
        /// and the whole computation runs inside Flow.Read.
        /// </summary>
        static float Distance(Zombie z) { return Flow.Read(() => Vector2.Distance(-z.offset, Flow.PlayerWorld())); }

        [Fact]
        public void Move_TheLeftStickWalksUntilAWallStopsThePlayer()
        {
            Flow.InLevel();
            Vector2 start = Flow.PlayerWorld();

            // Ten frames of full left stick must move the player more than 20 units to the left of
            // the start.
            Flow.HoldStick("left", -1, 0, 10);
            Assert.True(Flow.PlayerWorld().X < start.X - 20);

            // Ninety more frames keep pushing until a wall holds the player. X must then lie
            // between 16735 and 16745, and Y must not change, because the stick has no vertical
            // part.
            Flow.HoldStick("left", -1, 0, 90);
            Vector2 end = Flow.PlayerWorld();
            Assert.InRange(end.X, 16700 + 35, 16700 + 45);
            Assert.Equal(start.Y, end.Y);
        }

        [Fact]
        public void Aim_TheRightStickTurnsThePlayerAndAZombieCutsTheLaser()
        {
            Flow.InLevel();
            // With the stick at (1, 0) the test expects rotation π/2 and a full-length laser. At
            // (0, 1) it expects rotation 0 and a laser cut short by this zombie, which sits 400
            // units up.
            Flow.ZombieAt(0, Flow.PlayerWorld() + new Vector2(0, -400));
            Pad.Stick("right", 1, 0);
            GameHost.Frames(3);

            Assert.Equal(MathHelper.PiOver2, Player.rotation, 3);
            Assert.Equal(Guns.times2DrawMaxLaser, Guns.maxDrawLaser);

            Pad.Stick("right", 0, 1);
            GameHost.Frames(3);
            Assert.Equal(0f, Player.rotation, 3);
            Assert.True(Guns.maxDrawLaser < Guns.times2DrawMaxLaser);
        }

        [Fact]
        public void Shoot_TheRightTriggerKillsAZombieForExpAndGatos()
        {
            Flow.InLevel();
            Pad.Stick("right", 1, 0);
            GameHost.Frames(3);
            Zombie z = Flow.ZombieAt(0, Flow.PlayerWorld() + new Vector2(300, 0));
            GameHost.Do(g => { z.isStunnedCurrent = 0; });
            // These baselines come before the trigger is pulled. The kill must add exactly
            // expGiven and gatosGiven and use up some of playerOwned[11].
            int exp = Player.STAT_exp, money = ItemManagerStatic.playerMoney, shells = Items.playerOwned[11].quantity;
            Pad.Trigger("right", 1);
            // The trigger is held for at most 100 frames and the loop stops as soon as the zombie
            // dies, so the test cannot hang.
            for (int i = 0; i < 100 && Flow.Read(() => z.alive); i++) GameHost.Frames(1);
            Pad.Trigger("right", 0);

            Assert.False(z.alive);
            Assert.True(Items.playerOwned[11].quantity < shells);
            Assert.Equal(exp + z.expGiven, Player.STAT_exp);
            Assert.Equal(money + z.gatosGiven, ItemManagerStatic.playerMoney);
        }

        [Fact]
        public void SwitchGuns_RBAndLBCycleTheOwnedGuns()
        {
            Flow.InLevel();
            // The level starts on gun 5. RB is expected to go 5 → 0 → 5 and LB 5 → 0, so the cycle
            // alternates between those two IDs in both directions.
            Assert.Equal(5, Guns.gunID);

            Pad.Press("rb");
            int next = Guns.gunID;
            Assert.Equal(0, next);
            Pad.Press("rb");
            Assert.Equal(5, Guns.gunID);
            Pad.Press("lb");
            Assert.Equal(0, Guns.gunID);
        }

        [Fact]
        public void StunGun_TheLeftTriggerStunsTheZombieInFront()
        {
            Flow.InLevel();
            Pad.Stick("right", 1, 0);
            GameHost.Frames(3);
            // The zombie is placed 70 units to the right, the way the player now faces after the
            // right stick.
            Zombie z = Flow.ZombieAt(0, Flow.PlayerWorld() + new Vector2(70, 0));
            Pad.Trigger("left", 1);
            GameHost.Frames(2);
            Pad.Trigger("left", 0);

            Assert.True(Player.usingStun);
            Assert.True(z.isStunnedCurrent < z.isStunnedLimit);
        }

        [Fact]
        public void Heal_XEatsATunaCan()
        {
            Flow.InLevel();
            // HP is set to 40 on the game side. One X press must bring it to 90, which is 50 more,
            // and leave one item in playerOwned[15].
            GameHost.Do(g => { Player.HPcurrent = 40; });
            Pad.Press("x");

            Assert.Equal(90, Player.HPcurrent);
            Assert.Equal(1, Items.playerOwned[15].quantity);
        }

        [Fact]
        public void Zombies_ChaseBiteAndSpit()
        {
            Flow.InLevel();
            Zombie z = Flow.ZombieAt(0, Flow.PlayerWorld() + new Vector2(500, 0));
            // Starting 500 units away, the zombie must close in by more than 20 units within 30
            // frames.
            GameHost.Frames(30);
            Assert.True(Distance(z) < 480);

            int hp = Player.HPcurrent;
            // Waits up to 600 frames for the first HP change, which must be a bite of exactly 10.
            for (int i = 0; i < 600 && Player.HPcurrent == hp; i++) GameHost.Frames(1);
            Assert.Equal(hp - 10, Player.HPcurrent);

            // The biter is removed and HP is refilled, so the next loss can only come from the
            // spitter.
            GameHost.Do(g => { z.alive = false; Player.HPcurrent = Player.HPMax; });
            Zombie spitter = Flow.ZombieAt(1, Flow.PlayerWorld() + new Vector2(0, -600));
            GameHost.Do(g => { spitter.isSpitter = true; });
            hp = Player.HPcurrent;
            for (int i = 0; i < 600 && Player.HPcurrent == hp; i++) GameHost.Frames(1);
            Assert.Equal(hp - 15, Player.HPcurrent);
            // The spitter takes 15 HP while staying more than 70 units away.
            Assert.True(Distance(spitter) > 70);
        }
    }
}
