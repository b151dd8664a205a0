/*
 * Checks the rules beneath the jobs: a weaker run leaves the stored best alone, badges and shop
 * slots unlock at each score edge, and the volume and mute controls step once per click. Each test
 * changes config.txt or clicks, then reads the result back from drawn colours.
 */
namespace WindowsGame1.Tests
{
    /// <summary>The rules that the jobs rest on, each played through the screen that keeps it.</summary>
    public class RuleTests
    {
        [Fact]
        public void BestScoreStaysWhenTheRunDoesNotBeatIt()
        {
            using Player p = new Player("99999");
            p.Key("Return");
            p.Click(400, 40);
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            // 99999 is not beaten, so config.txt keeps it, while the run's own score shows in one
            // to four digits.
            Assert.Equal("99999", p.Best);
            Assert.InRange(p.Digits("elofont", 430, 255, 17), 1, 4);
        }

        [Fact]
        public void ProfileBadgeChangesAtEachRangeEdge()
        {
            using Player p = new Player("0");
            p.Key("Return");
            // The pairs sit on both sides of each edge: 1100, 1500, 1800 and 2200 start silver,
            // gold, platinum and diamond.
            foreach ((string best, string badge) in new[] { ("1099", "bronze"), ("1100", "silver"), ("1499", "silver"), ("1500", "gold"),
                ("1799", "gold"), ("1800", "platinum"), ("2199", "platinum"), ("2200", "diamond") })
            {
                // The best is rewritten while the game runs, so each profile visit must read
                // config.txt again.
                p.Best = best;
                p.Click(667, 55);
                Assert.True(p.Shows(badge, 320, 380), best);
                p.Click(236, 53);
            }
        }

        [Fact]
        public void ShopUnlocksAHatAtEachLevelAndALockedSlotTakesNoClick()
        {
            using Player p = new Player("0");
            p.Key("Return");
            string[] locks = { "silver_req", "gold_req", "plat_req", "diamond_req" };
            foreach ((string best, int unlocked) in new[] { ("1099", 0), ("1100", 1), ("1499", 1), ("1500", 2),
                ("1799", 2), ("1800", 3), ("2199", 3), ("2200", 4) })
            {
                p.Best = best;
                p.Click(576, 55);
                Assert.True(p.Shows("shop", 100, 450));
                Func<int, int, int> shot = p.Shot();
                // Slot s sits at x 113 + 190 s (113, 303, 493, 683); an unlocked slot shows shop
                // colour, a locked one its lock.
                for (int slot = 0; slot < 4; slot++)
                    Assert.Equal(slot < unlocked ? Player.Colour("shop") : Player.Colour(locks[slot]), shot(113 + 190 * slot, 214));
            }
            p.Best = "1100";
            p.Click(576, 55);
            // At 1100 the second slot is locked, and clicking it leaves its gold lock drawn.
            p.Click(303, 214);
            Assert.Equal(Player.Colour("gold_req"), p.Shot()(303, 214));
        }

        [Fact]
        public void VolumeStepsOnceAClickWithinZeroToHundredAndMuteTogglesOnceAClick()
        {
            using Player p = new Player("0");
            p.Key("Return");
            p.Click(748, 55);
            Assert.True(p.Shows("credits", 100, 450));
            Thread.Sleep(300);
            p.Click(555, 200);
            Assert.Equal(2, p.Digits("elofont", 600, 200, 17));
            for (int i = 0; i < 8; i++)
                p.Click(555, 200);
            // One step down leaves two digits, and eight more leave one.
            Assert.Equal(1, p.Digits("elofont", 600, 200, 17));
            for (int i = 0; i < 11; i++)
                p.Click(675, 200);
            // Eleven steps up from there reach three digits, and one step down returns to two.
            Assert.Equal(3, p.Digits("elofont", 600, 200, 17));
            p.Click(555, 200);
            Assert.Equal(2, p.Digits("elofont", 600, 200, 17));
            p.Click(616, 285);
            Assert.True(p.Shows("muted", 616, 285));
            p.Click(616, 285);
            // A second click unmutes, leaving only the hover highlight under the cursor.
            Assert.True(p.Shows("mute_over", 616, 285));
        }
    }
}
