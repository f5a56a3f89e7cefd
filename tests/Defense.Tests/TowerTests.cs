/*
 * Tests tower building, upgrading, sinking and firing on the trial's level 4 by scripting
 * controller input through GameRun and reading each frame's item list of sounds, textures, models
 * and quoted text. Each test takes its frame offsets from the level's first frame, found by
 * LevelStart. FramesWith collects the frames that hold a given item, and the mission tests use it
 * too.
 */
using System.Linq;
using Xunit;

namespace Defense.Tests
{
    public class TowerTests
    {
        // Level 4 (the trial's) starts on the frame of the last A: camera (326, 0, -642), cursor (296, 60, -642).
        internal const string PowerUp = @"Sound\PowerUp", GunG = @"Textures\GunG", Cost200 = "\"200\"";
        const string LaserG = @"Textures\LaserG", StasisG = @"Textures\StasisG";
        const string GunBaseG = @"Models\Towers\GunBaseGreen", GunTopG = @"Models\Towers\GunTopGreen";
        const string GunBaseY = @"Models\Towers\GunBaseYellow", GunTopY = @"Models\Towers\GunTopYellow";

        internal static int LevelStart(GameRun run) { return run.First(@"Models\Levels\level4"); }

        internal static int[] FramesWith(GameRun run, string item, int from)
        {
            // Frames before from are skipped, so the level's start frame can be excluded; with no
            // match the result is an empty array, and the tests compare it as a sequence.
            return run.Frames.Where(f => f.Key >= from && f.Value.Contains(item)).Select(f => f.Key).ToArray();
        }

        [Fact]
        public void Build_PadCyclesTheLevelsTypesWithWrap_APaysOnePerFrame_PendingDebitBlocksAnUnaffordableBuild()
        {
            // 27 frames of stick put the cursor at (255.5, -642), by site (256, -637); then on to
            // sites (311.5, -665.5), (324, -679.5) and (340, -744).
            GameRun run = new GameRun(GameRun.ToLevel + "27 LeftStick=0,1\n" +
                "DPadLeft\n1\nDPadLeft\n1\nDPadRight\n1\nDPadRight\n1\nDPadUp\n1\nDPadDown\n1\nLeftShoulder\n1\nRightShoulder\n1\nA\n200\n" +
                "16 LeftStick=1,-1\n21 LeftStick=0,-1\nDPadLeft\n1\nA\n9 LeftStick=1,-1\nA\n10 LeftStick=1,-1\n33 LeftStick=1,0\nA\n900\n");
            int start = LevelStart(run);
            string[] panel = { GunG, LaserG, StasisG, Cost200, "\"350\"", "\"400\"" };
            // The build panel first shows 24 frames after the level starts, offering a gun at 200.
            Assert.Equal(start + 24, run.First(GunG, start));
            // Filtering against panel keeps only the panel items the frame holds, in the frame's
            // own order.
            Assert.Equal(new[] { GunG, Cost200 }, run.At(start + 24).Where(panel.Contains));

            string[][] cycle = { new[] { StasisG, "\"400\"" }, new[] { LaserG, "\"350\"" }, new[] { StasisG, "\"400\"" },
                                 new[] { GunG, Cost200 }, new[] { StasisG, "\"400\"" }, new[] { GunG, Cost200 },
                                 new[] { StasisG, "\"400\"" }, new[] { GunG, Cost200 } };
            // Each pad press is followed by one idle frame, so press i lands on start + 28 + 2i.
            // From Gun, DPadLeft wraps to Stasis and DPadRight from Stasis wraps back to Gun;
            // DPadUp, DPadDown and the shoulders step the same way.
            for (int i = 0; i < cycle.Length; i++)
            {
                string[] seen = run.At(start + 28 + 2 * i);
                Assert.Contains(@"Sound\SwitchOn", seen);
                Assert.Equal(cycle[i], seen.Where(panel.Contains));
            }

            // A comes after the eight presses: 28 + 2 * 8 = 44.
            int built = start + 44;
            Assert.Equal(new[] { PowerUp, GunBaseG, GunTopG }, run.At(built).Where(new[] { PowerUp, GunBaseG, GunTopG, GunG }.Contains));
            Assert.Contains("\" 1000\"", run.At(built));
            // The 200 cost is taken one credit per frame, so 1000 falls to 999 on the next frame
            // and reaches 800 on built + 200.
            Assert.Contains("\" 999\"", run.At(built + 1));
            Assert.Equal(built + 200, run.First("\" 800\""));
            Assert.Contains("\" 800\"", run.At(start + 283));

            // Two stasis towers spend the rest; the fourth site's A finds credits - debit = 0 < 400.
            Assert.Equal(new[] { built, start + 284, start + 294 }, FramesWith(run, PowerUp, start + 1));
            string[] refused = run.At(start + 338);
            Assert.Equal(new[] { StasisG, "\"400\"" }, refused.Where(panel.Contains));
            // The credits item is the one that starts with a quote and a space; trimming quotes
            // and spaces leaves the number, which is still above 400 while the build is refused.
            Assert.True(int.Parse(refused.Single(item => item.StartsWith("\" ")).Trim('"', ' ')) > 400);
            Assert.Contains("\" 0\"", run.At(run.LastFrame));
        }

