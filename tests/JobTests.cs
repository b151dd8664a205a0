/*
 * Plays each user job against the built game through Player. Every test starts a fresh game with
 * its own best score in config.txt and moves through the screens with keys and with clicks at
 * fixed window points. A screen counts as reached when a placeholder texture's colour is seen at
 * the expected point. Sounds passed to Player as tones become steady tones, so Bursts can compare
 * their loudness by peak. On the main menu, y 55 holds the buttons at x 400, 576, 667 and 748, and
 * a click at (400, 40) starts a run.
 */
namespace WindowsGame1.Tests
{
    /// <summary>One test a job of ../shared/NOTES.md, played through the game as its users play it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheTitleScreenAndEnterOpensTheMainMenu()
        {
            using Player p = new Player("0");
            Assert.True(p.Shows("menu", 400, 240));
            p.Key("Return");
            Assert.True(p.Shows("main", 400, 240));
        }

        [Fact]
        public void MainMenuHighlightsEachButtonAndItsClickOpensItsScreen()
        {
            using Player p = new Player("0");
            p.Key("Return");
            Assert.True(p.Shows("main", 400, 240));
            // Hovering each button must draw its _over texture at that point.
            foreach ((string highlight, int x) in new[] { ("play_over", 400), ("shop_over", 576), ("profile_over", 667), ("options_over", 748) })
            {
                p.Move(x, 55);
                Assert.True(p.Shows(highlight, x, 55), highlight);
            }
            // Each click opens a screen that draws its own texture at (100, 450).
            foreach ((string screen, int x) in new[] { ("profile", 667), ("shop", 576), ("credits", 748) })
            {
                p.Click(x, 55);
                Assert.True(p.Shows(screen, 100, 450), screen);
                // Shop and options are left through the profile, whose back button at (236, 53)
                // leads to the main menu.
                if (screen != "profile")
                    p.Click(667, 55);
                p.Click(236, 53);
                Assert.True(p.Shows("main", 400, 240));
            }
            // Starting a run draws the font at (20, 20).
            p.Click(400, 40);
            Assert.True(p.Shows("font", 20, 20));
        }

        [Fact]
        public void RunScrollsTowersInJumpsOnSpaceCountsAndEndsOnATower()
        {
            using Player p = new Player("0", "main_theme", "Rammus_Select", "DefeatSound");
            p.Key("Return");
            p.Click(400, 40);
            Assert.True(p.Shows("spinrammus", 200, 280));
            // Particles need only show somewhere in the 200 by 142 box that starts at (0, 150).
            Assert.True(p.Shows("particle", 0, 150, 200, 142));
            // Space is held for 1.5 s on another thread, so the hero can be seen higher, at y 200,
            // while the key is still down.
            Task jump = Task.Run(() => p.Key("space", 1500));
            Assert.True(p.Shows("spinrammus", 200, 200));
            jump.Wait();
            // A tower must pass somewhere along the 500-pixel row from (300, 250).
            Assert.True(p.Shows("tower", 300, 250, 500));
            Assert.True(p.Shows("numbers", 260, 20));
            // The run ends by itself, so the game-over screen gets up to 30 s to appear.
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            // The theme and the hero's line start together, each as loud as the defeat sound after them.
            List<float> peaks = p.Bursts();
            Assert.Equal(2, peaks.Count);
            // Two steady tones at the same level add up to twice one, so the first peak is about
            // double the second.
            Assert.InRange(peaks[0] / peaks[1], 1.8, 2.2);
        }

        [Fact]
        public void GameOverKeepsTheBeatenBestShowsTheScoreAndReplaysOrGoesHome()
        {
            using Player p = new Player("0", "DefeatSound");
            p.Key("Return");
            p.Click(400, 40);
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            // A run that beats the stored 0 must write its score back to config.txt.
            Assert.True(int.Parse(p.Best) > 0);
            // The best is drawn in 17-pixel digit cells starting at (430, 255), one cell for each
            // digit.
            Assert.Equal(p.Best.Length, p.Digits("elofont", 430, 255, 17));
            // (700, 455) replays straight into a new run, and (570, 455) goes back to the main
            // menu.
            p.Click(700, 455);
            Assert.True(p.Shows("spinrammus", 200, 280));
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            p.Click(570, 455);
            Assert.True(p.Shows("main", 400, 240));
            // Only DefeatSound is a tone, so the two game overs give exactly two bursts.
            Assert.Equal(2, p.Bursts().Count);
        }

