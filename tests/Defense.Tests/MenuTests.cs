using System.Linq;
using Xunit;

namespace Defense.Tests
{
    public class MenuTests
    {
        const string Switch = @"Sound\SwitchOn", Whoosh = @"Sound\EpicWhoosh", Controls = @"Textures\Controls";

        // The three main-menu models at a frame: Y for the yellow (selected) one, R for red, - if absent.
        static string Menu(GameRun run, int frame)
        {
            string[] items = run.At(frame);
            return string.Concat(new[] { "LevelSelect", "Controls", "QuitGame" }.Select(name =>
                items.Contains(@"Models\Menu\" + name + "Yellow") ? "Y" : items.Contains(@"Models\Menu\" + name + "Red") ? "R" : "-"));
        }

        [Fact]
        public void MainMenu_StartShrinksIntroIntoMenu_DPadAndReturningStickMoveClamped_AOnQuitEnds()
        {
            // From frame 264: DPadLeft at item 1, DPadRight, stick out 268-270 and back at 271,
            // DPadRight at item 3, stick left out 274-276 and back at 277, DPadLeft, then two stick
            // flicks (back at 283 and 287) and A on Quit at 288. The trailing DPadLeft would show if the game ran on.
            GameRun run = new GameRun(GameRun.ToMainMenu + "DPadLeft\n\nDPadRight\n\n3 LeftStick=1,0\n\nDPadRight\n\n"
                + "3 LeftStick=-1,0\n\nDPadLeft\n\n3 LeftStick=1,0\n\n3 LeftStick=1,0\n\nA\n30\nDPadLeft\n30\n");
            Assert.Contains("\"PRESS START...\"", run.At(152));
            Assert.Equal(new[] { Switch, Whoosh }, run.At(153).Take(2));
            Assert.DoesNotContain("\"PRESS START...\"", run.At(153));
            Assert.Contains(@"Textures\MenuWindow", run.At(233));
            Assert.Equal("---", Menu(run, 233));
            Assert.Equal(234, run.First(@"Models\Menu\LevelSelectYellow"));
            Assert.DoesNotContain(@"Textures\MenuWindow", run.At(234));

            int[] frames = { 263, 264, 266, 270, 271, 272, 276, 277, 278, 283, 287 };
            Assert.Equal(new[] { "YRR", "YRR", "RYR", "RYR", "RRY", "RRY", "RRY", "RYR", "YRR", "RYR", "RRY" },
                frames.Select(f => Menu(run, f)).ToArray());
            Assert.Contains(Switch, run.At(264));
            Assert.Equal(288, run.LastFrame);
            Assert.Equal(new[] { Switch }, run.At(288).Take(1));
        }

        [Fact]
        public void MainMenu_PressesInsideIntroAndMenuGuardsDoNothing_BQuits()
        {
            // Start at 63 is inside the intro's guard (from 52); B at 240 and A at 250 inside the
            // main menu's guard (from 233); B at 270 after it. The trailing DPadRight would show if the game ran on.
            GameRun run = new GameRun("25\nStart\n25\nStart\n10\nStart\n89\nStart\n86\nB\n9\nA\n19\nB\n30\nDPadRight\n30\n");
            Assert.Equal(132, run.First("\"PRESS START...\""));
            Assert.Equal(153, run.First(Switch));
            Assert.Equal(270, run.First(Switch, 154));
            Assert.Equal("YRR", Menu(run, 269));
            Assert.Equal(270, run.LastFrame);
        }

        [Fact]
        public void ControlsPanel_AOnItem2OpensIt_AOrBReturnsToMainMenu()
        {
            // A opens at 266, A returns at 272, A at 278 falls in the menu's fresh guard window,
            // A reopens at 309, B returns at 315 and DPadLeft at 346 shows the game still runs.
            GameRun run = new GameRun(GameRun.ToMainMenu + "DPadRight\n\nA\n5\nA\n5\nA\n30\nA\n5\nB\n30\nDPadLeft\n");
            Assert.Equal(266, run.First(Controls));
            Assert.Equal("---", Menu(run, 271));
            foreach (int back in new[] { 272, 315 })
            {
                Assert.Equal(new[] { Switch, Whoosh }, run.At(back).Take(2));
                Assert.DoesNotContain(Controls, run.At(back));
                Assert.Equal("RYR", Menu(run, back));
            }
            Assert.Equal(309, run.First(Controls, 273));
            Assert.Equal("---", Menu(run, 314));
            Assert.Equal("YRR", Menu(run, 346));
        }

        [Fact]
        public void StatsScreen_BEvenInsideGuardOrSpace_ReturnsToMainMenu()
        {
            // Level 4 starts at 295, Start pauses at 326 and Back aborts to the stats screen at 357.
            // The DPadRight 31 frames after the press shows the menu is live (B after the guard must not also quit).
            const string ToStats = GameRun.ToLevel + "30\nStart\n30\nBack\n";
            foreach (var (key, wait, switchSound) in new[] { ("B", 5, false), ("B", 40, true), ("Space", 40, false) })
            {
                GameRun run = new GameRun(ToStats + wait + "\n" + key + "\n30\nDPadRight\n");
                int press = 357 + wait + 1;
                Assert.Equal(357, run.First("\"STATISTICS\""));
                Assert.Contains(run.At(press - 1), item => item.StartsWith("\"Status:") && item.EndsWith(" Mission Aborted\""));
                Assert.Equal("---", Menu(run, press - 1));
                Assert.Equal("YRR", Menu(run, press));
                Assert.Contains(@"Music\MainMenu", run.At(press));
                Assert.DoesNotContain("\"STATISTICS\"", run.At(press));
                Assert.Equal(switchSound, run.At(press).Contains(Switch));
                Assert.Equal("RYR", Menu(run, press + 31));
            }
        }
    }
}
