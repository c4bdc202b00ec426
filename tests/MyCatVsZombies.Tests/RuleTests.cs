/*
 * Checks game rules directly on freshly built manager objects instead of through input: shop
 * prices and sales, perk prerequisites, damage boosts, level thresholds, quest loading, grid
 * collision, save-buffer order, the hostile cat's laser and critical hits. Most rules go through
 * Run, which resets the host and then executes the body once via GameHost.Do. The level-up rule
 * calls Player directly without it. Many rules set static fields such as
 * ItemManagerStatic.playerMoney or DataStatic values before calling the code under test.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using MyCatVsZombies;
using Xunit;

namespace MyCatVsZombies.Tests
{
    /// <summary>The rules the jobs rest on, run on the game thread with the game at the title.</summary>
    public class RuleTests
    {
        /// <summary>
        /// GameHost.Reset always runs before the rule. The rule receives the Game1 instance, but
        /// none of the bodies here use it.
        /// </summary>
        static void Run(Action<Game1> rule)
        {
            GameHost.Reset();
            GameHost.Do(rule);
        }

        [Fact]
        public void Shop_PricesDivideByTheShopBonusAndShortMoneyBuysNothing()
        {
            Run(g =>
            {
                ItemManager items = new ItemManager();
                Player player = new Player { boostSHOP = 1.25f };
                ItemManagerStatic.playerMoney = 1000;

                // Starting at 1000 with boostSHOP 1.25, one pistol must leave 200, so 800 is
                // charged.
                items.PlayerPurchasedItem((int)eeItemType.CompactPistol, 1, player);
                Assert.Equal(200, ItemManagerStatic.playerMoney);
                Assert.Equal(1, items.playerOwned[0].quantity);

                // A second purchase with only 200 left changes neither the money nor the quantity.
                items.PlayerPurchasedItem((int)eeItemType.CompactPistol, 1, player);
                Assert.Equal(200, ItemManagerStatic.playerMoney);
                Assert.Equal(1, items.playerOwned[0].quantity);
            });
        }

        [Fact]
        public void Shop_SellingPaysHalfForAFullPackOnlyAndUnequipsTheLastOne()
        {
            Run(g =>
            {
                ItemManager items = new ItemManager();
                Player player = new Player();
                GunManager guns = new GunManager(null);
                ItemManagerStatic.playerMoney = 0;
                items.PlayerGotItem((int)eeItemType.NinemmAmmo, 15);

                items.PlayerSoldItem((int)eeItemType.NinemmAmmo, player, guns);
                // The first sale of the fifteen granted rounds pays 62, which is half of the 125 a
                // pack costs in the shop play test, rounded down.
                Assert.Equal(62, ItemManagerStatic.playerMoney);
                // A second sale adds nothing, and afterwards playerOwned[10] is no longer owned.
                items.PlayerSoldItem((int)eeItemType.NinemmAmmo, player, guns);
                Assert.Equal(62, ItemManagerStatic.playerMoney);
                Assert.False(items.playerOwned[10].isOwned);

                items.PlayerGotItem((int)eeItemType.BodyArmor, 1);
                ItemManagerStatic.armorEquipped = true;
                items.PlayerGotItem((int)eeItemType.Shotgun, 1);
                // Armor and gun 5 are both equipped before they are sold, so the assertions can
                // see selling the last one clear armorEquipped and gunIsEquipped.
                guns.EquipGun(5);
                items.PlayerSoldItem((int)eeItemType.BodyArmor, player, guns);
                items.PlayerSoldItem((int)eeItemType.Shotgun, player, guns);
                Assert.False(ItemManagerStatic.armorEquipped);
                Assert.False(guns.gunIsEquipped);
            });
        }

        [Fact]
        public void Perks_EachPerkWaitsForItsPrerequisites()
        {
            Run(g =>
            {
                PerkManager perks = new PerkManager();
                // Only the first perksCanLearnNum entries of perkCanLearnDisplay count, hence the
                // Take. A fresh manager offers perks 0, 1 and 2.
                Assert.Equal(new[] { 0, 1, 2 }, perks.perkCanLearnDisplay.Take(perks.perksCanLearnNum));

                perks.LearnPerk(1);
                // The display list is refreshed with UpdateCanLearnDisplay before each read, while
                // CanLearn is checked without any refresh.
                perks.UpdateCanLearnDisplay();
                Assert.Equal(new[] { 3, 6 }, perks.perkCanLearnDisplay.Take(perks.perksCanLearnNum));
                Assert.False(perks.CanLearn(0));
                perks.LearnPerk(3);
                perks.UpdateCanLearnDisplay();
                Assert.Equal(new[] { 4, 6, 11, 17 }, perks.perkCanLearnDisplay.Take(perks.perksCanLearnNum));
                Assert.False(perks.CanLearn(7));

                // After 6, 7 and 4 are learned, both 8 and 5 open. Perk 19 stays shut until 5 is
                // learned too, and 12 stays shut even then.
                foreach (int p in new[] { 6, 7, 4 }) perks.LearnPerk(p);
                Assert.True(perks.CanLearn(8));
                Assert.True(perks.CanLearn(5));
                Assert.False(perks.CanLearn(19));
                perks.LearnPerk(5);
                Assert.True(perks.CanLearn(19));
                Assert.False(perks.CanLearn(12));
            });
        }

        [Fact]
        public void DamageBoost_AddsTheGunClassBonusToTheAllWeaponsBonus()
        {
            Run(g =>
            {
                GunManager guns = new GunManager(null);
                Player player = new Player { boostALLWEAP = 0.1f, boostPISTOL = 0.15f, boostRIFLE = 0.3f, boostREVOLVER = 0.2f, boostSHOTGUN = 0.25f };

                // Each value is 1 + boostALLWEAP + a class bonus. Guns 0–2 give 1 + 0.1 + 0.15 =
                // 1.25, guns 3–4 add 0.2, guns 5–6 add 0.25 and guns 7–8 add 0.3. Gun 9 gets only
                // the 0.1 all-weapons part, for 1.1.
                float[] expected = { 1.25f, 1.25f, 1.25f, 1.3f, 1.3f, 1.35f, 1.35f, 1.4f, 1.4f, 1.1f };
                for (int gun = 0; gun < expected.Length; gun++)
                {
                    guns.gunID = gun;
                    // A tolerance of four decimal places absorbs float rounding in those sums.
                    Assert.Equal(expected[gun], guns.CalcDamageBoost(player), 4);
                }
            });
        }

        [Fact]
        public void LevelUp_EachBarIs95TimesTheLevelReached()
        {
            Player player = new Player();

            // The thresholds are 95 for level 3, 285 for level 4 and 570 for level 5, so the gaps
            // are 95, 190 and 285. That is why 94 is still level 2 and 284 is still level 3.
            Assert.Equal(new[] { 2, 2, 3, 3, 4, 5 }, new[] { 0, 94, 95, 284, 285, 570 }.Select(player.GetCurrentLevel));
            // At 100 exp the player is level 3 and the next bar is at 285, so 285 − 100 = 185
            // remain. At 569 only 1 remains.
            Assert.Equal(185, player.ExpToNextLevel(100));
            Assert.Equal(1, player.ExpToNextLevel(569));
        }

        [Fact]
        public void QuestLoad_PointsTheMarkerAtEachSavedStep()
        {
            Run(g =>
            {
                OtherCatsManager cats = new OtherCatsManager();
                cats.SpawnCats();
                QuestManager quest = new QuestManager();
                GameManager.saveFromLevel = true;
                // Holds one expected marker for each main quest step from 1 to 7, in order. Steps
                // 5 and 6 point at the same cat as step 3.
                Vector2[] expected =
                {
                    cats.otherCatsArray[9].location, cats.otherCatsArray[1].location, cats.otherCatsArray[5].location,
                    QuestManagerStatic.baneNextLoc, cats.otherCatsArray[5].location, cats.otherCatsArray[5].location,
                    QuestManagerStatic.killBusterLoc
                };
                for (int state = 1; state <= 7; state++)
                {
                    DataStatic.questStateMain = state;
                    // Each step gets its own spitter count (2, 4, … 14), so every load's copy into
                    // QuestManagerStatic can be told apart.
                    DataStatic.baneSpitterCurrent = state * 2;
                    quest.SetQuestLoad(cats);
                    Assert.Equal(expected[state - 1], quest.activeQuestLocation);
                    Assert.Equal(state * 2, QuestManagerStatic.baneSpitterCurrent);
                }

                GameManager.saveFromLevel = false;
                // With saveFromLevel false the saved step is not used: the state is expected back
                // at 0 and the marker on cat 2.
                quest.SetQuestLoad(cats);
                Assert.Equal(0, QuestManagerStatic.questStateMain);
                Assert.Equal(cats.otherCatsArray[2].location, quest.activeQuestLocation);
            });
        }

        [Fact]
        public void Collision_WallsStashesAndBedsStopThePlayerAndGratesStopZombies()
        {
            Run(g =>
            {
                LevelGrid level = GameHost.Get<LevelGrid>("levelGrid");
                StashManager stashes = GameHost.Get<StashManager>("stashManager");
                LevelGridCollision player = new LevelGridCollision(40, 3, 0, stashes);
                LevelGridCollision zombie = new LevelGridCollision(70, 4, 2);
                // Maps grid cell (x, y) to the world point at its centre. For example, cell (165,
                // 725) becomes (16550, 72550).
                Func<LevelGridCollision, int, int, bool> blocks = (c, x, y) => c.CheckIfCol(new Vector2(x * 100 + 50, y * 100 + 50), level);

                Assert.True(blocks(player, 165, 725));
                Assert.False(blocks(player, 171, 727));
                Assert.False(blocks(player, 300, 701));
                // Cell (300, 701) must stop the zombie but not the player, while cell (176, 736)
                // stops the player, sets colSave, and lets the zombie through.
                Assert.True(blocks(zombie, 300, 701));
                Assert.True(blocks(player, 176, 736));
                Assert.False(blocks(zombie, 176, 736));
                Assert.True(player.colSave);

                // The hit on cell (160, 718) must set colStash and indexOfCollision, and the stash
                // it finds sits at (16000, 71800), which is that cell's corner.
                Assert.True(blocks(player, 160, 718));
                Assert.True(player.colStash);
                Assert.Equal(new Vector2(16000, 71800), stashes.stashes[stashes.indexOfCollision].location);
            });
        }

        [Fact]
        public void SaveBuffer_StashFlagsComeBackAfterTheZombiesFlags()
        {
            Run(g =>
            {
                ZombieManager zombies = new ZombieManager();
                // Every zombie slot is filled and marked alive before the zombie flags are
                // written, followed by the stash flags.
                for (int i = 0; i < zombies.zombies.Length; i++) zombies.zombies[i] = new Zombie { alive = true };
                StashManager stashes = new StashManager();
                stashes.stashes[1].isLooted = true;
                DataStatic.SetZombieAlive(zombies);
                DataStatic.SetStash(stashes);

                // The stashes are cleared before the read-back, so stash 1 can only come back
                // looted from the buffer. The reads run in the reverse order of the writes.
                stashes.ResetStashes();
                DataStatic.GetStash(stashes);
                DataStatic.GetZombieAlive(zombies);
                Assert.False(stashes.stashes[0].isLooted);
                Assert.True(stashes.stashes[1].isLooted);
                Assert.True(zombies.zombies[999].alive);
            });
        }

        [Fact]
        public void HostileCatLaser_ComesBackToFullLengthAwayFromAWall()
        {
            Run(g =>
            {
                LevelGrid level = GameHost.Get<LevelGrid>("levelGrid");
                GunManagerOCM gun = new GunManagerOCM(null);
                Player player = new Player();
                player.forwardFactorNormalized = new Vector2(-1, 0);
                // Facing −X from (15400, 70000), the laser is expected to be cut short. One update
                // facing +X must restore it to times2DrawMaxLaser.
                Flow.PlayerAt(15400, 70000);
                gun.UpdateBullets(level, new SpriteEffectCustomManager(), player);
                Assert.True(gun.maxDrawLaser < gun.times2DrawMaxLaser);

                player.forwardFactorNormalized = new Vector2(1, 0);
                gun.UpdateBullets(level, new SpriteEffectCustomManager(), player);
                Assert.Equal(gun.times2DrawMaxLaser, gun.maxDrawLaser);
            });
        }

        [Fact]
        public void Crit_TheHitShowsTheFlagRolledForIt()
        {
            Run(g =>
            {
                ZombieManager zombies = new ZombieManager();
                for (int i = 0; i < zombies.zombies.Length; i++) zombies.zombies[i] = new Zombie();
                Zombie z = zombies.zombies[0];
                z.alive = z.active = true;
                z.offset = new Vector2(-1000, -1000);
                GunManager guns = new GunManager(null) { critHitRate = 1000, damage = 10, currentBullet = 4 };
                // Bullet slot 3 is set alive, with 1 HP, exactly on the zombie's offset, so
                // BulletVZombie finds the hit in a single call.
                guns.bulletAlive[3] = true;
                guns.bulletLoc[3] = z.offset;
                guns.bulletHP[3] = 1;
                guns.zombieThatWashit[3] = -1;

                CollisionDetection.BulletVZombie(guns, zombies, new SpriteEffectCustomManager(), new Player(), new OtherCatsManager());

                // 20 is twice the damage of 10, and damageIsCrit must agree with the roll that
                // produced it.
                Assert.Equal(20, z.damageDone2Zombie);
                Assert.True(z.damageIsCrit);
            });
        }
    }
}
