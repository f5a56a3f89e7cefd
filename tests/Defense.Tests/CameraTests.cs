using Xunit;

namespace Defense.Tests
{
    public class CameraTests
    {
        const string Cursor = @"Textures\Cursor1";

        [Fact]
        public void Camera_StickPansInsideTheClamps_XCyclesThreeModes_OnlyModeOneShowsTheCursorAndBuilds()
        {
            // Held past the edges the camera stops at X 270 and Z -850. Site (256, -637) is in
            // reach of the cursor (camera X - 30, 60, camera Z) from camera X 280.75 on (15 half-stick
            // frames back from 270), and then from Z -642.25 on (130 + 17 half-stick frames back from -850).
            GameRun run = new GameRun(GameRun.ToLevel + "60 LeftStick=0,1\n15 LeftStick=0,-0.5\n150 LeftStick=1,0\n130 LeftStick=-1,0\n17 LeftStick=-0.5,0\n" +
                                      "X\n1\nA\n1\nX\n1\nA\n1\nX\n1\nA\n10\n");
            int start = TowerTests.LevelStart(run);
            Assert.Contains(Cursor, run.At(start));
            Assert.DoesNotContain(TowerTests.GunG, run.At(start + 74));
            Assert.Contains(TowerTests.GunG, run.At(start + 75));
            Assert.DoesNotContain(TowerTests.GunG, run.At(start + 371));
            Assert.Contains(TowerTests.GunG, run.At(start + 372));

            // X at +373 (mode 2), +377 (mode 3), +381 (mode 1); A at +375, +379, +383.
            foreach (int frame in new[] { start + 373, start + 377, start + 381 })
            {
                Assert.Contains(@"Sound\SwitchOn", run.At(frame));
                Assert.Contains(@"Sound\EpicWhoosh", run.At(frame));
            }
            foreach (int frame in new[] { start + 373, start + 375, start + 378, start + 379 })
            {
                Assert.DoesNotContain(Cursor, run.At(frame));
                Assert.DoesNotContain(TowerTests.GunG, run.At(frame));
            }
            Assert.Contains(Cursor, run.At(start + 381));
            Assert.Contains(TowerTests.GunG, run.At(start + 381));
            Assert.Equal(start + 383, run.First(TowerTests.PowerUp, start + 1));
            Assert.Contains(@"Models\Towers\GunBaseGreen", run.At(start + 383));
        }
    }
}
