using Xunit;

namespace Defense.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoThenTitleThenIntroPanel_EachEndedByTimeoutOrByStartAfterTheGuard()
        {
            // Start is held through the logo's guard window, so only frame 25 on counts.
            GameRun run = new GameRun("30 Start\n10\n24 Start\nStart\n100\n");
            Assert.Equal(1, run.First(@"Video\TitleLogo"));
            Assert.Equal(25, run.First(@"Video\TitleSequence"));
            Assert.Equal(49, run.First(@"Music\MainMenu"));
            int prompt = run.First("\"PRESS START...\"");
            Assert.True(prompt > 50, "the intro panel grows before it asks for Start");

            // Untouched, the logo runs 750 frames and the title 2900.
            GameRun idle = new GameRun("3800\n");
            Assert.Equal(750, idle.First(@"Video\TitleSequence"));
            Assert.Equal(3649, idle.First(@"Music\MainMenu"));
            Assert.True(idle.First("\"PRESS START...\"") > 3649);
        }
    }
}
