/*
 * Renders one frame for whichever screen GameState names. The logo, title and game-over screens
 * show the video player's current frame. Gameplay draws a 3D scene and then a 2D HUD over it. The
 * stats and menu screens layer sprites, hand a two-pass blur to postProcessor and then draw noise
 * sprites. Nearly everything drawn comes from fields that other code sets, but Draw itself also
 * changes a few values each frame: the exit-marker spin angles, the selection fade alpha, the blur
 * radius and the trial-mode menu colours. A curtain is drawn over every state last, just before
 * base.Draw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Defense
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once per rendered frame. Each state section opens its own SpriteBatch and closes it
        /// with End inside that same section, so no batch is ever left open across sections or into
        /// the next frame.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Clears colour to black, depth to 1.0 and stencil to 0. Because depth is cleared
            // every frame, depth tests in the 3D passes and in DrawMenu start fresh each frame.
            GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);

            #region LOGO DRAW
                //LOGO --- LOGO --- LOGO --- LOGO --- LOGO --- LOGO --- LOGO --- LOGO --- 
                if (GameState == "Logo")
                {
                    // Additive blending over the black clear leaves each pixel equal to the video
                    // colour, since black adds nothing. SaveState makes End restore the render
                    // states that SpriteBatch changed.
                    spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles
                
                    // Stretches the video player's current frame over the whole screen. The opaque
                    // white tint leaves its colours unchanged.
                    spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, 255));
                    
                    spriteBatch.End();

                }          
            #endregion LOGO DRAW

            #region TITLE DRAW
                //TITLE --- TITLE --- TITLE --- TITLE --- TITLE --- TITLE --- TITLE --- 
                if (GameState == "Title")
                {
                    // Drawn exactly as in the logo state, from the same videoPlayer texture and
                    // with the same blend mode.
                    spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles
                
                    spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, 255));
                    
                    spriteBatch.End();

                }          
            #endregion TITLE DRAW

                #region GAMEPLAY DRAW
                    //GAMEPLAY --- GAMEPLAY --- GAMEPLAY --- GAMEPLAY --- GAMEPLAY --- GAMEPLAY --- GAMEPLAY --- 
                    if (GameState == "Gameplay")
                    {
                    
                    #region WATER
                        //Water

                        if (BackgroundType == 1)
                        {
                            // Shader time in units of two seconds: 10 s of total game time gives
                            // xTime 5.0. It comes from TotalGameTime, so it does not restart when
                            // gameplay begins or when gamePaused is set.
                            float time = (float)gameTime.TotalGameTime.TotalMilliseconds / 2000.0f;
                            // Each vector packs four values, one for each of the four direction
                            // parameters set below. They reach the shader as xWaveSpeeds,
                            // xWaveHeights and xWaveLengths.
                            Vector4 waveSpeeds = new Vector4(1.0f, 2.0f, 0.5f, 1.5f);
                            Vector4 waveHeight = new Vector4(0.2f, 0.3f, 0.1f, 0.2f);
                            Vector4 waveLength = new Vector4(10.0f, 5.0f, 15.0f, 7.0f);

                            // All four directions have x = -1 and fan out by their second
                            // component.
                            Vector2[] waveDirs = new Vector2[4];
                            waveDirs[0] = new Vector2(-1.0f, 0.0f);
                            waveDirs[1] = new Vector2(-1.0f, 0.5f);
                            waveDirs[2] = new Vector2(-1.0f, 0.7f);
                            waveDirs[3] = new Vector2(-1.0f, -0.5f);

                            // Normalize makes each direction unit length so that only the heading
                            // varies. (-1, 0.5) has length about 1.118 and becomes about (-0.894,
                            // 0.447), while (-1, 0) is unchanged. Calling Normalize on the array
                            // element updates it in place; called on a copy, the change would not
                            // be kept.
                            for (int i = 0; i < 4; i++)
                                waveDirs[i].Normalize();

                            // The water, lava and sludge effects are each asked for a technique
                            // with this same name.
                            water.CurrentTechnique = water.Techniques["OceanWater"];

                            // Identity times a scale of 7 is just a uniform scale of 7, so every
                            // grid vertex ends up seven times as far from the origin.
                            water.Parameters["xWorld"].SetValue(Matrix.Identity * Matrix.CreateScale(7));
                            // View and camera position are read from fpsCam on every frame, so the
                            // surface follows the current camera.
                            water.Parameters["xView"].SetValue(fpsCam.ViewMatrix);
                            water.Parameters["xCameraPos"].SetValue(fpsCam.cameraPosition);
                            water.Parameters["xTime"].SetValue(time);
                            water.Parameters["xWaveSpeeds"].SetValue(waveSpeeds);
                            water.Parameters["xWaveHeights"].SetValue(waveHeight);
                            water.Parameters["xWaveLengths"].SetValue(waveLength);
                            water.Parameters["xWaveDir0"].SetValue(waveDirs[0]);
                            water.Parameters["xWaveDir1"].SetValue(waveDirs[1]);
                            water.Parameters["xWaveDir2"].SetValue(waveDirs[2]);
                            water.Parameters["xWaveDir3"].SetValue(waveDirs[3]);


                            // Start the technique to draw the water.
                            water.Begin();

                            // Loop over the technique passes...
                            foreach (EffectPass currentPass in water.CurrentTechnique.Passes)
                            {
                                // Stream 0, the index buffer and the vertex declaration are set
                                // inside each pass, after currentPass.Begin. The stride
                                // VertexPositionTexture.SizeInBytes has to match the vertex layout
                                // in waterVertexBuffer and myVertexDeclaration.
                                currentPass.Begin();
                                GraphicsDevice.Vertices[0].SetSource(waterVertexBuffer, 0,
                                                                     VertexPositionTexture.SizeInBytes);
                                GraphicsDevice.Indices = waterIndexBuffer;
                                GraphicsDevice.VertexDeclaration = myVertexDeclaration;

                                // A triangle strip of n indices gives n - 2 triangles, so this
                                // count uses waterWidth*2*(waterHeight-1) indices, with
                                // waterWidth*waterHeight as the vertex range. Example: a 4 by 3
                                // grid has 12 vertices and uses 16 indices to draw 14 triangles.
                                GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0,
                                                                     waterWidth*waterHeight, 0,
                                                                     waterWidth*2*(waterHeight - 1) - 2);
                                // End the pass.
                                currentPass.End();
                            } // end foreach (EffectPass currentPass...
                            // The effect is ended after all its passes. Effect and pass Begin/End
                            // calls must pair up before the next effect or SpriteBatch begins.
                            water.End();
                        }
                    #endregion WATER

                    #region LAVA
                        //Lava

                        if (BackgroundType == 2)
                        {
                            // The lava branch repeats the water set-up value for value; only the
                            // effect object differs. Any difference in how lava looks therefore
                            // comes from the lava effect itself.
                            float time = (float)gameTime.TotalGameTime.TotalMilliseconds / 2000.0f;
                            Vector4 waveSpeeds = new Vector4(1.0f, 2.0f, 0.5f, 1.5f);
                            Vector4 waveHeight = new Vector4(0.2f, 0.3f, 0.1f, 0.2f);
                            Vector4 waveLength = new Vector4(10.0f, 5.0f, 15.0f, 7.0f);

                            Vector2[] waveDirs = new Vector2[4];
                            waveDirs[0] = new Vector2(-1.0f, 0.0f);
                            waveDirs[1] = new Vector2(-1.0f, 0.5f);
                            waveDirs[2] = new Vector2(-1.0f, 0.7f);
                            waveDirs[3] = new Vector2(-1.0f, -0.5f);

                            for (int i = 0; i < 4; i++)
                                waveDirs[i].Normalize();

                            lava.CurrentTechnique = lava.Techniques["OceanWater"];

                            lava.Parameters["xWorld"].SetValue(Matrix.Identity * Matrix.CreateScale(7));
                            lava.Parameters["xView"].SetValue(fpsCam.ViewMatrix);
                            lava.Parameters["xCameraPos"].SetValue(fpsCam.cameraPosition);
                            lava.Parameters["xTime"].SetValue(time);
                            lava.Parameters["xWaveSpeeds"].SetValue(waveSpeeds);
                            lava.Parameters["xWaveHeights"].SetValue(waveHeight);
                            lava.Parameters["xWaveLengths"].SetValue(waveLength);
                            lava.Parameters["xWaveDir0"].SetValue(waveDirs[0]);
                            lava.Parameters["xWaveDir1"].SetValue(waveDirs[1]);
                            lava.Parameters["xWaveDir2"].SetValue(waveDirs[2]);
                            lava.Parameters["xWaveDir3"].SetValue(waveDirs[3]);


                            // Start the technique to draw the lava.
                            lava.Begin();

                            // Loop over the technique passes...
                            foreach (EffectPass currentPass in lava.CurrentTechnique.Passes)
                            {
                                currentPass.Begin();
                                // Lava draws from the water grid's buffers and declaration, so all
                                // three surfaces share one mesh and the same draw counts.
                                GraphicsDevice.Vertices[0].SetSource(waterVertexBuffer, 0,
                                                                     VertexPositionTexture.SizeInBytes);
                                GraphicsDevice.Indices = waterIndexBuffer;
                                GraphicsDevice.VertexDeclaration = myVertexDeclaration;

                                GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0,
                                                                     waterWidth * waterHeight, 0,
                                                                     waterWidth * 2 * (waterHeight - 1) - 2);
                                // End the pass.
                                currentPass.End();
                            } // end foreach (EffectPass currentPass...
                            lava.End();
                        }
                    #endregion LAVA

                    #region SLUDGE
                        //Sludge

                        if (BackgroundType == 3)
                        {
                            // Sludge repeats the same wave values and mesh. BackgroundType 1, 2
                            // and 3 are the only values that draw a surface; any other value
                            // leaves the black clear showing under the level model.
                            float time = (float)gameTime.TotalGameTime.TotalMilliseconds / 2000.0f;
                            Vector4 waveSpeeds = new Vector4(1.0f, 2.0f, 0.5f, 1.5f);
                            Vector4 waveHeight = new Vector4(0.2f, 0.3f, 0.1f, 0.2f);
                            Vector4 waveLength = new Vector4(10.0f, 5.0f, 15.0f, 7.0f);

                            Vector2[] waveDirs = new Vector2[4];
                            waveDirs[0] = new Vector2(-1.0f, 0.0f);
                            waveDirs[1] = new Vector2(-1.0f, 0.5f);
                            waveDirs[2] = new Vector2(-1.0f, 0.7f);
                            waveDirs[3] = new Vector2(-1.0f, -0.5f);

                            for (int i = 0; i < 4; i++)
                                waveDirs[i].Normalize();

                            sludge.CurrentTechnique = sludge.Techniques["OceanWater"];

                            sludge.Parameters["xWorld"].SetValue(Matrix.Identity * Matrix.CreateScale(7));
                            sludge.Parameters["xView"].SetValue(fpsCam.ViewMatrix);
                            sludge.Parameters["xCameraPos"].SetValue(fpsCam.cameraPosition);
                            sludge.Parameters["xTime"].SetValue(time);
                            sludge.Parameters["xWaveSpeeds"].SetValue(waveSpeeds);
                            sludge.Parameters["xWaveHeights"].SetValue(waveHeight);
                            sludge.Parameters["xWaveLengths"].SetValue(waveLength);
                            sludge.Parameters["xWaveDir0"].SetValue(waveDirs[0]);
                            sludge.Parameters["xWaveDir1"].SetValue(waveDirs[1]);
                            sludge.Parameters["xWaveDir2"].SetValue(waveDirs[2]);
                            sludge.Parameters["xWaveDir3"].SetValue(waveDirs[3]);


                            // Start the technique to draw the sludge.
                            sludge.Begin();

                            // Loop over the technique passes...
                            foreach (EffectPass currentPass in sludge.CurrentTechnique.Passes)
                            {
                                currentPass.Begin();
                                GraphicsDevice.Vertices[0].SetSource(waterVertexBuffer, 0,
                                                                     VertexPositionTexture.SizeInBytes);
                                GraphicsDevice.Indices = waterIndexBuffer;
                                GraphicsDevice.VertexDeclaration = myVertexDeclaration;

                                GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0,
                                                                     waterWidth * waterHeight, 0,
                                                                     waterWidth * 2 * (waterHeight - 1) - 2);
                                // End the pass.
                                currentPass.End();
                            } // end foreach (EffectPass currentPass...
                            sludge.End();
                        }

                    #endregion SLUDGE

                    #region LEVELS
                        // One level model is drawn, chosen by level. Levels 1 to 8 all use Y
                        // rotation -1.55 and scale 3 and differ only in placement, so moving a
                        // level means editing its vector here. A level outside 1 to 9 draws no
                        // terrain.
                        if (level == 1) DrawModel(level1, new Vector3(500, 50, -350), 0, -1.55f, 0, 3);
                        if (level == 2) DrawModel(level2, new Vector3(500, 50, -350), 0, -1.55f, 0, 3);
                        if (level == 3) DrawModel(level3, new Vector3(390, 50, -655), 0, -1.55f, 0, 3);
                        if (level == 4) DrawModel(level4, new Vector3(400, 50, -550), 0, -1.55f, 0, 3);
                        if (level == 5) DrawModel(level5, new Vector3(400, 50, -300), 0, -1.55f, 0, 3);
                        if (level == 6) DrawModel(level6, new Vector3(400, 50, -430), 0, -1.55f, 0, 3);
                        if (level == 7) DrawModel(level7, new Vector3(400, 50, -380), 0, -1.55f, 0, 3);
                        if (level == 8) DrawModel(level8, new Vector3(400, 50, -650), 0, -1.55f, 0, 3);
                        // Level 9 is turned by +1.60 instead of -1.55, roughly half a turn from
                        // the others.
                        if (level == 9) DrawModel(level9, new Vector3(500, 50, -580), 0, 1.60f, 0, 3);
                    #endregion LEVELS
                
                    #region WAYPOINTS
                        // These angles grow by a fixed step per Draw call rather than per elapsed
                        // time, so spin speed follows the frame rate. At 60 frames a second the
                        // three markers turn 3, 1.5 and -2.1 radians per second.
                        exit1RotY += 0.05f;
                        exit2RotY += 0.025f;
                        exit3RotY -= 0.035f;

                        // The exit marker sits on the waypoint picked by maxWaypoints. The checks
                        // cover the values 4 to 8; any other count draws no marker.
                        if (maxWaypoints == 4)
                        {
                            // Three stasis-top models are stacked 0.5 apart above the waypoint.
                            // Each spins on its own angle and all use exitScale.
                            DrawModel(towerStasisTopG, new Vector3(waypoint4.position.X, waypoint4.position.Y + 0.5f, waypoint4.position.Z), 0, exit1RotY, 0, exitScale);
                            DrawModel(towerStasisTopR, new Vector3(waypoint4.position.X, waypoint4.position.Y + 1f, waypoint4.position.Z), 0, exit2RotY, 0, exitScale);
                            DrawModel(towerStasisTopY, new Vector3(waypoint4.position.X, waypoint4.position.Y + 1.5f, waypoint4.position.Z), 0, exit3RotY, 0, exitScale);
                        }

                        if (maxWaypoints == 5)
                        {
                            DrawModel(towerStasisTopG, new Vector3(waypoint5.position.X, waypoint5.position.Y + 0.5f, waypoint5.position.Z), 0, exit1RotY, 0, exitScale);
                            DrawModel(towerStasisTopR, new Vector3(waypoint5.position.X, waypoint5.position.Y + 1f, waypoint5.position.Z), 0, exit2RotY, 0, exitScale);
                            DrawModel(towerStasisTopY, new Vector3(waypoint5.position.X, waypoint5.position.Y + 1.5f, waypoint5.position.Z), 0, exit3RotY, 0, exitScale);
                        }

                        if (maxWaypoints == 6)
                        {
                            DrawModel(towerStasisTopG, new Vector3(waypoint6.position.X, waypoint6.position.Y + 0.5f, waypoint6.position.Z), 0, exit1RotY, 0, exitScale);
                            DrawModel(towerStasisTopR, new Vector3(waypoint6.position.X, waypoint6.position.Y + 1f, waypoint6.position.Z), 0, exit2RotY, 0, exitScale);
                            DrawModel(towerStasisTopY, new Vector3(waypoint6.position.X, waypoint6.position.Y + 1.5f, waypoint6.position.Z), 0, exit3RotY, 0, exitScale);
                        }
                        if (maxWaypoints == 7)
                        {
                            DrawModel(towerStasisTopG, new Vector3(waypoint7.position.X, waypoint7.position.Y + 0.5f, waypoint7.position.Z), 0, exit1RotY, 0, exitScale);
                            DrawModel(towerStasisTopR, new Vector3(waypoint7.position.X, waypoint7.position.Y + 1f, waypoint7.position.Z), 0, exit2RotY, 0, exitScale);
                            DrawModel(towerStasisTopY, new Vector3(waypoint7.position.X, waypoint7.position.Y + 1.5f, waypoint7.position.Z), 0, exit3RotY, 0, exitScale);
                        }
                        if (maxWaypoints == 8)
                        {
                            DrawModel(towerStasisTopG, new Vector3(waypoint8.position.X, waypoint8.position.Y + 0.5f, waypoint8.position.Z), 0, exit1RotY, 0, exitScale);
                            DrawModel(towerStasisTopR, new Vector3(waypoint8.position.X, waypoint8.position.Y + 1f, waypoint8.position.Z), 0, exit2RotY, 0, exitScale);
                            DrawModel(towerStasisTopY, new Vector3(waypoint8.position.X, waypoint8.position.Y + 1.5f, waypoint8.position.Z), 0, exit3RotY, 0, exitScale);
                        }
                    #endregion WAYPOINTS

                    #region ENEMIES
                        // Each enemy is drawn with the model its type selects, and types outside 1
                        // to 6 are skipped. The scale is fixed here per type rather than read from
                        // the enemy.
                        foreach (EnemyUnit enemy in myEnemyUnitList)
                        {
                            if (enemy.type == 1)
                            {
                                // Types 1 and 2 draw two models at one position. The body takes
                                // the enemy's rotationX, while the wheel model takes wheelRotation
                                // in that same argument. The wheel therefore spins on its own
                                // angle while sharing the body's Y and Z rotations.
                                DrawModel(buggyBody, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 1.2f);
                                DrawModel(buggyWheelB, enemy.position, enemy.wheelRotation, enemy.rotationY, enemy.rotationZ, 1.2f);
                            }

                            if (enemy.type == 2)
                            {
                                // Same body-plus-wheel pairing as type 1, but at scale 3.0.
                                DrawModel(monoBody, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 3.0f);
                                DrawModel(monoWheel, enemy.position, enemy.wheelRotation, enemy.rotationY, enemy.rotationZ, 3.0f);
                            }

                            if (enemy.type == 3)
                            {
                                // Types 3 to 6 each draw a single model.
                                DrawModel(fighter, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 1.3f);
                            }

                            if (enemy.type == 4)
                            {
                                DrawModel(MODhovercraft, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 4.5f);
                            }

                            if (enemy.type == 5)
                            {
                                DrawModel(enemy1, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 1.5f);
                            }

                            if (enemy.type == 6)
                            {
                                DrawModel(enemy2, enemy.position, enemy.rotationX, enemy.rotationY, enemy.rotationZ, 1.5f);
                            }
                        }
                    #endregion ENEMIES

                    #region TOWERS
                    // Towers are drawn by type and level. For most types, level 1, 2 and 3 pick
                    // the models whose names end in G, Y and R; any other level draws nothing for
                    // those types.
                    foreach (Tower tower in myTowerList)
                        {
                            // Towers at buildStage 0 get no model here. They appear only through
                            // the placement prompt in the HUD section below.
                            if (tower.buildStage >= 1)
                            {
                                #region GUN TOWER
                                    if (tower.type == 1)
                                    {
                                        if (tower.level == 1)
                                        {
                                            // The base is drawn unrotated at a fixed scale of 2.
                                            // The top takes the tower's gun rotations and its own
                                            // scale, so only the top turns.
                                            DrawModel(towerGunBaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerGunCannonG, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerGunBaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerGunCannonY, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerGunBaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerGunCannonR, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }
                                    }
                                #endregion GUN TOWER
                                #region LASER TOWER
                                    if (tower.type == 2)
                                    {
                                        if (tower.level == 1)
                                        {
                                            DrawModel(towerLaserBaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerLaserTopG, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);
                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerLaserBaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerLaserTopY, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerLaserBaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerLaserTopR, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }


                                    }
                                #endregion LASER TOWER
                                #region STASIS TOWER
                                    // Stasis towers ignore gunRotationY and tower.scale. They draw
                                    // three tops at heights +0, +2 and +1, each spinning on its
                                    // own stasisRotation value at scale 2.5.
                                    if (tower.type == 3)
                                    {
                                        if (tower.level == 1)
                                        {
                                            DrawModel(towerStasisBaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerStasisTopG, new Vector3(tower.position.X, tower.position.Y, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation1, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopG, new Vector3(tower.position.X, tower.position.Y + 2, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation2, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopG, new Vector3(tower.position.X, tower.position.Y + 1, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation3, tower.gunRotationZ, 2.5f);
                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerStasisBaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerStasisTopY, tower.position, tower.gunRotationX, tower.stasisRotation1, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopY, new Vector3(tower.position.X, tower.position.Y + 2, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation2, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopY, new Vector3(tower.position.X, tower.position.Y + 1, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation3, tower.gunRotationZ, 2.5f);
                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerStasisBaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerStasisTopR, new Vector3(tower.position.X, tower.position.Y, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation1, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopR, new Vector3(tower.position.X, tower.position.Y + 2, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation2, tower.gunRotationZ, 2.5f);
                                            DrawModel(towerStasisTopR, new Vector3(tower.position.X, tower.position.Y + 1, tower.position.Z), tower.gunRotationX,
                                                      tower.stasisRotation3, tower.gunRotationZ, 2.5f);
                                        }

                                    }
                                #endregion STASIS TOWER
                                #region CANNON TOWER 
                                    // Cannon towers use the same base-plus-top pattern as gun
                                    // towers.
                                    if (tower.type == 4)
                                    {
                                        if (tower.level == 1)
                                        {
                                            DrawModel(towerCannonBaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerCannonTopG, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);


                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerCannonBaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerCannonTopY, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerCannonBaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerCannonTopR, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }
                                    }
                                #endregion CANNON TOWER
                                #region THUMPER TOWER 
                                    // The thumper has one model set for every level, so
                                    // tower.level is not checked.
                                    if (tower.type == 5)
                                    {
                                        DrawModel(towerThumperBase, tower.position, 0, 0, 0, 2);
                                        // The top is raised by thumperOffset above the base.
                                        // Changing thumperOffset between frames moves the top up
                                        // and down against a base that stays still.
                                        DrawModel(towerThumperTop, new Vector3(tower.position.X, tower.position.Y + tower.thumperOffset, tower.position.Z), tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);
                                    }
                                #endregion THUMPER TOWER 
                                #region AA TOWER
                                // AA towers use the same base-plus-top pattern, with the
                                // towerAAtop models.
                                if (tower.type == 6)
                                    {
                                        if (tower.level == 1)
                                        {
                                            DrawModel(towerAABaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerAAtopG, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerAABaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerAAtopY, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerAABaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerAAtopR, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }
                                    }
                                #endregion AA TOWER
                                #region PHOTON TOWER 
                                    // Photon towers use the same base-plus-top pattern as the gun,
                                    // cannon and AA towers.
                                    if (tower.type == 7)
                                    {
                                        if (tower.level == 1)
                                        {
                                            DrawModel(towerPhotonBaseG, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerPhotonTopG, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);


                                        }

                                        if (tower.level == 2)
                                        {
                                            DrawModel(towerPhotonBaseY, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerPhotonTopY, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }

                                        if (tower.level == 3)
                                        {
                                            DrawModel(towerPhotonBaseR, tower.position, 0, 0, 0, 2);
                                            DrawModel(towerPhotonTopR, tower.position, tower.gunRotationX, tower.gunRotationY, tower.gunRotationZ, tower.scale);

                                        }
                                    }
                                #endregion PHOTON TOWER 
                            }
                        }
                    #endregion TOWERS

                    #region BULLET
                    // Bullets are drawn by type; types 3 and 5 have no case here and draw nothing.
                    // Types 2, 4 and 6 use bullet.scale, while types 1 and 7 share MODbullet at
                    // fixed scales of 5 and 15.
                    foreach (Bullet bullet in myBulletList)
                        {
                            if (bullet.type == 1) DrawModel(MODbullet, bullet.position, bullet.rotX, bullet.rotY, bullet.rotZ, 5);
                            if (bullet.type == 2) DrawModel(MODlaser, bullet.position, bullet.rotX, bullet.rotY, bullet.rotZ, bullet.scale);
                            if (bullet.type == 4) DrawModel(MODfletchetShrapnel, bullet.position, bullet.rotX, bullet.rotY, bullet.rotZ, bullet.scale);
                            if (bullet.type == 6) DrawModel(MODrocket, bullet.position, bullet.rotX, bullet.rotY, bullet.rotZ, bullet.scale);
                            if (bullet.type == 7) DrawModel(MODbullet, bullet.position, bullet.rotX, bullet.rotY, bullet.rotZ, 15);
                        }
                    #endregion BULLET

                    #region EXPLODE
                    // Each explosion particle draws one of four debris models, with a fixed scale
                    // per particle type. Any other particleType draws nothing.
                    foreach (Explode particle in myExplodeList)
                        {
                            if (particle.particleType == 1) DrawModel(MODexplode, particle.position, particle.rotX, particle.rotY, particle.rotZ, 0.50f); 
                            if (particle.particleType == 2) DrawModel(MODwheel, particle.position, particle.rotX, particle.rotY, particle.rotZ, 1.00f);
                            if (particle.particleType == 3) DrawModel(MODaxle, particle.position, particle.rotX, particle.rotY, particle.rotZ, 1.00f); 
                            if (particle.particleType == 4) DrawModel(MODmonoStrip, particle.position, particle.rotX, particle.rotY, particle.rotZ, 2.00f);
                        }
                    #endregion EXPLODE

                    #region CURSOR
                    // The HUD batch starts after all 3D drawing, so the sprites lie over the
                    // scene. With AlphaBlend and Deferred, sprites draw in call order. That order
                    // is why each shadow drawn first sits under its text, and why the pause tint
                    // covers everything queued before it.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles
                    // The cursor is shown only in cameraMode 1, at an offset of (-50, -55) from
                    // screen centre. On a 1280 by 720 screen its top-left corner lands at (590,
                    // 305).
                    if (cameraMode == 1) spriteBatch.Draw(TEXcursor1, new Vector2(screenWidth / 2 - 50, screenHeight / 2 - 55), cursorColor);

                    #region HEALTH BAR
                                    // Bars are drawn for every enemy within 7 world units of
                                    // cursorPos, all at the same screen spot. With several enemies
                                    // in range, the one latest in the list ends up on top.
                                    if (cameraMode == 1)
                                    {
                                        foreach (EnemyUnit enemy in myEnemyUnitList)
                                        {
                                            if (Vector3.Distance(enemy.position, cursorPos) < 7f)
                                            {

                                                // Bar widths are raw pixel values. Shield 80 gives
                                                // an 80-pixel red bar, and health 120 gives a
                                                // 60-pixel orange bar 12 pixels below it.
                                                spriteBatch.Draw(TEXbar, new Rectangle(screenWidth / 2, screenHeight / 2 + 40, enemy.shield, 10), Color.Red);
                                                spriteBatch.Draw(TEXbar, new Rectangle(screenWidth / 2, screenHeight / 2 + 52, enemy.health / 2, 10), Color.Orange);
                                            }
                                        }
                                    }
                    #endregion HEALTH BAR

                    #region CURRENT TOWER
                    // Placement and upgrade prompts are drawn for each tower slot within 9 units
                    // of cursorPos. With two slots in range, both prompts draw at the same place
                    // and the fade below steps twice in one frame.
                    if (cameraMode == 1)
                    {
                        foreach (Tower tower in myTowerList)
                        {
                            if (Vector3.Distance(cursorPos, tower.position) < 9f)
                            {
                                #region NEW TOWER
                            // buildStage 0 is an unbuilt slot. It shows the icon and level-1 price
                            // for player.currentTower.
                            if (tower.buildStage == 0)
                                    {
                                        // Fades the prompt in by 3 alpha per frame while a slot is
                                        // in range; starting from 0, it reaches 255 after 85
                                        // frames. The icon, the shadows and the price text all use
                                        // this one alpha, so they fade together.
                                        if (player.selectColor.A < 255) player.selectColor.A += 3;
                                        // The icon rectangle is fixed at (150, 150) and is 150 by
                                        // 150 pixels. currentTower values 1 to 7 each map to one
                                        // texture; any other value shows no icon.
                                        if (player.currentTower == 1) spriteBatch.Draw(TEXselectGunG, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 2) spriteBatch.Draw(TEXselectLaserG, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 3) spriteBatch.Draw(TEXselectStasisG, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 4) spriteBatch.Draw(TEXselectCannonG, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 5) spriteBatch.Draw(TEXselectThumper, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 6) spriteBatch.Draw(TEXselectAAG, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        if (player.currentTower == 7) spriteBatch.Draw(TEXselectPhotonG, new Rectangle(150, 150, 150, 150), player.selectColor);

                                        // Each text pair draws a black copy 5 pixels right and
                                        // down first, then the orange text. Both take
                                        // selectColor's alpha, so the shadow fades with the text.
                                        // Adding to an empty string turns the cost number into
                                        // text.
                                        if (player.currentTower == 1)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT1L1, 
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT1L1, 
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));

                                        }
                                        if (player.currentTower == 2)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT2L1,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT2L1,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                        if (player.currentTower == 3)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT3L1,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT3L1,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                        if (player.currentTower == 4)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT4L1,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT4L1,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                        // The thumper price comes from costT5, which has no level
                                        // suffix, matching the single thumper model set.
                                        if (player.currentTower == 5)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT5,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT5,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                        if (player.currentTower == 6)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT6L1,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT6L1,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                        if (player.currentTower == 7)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT7L1,
                                                                   new Vector2(125, 205),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "" + player.costT7L1,
                                                                   new Vector2(120, 200),
                                                                   new Color(255, 175, 0, player.selectColor.A));
                                        }
                                    }
                                #endregion NEW TOWER
                                #region UPGRADE TOWER
                            // buildStage 2 is a built tower, and it gets the upgrade prompt for
                            // its next level. A tower at buildStage 1 is drawn in the scene but
                            // shows no prompt at all.
                            if (tower.buildStage == 2)
                                {

                                    // The prompt appears only when the next level is allowed. A
                                    // level 2 tower passes with highestUpgrade 3 (3 <= 3), but
                                    // with highestUpgrade 2 it fails and nothing is shown.
                                    if (tower.level + 1 <= player.highestUpgrade) // done for a hacky extra layer of security
                                    {
                                        if (player.selectColor.A < 255) player.selectColor.A += 3;

                                        // The icon is for the level the tower would become: a
                                        // level 1 tower shows the Y icon and a level 2 tower the R
                                        // icon. A level 3 tower matches no case, and thumpers
                                        // (type 5) have no upgrade icon.
                                        if (tower.type == 1)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectGunY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectGunR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }
                                        if (tower.type == 2)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectLaserY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectLaserR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }
                                        if (tower.type == 3)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectStasisY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectStasisR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }
                                        if (tower.type == 4)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectCannonY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectCannonR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }
                                        if (tower.type == 6)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectAAY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectAAR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }
                                        if (tower.type == 7)
                                        {
                                            if (tower.level == 1) spriteBatch.Draw(TEXselectPhotonY, new Rectangle(150, 150, 150, 150), player.selectColor);
                                            if (tower.level == 2) spriteBatch.Draw(TEXselectPhotonR, new Rectangle(150, 150, 150, 150), player.selectColor);
                                        }

                                        // Text is limited to levels below 3 and leaves out
                                        // thumpers. A level 3 tower or a thumper in range can
                                        // still advance the fade but shows no text.
                                        if (tower.level < 3 && tower.type != 5)
                                        {
                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "UPGRADE",
                                                                   new Vector2(125, 235),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "UPGRADE",
                                                                   new Vector2(120, 230),
                                                                   new Color(255, 200, 200, player.selectColor.A));

                                            // Drop Shadow
                                            spriteBatch.DrawString(spriteFont3, "LEVEL " + (tower.level + 1),
                                                                   new Vector2(125, 265),
                                                                   new Color(0, 0, 0, player.selectColor.A));

                                            // Main Message
                                            spriteBatch.DrawString(spriteFont3, "LEVEL " + (tower.level + 1),
                                                                   new Vector2(120, 260),
                                                                   new Color(255, 200, 200, player.selectColor.A));

                                            // The price shown is the cost of the level being
                                            // bought: level 1 towers show costTxL2 and level 2
                                            // towers costTxL3, where x is the tower type.
                                            if (tower.type == 1)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT1L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT1L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT1L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT1L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                            }

                                            if (tower.type == 2)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT2L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT2L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT2L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT2L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                            }

                                            if (tower.type == 3)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT3L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT3L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT3L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT3L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }
                                            }

                                            if (tower.type == 4)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT4L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT4L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT4L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT4L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }
                                            }

                                            if (tower.type == 6)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT6L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT6L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT6L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT6L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                            }

                                            if (tower.type == 7)
                                            {
                                                if (tower.level == 1)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT7L2,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT7L2,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                                if (tower.level == 2)
                                                {
                                                    // Drop Shadow
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT7L3,
                                                                           new Vector2(125, 205),
                                                                           new Color(0, 0, 0, player.selectColor.A));

                                                    // Main Message
                                                    spriteBatch.DrawString(spriteFont3, "" + player.costT7L3,
                                                                           new Vector2(120, 200),
                                                                           new Color(255, 175, 0, player.selectColor.A));
                                                }

                                            }
                                        }
                                    }
                                }
                                #endregion UPGRADE TOWER       
                            }
                        }
                    }
                    #endregion CURRENT TOWER

                    #region CREDITS & COMMAND UNITS
                    // Each pass redraws the bar wider, so the last pass sets its width: twice the
                    // largest multiple of 3 below player.health. With health 10, i runs 0, 3, 6, 9
                    // and the bar ends 18 pixels wide; health 0 or less draws nothing. The black
                    // copy sits 5 pixels right of and below the white one.
                    for (int i = 0; i < player.health; i += 3)
                    {
                        spriteBatch.Draw(TEXhealth, new Rectangle(155, 105, i * 2, 25), Color.Black);
                        spriteBatch.Draw(TEXhealth, new Rectangle(150, 100, i * 2, 25), Color.White);
                    }

                    // Credits are drawn with a leading space, first as a shadow 5 pixels right and
                    // down, then in orange.
                    spriteBatch.DrawString(spriteFont1, " " + player.credits, new Vector2(155, 115), Color.Black);
                    spriteBatch.DrawString(spriteFont1, " " + player.credits, new Vector2(150, 110), new Color(255, 175, 0, 255));

                    // Both banners are centred on screen. The texture point (350, 50) is placed at
                    // the screen centre and scaled by messageScale around it. If both flags are
                    // set, the complete banner draws over the failed one.
                    if (player.gameLose) spriteBatch.Draw(TEXfailed, new Vector2(screenWidth / 2, screenHeight / 2), null, messageColor, 0, new Vector2(350, 50), messageScale, SpriteEffects.None, 0);
                    if (player.gameWin)  spriteBatch.Draw(TEXcomplete, new Vector2(screenWidth / 2, screenHeight / 2), null, messageColor, 0, new Vector2(350, 50), messageScale, SpriteEffects.None, 0);

                    #endregion CREDITS & COMMAND UNITS

                    // This prompt is queued on every gameplay frame; how visible it is depends
                    // only on player.skipColor.
                    spriteBatch.DrawString(spriteFont1, "PRESS 'Y' TO BEGIN ATTACK", new Vector2(380, 550),
                                           player.skipColor);

                    #region GAME PAUSED
                    // The pause overlay comes last in the batch, so its tint covers the whole HUD
                    // as well as the 3D scene.
                    if (gamePaused) // tints screen
                    {
                        // Black at alpha 150 of 255 leaves about 41% of the brightness beneath it.
                        spriteBatch.Draw(TEXblackStrip, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 150));

                        // Pause lines are placed up from the bottom edge. On a 720-pixel-high
                        // screen the title sits at y 470, the first option at 520 and the second
                        // at 555.
                        spriteBatch.DrawString(spriteFont1, "GAME PAUSED",
                                               new Vector2(150, screenHeight - 200 - 50),
                                               new Color(255, 255, 255, 204));

                        spriteBatch.DrawString(spriteFont3, "(START) Continue...",
                                               new Vector2(150, screenHeight - 200),
                                               new Color(255, 255, 255, 204));

                        spriteBatch.DrawString(spriteFont3, "(BACK)  Main Menu...",
                                               new Vector2(150, screenHeight - 200 + 35),
                                               new Color(255, 255, 255, 204));
                    }
                    #endregion GAME PAUSED

                    // Ending the batch flushes all queued HUD sprites, and SaveState restores the
                    // render states that the next frame's 3D passes start from.
                    spriteBatch.End(); //end tiles

                #endregion CURSOR
                }
            #endregion GAMEPLAY DRAW

            #region GAME OVER DRAW
            //GAME OVER --- GAME OVER --- GAME OVER --- GAME OVER --- GAME OVER --- GAME OVER --- GAME OVER --- 
            if (GameState == "Stats")
            {

                // The stats screen is drawn in three steps: a backdrop batch, the blur handed to
                // postProcessor, then a second batch for the text and noise.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles

                #region FRONT END

                // The backdrop is the image of the current level. A level outside 1 to 9 leaves
                // the black clear showing.
                if (level == 1) spriteBatch.Draw(TEXlevel1, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 2) spriteBatch.Draw(TEXlevel2, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 3) spriteBatch.Draw(TEXlevel3, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 4) spriteBatch.Draw(TEXlevel4, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 5) spriteBatch.Draw(TEXlevel5, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 6) spriteBatch.Draw(TEXlevel6, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 7) spriteBatch.Draw(TEXlevel7, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 8) spriteBatch.Draw(TEXlevel8, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop
                if (level == 9) spriteBatch.Draw(TEXlevel9, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); //backdrop

                // A black band runs from y 550 down 200 pixels, behind the button prompts.
                spriteBatch.Draw(TEXblackStrip, new Rectangle(0, 550, screenWidth, 200), Color.Black); //black window

                // The logo texture covers the whole screen, tinted by logoColor, whose alpha sets
                // how much of it shows.
                spriteBatch.Draw(TEXlogo,   new Rectangle(0, 0, screenWidth, screenHeight), logoColor); //logo foreground.

                // The button icon is centred at (170, 600) through origin (40, 40) and scaled to
                // 0.8.
                spriteBatch.Draw(TEXbuttonA, new Vector2(170, 600), null, Color.White, 0, new Vector2(40, 40), 0.8f, SpriteEffects.None, 0);

                //A Continue
                if (player.missionStatus == "Mission Complete")
                {
                    // The A label depends on the exact missionStatus text. "Mission Complete"
                    // offers the next level, the aborted and failed strings offer a replay, and
                    // any other string leaves the A button without a label. The shadows here sit 5
                    // pixels offset at alpha 150.
                    spriteBatch.DrawString(spriteFont3, "NEXT LEVEL", new Vector2(225, 580), new Color(0, 0, 0, 150));
                    spriteBatch.DrawString(spriteFont3, "NEXT LEVEL", new Vector2(220, 575), Color.White);
                }
                if (player.missionStatus == "Mission Aborted")
                {
                    spriteBatch.DrawString(spriteFont3, "REPLAY LEVEL", new Vector2(225, 580), new Color(0, 0, 0, 150));
                    spriteBatch.DrawString(spriteFont3, "REPLAY LEVEL", new Vector2(220, 575), Color.White);
                }
                if (player.missionStatus == "Mission Failed")
                {
                    spriteBatch.DrawString(spriteFont3, "REPLAY LEVEL", new Vector2(225, 580), new Color(0, 0, 0, 150));
                    spriteBatch.DrawString(spriteFont3, "REPLAY LEVEL", new Vector2(220, 575), Color.White);
                }

                //B Return to main menu
                spriteBatch.Draw(TEXbuttonB, new Vector2(900, 600), null, Color.White, 0, new Vector2(40, 40), 0.8f, SpriteEffects.None, 0);

                // The B label is shown whatever the mission status.
                spriteBatch.DrawString(spriteFont3, "MAIN MENU", new Vector2(955, 580), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(spriteFont3, "MAIN MENU", new Vector2(950, 575), Color.White);


                // This batch ends before PostProcess is called. With Deferred sorting, the queued
                // sprites only reach the render target at End.
                spriteBatch.End();

                #endregion

                // Pass names reach PostProcess in list order, horizontal before vertical. The list
                // is rebuilt on every frame.
                List<string> passes = new List<string>();
                passes.Add("HorBlur");
                passes.Add("VerBlur");

                // blurRadius drops by 0.05 per frame while it is above 0.1, then stops near 0.1;
                // from 1.0 that takes about 18 frames. The menu blur below reads and changes the
                // same field.
                if (blurRadius > 0.1) blurRadius -= 0.05f;

                // The shader receives one fifth of blurRadius: a radius of 1.0 gives xBlurSize
                // 0.2, and the floor near 0.1 gives about 0.02.
                postProcessor.Parameters["xBlurSize"].SetValue(blurRadius / 5f);
                // The blur size is set before this call, so PostProcess sees this frame's value.
                postProcessor.PostProcess(passes);

                #region BACK END

                // Statistics text and noise go into a new batch after PostProcess, so they come
                // after the blur step in draw order.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles

                // Shadow copies of the whole table are drawn first, 5 pixels down and right at
                // alpha 150, before the visible lines. The values line up only through the runs of
                // spaces inside each label, so that alignment depends on spriteFont1's glyph
                // widths.
                spriteBatch.DrawString(spriteFont2, "STATISTICS", new Vector2(255, 185), new Color(0, 0, 0, 150));

                spriteBatch.DrawString(spriteFont1, "Game Time:                      " + player.timeMinutes + " minutes", new Vector2(255, 255), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(spriteFont1, "Towers Built:                   " + player.towersBuilt, new Vector2(255, 305), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(spriteFont1, "Enemies Destroyed:    " + player.enemiesDestroyed, new Vector2(255, 355), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(spriteFont1, "Credits:                               " + player.credits, new Vector2(255, 405), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(spriteFont1, "Status:                                " + player.missionStatus, new Vector2(255, 455), new Color(0, 0, 0, 150));

                // These are the visible copies: the heading in yellow with spriteFont2, and rows
                // 50 pixels apart in white.
                spriteBatch.DrawString(spriteFont2, "STATISTICS", new Vector2(250, 180), Color.Yellow);

                spriteBatch.DrawString(spriteFont1, "Game Time:                      " + player.timeMinutes + " minutes", new Vector2(250, 250), Color.White);
                spriteBatch.DrawString(spriteFont1, "Towers Built:                   " + player.towersBuilt, new Vector2(250, 300), Color.White);
                spriteBatch.DrawString(spriteFont1, "Enemies Destroyed:    " + player.enemiesDestroyed, new Vector2(250, 350), Color.White);
                spriteBatch.DrawString(spriteFont1, "Credits:                               " + player.credits, new Vector2(250, 400), Color.White);
                spriteBatch.DrawString(spriteFont1, "Status:                                " + player.missionStatus, new Vector2(250, 450), Color.White);

                // Each entry in myNoiseList is centred on its position through origin (50, 50), at
                // scale 5 here and scale 3 on the menu.
                foreach (Noise noise in myNoiseList)
                {
                    spriteBatch.Draw(TEXnoise, noise.position, null, noise.color, 0, new Vector2(50, 50), 5, SpriteEffects.None, 0);
                }

                spriteBatch.End();

                #endregion

            }

            // Game over shows the video frame in the same way as the logo and title states.
            if (GameState == "GameOver")
            {
                spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles
                
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, 255));

                spriteBatch.End();
            }
            #endregion GAME OVER DRAW

            #region MENU DRAW
            //MENU --- MENU --- MENU --- MENU --- MENU --- MENU --- MENU --- MENU --- MENU --- MENU ---
            if (GameState == "Menu")
            {
                #region FRONT END

                // The menu front end draws the backdrop, the logo and the panel for the current
                // menu value, all in one batch.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles


                // The rectangle starts 50 pixels above and to the left of the screen and is
                // screenWidth + 50 wide, so its right edge lands exactly on screenWidth. On a
                // 1280-wide screen it spans x -50 to 1280.
                spriteBatch.Draw(TEXbackground, new Rectangle(-50, -50, screenWidth + 50, screenHeight + 50), Color.White); //backdrop

                spriteBatch.Draw(TEXlogo, new Rectangle(0, 0, screenWidth, screenHeight), logoColor); //logo foreground.
                // menu 4 overlays the controller image, faded by startColor's alpha.
                if (menu == 4)
                {
                    spriteBatch.Draw(TEXcontroller, new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, startColor.A)); //controller layout
                }                

                // menu 1 draws a window near the screen middle, scaled by windowSize around origin
                // (25, 25). A faint black copy goes 20 pixels right of and below a translucent
                // white one.
                if (menu == 1)
                {
                    spriteBatch.Draw(TEXmenuWindow, new Vector2(screenWidth / 2 + 10, screenHeight / 2 + 20), null, new Color(0, 0, 0, 50), 0, new Vector2(25, 25), windowSize, SpriteEffects.None, 0);
                    spriteBatch.Draw(TEXmenuWindow, new Vector2(screenWidth / 2 - 10, screenHeight / 2), null, new Color(255, 255, 255, 150), 0, new Vector2(25, 25), windowSize, SpriteEffects.None, 0);

                    // The prompt waits until windowSize reaches 8, so the text appears only once
                    // the window has grown to that size.
                    if (windowSize >= 8) spriteBatch.DrawString(spriteFont1, "PRESS START...", new Vector2(screenWidth/2 - 120, screenHeight/2), startColor);
                }

                // menu 3 draws a dark overlay at alpha 180, then a row of level thumbnails with a
                // caption.
                if (menu == 3)
                {
                    spriteBatch.Draw(TEXmenuWindow, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 180));
                    // In trial mode, the menu colours listed here get red 255 and alpha 55 on
                    // every frame. This overwrites their earlier R and A values, so those
                    // thumbnails draw faint and red-tinted.
                    if (Guide.IsTrialMode) 
                    {
                        menuColor9.R = 255; menuColor8.R = 255; menuColor7.R = 255;
                        menuColor6.R = 255; menuColor5.R = 255; menuColor3.R = 255;
                        menuColor2.R = 255; menuColor1.R = 255;
                        
                        menuColor9.A = 55; menuColor8.A = 55; menuColor7.A = 55;
                        menuColor6.A = 55; menuColor5.A = 55; menuColor3.A = 55;
                        menuColor2.A = 55; menuColor1.A = 55;
                    }
                    
                    // Thumbnails are drawn from level 9 down to level 1, so entries further left
                    // draw over those to their right. Thumbnail n shows only when level is at most
                    // n, which hides the levels before the current one. level < 10 holds for every
                    // level from 1 to 9.
                    if (level < 10) 
                    {
                        // Each step to the right adds 150 pixels and takes 0.05 off the scale.
                        // With level 3 and menuScale 1.0, thumbnail 3 is at menuPosition + 300
                        // with scale 0.9, and thumbnail 9 is at + 1200 with scale 0.6. The border
                        // uses the same position, origin and scale, so it stays aligned with its
                        // picture.
                        spriteBatch.Draw(TEXlevel9, new Vector2(menuPosition + 1200, 400), null, menuColor9, 0, new Vector2(640, 360), menuScale - 0.4f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 1200, 400), null, menuColor9, 0, new Vector2(640, 360), menuScale - 0.4f, SpriteEffects.None, 0);
                    }
                    if (level < 9) 
                    {
                        spriteBatch.Draw(TEXlevel8, new Vector2(menuPosition + 1050, 400), null, menuColor8, 0, new Vector2(640, 360), menuScale - 0.35f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 1050, 400), null, menuColor8, 0, new Vector2(640, 360), menuScale - 0.35f, SpriteEffects.None, 0);
                    }
                    if (level < 8) 
                    {
                        spriteBatch.Draw(TEXlevel7, new Vector2(menuPosition + 900, 400), null, menuColor7, 0, new Vector2(640, 360), menuScale - 0.3f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 900, 400), null, menuColor7, 0, new Vector2(640, 360), menuScale - 0.3f, SpriteEffects.None, 0);
                    }
                    if (level < 7) 
                    {
                        spriteBatch.Draw(TEXlevel6, new Vector2(menuPosition + 750, 400), null, menuColor6, 0, new Vector2(640, 360), menuScale - 0.25f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 750, 400), null, menuColor6, 0, new Vector2(640, 360), menuScale - 0.25f, SpriteEffects.None, 0);
                    }
                    if (level < 6) 
                    {
                        spriteBatch.Draw(TEXlevel5, new Vector2(menuPosition + 600, 400), null, menuColor5, 0, new Vector2(640, 360), menuScale - 0.2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 600, 400), null, menuColor5, 0, new Vector2(640, 360), menuScale - 0.2f, SpriteEffects.None, 0);
                    }
                    if (level < 5) 
                    {
                        spriteBatch.Draw(TEXlevel4, new Vector2(menuPosition + 450, 400), null, menuColor4, 0, new Vector2(640, 360), menuScale - 0.15f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 450, 400), null, menuColor4, 0, new Vector2(640, 360), menuScale - 0.15f, SpriteEffects.None, 0);
                    }
                    if (level < 4) 
                    {
                        spriteBatch.Draw(TEXlevel3, new Vector2(menuPosition + 300, 400), null, menuColor3, 0, new Vector2(640, 360), menuScale - 0.1f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 300, 400), null, menuColor3, 0, new Vector2(640, 360), menuScale - 0.1f, SpriteEffects.None, 0);
                    }
                    if (level < 3) 
                    {
                        spriteBatch.Draw(TEXlevel2, new Vector2(menuPosition + 150, 400), null, menuColor2, 0, new Vector2(640, 360), menuScale - 0.05f, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition + 150, 400), null, menuColor2, 0, new Vector2(640, 360), menuScale - 0.05f, SpriteEffects.None, 0);

                    }
                    if (level < 2) 
                    {
                        // Level 1 is drawn last, at menuPosition and the full menuScale. Changing
                        // menuPosition shifts the whole row together.
                        spriteBatch.Draw(TEXlevel1, new Vector2(menuPosition, 400), null, menuColor1, 0, new Vector2(640, 360), menuScale, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXborder, new Vector2(menuPosition, 400), null, menuColor1, 0, new Vector2(640, 360), menuScale, SpriteEffects.None, 0);
                    }

                    // The caption shows the name and intensity text for the current level, at
                    // (850, 350) and (850, 400).
                    if (level == 1)
                    {
                        spriteBatch.DrawString(spriteFont1, "WATER WORLD 1", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 1", new Vector2(850, 400), Color.White);
                    }
                    if (level == 2)
                    {
                        spriteBatch.DrawString(spriteFont1, "WATER WORLD 2", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 2", new Vector2(850, 400), Color.White);
                    }
                    if (level == 3)
                    {
                        spriteBatch.DrawString(spriteFont1, "WATER WORLD 3", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 3", new Vector2(850, 400), Color.White);
                    }
                    if (level == 4)
                    {
                        spriteBatch.DrawString(spriteFont1, "SLIME WORLD 1", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 4", new Vector2(850, 400), Color.White);
                    }
                    if (level == 5)
                    {
                        spriteBatch.DrawString(spriteFont1, "SLIME WORLD 2", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 5", new Vector2(850, 400), Color.White);
                    }
                    if (level == 6)
                    {
                        spriteBatch.DrawString(spriteFont1, "SLIME WORLD 3", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 6", new Vector2(850, 400), Color.White);
                    }
                    if (level == 7)
                    {
                        spriteBatch.DrawString(spriteFont1, "LAVA WORLD 1", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 7", new Vector2(850, 400), Color.White);
                    }
                    if (level == 8)
                    {
                        spriteBatch.DrawString(spriteFont1, "LAVA WORLD 2", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 8", new Vector2(850, 400), Color.White);
                    }
                    if (level == 9)
                    {
                        spriteBatch.DrawString(spriteFont1, "LAVA WORLD 3", new Vector2(850, 350), Color.White);
                        spriteBatch.DrawString(spriteFont1, "INTENSITY: 10", new Vector2(850, 400), Color.White);
                    }



                }
                
                

                // Ending the batch here flushes its sprites before the 3D menu models are drawn
                // with DrawMenu. SaveState restores the render states the batch changed.
                spriteBatch.End();

                #endregion FRONT END

                #region OVERS
                // menu 2 shows three 3D items placed left, back and right of the origin, turned by
                // 1.6, 0 and -1.6 about Y.
                if (menu == 2)
                {
                    // The selected item (menuItem 1 to 3) uses its Y model and the others use
                    // their R model. Position and rotation are the same for both versions.
                    if (menuItem == 1) DrawMenu(MODselectY, new Vector3(-8, 0, 0), 0, 1.6f, 0, 0.7f); else DrawMenu(MODselectR, new Vector3(-8, 0, 0), 0, 1.6f, 0, 0.7f);
                    if (menuItem == 2) DrawMenu(MODcontrolY, new Vector3(0, 0, -8), 0, 0, 0, 0.7f); else DrawMenu(MODcontrolR, new Vector3(0, 0, -8), 0, 0, 0, 0.7f);
                    if (menuItem == 3) DrawMenu(MODexitY, new Vector3(9, 0, 0), 0, -1.6f, 0, 0.7f); else DrawMenu(MODexitR, new Vector3(9, 0, 0), 0, -1.6f, 0, 0.7f);

                    #region HUD
                    
                    // The arrows use additive blending, so they brighten whatever lies behind
                    // them.
                    spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles
                    
                        // The left arrow, mirrored by FlipHorizontally, shows when menuItem is
                        // above 1, and the right arrow when it is below 3. At menuItem 2 both
                        // show.
                        if (menuItem > 1) spriteBatch.Draw(TEXarrow, new Vector2(250, 400), null, Color.White, 0, new Vector2(50, 50), 0.8f, SpriteEffects.FlipHorizontally, 0);
                        if (menuItem < 3) spriteBatch.Draw(TEXarrow, new Vector2(1030, 400), null, Color.White, 0, new Vector2(50, 50), 0.8f, SpriteEffects.None, 0);
                        
                    spriteBatch.End(); //end tiles
                    #endregion

                }
                

                #endregion

                #region BACK END

                // The menu blur works like the stats blur and shares blurRadius. It runs after the
                // 3D menu items, so those are already on the target when PostProcess is called.
                List<string> passes = new List<string>();
                passes.Add("HorBlur");
                passes.Add("VerBlur");

                if (blurRadius > 0.1) blurRadius -= 0.05f;

                postProcessor.Parameters["xBlurSize"].SetValue(blurRadius/5f);
                postProcessor.PostProcess(passes);
                #endregion

                #region NOISE

                // The noise batch is drawn after the blur step, so it comes last in the menu.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles

                // Starting at screenHeight - 40 with a height of 50, the strip reaches 10 pixels
                // past the bottom edge.
                spriteBatch.Draw(TEXblackStrip, new Rectangle(0, screenHeight - 40, screenWidth, 50), Color.Black); //black strip at the bottom of the screen where the information code to be shown. draws code after submenu, so that its always on top.

                foreach (Noise noise in myNoiseList)
                {
                    // Noise is drawn at scale 3 here, against 5 on the stats screen.
                    spriteBatch.Draw(TEXnoise, noise.position, null, noise.color, 0, new Vector2(50, 50), 3, SpriteEffects.None, 0);
                }

                spriteBatch.End();

                #endregion
            
            }
            #endregion MENU DRAW

            #region COVERS
            #region CURTAIN DRAW

            // This check runs in every state, after that state's drawing, so a visible curtain
            // covers whatever was drawn. At alpha 0 the batch is skipped entirely.
            if (curtainColor.A > 0 ) //if curtain isn't fully transparent
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState); //start drawing tiles

                // The curtain's alpha sets how much it covers: at 255 the frame is hidden, and at
                // 128 about half of it shows through.
                spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), curtainColor); //backdrop

                spriteBatch.End();
            }
            #endregion CURTAIN DRAW
#endregion COVERS
            // Called last, so that whatever the framework draws in base.Draw comes after
            // everything above.
            base.Draw(gameTime);
        }
    }
}
