using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Defense.Tests
{
    public class MissionTests
    {
        // Level Select opens on frame 264 and A starts the level on frame 295; Y then comes on frame 326.
        const int Start = 295, Y = 326;
        const string Status = "\"Status:                                ";

        static int Count(GameRun run, string item)
        {
            return run.Frames.Count(f => f.Value.Contains(item));
        }

        [Fact]
        public void LeadIn_YStartsTheWaves_OneEntryEvery120Frames_InTheLevelsOrder()
        {
            // A second Y (frame 576, between the fighter and the monocycle) neither restarts the alarm nor moves the spacing.
            GameRun run = new GameRun(GameRun.ToLevel + "30\nY\n249\nY\n200\n");
            Assert.Contains("\"PRESS 'Y' TO BEGIN ATTACK\"", run.At(Start));
            Assert.Equal(Y + 120, run.First(@"Models\Enemies\BuggyBody"));
            Assert.Contains(@"Models\Enemies\BuggyWheelsBack", run.At(Y + 120));
            // The alarm and the music start on the tick after the first entry is read.
            Assert.Equal(Y + 121, run.First(@"Sound\RedAlert"));
            Assert.Equal(Y + 121, run.First(@"Music\Prepare"));
            Assert.Equal(1, Count(run, @"Sound\RedAlert"));
            Assert.Equal(Y + 240, run.First(@"Models\Enemies\Fighter"));
            Assert.Equal(Y + 360, run.First(@"Models\Enemies\MonocycleBody"));
            Assert.Contains(@"Models\Enemies\MonocycleWheel", run.At(Y + 360));

            // Untouched, the lead-in ends on the level's 1800th frame, which is also the first of the 120.
            GameRun idle = new GameRun(GameRun.ToLevel + "2000\n");
            Assert.Equal(Start + 1799 + 119, idle.First(@"Models\Enemies\BuggyBody"));
            Assert.Equal(Start + 1799 + 120, idle.First(@"Sound\RedAlert"));
        }

        [Fact]
        public void Losing_AtNoHealthTheMissionFails_AndAOnTheStatsScreenReplaysTheLevel()
        {
            // The trial's level 4 without towers loses its health 5000 frames after Y;
            // the stats screen opens 350 frames later and A comes 30 frames after that.
            GameRun run = new GameRun(GameRun.ToLevel + "30\nY\n5379\nA\n10\n");
            int lose = run.First(@"Music\LoseGame");
            Assert.Equal(Y + 5000, lose);
            // The last escape empties the bar one frame before the loss is noticed.
            Assert.Contains(@"Textures\Health", run.At(lose - 2));
            Assert.DoesNotContain(@"Textures\Health", run.At(lose - 1));
            Assert.Equal(lose, run.First(@"Textures\Failed"));

            int stats = lose + 350;
            Assert.Equal(stats, run.First(Status + "Mission Failed\""));
            Assert.Contains("\"REPLAY LEVEL\"", run.At(stats));
            Assert.DoesNotContain("\"NEXT LEVEL\"", run.At(stats));

            int replay = stats + 30;
            Assert.Equal(replay, run.First(@"Models\Levels\level4", stats));
            Assert.Equal(replay, run.First(@"Music\Desolation", stats));
            Assert.Equal(-1, run.First(@"Speech\Level1VOX", stats));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        public void Losing_EveryLevelLeftWithoutTowersIsLost_AndNeverWon(int level)
        {
            Guide.IsTrialMode = false;
            try
            {
                // Level 4, the trial's, is lost above. Level select opens on level 1; each step right
                // takes two frames. The escapes empty the health before the list runs out, however
                // slow the level's enemies are.
                string steps = string.Concat(Enumerable.Repeat("DPadRight\n1\n", level - 1));
                GameRun run = new GameRun(GameRun.ToMainMenu + "A\n" + steps + "30\nA\n30\nY\n8500\n");
                Assert.True(run.First(@"Models\Levels\level" + level) > 0);
                Assert.True(run.First(@"Music\LoseGame") > 0);
                Assert.Equal(-1, run.First(@"Music\WinGame"));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void Winning_TheTrialsLevel4HeldByTwoUpgradedGuns_StatsShowMissionComplete_AndAStartsTheNextLevel()
        {
            // Guns at sites (474, -637) and (497, -663), built on frames 415 and 519 and raised to
            // level 2 on frames 501 and 605, spend the 1000 credits; Y comes on frame 606.
            GameRun run = new GameRun(GameRun.ToLevel + "3 LeftStick=-1,-1\n116 LeftStick=0,-1\nA\n85\nA\n15 LeftStick=1,-1\n2 LeftStick=1,0\nA\n85\nA\n" +
                                      "Y\n8910\nA\n10\n");

            // Level 4's list has 69 entries: the win comes with entry 68, 68 * 120 frames after Y,
            // and the health lasts until then.
            int win = 606 + 68 * 120;
            Assert.Equal(win, run.First(@"Music\WinGame"));
            Assert.Equal(1, Count(run, @"Music\WinGame"));
            Assert.Equal(win, run.First(@"Textures\Complete"));
            Assert.Equal(-1, run.First(@"Music\LoseGame"));
            Assert.Contains(@"Textures\Health", run.At(win));

            // The message grows to 2 (467 frames) and then fades out (255 frames).
            int stats = win + 721;
            Assert.Equal(stats, run.First(Status + "Mission Complete\""));
            string[] screen = run.At(stats);
            Assert.Contains("\"NEXT LEVEL\"", screen);
            Assert.Contains("\"Towers Built:                   2\"", screen);
            Assert.Contains("\"Enemies Destroyed:    28\"", screen);
            Assert.Contains("\"Credits:                               615\"", screen);

            Assert.Equal(stats + 30, run.First(@"Models\Levels\level5"));
            Assert.Equal(new[] { 415, 501, 519, 605, stats + 30 }, TowerTests.FramesWith(run, TowerTests.PowerUp, Start + 1));
        }

        [Fact]
        public void Ending_CompletingLevel8_PlaysTheOutro_ThenReturnsToTheMainMenuAtLevel1()
        {
            Guide.IsTrialMode = false;
            try
            {
                // Seven steps right take frames 265-278 and level 8 starts on frame 309. A gun at site
                // (451.4, -751.2) is raised to level 3 and one at (451.8, -737.2) to level 2; Y is frame 730.
                // Its 92 entries end 91 * 120 frames after Y, stats open 721 frames later, A 30 after that.
                // A Start press 100 frames into the outro does not cut it short.
                string steps = string.Concat(Enumerable.Repeat("DPadRight\n1\n", 7));
                string defence = "45 LeftStick=-1,-1\n20 LeftStick=0,-1\nA\n85\nA\n170\nA\n10 LeftStick=-1,0\nA\n85\nA\n";
                GameRun run = new GameRun(GameRun.ToMainMenu + "A\n" + steps + "30\nA\n" + defence + "Y\n11670\nA\n100\nStart\n3130\nA\n10\n");
                Assert.Equal(730 + 91 * 120, run.First(@"Music\WinGame"));
                int a = 730 + 91 * 120 + 721 + 30;
                Assert.Contains("\"NEXT LEVEL\"", run.At(a - 1));

                Assert.Equal(a + 1, run.First(@"Video\Outro"));
                int menu = a + 1 + 3199;
                Assert.Equal(menu, run.First(@"Music\MainMenu", a));
                Assert.Contains(@"Video\Outro", run.At(menu - 1));
                Assert.Contains(@"Models\Menu\LevelSelectYellow", run.At(menu));
                Assert.Contains(@"Models\Menu\QuitGameRed", run.At(menu));
                // A 32 frames into the main menu opens Level Select back at level 1.
                Assert.Equal(menu + 32, run.First("\"WATER WORLD 1\"", menu));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
