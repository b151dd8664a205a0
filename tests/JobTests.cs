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
    }
}
