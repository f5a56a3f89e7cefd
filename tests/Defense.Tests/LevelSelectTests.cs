/*
 * Drives the level select screen with scripted pad input and checks, frame by frame, which world
 * name, intensity and level cards are on screen. The trial test shows the level held at four, the
 * guard window swallowing early A and B presses, B backing out to the menu and A starting level
 * four. The full-game test clears trial mode for one run and steps through levels one to nine,
 * clamped at both ends.
 */
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Defense.Tests
{
    public class LevelSelectTests
    {
        // ToMainMenu ends on frame 263, so the A after it opens level select on frame 264 and the
        // screen's guard lets A and B through from frame 289.
        const int Opened = 264;

        /// <summary>
        /// Keeps the level card textures in the order the frame line lists them, so comparing with
        /// CardsFrom also checks their order.
        /// </summary>
        static string[] Cards(string[] items)
        {
            return items.Where(item => item.StartsWith(@"Textures\Level ")).ToArray();
        }

        /// <summary>
        /// These are the cards expected with a level chosen, from 9 down to that level. For
        /// example, 4 gives Range(4, 6), which is 4 to 9, reversed to Level 9, 8, 7, 6, 5, 4.
        /// </summary>
        static string[] CardsFrom(int level)
        {
            return Enumerable.Range(level, 10 - level).Reverse().Select(n => @"Textures\Level " + n).ToArray();
        }

        [Fact]
        public void Trial_LevelStaysFour_GuardIgnoresAB_BBacksOut_AStartsLevelFour()
        {
            // Each held name is followed by a blank idle line, so every press lasts one frame and
            // the next one comes two frames later.
            GameRun run = new GameRun(GameRun.ToMainMenu + "A\n2\nDPadLeft\n\nDPadRight\n\nLeftStick=-1,0\n\nLeftStick=1,0\n\n"
                                      + "B\n\nA\n15\nB\n30\nA\n30\nA\n5\n");
            // Frames 267-273: the four steps; 275 B and 277 A fall in the guard; 293 B, 324 A, 355 A.
            for (int frame = Opened + 1; frame < 293; frame++)
            {
                string[] items = run.At(frame);
                Assert.Contains("\"SLIME WORLD 1\"", items);
                Assert.Contains("\"INTENSITY: 4\"", items);
                Assert.Equal(CardsFrom(4), Cards(items));
            }
            // Before frame 293, only the four stepping presses play SwitchOn; the B and A that
            // fall inside the guard make no sound.
            Assert.Equal(new[] { 267, 269, 271, 273 },
                         run.Frames.Where(f => f.Key > Opened && f.Key < 293 && f.Value.Contains(@"Sound\SwitchOn")).Select(f => f.Key));
            Assert.Equal(293, run.First(@"Sound\EpicWhoosh", Opened + 1));

            // At frame 293, B has left the screen: the LevelSelectYellow model is shown and no
            // level card remains.
            string[] back = run.At(293);
            Assert.Contains(@"Models\Menu\LevelSelectYellow", back);
            Assert.Empty(Cards(back));
            // The A at frame 324 reopens the screen, and the level there is still four.
            Assert.Equal(324, run.First(@"Textures\Level 4", 294));
            Assert.Contains("\"SLIME WORLD 1\"", run.At(325));

            Assert.Equal(355, run.First(@"Models\Levels\level4"));
            // Starting the level lists the sound, music, briefing speech and level model as its
            // first five items, in this order, along with the text " 1000".
            Assert.Equal(new[] { @"Sound\SwitchOn", @"Sound\PowerUp", @"Music\Desolation", @"Speech\Level1VOX", @"Models\Levels\level4" },
                         run.At(355).Take(5));
            Assert.Contains("\" 1000\"", run.At(355));
        }

        [Fact]
        public void FullGame_StepsOneToNineClampedAtBothEnds_AStartsChosenLevelWithItsBriefing()
        {
            string[] presses = { "DPadLeft", "LeftStick=-1,0", "DPadRight", "LeftStick=1,0", "DPadRight", "LeftStick=1,0",
                                 "DPadRight", "LeftStick=1,0", "DPadRight", "LeftStick=1,0", "DPadRight", "LeftStick=1,0",
                                 "DPadLeft", "LeftStick=-1,0" };
            // levels[i] is the level shown after presses[i]. Left presses stay at 1, right presses
            // climb to 9 and stay there, and the last two left presses go back to 8 and then 7.
            int[] levels = { 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 9, 9, 8, 7 };
            StringBuilder script = new StringBuilder(GameRun.ToMainMenu + "A\n\n");
            foreach (string press in presses)
                script.Append(press + "\n\n");
            script.Append("A\n5\n");

            // Trial mode is a static flag shared across tests, so finally puts it back to true,
            // the value the trial test expects, even if the run throws.
            Guide.IsTrialMode = false;
            GameRun run;
            try
            {
                run = new GameRun(script.ToString());
            }
            finally
            {
                Guide.IsTrialMode = true;
            }

            // Presses fall on frames 266, 268, ... 292; A on 294.
            for (int i = 0; i < presses.Length; i++)
            {
                int n = levels[i];
                // Levels 1 to 3 are WATER WORLD, 4 to 6 SLIME WORLD and 7 to 9 LAVA WORLD,
                // numbered 1 to 3 within each world; for example, 5 gives SLIME WORLD 2.
                string name = n <= 3 ? "WATER WORLD " + n : n <= 6 ? "SLIME WORLD " + (n - 3) : "LAVA WORLD " + (n == 9 ? 3 : n - 6);
                string[] items = run.At(266 + 2 * i);
                Assert.Contains(@"Sound\SwitchOn", items);
                Assert.Contains("\"" + name + "\"", items);
                // The intensity equals the level number except at level 9, which shows 10.
                Assert.Contains("\"INTENSITY: " + (n == 9 ? 10 : n) + "\"", items);
                Assert.Equal(CardsFrom(n), Cards(items));
            }

            // The last press leaves level 7 chosen, so the A at frame 294 loads level 7 with its
            // own briefing as the only speech item.
            string[] start = run.At(294);
            Assert.Contains(@"Models\Levels\level7", start);
            Assert.Contains(@"Music\Desolation", start);
            Assert.Equal(new[] { @"Speech\Level7VOX" }, start.Where(item => item.StartsWith(@"Speech\")));
        }
    }
}
