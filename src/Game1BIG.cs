/*
 * Sets up the game for three screens: a playable level, the main menu and the stats screen. All
 * three write to fields shared across the partial Game1 class, such as the entity lists, the
 * player, the waves, the camera, the bloom component and the media player. initializeLevels reads
 * the current `level` field, so that field must be set before the call. It then resets render
 * state, music, bloom and every per-run list and counter, and plays a level speech at most once
 * per player flag. Last, it fills in that level's camera start, credits, upgrade and tower limits,
 * background, tower build spots and enemy waypoints. initializeMenu and initializeStats do a
 * lighter reset of camera, bloom and music, and the Noise and Explode classes are plain data
 * holders.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNAGameCamera;
using System.Xml.Serialization;

namespace Defense
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region initializeLevels()
        /// <summary>
        /// Starts or restarts the level held in the `level` field. Only values 1 to 9 have a layout
        /// branch. For any other value the lists stay empty and the camera position, credits,
        /// limits and waypoints keep whatever the previous level left. The waypoint fields are
        /// never nulled, only overwritten. For example, level 6 assigns waypoint1 to waypoint5, so
        /// waypoint6 to waypoint8 still hold the objects from an earlier level, and only
        /// maxWaypoints drops to 5.
        /// </summary>
        public void initializeLevels()
        {
            // Every level start forces camera mode 1, whatever mode was active when the previous
            // level or menu ended.
            cameraMode = 1;

            // Back-face culling and depth testing are set explicitly here so the 3D level geometry
            // draws correctly, whatever render state earlier 2D or menu drawing left behind.
            GraphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
            GraphicsDevice.RenderState.DepthBufferEnable = true;

            // The level song starts from the beginning on every call, including restarts of the
            // same level. MediaPlayer.Volume runs from 0 to 1, so .5f is half volume.
            MediaPlayer.Play(SONGdesolation);
            MediaPlayer.Volume = .5f;

            // Repeat is turned on so the level song loops for as long as the level runs rather
            // than ending after one play.
            MediaPlayer.IsRepeating = true;

            // Levels use bloom preset index 5 and show the effect. The menu uses preset 1 with
            // bloom hidden, and the stats screen uses preset 1 with bloom shown.
            bloom.Settings = BloomSettings.PresetSettings[5];
            bloom.Visible = true;
            // Alpha 0 makes any on-screen message start fully transparent, so no text from the
            // previous run shows at the start of this one.
            messageColor.A = 0;

            messageScale = .6f;

            // Each live list is cleared together with its matching delete list, so no entity or
            // pending entry from the previous run carries into the new level. The tower list is
            // cleared here because the level branches below refill it with this level's build
            // spots.
            myTowerList.Clear();
            myTowerDeleteList.Clear();
            myExplodeDeleteList.Clear();
            myExplodeList.Clear();

            myNoiseDeleteList.Clear();
            myNoiseList.Clear();

            myEnemyUnitList.Clear();
            myEnemyUnitDeleteList.Clear();

            myBulletList.Clear();
            myBulletDeleteList.Clear();

            // All wave counters go back to zero so the new level begins at its first wave with
            // fresh timers.
            waves.prepareTimer = 0;
            waves.timer = 0;
            waves.currentWave = 0;

            // Player state is rebuilt for a fresh attempt: full health of 100, neither the win
            // flag nor the lose flag set, and zero debit, kills and towers built.
            player.health = 100;
            player.gameWin = false;
            player.gameLose = false;

            player.debit = 0;
            player.enemiesDestroyed = 0;
            player.towersBuilt = 0;

            // Clearing missionStatus to null means the previous level's status text or object is
            // not shown at the start of this level.
            player.missionStatus = null; 

            // The elapsed play time is kept in three parts (minutes, seconds and splits), and all
            // three are zeroed so the timer restarts.
            player.timeMinutes = 0;
            player.timeSeconds = 0;
            player.timeSplits = 0;

            #region Speeches and Missions
            // In trial mode only level 4 creates a speech instance here. It shares the
            // player.level4speech flag with the full-version branch, so hearing it once suppresses
            // it in both modes.
            if (Guide.IsTrialMode)
            {
                if (level == 4)
                {
                    // CreateInstance returns a new SoundEffectInstance each call. It is stored in
                    // SPEECHlevel even when it is not going to be played, so afterwards
                    // SPEECHlevel refers to this level's clip.
                    SPEECHlevel = SPEECHlevel1.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    // The flag is set only after Play, so the speech is heard the first time the
                    // level is entered and skipped on every later restart for as long as the flag
                    // stays true.
                    if (player.level4speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level4speech = true;
                    }
                }
            }
            // +++++++++++ FULL VERSION +++++++++++++++
            // full mission speech only plays if it was not played before
            if (!Guide.IsTrialMode)
            {
                // Levels 1 to 8 each pair a clip with its own playedflag in the same create,
                // disable-looping, play-once pattern. Level 9 has no branch, so SPEECHlevel keeps
                // the instance from whichever level last assigned it.
                if (level == 1)
                {
                    SPEECHlevel = SPEECHlevel1.CreateInstance();
                    // Looping is turned off so the speech plays through one time and stops.
                    SPEECHlevel.IsLooped = false;
                    if (player.level1speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level1speech = true;
                    }
                }
                if (level == 2)
                {
                    SPEECHlevel = SPEECHlevel2.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level2speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level2speech = true;
                    }
                }
                if (level == 3)
                {
                    SPEECHlevel = SPEECHlevel3.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level3speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level3speech = true;
                    }
                }
                if (level == 4)
                {
                    SPEECHlevel = SPEECHlevel4.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level4speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level4speech = true;
                    }
                }
                if (level == 5)
                {
                    SPEECHlevel = SPEECHlevel5.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level5speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level5speech = true;
                    }
                }
                if (level == 6)
                {
                    SPEECHlevel = SPEECHlevel6.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level6speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level6speech = true;
                    }
                }
                if (level == 7)
                {
                    SPEECHlevel = SPEECHlevel7.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level7speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level7speech = true;
                    }
                }
                if (level == 8)
                {
                    SPEECHlevel = SPEECHlevel8.CreateInstance();
                    SPEECHlevel.IsLooped = false;
                    if (player.level8speech == false)
                    {
                        SPEECHlevel.Play();
                        player.level8speech = true;
                    }
                }
            }
            #endregion

            #region if (level == 1)
            // setting up level
            if (level == 1)
            {
                // Camera start positions in every level use y = 0, while the build spots and
                // waypoints sit at y = 54.5, the common height at which towers and paths are
                // placed on each map.
                fpsCam.cameraPosition = new Vector3(438, 0 , -417f);
                // Across the nine levels, highestUpgrade climbs in steps of three levels (1 for
                // levels 1 to 3, 2 for 4 to 6, 3 for 7 to 9). availableTowers runs 1, 2, 3, 3, 4,
                // 5, 6, 7, 7 by level.
                player.highestUpgrade = (float)1;
                player.availableTowers = (float)(1);
                // Starting credits per level are 550, 550, 900, 1000, 1100, 1200, 2000, 1750 and
                // 3500. BackgroundType is 1 for levels 1 to 3, 3 for levels 4 to 6 and 2 for
                // levels 7 to 9.
                player.credits = 550;
                BackgroundType = 1;

                // * towers
                tower = new Tower();
                // Each build spot is a new Tower object added to myTowerList. A fresh `new
                // Tower()` before each position matters: reusing one instance would make every
                // list entry the same object, all sitting at the last position assigned. Level 1
                // gets six spots.
                tower.position = new Vector3(385,54.5f,-459);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(407.5f, 54.5f, -484.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(573, 54.5f, -438.25f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(596.5f, 54.5f, -463.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(554.5f, 54.5f, -600);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(585, 54.5f, -610);
                myTowerList.Add(tower);

                // * waypoints
                maxWaypoints = 4;
                // Level 1's path has four waypoints. It starts at z = -100, runs down x ≈ 410 to z
                // = -460, crosses to x ≈ 572 and ends at z = -637. maxWaypoints is set to match
                // the number of waypoint fields assigned.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(410,54.5f,-100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(409, 54.5f, -460);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(572, 54.5f, -463);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(569, 54.5f, -637);
            }
            #endregion

            #region if (level == 2)
            // setting up level
            if (level == 2)
            {
                fpsCam.cameraPosition = new Vector3(511, 0, -395f);
                player.highestUpgrade = (float)1;
                player.availableTowers = (float)(2); ;
                player.credits = 550;
                BackgroundType = 1;

                // * towers
                tower = new Tower();
                // Level 2 has seven build spots in three groups: two near the first corner, two
                // near the middle leg and three near the last leg.
                tower.position = new Vector3(384.75f, 54.5f, -459);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(407.25f, 54.5f, -484.5f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(515, 54.5f, -447);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(547.5f, 54.5f, -360.5f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(637.75f, 54.5f, -362);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(634, 54.5f, -501.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(665, 54.5f, -501.5f);
                myTowerList.Add(tower);

                // * waypoints
                maxWaypoints = 6;
                // Level 2 reuses level 1's first two waypoints, then adds a detour north to z =
                // -345 before the final run south to z = -658, for six waypoints in all.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(410, 54.5f, -100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(409, 54.5f, -460);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(529, 54.5f, -463);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(532, 54.5f, -345);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(650, 54.5f, -345);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(647, 54.5f, -658);
            }
            #endregion

            #region if (level == 3)
            // setting up level
            if (level == 3)
            {
                fpsCam.cameraPosition = new Vector3(333, 0, -457f);

                player.highestUpgrade = (float)1;
                player.availableTowers = (float)(3);
                player.credits = 900;
                BackgroundType = 1;

                // * towers
                tower = new Tower();
                // Level 3 has twenty build spots. Several sit in tight 2 by 2 blocks about 13
                // units apart. The first block, for example, spans x 341 to 354.5 and z -482.5 to
                // -496.
                tower.position = new Vector3(341, 54.5f, -482.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(354.5f, 54.5f, -483.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(341, 54.5f, -495);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(354.5f, 54.5f, -496);
                myTowerList.Add(tower);
                
                
                // These eight single spots line the outer loop of the level 3 path, near the
                // corners at (303, -736), (608, -740) and (614, -436).
                tower = new Tower();
                tower.position = new Vector3(315, 54.5f, -719);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(588, 54.5f, -755);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(588.5f, 54.5f, -724);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(620, 54.5f, -721);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(593, 54.5f, -555);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(595, 54.5f, -449);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(457.5f, 54.5f, -446.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(456.5f, 54.5f, -536.5f);
                myTowerList.Add(tower);

                tower = new Tower();
                // The second 2 by 2 block sits between x 492.75 and 506 and between z -487 and
                // -500, inside the inner turn of the path.
                tower.position = new Vector3(492.75f, 54.5f, -500);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(506, 54.5f, -500);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(506, 54.5f, -487);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(492.75f, 54.5f, -487);
                myTowerList.Add(tower);

                tower = new Tower();
                // The third 2 by 2 block lies further south, at x 489 to 503 and z -682 to -695.
                tower.position = new Vector3(489, 54.5f, -682);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(489, 54.5f, -695);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(503, 54.5f, -695);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(503, 54.5f, -682);
                myTowerList.Add(tower);


                // * waypoints
                maxWaypoints = 7;
                // Level 3's path starts at x = 310 rather than 410 and winds through seven
                // waypoints. It ends at (556, -555) inside the map instead of at an edge.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(310, 54.5f, -100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(303, 54.5f, -736);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(608, 54.5f, -740);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(614, 54.5f, -436);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(445, 54.5f, -432);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(443, 54.5f, -553);
                waypoint7 = new Waypoint();
                waypoint7.position = new Vector3(556, 54.5f, -555);
            }
            #endregion

            #region if (level == 4)
            // setting up level
            if (level == 4)
            {
                // Level 4 is the first level with upgrade tier 2 and background type 3, and it has
                // ten build spots placed in pairs.
                fpsCam.cameraPosition = new Vector3(326, 0, -642f);

                player.highestUpgrade = (float)2;
                player.availableTowers = (float)(3);
                player.credits = 1000;
                BackgroundType = 3;

                // * towers
                tower = new Tower();
                tower.position = new Vector3(445, 54.5f, -437);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(467, 54.5f, -472);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(256, 54.5f, -637);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(340, 54.5f, -744);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(474, 54.5f, -637);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(497, 54.5f, -663);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(454, 54.5f, -799.4f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(485, 54.5f, -799.5f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(311.5f, 54.5f, -665.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(324f, 54.5f, -679.5f);
                myTowerList.Add(tower);
                
                // * waypoints
                maxWaypoints = 6;
                // Level 4's path has six waypoints. It zig-zags west to x = 230, back east and
                // then south to an exit at z = -835.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(465, 54.5f, -100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(461, 54.5f, -447);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(230, 54.5f, -635);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(336, 54.5f, -768);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(473, 54.5f, -661);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(468, 54.5f, -835);
            }
            #endregion

            #region if (level == 5)
            // setting up level
            if (level == 5)
            {
                fpsCam.cameraPosition = new Vector3(262, 0, -463f);

                player.highestUpgrade = (float)2;
                player.availableTowers = (float)(4);
                player.credits = 1100;
                BackgroundType = 3;

                // * towers
                tower = new Tower();
                // Level 5 places all eight build spots in one near-straight row at z ≈ -547 to
                // -549, about 31 units apart in pairs, along the line the path crosses back and
                // forth.
                tower.position = new Vector3(246, 54.5f, -547);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(277, 54.5f, -547.2f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(315.2f, 54.5f, -547.6f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(346.5f, 54.5f, -548);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(386, 54.5f, -549);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(416.7f, 54.5f, -549);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(453.5f, 54.5f, -549.1f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(485, 54.5f, -549.2f);
                myTowerList.Add(tower);

                

                // * waypoints
                maxWaypoints = 8;
                // Level 5's path has eight waypoints. It snakes south and north across that row
                // and exits at (471, -100), back at the same z as its entry at (264, -100).
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(264f, 54.5f, -100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(260, 54.5f, -582);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(328f, 54.5f, -581);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(333f, 54.5f, -416);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(402, 54.5f, -416);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(399, 54.5f, -584);
                waypoint7 = new Waypoint();
                waypoint7.position = new Vector3(468, 54.5f, -583);
                waypoint8 = new Waypoint();
                waypoint8.position = new Vector3(471, 54.5f, -100);
            }
            #endregion

            #region if (level == 6)
            // setting up level
            if (level == 6)
            {
                fpsCam.cameraPosition = new Vector3(483, 0, -416f);

                player.highestUpgrade = (float)2;
                player.availableTowers = (float)(5);
                player.credits = 1200;
                BackgroundType = 3;

                // * towers
                tower = new Tower();
                // Level 6 has thirteen build spots. The first three are spaced about 15 units
                // apart on a diagonal, and the rest come in 15-unit pairs or a 2 by 2 block.
                tower.position = new Vector3(476.1f, 54.5f, -368);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(470.5f, 54.5f, -382.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(465, 54.5f, -397);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(466, 54.5f, -500.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(466, 54.5f, -515.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(464.8f, 54.5f, -548);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(464.8f, 54.5f, -563);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(329, 54.5f, -547);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(329, 54.5f, -562);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(390, 54.5f, -557);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(390, 54.5f, -572);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(404.75f, 54.5f, -572);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(404.75f, 54.5f, -557);
                myTowerList.Add(tower);

                // * waypoints
                maxWaypoints = 5;
                // Level 6's path has only five waypoints. It enters at (558, -100) and ends at
                // (359, -435) inside the map.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(558f, 54.5f, -100);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(437, 54.5f, -433);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(432, 54.5f, -601);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(357, 54.5f, -601);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(359, 54.5f, -435);
            }
            #endregion

            #region if (level == 7)
            // setting up level
            if (level == 7)
            {
                // Level 7 is the first level with upgrade tier 3 and background type 2, and it
                // starts with 2000 credits.
                fpsCam.cameraPosition = new Vector3(326, 0, -607f);

                player.highestUpgrade = (float)3;
                player.availableTowers = (float)(6);
                player.credits = 2000;
                BackgroundType = 2;

                // * towers
                tower = new Tower();
                tower.position = new Vector3(295, 54.5f, -633);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(295, 54.5f, -648);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(434, 54.5f, -710.2f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(433.8f, 54.5f, -741);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(511.75f, 54.5f, -625.5f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(511.75f, 54.5f, -640.5f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(510.65f, 54.5f, -673.1f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(510.55f, 54.5f, -688f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(463.2f, 54.5f, -566.2f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(396f, 54.5f, -438f);
                myTowerList.Add(tower);
                
                // * waypoints
                maxWaypoints = 7;
                // Level 7's enemies enter from x = -100 instead of from z = -100 like the earlier
                // levels, then cross the map through seven waypoints to an exit at (512, -100).
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(-100f, 54.5f, -595);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(301f, 54.5f, -598);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(403f, 54.5f, -726);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(477f, 54.5f, -726);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(481f, 54.5f, -559);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(372, 54.5f, -440);
                waypoint7 = new Waypoint();
                waypoint7.position = new Vector3(512, 54.5f, -100);
            }
            #endregion

            #region if (level == 8)
            // setting up level
            if (level == 8)
            {
                // Level 8 has ten build spots arranged in five pairs. Its starting credits (1750)
                // are lower than level 7's (2000).
                fpsCam.cameraPosition = new Vector3(384, 0, -819f);

                player.highestUpgrade = (float)3;
                player.availableTowers = (float)(7);
                player.credits = 1750;
                BackgroundType = 2;

                // * towers
                tower = new Tower();
                tower.position = new Vector3(375.2f, 54.5f, -750.1f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(375.2f, 54.5f, -736.2f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(386.5f, 54.5f, -614);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(338, 54.5f, -613f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(381f, 54.5f, -461);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(427.3f, 54.5f, -461.3f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(414.2f, 54.5f, -613.6f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(461.8f, 54.5f, -614f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(451.8f, 54.5f, -737.2f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(451.4f, 54.5f, -751.2f);
                myTowerList.Add(tower);

               

                // * waypoints
                maxWaypoints = 6;
                // Level 8's path has six waypoints. It starts and ends at z = -1000, forming a U
                // that goes north to z = -447 and back.
                waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(270f, 54.5f, -1000f);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(357f, 54.5f, -777f);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(365f, 54.5f, -447f);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(442f, 54.5f, -447f);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(432f, 54.5f, -779f);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(349, 54.5f, -1000f);
            }
            #endregion

            #region if (level == 9)
            // setting up level
            if (level == 9)
            {
                // Level 9 keeps level 8's upgrade tier and tower count but starts with 3500
                // credits, and it has nine build spots.
                fpsCam.cameraPosition = new Vector3(581, 0, -841f);
                
                player.highestUpgrade = (float)3;
                player.availableTowers = (float)(7);
                player.credits = 3500;
                BackgroundType = 2;

                // * towers
                tower = new Tower();
                tower.position = new Vector3(524, 54.5f, -845.4f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(395, 54.5f, -787.4f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(510.8f, 54.5f, -687);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(377f, 54.5f, -615f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(469.5f, 54.5f, -499f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(550.8f, 54.5f, -612.4f);
                myTowerList.Add(tower);

                tower = new Tower();
                tower.position = new Vector3(580.5f, 54.5f, -577);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(563.7f, 54.5f, -764f);
                myTowerList.Add(tower);
                tower = new Tower();
                tower.position = new Vector3(606.8f, 54.5f, -761.4f);
                myTowerList.Add(tower);

                // * waypoints
                maxWaypoints = 8;
                 // Level 9's path has eight waypoints, running from (700, -1000) to a final
                 // waypoint at (1000, -1100) well outside the area where the towers stand.
                 waypoint1 = new Waypoint();
                waypoint1.position = new Vector3(700f, 54.5f, -1000);
                waypoint2 = new Waypoint();
                waypoint2.position = new Vector3(416, 54.5f, -787f);
                waypoint3 = new Waypoint();
                waypoint3.position = new Vector3(484, 54.5f, -688f);
                waypoint4 = new Waypoint();
                waypoint4.position = new Vector3(400, 54.5f, -615);
                waypoint5 = new Waypoint();
                waypoint5.position = new Vector3(468, 54.5f, -523f);
                waypoint6 = new Waypoint();
                waypoint6.position = new Vector3(657, 54.5f, -664f);
                waypoint7 = new Waypoint();
                waypoint7.position = new Vector3(587, 54.5f, -763f);
                waypoint8 = new Waypoint();
                waypoint8.position = new Vector3(1000f, 54.5f, -1100);
            }
            #endregion
        }
        #endregion

        #region initializeMenu()
        /// <summary>
        /// Prepares the main menu. It clears only the noise lists; the level entity lists are left
        /// as they are. It resets the camera to a fixed pose, switches bloom to preset 1 with the
        /// effect hidden, loops the menu song and plays the whoosh effect once.
        /// </summary>
        public void initializeMenu()
        {
            myNoiseList.Clear();
            myNoiseDeleteList.Clear();

            // The same culling and depth state as a level is restored, so the menu's 3D drawing
            // does not inherit whatever state the previous screen left.
            GraphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
            GraphicsDevice.RenderState.DepthBufferEnable = true;

            // The menu sets fpsCam.Position and UpDownRot, while level setup sets
            // fpsCam.cameraPosition; these are separate members. The pose (0, 1, 0) with UpDownRot
            // 0 gives the menu a level view from the origin.
            fpsCam.Position = new Vector3(0, 1, 0);
            fpsCam.UpDownRot = 0;

            // reset bloom and play menu music
            bloom.Settings = BloomSettings.PresetSettings[1];
            bloom.Visible = false;
            // Repeat is set before Play so the menu song loops from the first time it starts.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(SONGmenu);

            // FXwhoosh plays once on every entry to the menu, alongside the music change.
            FXwhoosh.Play();
        }
        #endregion

        #region initializeStats()
        /// <summary>
        /// Prepares the stats screen in the same way as initializeMenu. It differs in two ways:
        /// bloom stays visible, and the culling and depth render states are not reset here.
        /// </summary>
        public void initializeStats()
        {
            myNoiseList.Clear();
            myNoiseDeleteList.Clear();

            // The camera gets the same fixed pose as the menu, so the stats screen always opens
            // from the same view.
            fpsCam.Position = new Vector3(0, 1, 0);
            fpsCam.UpDownRot = 0;

            // reset bloom and play menu music
            bloom.Settings = BloomSettings.PresetSettings[1];
            bloom.Visible = true;
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(SONGmenu);

            FXwhoosh.Play();
        }
        #endregion


    }

    /// <summary>
    /// A 2D screen-space entry held in myNoiseList. It has a position, a timer, a colour that
    /// defaults to black and a life value that defaults to 8.
    /// </summary>
    public class Noise
    {
        /// <summary>
        /// The position is a Vector2, unlike the Vector3 positions of towers, waypoints and
        /// explosions, so a Noise lives in 2D screen coordinates.
        /// </summary>
        public Vector2 position;
        public int timer;
        public Color color = Color.Black;
        public int life = 8;
    }

    /// <summary>
    /// Data for one 3D explosion particle. It holds its position, its per-axis speed, its current
    /// rotation and rotation rates on each axis, its gravity, the distance covered so far and the
    /// range. Instances are kept in myExplodeList.
    /// </summary>
    public class Explode
    {
        public Vector3 position;
        public Vector3 speed;
        public float rotX;
        public float rotY;
        public float rotZ;
        public float rotXspeed;
        public float rotYspeed;
        public float rotZspeed;
        public float gravity;
        /// <summary>
        /// distance starts at 0 and range defaults to 250, so a new particle has covered none of
        /// its range.
        /// </summary>
        public float distance = 0;
        public float range = 250;
        /// <summary>
        /// particleType defaults to 1. Code that creates an Explode can assign another type to pick
        /// a different particle.
        /// </summary>
        public int particleType = 1;
    }
}