        [Fact]
        public void ProfileShowsTheBestWithItsBadgeAndGoesBackToTheMainMenu()
        {
            using Player p = new Player("1600");
            p.Key("Return");
            p.Click(667, 55);
            // A best of 1600 earns the gold badge, and its four digits show from (362, 250).
            Assert.True(p.Shows("gold", 320, 380));
            Assert.Equal(4, p.Digits("elofont", 362, 250, 17));
            p.Click(236, 53);
            Assert.True(p.Shows("main", 400, 240));
        }

        [Fact]
        public void ClosingTheWindowEndsTheProgram()
        {
            using Player p = new Player("0");
            Assert.True(p.Shows("menu", 400, 240));
            // Passes only if the process exits within 10 s of the close request.
            Assert.True(p.Close());
        }

        [Fact]
        public void ShopWearsTheChosenHatInLaterRunsAndMarksItOnTheNextVisit()
        {
            using Player p = new Player("2000");
            p.Key("Return");
            p.Click(576, 55);
            // At 2000 the fourth slot, at x 683, still shows its diamond lock.
            Assert.True(p.Shows("diamond_req", 683, 214));
            p.Click(113, 214);
            Assert.True(p.Shows("worn", 113, 214));
            // The worn mark must survive a trip to options and back.
            p.Click(748, 55);
            Assert.True(p.Shows("credits", 100, 450));
            p.Click(576, 55);
            Assert.True(p.Shows("worn", 113, 214));
            p.Click(400, 40);
            // Runs then wear the chosen hat, in the first run and after a replay alike.
            Assert.True(p.Shows("hat_shoe", 150, 235));
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            p.Click(700, 455);
            Assert.True(p.Shows("hat_shoe", 150, 235));
            // Each entry is a button on the shop's y 403 row, its highlight and the hero texture
            // that follows; reset leaves the hero with no hat.
            foreach ((string button, int x, string hat) in new[] { ("santa_over", 720, "hat_santa"), ("reset_over", 78, "ram_front") })
            {
                Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
                p.Click(570, 455);
                p.Click(576, 55);
                p.Click(x, 403);
                Assert.True(p.Shows(button, x, 403));
                // Picking another button clears the worn mark, so the first slot shows plain shop
                // colour again.
                Assert.Equal(Player.Colour("shop"), p.Shot()(113, 214));
                p.Click(400, 40);
                Assert.True(p.Shows(hat, 150, 235), hat);
            }
        }

        [Fact]
        public void OptionsVolumeAndMuteHoldInRunsOnGameOverAndOnTheNextVisit()
        {
            using Player p = new Player("0", "main_theme", "DefeatSound");
            p.Key("Return");
            p.Click(400, 40);
            // The first pass lowers the volume four steps, the second mutes, and the run after the
            // loop is played muted.
            for (int run = 0; run < 2; run++)
            {
                Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
                p.Click(570, 455);
                p.Click(748, 55);
                Assert.True(p.Shows("credits", 100, 450));
                Thread.Sleep(300);
                if (run == 0)
                    for (int i = 0; i < 4; i++)
                        p.Click(555, 200);
                else
                    p.Click(616, 285);
                p.Click(400, 40);
            }
            Assert.True(p.Shows("endgame", 100, 100, seconds: 30));
            p.Click(570, 455);
            p.Click(748, 55);
            Assert.True(p.Shows("muted", 616, 285));
            Assert.Equal(2, p.Digits("elofont", 600, 200, 17));
            List<float> peaks = p.Bursts();
            // The muted last run adds no burst, leaving the theme and defeat sound of the first
            // run, then of the second.
            Assert.Equal(4, peaks.Count);
            // Four steps down halve both the theme and the defeat sound.
            Assert.InRange(peaks[2] / peaks[0], 0.45, 0.55);
            Assert.InRange(peaks[3] / peaks[1], 0.45, 0.55);
        }
    }
}
