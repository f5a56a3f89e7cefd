using System.Linq;
using Xunit;

namespace Defense.Tests
{
    public class PauseTests
    {
        [Fact]
        public void StartPausesAndFreezesTheWave_StartResumes_BackAbortsToStats()
        {
            // Level 4 starts on frame 295; Start 305 is inside its guard; Y 326 skips the lead-in;
            // Start 347 pauses, 548 resumes, 558 is inside the guard again, 759 pauses, Back 761.
            GameRun run = new GameRun(GameRun.ToLevel + "9\nStart\n20\nY\n20\nStart\n200\nStart\n9\nStart\n200\nStart\n\nBack\n5\n");
            string[] paused = { @"Textures\BlackStrip", "\"GAME PAUSED\"", "\"(START) Continue...\"", "\"(BACK)  Main Menu...\"" };

            Assert.Equal(295, run.First(@"Models\Levels\level4"));
            Assert.DoesNotContain(@"Sound\SwitchOn", run.At(305));
            Assert.Equal(347, run.First("\"GAME PAUSED\""));
            Assert.Contains(@"Sound\SwitchOn", run.At(347));
            Assert.Equal(paused, run.At(347).Where(paused.Contains));

            // Nothing changes while paused: no line at all until the resume.
            Assert.DoesNotContain(run.Frames, f => f.Key > 348 && f.Key < 548);
            Assert.Contains("\" 1000\"", run.At(547));
            Assert.Contains(@"Sound\SwitchOn", run.At(548));
            Assert.DoesNotContain("\"GAME PAUSED\"", run.At(548));
            Assert.DoesNotContain("\"GAME PAUSED\"", run.At(558));

            // Unpaused, the first wave shows 120 frames after Y; the 200 paused frames delay it.
            Assert.Equal(646, run.First(@"Models\Enemies\BuggyBody"));
            Assert.Equal(647, run.First(@"Sound\RedAlert"));

            Assert.Equal(759, run.First("\"GAME PAUSED\"", 549));
            string[] stats = run.At(761);
            Assert.Equal(new[] { @"Sound\SwitchOn", @"Sound\PowerUp", @"Music\MainMenu" }, stats.Take(3));
            Assert.Contains("\"REPLAY LEVEL\"", stats);
            Assert.Contains("\"Status:                                Mission Aborted\"", stats);
            Assert.DoesNotContain("\"GAME PAUSED\"", stats);
        }
    }
}