        [Fact]
        public void UpgradeAndSink_ARisenTowerUpgradesUpToTheLevelsHighest_BSinksItToAnEmptySite()
        {
            // The cursor ends at (255.5, -637.5), close enough to see the sunk site (y 51.5) too.
            GameRun run = new GameRun(GameRun.ToLevel + "3 LeftStick=-1,1\n24 LeftStick=0,1\nA\n40\nA\n1\nB\n40\nA\n500\nA\n1\nB\n100\n");
            int start = LevelStart(run);
            // A comes 3 + 24 frames in, at 28; the A at 69 and B at 71 fall while the tower rises;
            // the A at 112 upgrades; B at 615 sinks.
            int built = start + 28, upgraded = start + 112, sunk = start + 615;

            // A and B while it rises, and A on the level-2 tower, do nothing.
            Assert.Equal(new[] { built, upgraded, sunk }, FramesWith(run, PowerUp, start + 1));
            // A new tower takes 80 frames to rise before its upgrade offer shows.
            Assert.Equal(built + 80, run.First("\"UPGRADE\"", start));
            Assert.Equal(new[] { @"Textures\GunY", "\"UPGRADE\"", "\"LEVEL 2\"", "\"300\"" },
                         run.At(built + 80).Where(new[] { @"Textures\GunY", "\"UPGRADE\"", "\"LEVEL 2\"", "\"300\"", GunG }.Contains));

            Assert.DoesNotContain("\"UPGRADE\"", run.At(upgraded));
            Assert.Contains(GunBaseG, run.At(upgraded + 79));
            // Upgrading also takes about 80 frames: green models are still drawn at +79 and yellow
            // ones at +81.
            Assert.Equal(upgraded + 81, run.First(GunBaseY));
            Assert.Equal(new[] { GunBaseY, GunTopY }, run.At(upgraded + 81).Where(new[] { GunBaseG, GunTopG, GunBaseY, GunTopY }.Contains));
            Assert.Equal(-1, run.First("\"UPGRADE\"", upgraded));
            Assert.Equal(-1, run.First(@"Textures\GunR"));
            // 1000 - 200 - 300 = 500, and sinking gives none of it back.
            Assert.Contains("\" 500\"", run.At(sunk - 3));
            Assert.Contains("\" 500\"", run.At(run.LastFrame));

            Assert.Contains(GunTopY, run.At(sunk + 79));
            // 80 frames after B the site is empty and offers the gun build again.
            string[] empty = run.At(sunk + 80);
            Assert.DoesNotContain(GunBaseY, empty);
            Assert.DoesNotContain(GunTopY, empty);
            Assert.Contains(GunG, empty);
            Assert.Contains(Cost200, empty);
        }

        [Fact]
        public void Fight_TowersFireOnlyAtEnemies_AKilledMonocycleExplodesAndPays25()
        {
            // Gun towers at (445, -437) and (467, -472) beside the first leg of the path, both
            // upgraded, which spends all 1000 credits; then Y brings the first wave.
            GameRun run = new GameRun(GameRun.ToLevel + "99 LeftStick=-1,-1\n38 LeftStick=-1,0\nA\n15 LeftStick=1,-1\n9 LeftStick=1,0\nA\n81\nA\n" +
                                      "15 LeftStick=-1,1\n9 LeftStick=-1,0\nA\nY\n2300\n");
            int start = LevelStart(run);
            Assert.Equal(4, FramesWith(run, PowerUp, start + 1).Length);
            int buggy = run.First(@"Models\Enemies\BuggyBody");
            // The input before Y spans 270 frames, so Y is frame 271 and the first enemy comes 120
            // frames later.
            Assert.Equal(start + 271 + 120, buggy);

            int shot = run.First(@"Sound\Cannon");
            Assert.True(shot > buggy, "no shots before an enemy is there");
            Assert.Contains(@"Models\Bullets\CannonShell", run.At(shot));

            int kill = run.First(@"Sound\Explosion");
            Assert.True(kill > shot);
            // The kill's 25 credits show on the explosion frame itself, over a balance of 0.
            Assert.Contains("\" 0\"", run.At(kill - 1));
            string[] boom = run.At(kill);
            Assert.Contains("\" 25\"", boom);
            Assert.Equal(new[] { @"Models\Particles\ExpParticle", @"Models\Particles\Wheel", @"Models\Particles\MonoStrip", @"Models\Particles\Axle" },
                         boom.Where(item => item.StartsWith(@"Models\Particles\")));
        }
    }
}
