/*
 * Runs one frame of the game as a state machine keyed on the GameState string. The states are the
 * logo and title videos, the menu with its intro, about and level-select screens, gameplay with
 * waves, towers and a pause overlay, the post-mission stats screen and the ending video. Each
 * state is a separate if block tested in source order. A block that changes GameState therefore
 * lets any later block for the new state run in the same frame, while earlier blocks wait for the
 * next one. Pad input is read once from ControllingPlayer and compared with lastPadState, saved at
 * the end, to detect fresh presses. Most confirm buttons also wait for startTimer to reach
 * startDuration.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Defense
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Called by the framework once per frame. Every counter here (timers, fades, easing steps)
        /// advances per call rather than per elapsed second, and gameTime is only handed on to
        /// base.Update at the end.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {

            #region General Updating

            // The curtain is a fade that each screen transition raises back to 255 alpha. Here it
            // loses one step per frame in every state, so a full curtain clears after 255 frames
            // whatever screen is showing.
            if (curtainColor.A > 0)
                curtainColor.A -= 1;

            // Mouse and keyboard are sampled once per frame and shared by both camera updates and
            // the Space-key exit on the stats screen.
            MouseState mouse = Mouse.GetState();
            KeyboardState keys = Keyboard.GetState();

            // Only the controlling pad is read into gamepad. Screens that must accept any
            // controller (logo, title and intro) query all four pads directly instead. Until the
            // intro screen picks a pad, this uses whatever ControllingPlayer already holds.
            GamePadState gamepad = GamePad.GetState(ControllingPlayer);

            // The camera is updated in every state, menus included, before the states below ease
            // its rotation or move its position.
            fpsCam.Update(mouse, keys, gamepad);

            #endregion

            #region General State Handling

            // The ending state plays the outro for endGameDuration frames and reads no input while
            // it runs. It then resets the campaign to level 1 and returns to the menu.
            if (GameState  == "GameOver")
            {
                 endGameTimer++;

                 // When the ending runs out, the menu is rebuilt and the state switches. The Menu
                 // block comes later in this method, so the menu already updates in this same
                 // frame.
                 if (endGameTimer >= endGameDuration)
                 {
                     endGameTimer = 0;
                    FXwhoosh.Play();

                     // Level goes back to 1, so a new run through the menu starts from the first
                     // level.
                     level = 1;

                     initializeMenu();

                     endGameTimer = 0;
                     // The video is paused before the switch because the Menu state never issues
                     // Play, and the outro would otherwise keep its last request.
                     videoPlayer.Pause();
                     GameState = "Menu";
                 }
                 else
                     // Play is issued every frame of the ending but its last, which pauses it.
                     videoPlayer.Play(outro);
            }
            #region Logo

            // The logo video is requested every frame while the logo shows. Two counters run side
            // by side. logoTimer ends the logo on its own after logoDuration frames. startTimer
            // lets Start on any of the four pads skip it, but only once startDuration frames have
            // passed.
            if (GameState == "Logo")
            {
                 videoPlayer.Play(titleLogo);

                 logoTimer++;

                 // Both counters are cleared on the way out, so the Title state begins its own
                 // skip delay from zero. The Title block follows in this method, so the title
                 // starts playing in this same frame.
                 if (logoTimer >= logoDuration)
                 {
                     startTimer = 0;
                     logoTimer = 0;

                     GameState = "Title";
                 }

                 startTimer++;

                 // This reads whether Start is held, not whether it was freshly pressed. The
                 // startTimer delay is therefore the only thing stopping one long press from
                 // skipping the logo and then the title straight after it.
                 if (startTimer >= startDuration &&

                     (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed ||
                     GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed ||
                     GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed ||
                     GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed))
                 {
                     startTimer = 0;
                     logoTimer = 0;

                     GameState = "Title";
                 }
            }

            #endregion

            #region Title

            // The title sequence follows the same pattern as the logo. It ends by itself after
            // titleDuration frames or on Start from any pad after startDuration frames, and then
            // hands over to the menu.
            if (GameState == "Title")
            {
                videoPlayer.Play(titleSequence);

                titleTimer++;

                // Whether the title runs out or is skipped, the same steps follow in the same
                // order: pause the video, call InitializeGraphics, then initializeMenu, then
                // switch to Menu. The Menu block later in this method then runs in the same frame.
                if (titleTimer >= titleDuration)
                {
                    startTimer = 0;
                    titleTimer = 0;

                    videoPlayer.Pause();

                    InitializeGraphics();
                    initializeMenu();

                    GameState = "Menu";
                }

                // The skip delay counts up only while the title is still running. Both exit paths
                // reset it, so the menu's own confirm checks also start from zero.
                startTimer++;

                if (startTimer >= startDuration &&

                    (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed))
                {
                    // This Start check, like the logo's, reads the held state of every pad. The
                    // delay above is what separates it from the press that skipped the logo.
                    startTimer = 0;
                    titleTimer = 0;

                    videoPlayer.Pause();

                    InitializeGraphics();
                    initializeMenu();

                    GameState = "Menu";
                }
            }

            #endregion

            #region Stats

            // The stats screen shares the menu's animated backdrop and then waits for input. Space
            // or a fresh B press goes back to the main menu at once. A, after the startDuration
            // delay, either continues into the next level or retries the same one, depending on
            // player.missionStatus.
            if (GameState == "Stats")
            {
                //BACKGROUND STUFF

                #region background noise

                startColor.R += 3;
                // All three channels of startColor rise by 3 every frame. The menu's screen
                // changes reset them to 0, so they climb again from black after each transition.
                startColor.G += 3;
                startColor.B += 3;

                // The logo's red channel pulses. In direction 1 it rises by 2 per frame until it
                // is at least 254; in direction 2 it falls by 1 per frame until it reaches 0.
                // Starting from 0, one rise takes 127 frames and one fall 254.
                if (logoDirection == 1)
                    logoColor.R += 2;

                if (logoDirection == 2)
                    logoColor.R -= 1;

                if (logoDirection == 1 && logoColor.R >= 254)
                    logoDirection = 2;

                if (logoDirection == 2 && logoColor.R <= 0)
                    logoDirection = 1;

                // Each frame adds 49 noise specks, since noiseI runs from 1 to 49, at random
                // points on screen. Random.Next excludes its upper bound, so X lands in 1 to
                // screenWidth - 1, Y in 1 to screenHeight - 1, and alpha in 5 to 11.
                for (int noiseI = 1; noiseI < 50; noiseI++)
                {
                    // A fresh Noise object is made for every speck, so each one carries its own
                    // timer and life.
                    noise = new Noise();

                    noise.position.X = randomizer.Next(1, screenWidth);
                    noise.position.Y = randomizer.Next(1, screenHeight);
                    noise.color.A = (byte)randomizer.Next(5, 12);

                    myNoiseList.Add(noise);
                }

                // Every speck ages by one frame. Those whose timer has reached their life are
                // gathered in a second list, because removing items from a List while a foreach
                // walks over it throws an exception.
                foreach (Noise tempNoise in myNoiseList)
                {
                    tempNoise.timer++;

                    if (tempNoise.timer >= tempNoise.life)
                        myNoiseDeleteList.Add(tempNoise);
                }

                foreach (Noise tempNoise in myNoiseDeleteList)
                {
                    myNoiseList.Remove(tempNoise);
                }

                // The delete list is emptied after use, so it only ever holds the specks that
                // expired in the current frame.
                myNoiseDeleteList.Clear();

                #endregion

                // Space on the keyboard leaves the stats at any time, with no startDuration delay.
                // It also sets menu to 2 and menuItem to 1, so the main menu opens with its first
                // item highlighted.
                if (keys.IsKeyDown(Keys.Space))
                {
                    initializeMenu();

                    blurRadius = 3;
                    // Resetting the curtain to full alpha makes the menu fade in over the next 255
                    // frames, through the general fade at the top of this method.
                    curtainColor.A = 255;

                    menu = 2;
                    menuItem = 1;

                    GameState = "Menu";
                }

                // A fresh B press does the same as Space, again with no delay. The later B check
                // below also matches the same press once the delay has passed. Both lead to the
                // main menu, and the later one also plays sounds and clears startTimer.
                if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                {
                    initializeMenu();

                    blurRadius = 3;
                    curtainColor.A = 255;

                    menu = 2;
                    menuItem = 1;

                    GameState = "Menu";
                }

                // startTimer counts the frames spent on this screen. It gates A, and the second B
                // check, until it reaches startDuration.
                startTimer++;

                if (startTimer >= startDuration)
                {
                    
                    // A continues only when it is a fresh press and the delay has passed. The two
                    // branches below are chosen by the mission's outcome as recorded in
                    // player.missionStatus.
                    if (gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                    {
                        if (player.missionStatus == "Mission Complete")
                        {
                            startTimer = 0;
                            // Aborting from the pause overlay leaves gamePaused set. It is cleared
                            // before re-entering Gameplay so the level does not open paused.
                            gamePaused = false;

                            // missionStatus is cleared here, and this also stops the retry branch
                            // just below from matching the same press in the same frame.
                            player.missionStatus = null;

                            // Completing a mission moves up one level, capped at 9. Finishing
                            // level 8 makes it 9, and finishing level 9 leaves it at 9; in both
                            // cases the campaign ends instead of loading another level.
                            if (level < 9)
                                level++;

                            if (level == 9)
                            {
                                // On the way to the ending, bloom takes entry 5 of
                                // BloomSettings.PresetSettings and is hidden. The music is also
                                // stopped.
                                bloom.Settings = BloomSettings.PresetSettings[5];
                                bloom.Visible = false;
                                MediaPlayer.Stop();
                                GameState = "GameOver";
                            }
                            else
                            {
                                // initializeLevels builds the new level before GameState switches.
                                // The Gameplay block later in this method therefore already runs
                                // on it in this frame.
                                initializeLevels();
                                // Full cursor alpha makes the build cursor visible as soon as the
                                // level starts.
                                cursorColor.A = 255;

                                FXswitch.Play();
                                FXpowerUp.Play();

                                GameState = "Gameplay";
                            }
                        }

                        // A failed or aborted mission retries the same level. level is left
                        // unchanged and initializeLevels rebuilds it from the start.
                        if (player.missionStatus == "Mission Failed" || player.missionStatus == "Mission Aborted")
                        {
                            startTimer = 0;
                            gamePaused = false;

                            player.missionStatus = null;

                            initializeLevels();
                            cursorColor.A = 255;

                            FXswitch.Play();
                            FXpowerUp.Play();

                            GameState = "Gameplay";
                        }
                    }

                    // B after the delay also returns to the main menu. Clearing startTimer means
                    // the main menu, which runs later in this frame, must wait for its own delay
                    // again before B counts as its quit button, provided startDuration is above 1.
                    if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                    {
                        startTimer = 0;

                        cursorColor.A = 255;

                        blurRadius = 3;

                        menu = 2;
                        menuItem = 1;

                        FXswitch.Play();
                        FXwhoosh.Play();

                        GameState = "Menu";
                    }
                }
            }

            #endregion

            #region Paused

            // The pause overlay runs only inside gameplay. Rumble is silenced every paused frame,
            // and level speech is paused if it was playing. After the startDuration delay, Start
            // resumes and Back abandons the mission.
            if (gamePaused && GameState == "Gameplay")
            {
                GamePad.SetVibration(ControllingPlayer, 0.0f, 0.0f);

                // Level speech is only handled below level 9, here as well as on resume and on
                // abort.
                if (level < 9)
                {
                    if (SPEECHlevel.State == SoundState.Playing)
                    {
                        SPEECHlevel.Pause();
                    }
                }

                // startTimer keeps counting from where gameplay left it when it paused. Gameplay
                // does not reset it on pausing, so the resume and abort buttons are usually ready
                // at once.
                startTimer++;

                if (startTimer >= startDuration)
                {
                    // Resuming clears startTimer as well as gamePaused. The Gameplay block below
                    // runs in this same frame and sees the same fresh Start press. With startTimer
                    // back at 0, its pause check stays closed for startDuration frames, so the
                    // game does not pause again immediately.
                    if (gamepad.IsButtonDown(Buttons.Start) && lastPadState.IsButtonUp(Buttons.Start))
                    {
                        startTimer = 0;

                        gamePaused = false;

                        FXswitch.Play();

                        if (level < 9)
                        {
                            // Only speech in the Paused state is resumed. Speech that had already
                            // finished stays stopped.
                            if (SPEECHlevel.State == SoundState.Paused)
                            {
                                SPEECHlevel.Resume();
                            }
                        }
                    }

                    // Back ends the mission as Mission Aborted and opens the stats screen, where A
                    // retries the same level. gamePaused is left set here and cleared on the way
                    // back into Gameplay.
                    if (gamepad.IsButtonDown(Buttons.Back) && lastPadState.IsButtonUp(Buttons.Back))
                    {
                        startTimer = 0;

                        blurRadius = 3;

                        cursorColor.A = 255;

                        FXswitch.Play();
                        FXpowerUp.Play();

                        player.missionStatus = "Mission Aborted";

                        initializeStats();

                        GameState = "Stats";

                        GamePad.SetVibration(ControllingPlayer, 0.0f, 0.0f);

                        if (level < 9)
                        {
                            if (SPEECHlevel.State == SoundState.Paused)
                            {
                                // Speech that the overlay had paused is stopped rather than
                                // resumed, so it does not continue into the stats screen.
                                SPEECHlevel.Stop();
                            }
                        }
                    }
                }
            }
            #endregion

            #region Menu
            // The menu state shares the stats backdrop and then handles one of four screens chosen
            // by menu: 1 is the intro where a player claims the controller, 2 the main menu, 3
            // level select and 4 the about panel. The screens are checked in the order 4, 1, 3, 2.
            // A switch to 2 therefore takes effect in the same frame, while a switch to 3 or 4
            // waits for the next.
            if (GameState == "Menu")
            {
                #region background noise

                // Same backdrop as on the stats screen: the start color brightens by 3 per
                // channel, 49 new noise specks appear each frame, and expired ones are removed
                // through the delete list.
                startColor.R += 3;
                startColor.G += 3;
                startColor.B += 3;

                for (int noiseI = 1; noiseI < 50; noiseI++)
                {
                    noise = new Noise();

                    noise.position.X = randomizer.Next(1, screenWidth);
                    noise.position.Y = randomizer.Next(1, screenHeight);
                    noise.color.A = (byte)randomizer.Next(5, 12);

                    myNoiseList.Add(noise);
                }

                foreach (Noise tempNoise in myNoiseList)
                {
                    tempNoise.timer++;

                    if (tempNoise.timer >= tempNoise.life)
                        myNoiseDeleteList.Add(tempNoise);
                }

                foreach (Noise tempNoise in myNoiseDeleteList)
                {
                    myNoiseList.Remove(tempNoise);
                }

                myNoiseDeleteList.Clear();

                #endregion
                #region logo color

                // The logo pulse uses the same rise-by-2 and fall-by-1 cycle as on the stats
                // screen, sharing logoDirection, so it continues smoothly across the two screens.
                if (logoDirection == 1)
                    logoColor.R += 2;

                if (logoDirection == 2)
                    logoColor.R -= 1;

                if (logoDirection == 1 && logoColor.R >= 254)
                    logoDirection = 2;

                if (logoDirection == 2 && logoColor.R <= 0)
                    logoDirection = 1;

                #endregion
                #region ABOUT

                // The about panel grows windowSize by 0.1 per frame up to 12, which takes about
                // 120 frames from 0. Either A or B closes it, and both do the same thing. They
                // reset the curtain, blur and start color, set windowSize back to 0 and return to
                // the main menu, whose block follows in this same frame.
                if (menu == 4)
                {
                    if (!startSelect)
                    {
                        if (windowSize < 12)
                            windowSize+=0.1f;

                        // startTimer does not advance on this screen and was cleared when the
                        // panel opened. The main menu, running next in this frame with startTimer
                        // at 1, therefore does not take the same A press as a new choice while
                        // startDuration is above 1.
                        if (gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                        {
                            curtainColor.A = 255;
                            blurRadius = 3;

                            startColor.R = 0;
                            startColor.G = 0;
                            startColor.B = 0;

                            startSelect = false;

                            menu = 2;

                            FXswitch.Play();
                            FXwhoosh.Play();

                            // windowSize goes back to 0, so the next panel to open grows from
                            // closed.
                            windowSize = 0;
                        }

                        if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                        {
                            curtainColor.A = 255;
                            blurRadius = 3;

                            startColor.R = 0;
                            startColor.G = 0;
                            startColor.B = 0;

                            startSelect = false;

                            menu = 2;

                            FXswitch.Play();
                            FXwhoosh.Play();

                            windowSize = 0;
                        }

                    }
                }
                #endregion
                #region INTRO

                // The intro panel opens to windowSize 8 at 0.1 per frame, which takes about 80
                // frames. After the startDuration delay it waits for Start on any pad.
                if (menu == 1)
                {
                    if (!startSelect)
                    {
                        if (windowSize < 8)
                            windowSize += 0.1f;

                        // The delay counts from whenever startTimer was last cleared, so the Start
                        // that skipped the title cannot also claim the controller at once.
                        startTimer++;

                        if (startTimer >= startDuration)
                        {
                            // Every pad is polled, not just ControllingPlayer, and the pad that
                            // presses Start becomes ControllingPlayer for the rest of the session.
                            // The loop does not stop at the first match, so if several pads hold
                            // Start in the same frame the highest-numbered one wins. gamepad was
                            // read before this change, so the new pad's input is used from the
                            // next frame.
                            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                            {
                                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed)
                                {
                                    startTimer = 0;
                                    startSelect = true;

                                    FXswitch.Play();
                                    FXwhoosh.Play();

                                    ControllingPlayer = i;
                                }
                            }
                        }
                    }

                    // Once a pad has claimed control, the panel closes at 0.1 per frame, about 80
                    // frames from 8. At zero it resets the curtain, blur and start color and hands
                    // over to the main menu, which runs later in this same frame.
                    if (startSelect)
                    {
                        if (windowSize > 0)
                            windowSize-=0.1f;

                        // windowSize is a float stepped by 0.1, so the <= test also catches it
                        // landing slightly below zero.
                        if (windowSize <= 0)
                        {
                            curtainColor.A = 255;
                            blurRadius = 3;

                            startColor.R = 0;
                            startColor.G = 0;
                            startColor.B = 0;

                            startSelect = false;

                            menu = 2;
                        }
                    }
                }
                #endregion
                #region LEVEL SELECT
                // Left and right on the stick or the D-pad step level by one. The stick only
                // counts when it crosses 0.5, or -0.5, compared with the last frame, so holding it
                // steps once instead of every frame.
                if (menu == 3)
                {
                    if (gamepad.ThumbSticks.Left.X > 0.5 && lastPadState.ThumbSticks.Left.X < 0.5)
                    {
                        FXswitch.Play();
                        level++;
                    }

                    if (gamepad.ThumbSticks.Left.X < -0.5 && lastPadState.ThumbSticks.Left.X > -0.5)
                    {
                        FXswitch.Play();
                        level--;
                    }

                    // The D-pad steps on fresh presses only. Pushing the stick and the D-pad
                    // together in one frame moves two levels.
                    if (gamepad.IsButtonDown(Buttons.DPadRight) && lastPadState.IsButtonUp(Buttons.DPadRight))
                    {
                        FXswitch.Play();
                        level++;
                    }

                    if (gamepad.IsButtonDown(Buttons.DPadLeft) && lastPadState.IsButtonUp(Buttons.DPadLeft))
                    {
                        FXswitch.Play();
                        level--;
                    }

                    startTimer++;

                    if (startTimer >= startDuration)
                    {
                        // A starts the chosen level after the startDuration delay. It clears the
                        // eight speech flags, parks the menu at item 1 of the main menu for the
                        // next return, runs initializeLevels, and switches GameState to Gameplay.
                        if (gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                        {
                            #region REMOVE SPEECH FOR NEXT TIME
                            // All eight per-level speech flags go back to false. The Y skip in
                            // gameplay therefore stays unavailable until something sets the new
                            // level's flag again; level 9 has no flag and can always be skipped.
                            player.level1speech = false;
                            player.level2speech = false;
                            player.level3speech = false;
                            player.level4speech = false;
                            player.level5speech = false;
                            player.level6speech = false;
                            player.level7speech = false;
                            player.level8speech = false;
                            #endregion

                            // startTimer restarts, so gameplay's pause button waits a full
                            // startDuration before it responds.
                            startTimer = 0;

                            gamePaused = false;

                            blurRadius = 3;
                            curtainColor.A = 255;

                            FXswitch.Play();
                            FXpowerUp.Play();

                            menu = 2;
                            menuItem = 1;

                            // The level is built before the state changes, so the Gameplay block
                            // later in this frame already runs on it. The main menu block also
                            // runs once more in this frame, because menu was just set to 2.
                            initializeLevels();

                            GameState = "Gameplay";
                        }

                        // B goes back to the main menu without leaving the Menu state. The main
                        // menu block later in this frame takes over with the cleared startTimer.
                        if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                        {
                            startTimer = 0;

                            gamePaused = false;

                            blurRadius = 3;
                            curtainColor.A = 255;

                            FXswitch.Play();
                            FXwhoosh.Play();

                            menu = 2;
                            menuItem = 1;
                        }
                    }

                    // level is clamped after the input above. Normally it stays within 1 to 9. In
                    // trial mode, reported by Guide.IsTrialMode, it is held at 4, so stepping has
                    // no lasting effect.
                    if (!Guide.IsTrialMode)
                    {
                        if (level < 1)
                            level = 1;

                        if (level > 9)
                            level = 9;
                    }

                    if (Guide.IsTrialMode)
                    {
                        if (level < 4)
                            level = 4;

                        if (level > 4)
                            level = 4;
                    }

                    // windowSize is set to 20 on every frame spent on this screen, whatever the
                    // intro or about animations left in it.
                    windowSize = 20;

                    #region Level 1
                    // Each level block eases the nine menu colors, menuScale and menuPosition
                    // toward targets for that level. For level L, colors 1 to L head to 255, color
                    // L+1 to 155, color L+2 to 55 and the rest to 0. menuScale heads to 0.5 + 0.05
                    // × (L - 1) and menuPosition to 500 - 150 × (L - 1). Level 1 therefore targets
                    // 255, 155, 55 then zeros, with scale 0.5 and position 500.
                    if (level == 1)
                    {
                        // Colors step by 1 per frame in R, G and B together, but only R is
                        // compared with the target. G and B therefore arrive with R only when they
                        // start equal to it.
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 155)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 155)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 55)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 55)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 0)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 0)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 0)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 0)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 0)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 0)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 0)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 0)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 0)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 0)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        // menuScale moves by 0.002 per frame, so the 0.05 between neighbouring
                        // levels takes about 25 frames.
                        if (menuScale < 0.5)
                            menuScale += 0.002f;
                        if (menuScale > 0.5)
                            menuScale -= 0.002f;

                        // menuPosition moves by 5 per frame, so the 150 between neighbouring
                        // levels takes 30 frames. Every target is a multiple of 5, so a position
                        // that starts on one lands exactly on its target.
                        if (menuPosition < 500)
                            menuPosition += 5;
                        if (menuPosition > 500)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 2
                    // Level 2 targets: colors 1 and 2 to 255, color 3 to 155, color 4 to 55 and
                    // the rest to 0, with scale 0.55 and position 350.
                    if (level == 2)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 155)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 155)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 55)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 55)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 0)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 0)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 0)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 0)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 0)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 0)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 0)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 0)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.55)
                            menuScale += 0.002f;
                        if (menuScale > 0.55)
                            menuScale -= 0.002f;

                        if (menuPosition < 350)
                            menuPosition += 5;
                        if (menuPosition > 350)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 3
                    // Level 3 targets: colors 1 to 3 to 255, color 4 to 155, color 5 to 55 and the
                    // rest to 0, with scale 0.6 and position 200.
                    if (level == 3)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 155)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 155)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 55)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 55)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 0)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 0)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 0)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 0)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 0)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 0)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.6)
                            menuScale += 0.002f;
                        if (menuScale > 0.6)
                            menuScale -= 0.002f;

                        if (menuPosition < 200)
                            menuPosition += 5;
                        if (menuPosition > 200)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 4
                    // Level 4 targets: colors 1 to 4 to 255, color 5 to 155, color 6 to 55 and the
                    // rest to 0, with scale 0.65 and position 50. Trial mode always shows this
                    // block.
                    if (level == 4)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 155)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 155)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 55)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 55)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 0)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 0)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 0)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 0)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.65)
                            menuScale += 0.002f;
                        if (menuScale > 0.65)
                            menuScale -= 0.002f;

                        // Coming from level 3, the position falls from 200 to 50, which takes 30
                        // frames at 5 per frame.
                        if (menuPosition < 50)
                            menuPosition += 5;
                        if (menuPosition > 50)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 5
                    // Level 5 targets: colors 1 to 5 to 255, color 6 to 155, color 7 to 55 and the
                    // rest to 0, with scale 0.7 and position -100.
                    if (level == 5)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 255)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 255)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 155)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 155)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 55)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 55)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 0)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 0)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.7)
                            menuScale += 0.002f;
                        if (menuScale > 0.7)
                            menuScale -= 0.002f;

                        if (menuPosition < -100)
                            menuPosition += 5;
                        if (menuPosition > -100)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 6
                    // Level 6 targets: colors 1 to 6 to 255, color 7 to 155, color 8 to 55 and
                    // color 9 to 0, with scale 0.75 and position -250.
                    if (level == 6)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 255)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 255)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 255)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 255)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 155)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 155)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 55)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 55)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 0)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 0)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.75)
                            menuScale += 0.002f;
                        if (menuScale > 0.75)
                            menuScale -= 0.002f;

                        if (menuPosition < -250)
                            menuPosition += 5;
                        if (menuPosition > -250)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 7
                    // Level 7 targets: colors 1 to 7 to 255, color 8 to 155 and color 9 to 55,
                    // with scale 0.8 and position -400.
                    if (level == 7)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 255)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 255)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 255)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 255)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 255)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 255)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 155)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 155)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 55)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 55)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.8)
                            menuScale += 0.002f;
                        if (menuScale > 0.8)
                            menuScale -= 0.002f;

                        if (menuPosition < -400)
                            menuPosition += 5;
                        if (menuPosition > -400)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 8
                    // Level 8 targets: colors 1 to 8 to 255 and color 9 to 155, with scale 0.85
                    // and position -550.
                    if (level == 8)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 255)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 255)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 255)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 255)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 255)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 255)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 255)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 255)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 155)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 155)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.85)
                            menuScale += 0.002f;
                        if (menuScale > 0.85)
                            menuScale -= 0.002f;

                        if (menuPosition < -550)
                            menuPosition += 5;
                        if (menuPosition > -550)
                            menuPosition -= 5;
                    }
                    #endregion
                    #region Level 9
                    // Level 9 brings all nine colors to 255, with scale 0.9 and position -700. A
                    // jump from level 1 at 500 would take 240 frames.
                    if (level == 9)
                    {
                        if (menuColor1.R < 255)
                        {
                            menuColor1.R+=1;
                            menuColor1.G+=1;
                            menuColor1.B+=1;
                        }
                        if (menuColor1.R > 255)
                        {
                            menuColor1.R-=1;
                            menuColor1.G-=1;
                            menuColor1.B-=1;
                        }

                        if (menuColor2.R < 255)
                        {
                            menuColor2.R+=1;
                            menuColor2.G+=1;
                            menuColor2.B+=1;
                        }
                        if (menuColor2.R > 255)
                        {
                            menuColor2.R-=1;
                            menuColor2.G-=1;
                            menuColor2.B-=1;
                        }

                        if (menuColor3.R < 255)
                        {
                            menuColor3.R+=1;
                            menuColor3.G+=1;
                            menuColor3.B+=1;
                        }
                        if (menuColor3.R > 255)
                        {
                            menuColor3.R-=1;
                            menuColor3.G-=1;
                            menuColor3.B-=1;
                        }

                        if (menuColor4.R < 255)
                        {
                            menuColor4.R+=1;
                            menuColor4.G+=1;
                            menuColor4.B+=1;
                        }
                        if (menuColor4.R > 255)
                        {
                            menuColor4.R-=1;
                            menuColor4.G-=1;
                            menuColor4.B-= 1;
                        }
                        
                        if (menuColor5.R < 255)
                        {
                            menuColor5.R+=1;
                            menuColor5.G+=1;
                            menuColor5.B+=1;
                        }
                        if (menuColor5.R > 255)
                        {
                            menuColor5.R -= 1;
                            menuColor5.G -= 1;
                            menuColor5.B -= 1;
                        }

                        if (menuColor6.R < 255)
                        {
                            menuColor6.R+=1;
                            menuColor6.G+=1;
                            menuColor6.B+=1;
                        }
                        if (menuColor6.R > 255)
                        {
                            menuColor6.R-=1;
                            menuColor6.G-=1;
                            menuColor6.B-=1;
                        }
                        
                        if (menuColor7.R < 255)
                        {
                            menuColor7.R+=1;
                            menuColor7.G+=1;
                            menuColor7.B+=1;
                        }
                        if (menuColor7.R > 255)
                        {
                            menuColor7.R-=1;
                            menuColor7.G-=1;
                            menuColor7.B-= 1;
                        }
                        
                        if (menuColor8.R < 255)
                        {
                            menuColor8.R+=1;
                            menuColor8.G+=1;
                            menuColor8.B+=1;
                        }
                        if (menuColor8.R > 255)
                        {
                            menuColor8.R -= 1;
                            menuColor8.G -= 1;
                            menuColor8.B -= 1;
                        }

                        if (menuColor9.R < 255)
                        {
                            menuColor9.R+=1;
                            menuColor9.G+=1;
                            menuColor9.B+=1;
                        }
                        if (menuColor9.R > 255)
                        {
                            menuColor9.R-=1;
                            menuColor9.G-=1;
                            menuColor9.B-= 1;
                        }

                        if (menuScale < 0.9)
                            menuScale += 0.002f;
                        if (menuScale > 0.9)
                            menuScale -= 0.002f;

                        if (menuPosition < -700)
                            menuPosition += 5;
                        if (menuPosition > -700)
                            menuPosition -= 5;
                    }
                    #endregion
                }
                #endregion

                #region main menu
                // The main menu offers three items: 1 level select, 2 about and 3 quit. D-pad left
                // and right move between them, and the value is clamped to 1 to 3 after input.
                // Once the delay has passed, B quits from anywhere on this screen.
                if (menu == 2)
                {
                    if (gamepad.IsButtonDown(Buttons.DPadLeft) && lastPadState.IsButtonUp(Buttons.DPadLeft))
                    {
                        FXswitch.Play();
                        FXwhoosh.Play();
                        menuItem -= 1;

                        // blurRadius is set back to 3 on each move, as it is on every screen
                        // change.
                        blurRadius = 3;
                    }
                    if (gamepad.IsButtonDown(Buttons.DPadRight) && lastPadState.IsButtonUp(Buttons.DPadRight))
                    {
                        FXswitch.Play();
                        FXwhoosh.Play();
                        menuItem += 1;

                        blurRadius = 3;
                    }
                    if (gamepad.ThumbSticks.Left.X < 0.5f && lastPadState.ThumbSticks.Left.X > 0.5f)
                    {
                        FXswitch.Play();
                        FXwhoosh.Play();
                        menuItem += 1;

                        blurRadius = 3;
                    }
                    if (gamepad.ThumbSticks.Left.X > -0.5f && lastPadState.ThumbSticks.Left.X < -0.5f)
                    {
                        FXswitch.Play();
                        FXwhoosh.Play();
                        menuItem -= 1;

                        blurRadius = 3;
                    }

                    // startTimer gates the A and B buttons below. Every path into this screen
                    // clears it first, so they wait a full startDuration each time.
                    startTimer++;

                    if (startTimer >= startDuration)
                    {
                        if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                        {
                            startTimer = 0;

                            FXswitch.Play();

                            // Game.Exit asks the framework to close. The rest of this method still
                            // runs to the end of the frame.
                            Exit();
                        }

                        if (gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                        {
                            // A acts on the highlighted item. The two screen changes both reset
                            // startTimer, the curtain, blur and start color. Both target screens
                            // are checked earlier in the Menu block, so they start updating on the
                            // next frame.
                            if (menuItem == 2)
                            {
                                startTimer = 0;
                                curtainColor.A = 255;
                                blurRadius = 3;

                                startColor.R = 0;
                                startColor.G = 0;
                                startColor.B = 0;

                                FXswitch.Play();
                                FXwhoosh.Play();

                                // menu 4 opens the about panel, which grows from windowSize 0.
                                menu = 4;
                            }
                            if (menuItem == 1)
                            {
                                startTimer = 0;

                                curtainColor.A = 255;
                                blurRadius = 3;

                                startColor.R = 0;
                                startColor.G = 0;
                                startColor.B = 0;

                                FXswitch.Play();
                                FXwhoosh.Play();

                                // menu 3 opens level select, which starts from the current value
                                // of level.
                                menu = 3;
                            }

                            if (menuItem == 3)
                            {
                                startTimer = 0;

                                FXswitch.Play();

                                // Item 3 quits the same way B does.
                                Exit();
                            }

                        }

                       
                    }

                    // The clamp runs after the A check, so a move and a press in the same frame
                    // act on the unclamped value.
                    if (menuItem < 1)
                        menuItem = 1;
                    if (menuItem > 3)
                        menuItem = 3;

                    // The menu camera turns toward the highlighted item. LeftRightRot eases by
                    // 0.02 per frame toward 1.61, 0.05 or -1.5 for items 1, 2 and 3. Moving from
                    // item 1 to item 2 covers a change of 1.56, which takes about 78 frames.
                    if (menuItem == 1)
                    {
                        if (fpsCam.LeftRightRot > 1.61)
                            fpsCam.LeftRightRot-=0.02f;
                        if (fpsCam.LeftRightRot < 1.61)
                            fpsCam.LeftRightRot+=0.02f;
                    }
                    if (menuItem == 2)
                    {
                        if (fpsCam.LeftRightRot > 0.05f)
                            fpsCam.LeftRightRot-=0.02f;
                        if (fpsCam.LeftRightRot < 0.05f)
                            fpsCam.LeftRightRot+=0.02f;
                    }
                    if (menuItem == 3)
                    {
                        if (fpsCam.LeftRightRot > -1.5f)
                            fpsCam.LeftRightRot-=0.02f;
                        if (fpsCam.LeftRightRot < -1.5f)
                            fpsCam.LeftRightRot+=0.02f;
                    }
                    
                }
                #endregion
            }
            #endregion
            #region Gameplay
            // Unpaused gameplay runs in this order: the loss and win checks, the wave spawner, the
            // Y skip, the mission clock, camera and cursor, the pause button, tower payment and
            // building, then the per-system updates. A state change made here, such as to Stats,
            // does not stop the rest of this block from running in the same frame.
            if (GameState == "Gameplay" && !gamePaused)
            {
                #region Game Over
                // Health at or below zero triggers the loss once. gameLose latches and the lose
                // song starts, so the song is not restarted on later frames.
                if (player.health <=0 && !player.gameLose)
                {
                    player.gameLose = true;
                    MediaPlayer.Play(SONGlose);
                }

                if (player.gameLose)
                {
                    // The failure message grows by 0.004 per frame and fades in. Once its scale
                    // reaches 2, which takes about 500 frames from a scale of 0, the mission ends
                    // as Mission Failed.
                    messageScale+=0.004f;

                    if(messageColor.A<255)
                        messageColor.A+=1;

                    if (messageScale >= 2)
                    {
                        curtainColor.A = 255;
                        blurRadius = 3;

                        FXwhoosh.Play();

                        // initializeStats runs before missionStatus is set. The Stats block sits
                        // earlier in this method, so it only sees the new state from the next
                        // frame.
                        initializeStats();

                        player.missionStatus = "Mission Failed";

                        GameState = "Stats";

                        GamePad.SetVibration(ControllingPlayer, 0.0f, 0.0f);
                    }
                }
                #endregion
                #region mission complete

                // A win grows the message by 0.003 per frame, about 667 frames from 0 to 2, and
                // fades it in while it grows. It then fades it out by one alpha step per frame.
                // When alpha reaches 0 the mission ends as Mission Complete, 255 frames after full
                // alpha.
                if (player.gameWin)
                {
                    messageScale+=0.003f;

                    if (messageScale < 2 && messageColor.A < 255)
                        messageColor.A+=1;

                    if (messageScale >= 2)
                    {
                        messageColor.A-=1;

                        if (messageColor.A <= 0)
                        {
                            curtainColor.A = 255;
                            blurRadius = 3;

                            FXwhoosh.Play();

                            initializeStats();

                            player.missionStatus = "Mission Complete";

                            GameState = "Stats";

                            // Rumble is cleared on the controlling pad, as on the loss and pause paths.
                            GamePad.SetVibration(ControllingPlayer, 0.0f, 0.0f);
                        }
                    }
                    
                }
                #endregion
                #region waves

                // prepareTimer counts the frames of the lead-in before waves begin. The Y skip
                // below can jump it straight to prepareThreshold.
                waves.prepareTimer++;

               

                // Nothing in the wave system advances until the lead-in has run its course.
                if (waves.prepareTimer >= waves.prepareThreshold)
                {

                    #region prepare audio

                    // The alert sound and the prepare song start when wave 1 is current and its
                    // timer is zero. The timer increment just below moves it off zero in the same
                    // frame, so they start only once.
                    if (waves.currentWave == 1 && waves.timer == 0)
                    {
                        FXredAlert.Play();
                        // Music volume is restored to full as the waves begin.
                        MediaPlayer.Volume = 1;
                        MediaPlayer.Play(SONGprepare);
                    }

                    #endregion

                    #region increase wave counter

                    // waves.timer only runs while currentWave is below the level's cap: 500 for
                    // level 1, up to 800 for levels 7 to 9. At the cap the spawner stops stepping.
                    if (level == 1 && waves.currentWave < 500)
                        waves.timer += 1;
                    if (level == 2 && waves.currentWave < 560)
                        waves.timer += 1;
                    if (level == 3 && waves.currentWave < 640)
                        waves.timer += 1;
                    if (level == 4 && waves.currentWave < 700)
                        waves.timer += 1;
                    if (level == 5 && waves.currentWave < 700)
                        waves.timer += 1;
                    if (level == 6 && waves.currentWave < 740)
                        waves.timer += 1;
                    if (level == 7 && waves.currentWave < 800)
                        waves.timer += 1;
                    if (level == 8 && waves.currentWave < 800)
                        waves.timer += 1;
                    if (level == 9 && waves.currentWave < 800)
                        waves.timer += 1;

                    #endregion

                    // Each time waves.timer reaches waves.threshold, the spawner steps to the next
                    // wave index, checks for the end of the level's array, then spawns from that
                    // array.
                    if (waves.timer >= waves.threshold)
                    {
                        waves.timer = 0;

                        waves.currentWave++;

                        // The win is flagged, with the win song, when currentWave reaches the
                        // level array's last index (Length - 1), and gameWin keeps it from firing
                        // again. For an array of length 10 that is wave 9, which is still read and
                        // spawned in this same step.
                        if (level == 1 && waves.currentWave >= waves.level1.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 2 && waves.currentWave >= waves.level2.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 3 && waves.currentWave >= waves.level3.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 4 && waves.currentWave >= waves.level4.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 5 && waves.currentWave >= waves.level5.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 6 && waves.currentWave >= waves.level6.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 7 && waves.currentWave >= waves.level7.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 8 && waves.currentWave >= waves.level8.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }

                        if (level == 9 && waves.currentWave >= waves.level9.Length - 1 && !player.gameWin)
                        {
                            MediaPlayer.Play(SONGwin);
                            player.gameWin = true;
                        }





                        #region level 1

                        // The entry at currentWave becomes currentType only while the index is
                        // inside the array. Past the end, currentType keeps its previous value.
                        if (level == 1)
                        {
                            if (waves.currentWave <= waves.level1.Length - 1)
                                waves.currentType = waves.level1[waves.currentWave];
                        }

                        #endregion

                        #region level 2

                        if (level == 2)
                        {
                            if (waves.currentWave <= waves.level2.Length - 1)
                                waves.currentType = waves.level2[waves.currentWave];
                        }

                        #endregion

                        #region level 3

                        if (level == 3)
                        {
                            if (waves.currentWave <= waves.level3.Length - 1)
                                waves.currentType = waves.level3[waves.currentWave];
                        }

                        #endregion

                        #region level 4

                        if (level == 4)
                        {
                            if (waves.currentWave <= waves.level4.Length - 1)
                                waves.currentType = waves.level4[waves.currentWave];
                        }

                        #endregion

                        #region level 5

                        if (level == 5)
                        {
                            if (waves.currentWave <= waves.level5.Length - 1)
                                waves.currentType = waves.level5[waves.currentWave];
                        }

                        #endregion

                        #region level 6

                        if (level == 6)
                        {
                            if (waves.currentWave <= waves.level6.Length - 1)
                                waves.currentType = waves.level6[waves.currentWave];
                        }

                        #endregion

                        #region level 7

                        if (level == 7)
                        {
                            if (waves.currentWave <= waves.level7.Length - 1)
                                waves.currentType = waves.level7[waves.currentWave];
                        }

                        #endregion

                        #region level 8

                        if (level == 8)
                        {
                            if (waves.currentWave <= waves.level8.Length - 1)
                                waves.currentType = waves.level8[waves.currentWave];
                        }

                        #endregion

                        #region level 9

                        if (level == 9)
                        {
                            if (waves.currentWave <= waves.level9.Length - 1)
                                waves.currentType = waves.level9[waves.currentWave];
                        }

                        #endregion

                        #region spawn shit

                        // currentType chooses the enemy kind. Values 1 to 6 each call spawnEnemies
                        // with that number and count one spawned enemy. Any other value, such as
                        // 0, spawns nothing and adds nothing to enemiesSpawned.
                        if (waves.currentType == 1)
                        {
                            spawnEnemies(1);
                            player.enemiesSpawned += 1;
                        }
                        if (waves.currentType == 2)
                        {
                            spawnEnemies(2);
                            player.enemiesSpawned += 1;
                        }
                        if (waves.currentType == 3)
                        {
                            spawnEnemies(3);
                            player.enemiesSpawned += 1;
                        }
                        if (waves.currentType == 4)
                        {
                            spawnEnemies(4);
                            player.enemiesSpawned += 1;
                        }
                        if (waves.currentType == 5)
                        {
                            spawnEnemies(5);
                            player.enemiesSpawned += 1;
                        }
                        if (waves.currentType == 6)
                        {
                            spawnEnemies(6);
                            player.enemiesSpawned += 1;
                        }

                        #endregion
                    }
                }

                #endregion

                #region skip

                // The skip hint fades by one alpha step per frame.
                if (player.skipColor.A > 0)
                    player.skipColor.A -= 1;

                // Y skips the rest of the lead-in by setting prepareTimer to the threshold. This
                // works only on levels whose speech flag is true, and always on level 9. The wave
                // block has already run this frame, so waves start counting from the next one.
                if (gamepad.IsButtonDown(Buttons.Y) && lastPadState.IsButtonUp(Buttons.Y))
                {
                    if (player.level1speech && level == 1)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level2speech && level == 2)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level3speech && level == 3)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level4speech && level == 4)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level5speech && level == 5)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level6speech && level == 6)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level7speech && level == 7)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    if (player.level8speech && level == 8)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }

                    // Level 9 has no speech flag to wait for, so Y always skips its lead-in.
                    if (level == 9)
                    {
                        waves.prepareTimer = waves.prepareThreshold;
                    }
                }

                #endregion

                #region timer

                // The mission clock counts frames in timeSplits. It carries into seconds every 60
                // Update calls and into minutes every 60 seconds.
                player.timeSplits++;

                if (player.timeSplits >= 60)
                {
                    player.timeSplits = 0;
                    player.timeSeconds++;
                }
                if (player.timeSeconds >= 60)
                {
                    player.timeSeconds = 0;
                    player.timeMinutes++;
                }

                #endregion
                #region camera and cursor movement

                // The camera gets a second update during gameplay, after the one at the top of
                // this method. The stick offsets below are applied on top of it.
                fpsCam.Update(mouse, keys, gamepad);

                // The left stick slides the camera: stick Y moves X and stick X moves Z, both
                // subtracted, at 1.5 units per frame at full deflection.
                fpsCam.cameraPosition.X -= gamepad.ThumbSticks.Left.Y * 1.5f;
                fpsCam.cameraPosition.Z -= gamepad.ThumbSticks.Left.X * 1.5f;
                 

                #region camera modes

                // X cycles the camera modes 1, 2, 3 and back to 1.
                if (gamepad.IsButtonDown(Buttons.X) && lastPadState.IsButtonUp(Buttons.X))
                {
                    FXswitch.Play();
                    cameraMode += 1;
                    FXwhoosh.Play();

                    if (cameraMode > 3)
                        cameraMode = 1;
                }

                #region first person camera mode

                // Mode 1 is the only mode that moves the cursor and allows tower input. It eases
                // camera height to 110 and UpDownRot to -1.10, fixes LeftRightRot at 1.58 and
                // turns the cursor yellow.
                if (cameraMode == 1)
                {
                    cursorColor.R = 255;
                    cursorColor.G = 255;
                    cursorColor.B = 0;

                    // Cursor alpha is raised by 3 here and by 1 more further down, and held at no
                    // less than 50 in between.
                    cursorColor.A += 3;

                    if (cursorColor.A < 50)
                        cursorColor.A = 50;

                    if (player.selectColor.A < 255)
                        player.selectColor.A += 3;

                    // Height eases by 0.5 per frame, so switching from mode 3's 130 to mode 1's
                    // 110 takes 40 frames.
                    if (fpsCam.cameraPosition.Y < 110)
                        fpsCam.cameraPosition.Y += 0.5f;

                    if (fpsCam.cameraPosition.Y > 110)
                        fpsCam.cameraPosition.Y -= 0.5f;

                    // UpDownRot moves by 0.01 per frame, so tilting from modes 2 and 3's -1.50 to
                    // -1.10 takes 40 frames.
                    if (fpsCam.UpDownRot > -1.10f)
                        fpsCam.UpDownRot -= 0.01f;

                    if (fpsCam.UpDownRot < -1.10f)
                        fpsCam.UpDownRot += 0.01f;

                    // LeftRightRot is set outright every frame, so neither the camera update nor
                    // the menu's easing can turn the view during gameplay.
                    fpsCam.LeftRightRot = 1.58f;

                    if (cursorColor.A < 255)
                        cursorColor.A += 1;

                    // In mode 1 the cursor sits 30 units toward lower X from the camera, at height
                    // 60 and at the camera's Z. Towers within 9 of this point respond to the
                    // build, upgrade and repair buttons below.
                    cursorPos.X = fpsCam.cameraPosition.X - 30;
                    cursorPos.Y = 60;
                    cursorPos.Z = fpsCam.cameraPosition.Z;

                }
                #endregion
                #region third person camera

                // Modes 2 and 3 tilt UpDownRot to -1.50, from heights of 90 and 130, and fade the
                // cursor out. They leave cursorPos where mode 1 last put it, and tower input below
                // is ignored outside mode 1.
                if (cameraMode == 2)
                {
                    if (fpsCam.cameraPosition.Y < 90)
                        fpsCam.cameraPosition.Y += 0.5f;

                    if (fpsCam.cameraPosition.Y > 90)
                        fpsCam.cameraPosition.Y -= 0.5f;

                    if (fpsCam.UpDownRot > -1.50f)
                        fpsCam.UpDownRot -= 0.01f;

                    if (fpsCam.UpDownRot < -1.50f)
                        fpsCam.UpDownRot += 0.01f;

                    if (cursorColor.A > 0)
                        cursorColor.A -= 1;

                    fpsCam.LeftRightRot = 1.58f;
                }
                #endregion
                #region far out camera

                if (cameraMode == 3)
                {
                    if (fpsCam.cameraPosition.Y < 130)
                        fpsCam.cameraPosition.Y += 0.5f;

                    if (fpsCam.cameraPosition.Y > 130)
                        fpsCam.cameraPosition.Y -= 0.5f;

                    if (fpsCam.UpDownRot > -1.50f)
                        fpsCam.UpDownRot -= 0.01f;

                    if (fpsCam.UpDownRot < -1.50f)
                        fpsCam.UpDownRot += 0.01f;

                    if (cursorColor.A > 0)
                        cursorColor.A -= 1;

                    fpsCam.LeftRightRot = 1.58f;
                }
                #endregion

                // The camera is clamped to X 270 to 710 and Z -850 to -350 after all movement and
                // easing, so neither the stick nor the modes can carry it outside that box.
                if (fpsCam.cameraPosition.X < 270)
                    fpsCam.cameraPosition.X = 270;

                if (fpsCam.cameraPosition.X > 710)
                    fpsCam.cameraPosition.X = 710;

                if (fpsCam.cameraPosition.Z < -850)
                    fpsCam.cameraPosition.Z = -850;

                if (fpsCam.cameraPosition.Z > -350)
                    fpsCam.cameraPosition.Z = -350;

                
                #endregion
                #endregion
                #region pause

                // Start pauses only after startDuration frames of gameplay. The Paused block ran
                // earlier in this method, so the overlay takes over from the next frame, where the
                // same Start is no longer a fresh press against lastPadState.
                startTimer++;

                if (startTimer >= startDuration)
                {
                    if (gamepad.IsButtonDown(Buttons.Start) && lastPadState.IsButtonUp(Buttons.Start))
                    {
                        FXswitch.Play();
                        gamePaused = true;
                    }
                }

                #endregion
                #region buildings

                #region payment
                // Purchases are not paid at once. They add their price to player.debit, and this
                // step drains one credit per frame until debit reaches 0. Affordability checks use
                // credits - debit, so money already committed counts as spent. A 150-credit tower
                // takes 150 frames to pay off.
                if (player.debit > 0)
                {
                    player.credits -= 1;
                    player.debit -= 1;
                }
                #endregion

                if (cameraMode == 1)
                {

                    // Every tower within 9 of the cursor handles the same frame's input, so if two
                    // are that close one press acts on both.
                    foreach (Tower myTowers in myTowerList)
                    {
                        if (Vector3.Distance(cursorPos, myTowers.position) < 9)
                        {

                            #region upgrade
                            // A built tower (buildStage 2) turns the cursor red and can be
                            // upgraded with A while it is not already upgrading. The next level's
                            // cost is looked up by type and current level. Type 5 has no upgrade
                            // price and no upgrade branch, so it never upgrades.
                            if (myTowers.buildStage == 2)
                            {
                                cursorColor.R = 255;
                                cursorColor.G = 0;
                                cursorColor.B = 0;

                                // !isUpgrading stops a second press from charging again for an
                                // upgrade already under way.
                                if ((gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A)) && !myTowers.isUpgrading)
                                {

                                    if (myTowers.type == 1 && myTowers.level == 1)
                                        myTowers.cost = player.costT1L2;
                                    if (myTowers.type == 1 && myTowers.level == 2)
                                        myTowers.cost = player.costT1L3;


                                    if (myTowers.type == 2 && myTowers.level == 1)
                                        myTowers.cost = player.costT2L2;
                                    if (myTowers.type == 2 && myTowers.level == 2)
                                        myTowers.cost = player.costT2L3;


                                    if (myTowers.type == 3 && myTowers.level == 1)
                                        myTowers.cost = player.costT3L2;
                                    if (myTowers.type == 3 && myTowers.level == 2)
                                        myTowers.cost = player.costT3L3;


                                    if (myTowers.type == 4 && myTowers.level == 1)
                                        myTowers.cost = player.costT4L2;
                                    if (myTowers.type == 4 && myTowers.level == 2)
                                        myTowers.cost = player.costT4L3;


                                    if (myTowers.type == 6 && myTowers.level == 1)
                                        myTowers.cost = player.costT6L2;
                                    if (myTowers.type == 6 && myTowers.level == 2)
                                        myTowers.cost = player.costT6L3;


                                    if (myTowers.type == 7 && myTowers.level == 1)
                                        myTowers.cost = player.costT7L2;
                                    if (myTowers.type == 7 && myTowers.level == 2)
                                        myTowers.cost = player.costT7L3;


                                    // The upgrade needs credits - debit to cover the cost and the
                                    // tower's level to be below player.highestUpgrade, and each
                                    // type branch also stops at level 3. For example, with credits
                                    // 300 and debit 120, a 200 upgrade is refused because only 180
                                    // is free.
                                    if (player.credits - player.debit >= myTowers.cost && myTowers.level < player.highestUpgrade)
                                    {
                                        if (myTowers.type == 1 && myTowers.level < 3)
                                        {
                                            // Here isUpgrading is set and the price is added to
                                            // debit. The level itself is not raised in this
                                            // method.
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT1L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT1L3;


                                            FXpowerUp.Play();
                                        }
                                        if (myTowers.type == 2 && myTowers.level < 3)
                                        {
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT2L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT2L3;


                                            FXpowerUp.Play();
                                        }
                                        if (myTowers.type == 3 && myTowers.level < 3)
                                        {
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT3L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT3L3;


                                            FXpowerUp.Play();
                                        }
                                        if (myTowers.type == 4 && myTowers.level < 3)
                                        {
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT4L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT4L3;


                                            FXpowerUp.Play();
                                        }
                                        if (myTowers.type == 6 && myTowers.level < 3)
                                        {
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT6L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT6L3;


                                            FXpowerUp.Play();
                                        }
                                        if (myTowers.type == 7 && myTowers.level < 3)
                                        {
                                            myTowers.isUpgrading = true;


                                            if (myTowers.level == 1)
                                                player.debit += player.costT7L2;

                                            if (myTowers.level == 2)
                                                player.debit += player.costT7L3;


                                            FXpowerUp.Play();
                                        }
                                    }

                                }
                            }
                            #endregion

                            #region build

                            // An empty slot (buildStage 0) turns the cursor green. D-pad left or
                            // up and the left shoulder select the previous tower type; right, down
                            // and the right shoulder select the next. The choice wraps between 1
                            // and availableTowers: with 4 available, stepping past 4 gives 1 and
                            // stepping below 1 gives 4.
                            if (myTowers.buildStage == 0)
                            {

                                if (gamepad.IsButtonDown(Buttons.DPadLeft) && lastPadState.IsButtonUp(Buttons.DPadLeft))
                                {
                                    player.currentTower -= 1;
                                    FXswitch.Play();

                                    // The selection highlight drops to zero alpha on each change.
                                    // Mode 1 raises it by 3 per frame, so it fades back in over 85
                                    // frames.
                                    player.selectColor.A = 0;
                                }

                                if (gamepad.IsButtonDown(Buttons.DPadRight) && lastPadState.IsButtonUp(Buttons.DPadRight))
                                {
                                    player.currentTower += 1;
                                    FXswitch.Play();

                                    player.selectColor.A = 0;
                                }

                                if (gamepad.IsButtonDown(Buttons.DPadUp) && lastPadState.IsButtonUp(Buttons.DPadUp))
                                {
                                    player.currentTower -= 1;
                                    FXswitch.Play();

                                    player.selectColor.A = 0;
                                }

                                if (gamepad.IsButtonDown(Buttons.DPadDown) && lastPadState.IsButtonUp(Buttons.DPadDown))
                                {
                                    player.currentTower += 1;
                                    FXswitch.Play();

                                    player.selectColor.A = 0;
                                }

                                if (gamepad.IsButtonDown(Buttons.LeftShoulder) &&
                                    lastPadState.IsButtonUp(Buttons.LeftShoulder))
                                {
                                    player.currentTower -= 1;
                                    FXswitch.Play();

                                    player.selectColor.A = 0;
                                }

                                if (gamepad.IsButtonDown(Buttons.RightShoulder) &&
                                   lastPadState.IsButtonUp(Buttons.RightShoulder))
                                {
                                    player.currentTower += 1;
                                    FXswitch.Play();

                                    player.selectColor.A = 0;
                                }

                                if (player.currentTower < 1)
                                    player.currentTower = (int)player.availableTowers;

                                if (player.currentTower > player.availableTowers)
                                    player.currentTower = 1;

                                cursorColor.R = 0;
                                cursorColor.G = 255;
                                cursorColor.B = 0;

                                // A on an empty slot tries to build the selected type there.
                                if (gamepad.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                                {

                                    // The slot takes the selected type and runs initializeTower
                                    // before the funds check. Both therefore take effect even when
                                    // the price cannot be met, and the slot then stays at stage 0.
                                    myTowers.type = player.currentTower;

                                    myTowers.initializeTower();

                                    if (myTowers.type == 1)
                                        myTowers.cost = player.costT1L1;

                                    if (myTowers.type == 2)
                                        myTowers.cost = player.costT2L1;

                                    if (myTowers.type == 3)
                                        myTowers.cost = player.costT3L1;

                                    if (myTowers.type == 4)
                                        myTowers.cost = player.costT4L1;

                                    if (myTowers.type == 5)
                                        myTowers.cost = player.costT5;

                                    if (myTowers.type == 6)
                                        myTowers.cost = player.costT6L1;

                                    if (myTowers.type == 7)
                                        myTowers.cost = player.costT7L1;


                                    // When credits - debit covers the price, the build starts. The
                                    // built count rises, and the tower gets level 1, buildStage 1
                                    // and its unbuilt height. The level-1 price goes onto debit;
                                    // type 5 has a single price.
                                    if (!(player.credits - player.debit < myTowers.cost))
                                    {
                                        player.towersBuilt++;

                                        myTowers.level = 1;
                                        myTowers.buildStage = 1;
                                        myTowers.position.Y = myTowers.unbuiltHeight;

                                        if (myTowers.type == 1)
                                            player.debit += player.costT1L1;

                                        if (myTowers.type == 2)
                                            player.debit += player.costT2L1;

                                        if (myTowers.type == 3)
                                            player.debit += player.costT3L1;

                                        if (myTowers.type == 4)
                                            player.debit += player.costT4L1;

                                        if (myTowers.type == 5)
                                            player.debit += player.costT5;

                                        if (myTowers.type == 6)
                                            player.debit += player.costT6L1;

                                        if (myTowers.type == 7)
                                            player.debit += player.costT7L1;

                                        FXpowerUp.Play();
                                    }
                                }
                            }

                            #endregion

                            #region repair

                            // B on a built tower within the tighter range of 8 clears any pending
                            // upgrade and moves the tower to buildStage 3. This is allowed while
                            // the tower's level is at most player.highestUpgrade, and nothing is
                            // charged here.
                            if (gamepad.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
                            {

                                if (Vector3.Distance(cursorPos, myTowers.position) < 8)
                                {

                                    if (myTowers.buildStage == 2)
                                    {
                                        if (myTowers.level < player.highestUpgrade + 1)
                                        {
                                            myTowers.isUpgrading = false;
                                            myTowers.buildStage = 3;

                                            FXpowerUp.Play();
                                        }
                                    }
                                }
                            }

                            #endregion

                        }
                    }
                }

                #endregion


                // The enemy, screen shake, tower, bullet, explosion and vibration updates run in
                // this fixed order after all input, and only during unpaused gameplay.
                updateEnemy();

                updateScreenShake();

                updateTowers();

                updateBullets();

                updateExplosions();

                updateVibration();

                #endregion

            }
            #endregion

            // The pad state is saved last, in every state, so each fresh-press test above compares
            // this frame with the previous one. Saving it any earlier would make every such test
            // false.
            lastPadState = gamepad;

            // base.Update lets the framework update its registered game components.
            base.Update(gameTime);
        }
    }
}
