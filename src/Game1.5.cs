/*
 * Renders models and a water grid, and runs the per-frame game logic for rumble, enemies and
 * towers. Enemies in myEnemyUnitList steer toward numbered waypoints. They cost the player health
 * if they pass the last waypoint and pay credits when their health reaches zero. Towers read that
 * same list, lock onto a unit by its UnitNumber and push new Bullet objects into myBulletList.
 * TargetNumber is the only link from a tower to its enemy, so the escape and kill paths reset
 * matching targets to 0. Units and towers are removed only through their delete lists, after each
 * loop finishes.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Defense
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Drawing

        /// Draw 3D Model
        public void DrawModel(Model model, Vector3 position,
            float rotationX, float rotationY, float rotationZ, float scale)
        {
            // Bone transforms are made absolute so each mesh is placed relative to the model root.
            // The array is indexed by ParentBone.Index below, so its length must match
            // Bones.Count.
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                // The foreach casts each effect to BasicEffect, so a mesh carrying another effect
                // type would throw InvalidCastException here. Lighting and fog are set again on
                // every call, and they stay on the effect objects the model keeps.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // This is linear black fog: geometry nearer than 70 units is unfogged, and
                    // anything past 140 is fully black.
                    effect.FogEnabled = true;
                    effect.FogColor = Color.Black.ToVector3();
                    effect.FogStart = 70;
                    effect.FogEnd = 140;
                    // XNA matrices multiply as row vectors, so this applies left to right: bone
                    // pose, uniform scale, rotations about X then Y then Z, and last the move to
                    // position. Reordering would, for example, rotate the model around the world
                    // origin instead of around itself.
                    effect.World = transforms[mesh.ParentBone.Index] *
                            Matrix.CreateScale(scale) *
                            Matrix.CreateRotationX(rotationX) *
                            Matrix.CreateRotationY(rotationY) *
                            Matrix.CreateRotationZ(rotationZ) *
                            Matrix.CreateTranslation(position);

                    // View and projection are read from fpsCam at draw time, so camera changes
                    // made earlier in the frame show at once.
                    effect.View = fpsCam.ViewMatrix;
                    effect.Projection = fpsCam.ProjectionMatrix;
                }
                mesh.Draw();
            }

        }
        /// Draw Menu Screen
        public void DrawMenu(Model model, Vector3 position,
            float rotationX, float rotationY, float rotationZ, float scale)
        {
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // The first directional light is re-aimed to point down and toward negative Z.
                    // This comes after EnableDefaultLighting, so the override is not replaced by
                    // the default direction.
                    effect.DirectionalLight0.Enabled = true;
                    effect.DirectionalLight0.Direction = new Vector3(0, -1, -1);
                    effect.FogEnabled = true;
                    effect.FogColor = Color.Black.ToVector3();
                    effect.FogStart = 70;
                    // Fog ends at 120 here instead of 140, so menu models reach full black sooner
                    // than models drawn by DrawModel.
                    effect.FogEnd = 120;
                    effect.World = transforms[mesh.ParentBone.Index] *
                            Matrix.CreateScale(scale) *
                            Matrix.CreateRotationX(rotationX) *
                            Matrix.CreateRotationY(rotationY) *
                            Matrix.CreateRotationZ(rotationZ) *
                            Matrix.CreateTranslation(position);

                    effect.View = fpsCam.ViewMatrix;
                    effect.Projection = fpsCam.ProjectionMatrix;
                }
                mesh.Draw();
            }

        }

        #endregion

        #region Water

        /// <summary>
        /// Builds a flat grid of waterWidth by waterHeight vertices at height 0, row by row, with x
        /// growing rightward and rows running along negative Z. As a side effect it creates
        /// myVertexDeclaration from the graphics device.
        /// </summary>
        private VertexPositionTexture[] CreateWaterVertices()
        {
            // Water
            VertexPositionTexture[] vertices = new VertexPositionTexture[waterWidth * waterHeight];

            int i = 0;
            for (int z = 0; z < waterHeight; z++)
            {
                for (int x = 0; x < waterWidth; x++)
                {
                    // Vertex i sits at index x + z * waterWidth, the layout CreateWaterIndices
                    // relies on. For example, with waterWidth 4 the vertex at x 2 in row 1 is
                    // index 6 and lies at (2, 0, -1).
                    Vector3 position = new Vector3(x, 0, -z);
                    // Dividing by 30 raises each texture coordinate by 1 every 30 grid units, so x
                    // 45 gets u 1.5.
                    Vector2 texCoord = new Vector2((float)x / 30.0f, (float)z / 30.0f);
                    vertices[i++] = new VertexPositionTexture(position, texCoord);
                }
            }
            myVertexDeclaration = new VertexDeclaration(this.GraphicsDevice, VertexPositionTexture.VertexElements);
            return (vertices);
        }
        /// <summary>
        /// Produces index pairs that zig-zag between neighbouring rows. One row gap is walked left
        /// to right and the next right to left, so each pass starts beside the vertex the previous
        /// one ended on and the grid forms one continuous run. The array holds two indices per
        /// column for each of the waterHeight - 1 row gaps.
        /// </summary>
        private int[] CreateWaterIndices()
        {
            int[] indices = new int[waterWidth * 2 * (waterHeight - 1)];
            int i = 0;

            for (int z = 0; z < waterHeight - 1; z++)
            {

                for (int x = 0; x < waterWidth; x++)
                {
                    // Each pair joins a vertex in row z with the one directly below it in row z +
                    // 1.
                    indices[i++] = x + (z * waterWidth);
                    indices[i++] = x + ((z + 1) * waterWidth);
                }
                // z is advanced here and again by the for loop, so each outer pass covers two row
                // gaps. With waterWidth 3 and waterHeight 3 the output is 0,3,1,4,2,5 and then
                // 8,5,7,4,6,3: twelve indices, which matches the array size.
                z++;
                // The backward pass is skipped when the forward pass used the last row gap, which
                // happens when waterHeight - 1 is odd. Without this check it would write past the
                // end of the array.
                if (z < waterHeight - 1)
                {
                    // Walking right to left with the lower row first starts right after the last
                    // pair of the forward pass, whose final index is this pass's second.
                    for (int x = waterWidth - 1; x >= 0; x--)
                    {
                        indices[i++] = x + ((z + 1) * waterWidth);
                        indices[i++] = x + (z * waterWidth);
                    }
                }
            }
            return (indices);
        }
        /// <summary>
        /// Copies the grid into GPU buffers. The vertex buffer size is bytes per vertex times the
        /// count. The index buffer uses int, meaning 32-bit indices, so vertex numbers above 65,535
        /// still fit. It expects the arrays returned by CreateWaterVertices and CreateWaterIndices.
        /// </summary>
        private void CreateBuffers(VertexPositionTexture[] vertices, int[] indices)
        {
            waterVertexBuffer = new VertexBuffer(GraphicsDevice,
                VertexPositionTexture.SizeInBytes * vertices.Length,
                BufferUsage.WriteOnly);

            waterVertexBuffer.SetData(vertices);

            waterIndexBuffer = new IndexBuffer(GraphicsDevice, typeof(int), indices.Length, BufferUsage.WriteOnly);

            waterIndexBuffer.SetData(indices);
        }

        /// <summary>
        /// Sets device render state, places the camera and fills the shader parameters of the
        /// water, lava and sludge effects. It reads water, lava, sludge, waterBumps and
        /// skyboxTexture, so those must be loaded first. Projection is copied only once here, so a
        /// later change to fpsCam.ProjectionMatrix does not reach these effects unless they are set
        /// again.
        /// </summary>
        public void InitializeGraphics()
        {
            // Triangles wound counter-clockwise on screen are culled, so visible geometry must be
            // wound clockwise.
            GraphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            fpsCam.cameraPosition = new Vector3(400, 125, -550);

            water.Parameters["xBumpMap"].SetValue(waterBumps);
            water.Parameters["xProjection"].SetValue(fpsCam.ProjectionMatrix);
            water.Parameters["xBumpStrength"].SetValue(2f);
            water.Parameters["xCubeMap"].SetValue(skyboxTexture);
            water.Parameters["xTexStretch"].SetValue(1f);          
            
            lava.Parameters["xBumpMap"].SetValue(waterBumps);
            lava.Parameters["xProjection"].SetValue(fpsCam.ProjectionMatrix);
            lava.Parameters["xBumpStrength"].SetValue(2f);
            lava.Parameters["xCubeMap"].SetValue(skyboxTexture);
            lava.Parameters["xTexStretch"].SetValue(1f);

            sludge.Parameters["xBumpMap"].SetValue(waterBumps);
            sludge.Parameters["xProjection"].SetValue(fpsCam.ProjectionMatrix);
            // Sludge uses a bump strength of 1.5 against 2 for water and lava; every other
            // parameter is the same.
            sludge.Parameters["xBumpStrength"].SetValue(1.5f);
            sludge.Parameters["xCubeMap"].SetValue(skyboxTexture);
            sludge.Parameters["xTexStretch"].SetValue(1f);
        }
        #endregion

        #region Updating
        /// <summary>
        /// Meant to run once per update frame: vibeDuration counts frames, so a value of 30 keeps
        /// the motors running for 30 calls. vibeLeft and vibeRight are not cleared here, so a
        /// vibration that sets only one motor still drives the other at its last strength. For
        /// example, after a kill sets vibeRight to 1, an escape that sets only vibeLeft runs both
        /// motors.
        /// </summary>
        public void updateVibration()
        {
            if (player.vibeDuration > 0)
            {
                player.vibeDuration--;
                GamePad.SetVibration(ControllingPlayer, player.vibeLeft, player.vibeRight);
            }
            else
                GamePad.SetVibration(ControllingPlayer, 0f, 0f);
        }

        /// <summary>
        /// Creates one enemy of the given type at the first waypoint and appends it to
        /// myEnemyUnitList. The new unit is held in the shared enemyUnit field, which the
        /// uniqueness lambda reads while the number is being drawn.
        /// </summary>
        public void spawnEnemies(int type)
        {
            enemyUnit = new EnemyUnit();
            enemyUnit.type = type;
            // UnitNumber is random in 1..49999 and never 0, because towers use 0 to mean no
            // target. It is drawn again while a live unit holds it.
            do enemyUnit.UnitNumber = randomizer.Next(1, 50000);
            while (myEnemyUnitList.Exists(unit => unit.UnitNumber == enemyUnit.UnitNumber));

            // type is set before initializeEnemy runs, and position is assigned after it. Whatever
            // that call does to position is therefore replaced by the first waypoint.
            enemyUnit.initializeEnemy();
            enemyUnit.position = waypoint1.position;
            myEnemyUnitList.Add(enemyUnit);

        }
        /// <summary>
        /// Advances every enemy by one frame. It picks the current waypoint, handles escape past
        /// the last one, moves the unit normally or along a thump flight, and pays out when health
        /// is at or below zero. Units to remove go into myEnemyUnitDeleteList and are taken out
        /// only after the loop, because removing from myEnemyUnitList while enumerating it would
        /// throw InvalidOperationException.
        /// </summary>
        public void updateEnemy()
        {
            foreach (EnemyUnit thisUnit in myEnemyUnitList)
            {

                // Waypoints 1 to 8 are mapped one by one; a currentWaypoint outside that range
                // leaves thisWaypoint at its previous value.
                if (thisUnit.currentWaypoint == 1) thisUnit.thisWaypoint = waypoint1.position;
                if (thisUnit.currentWaypoint == 2) thisUnit.thisWaypoint = waypoint2.position;
                if (thisUnit.currentWaypoint == 3) thisUnit.thisWaypoint = waypoint3.position;
                if (thisUnit.currentWaypoint == 4) thisUnit.thisWaypoint = waypoint4.position;
                if (thisUnit.currentWaypoint == 5) thisUnit.thisWaypoint = waypoint5.position;
                if (thisUnit.currentWaypoint == 6) thisUnit.thisWaypoint = waypoint6.position;
                if (thisUnit.currentWaypoint == 7) thisUnit.thisWaypoint = waypoint7.position;
                if (thisUnit.currentWaypoint == 8) thisUnit.thisWaypoint = waypoint8.position;

                // The arrival radius is 2 units. From the next frame on, the unit steers toward
                // the following waypoint.
                if (Vector3.Distance(thisUnit.position, thisUnit.thisWaypoint) < 2)
                {
                    thisUnit.currentWaypoint++;
                    // Passing maxWaypoints means the unit escaped. The player loses health by
                    // type: 10, 20, 10, 25, 35 or 40 for types 1 to 6, and other types cost
                    // nothing. Towers aimed at the unit are released, the left motor rumbles for
                    // 30 frames and spawnedModels drops by one. The unit still moves for the rest
                    // of this frame.
                    if (thisUnit.currentWaypoint > maxWaypoints)
                    {
                        if (thisUnit.type == 1) player.health += -10;
                        if (thisUnit.type == 2) player.health += -20;
                        if (thisUnit.type == 3) player.health += -10;
                        if (thisUnit.type == 4) player.health += -25;
                        if (thisUnit.type == 5) player.health += -35;
                        if (thisUnit.type == 6) player.health += -40;

                        foreach (Tower thisTower in myTowerList)
                            if (thisUnit.UnitNumber == thisTower.TargetNumber)
                                thisTower.TargetNumber = 0;

                        player.vibeDuration = 30;
                        player.vibeLeft = .5f;
                        spawnedModels += -1;
                        myEnemyUnitDeleteList.Add(thisUnit);
                    }
                }

                // In normal movement the unit turns a tenth of the way toward its waypoint each
                // frame and then steps along its own heading, so it curves onto the path.
                if (!thisUnit.isThumped)
                {

                    // Rotation based on position
                    Vector3 moveVector = thisUnit.position - thisUnit.thisWaypoint;
                    // moveVector points from the waypoint to the unit, and stepping by minus the
                    // sine and cosine of this angle heads back toward the waypoint. A rotationY of
                    // 0 therefore means travelling toward negative Z.
                    float angle = (float)Math.Atan2(moveVector.X, moveVector.Z);

                    // WrapAngle keeps the difference within -pi to pi so the unit turns the short
                    // way. For example, a heading of 0 and a target angle of 3pi/2 give a wrapped
                    // difference of -pi/2, so the unit turns about -0.157 radians this frame.
                    float accel = MathHelper.WrapAngle(angle - thisUnit.rotationY) * .1f;
                    thisUnit.rotationY += accel;

                    thisUnit.wheelRotation += -.1f;

                    // The step uses rotationY and not the target angle, so a unit that is still
                    // turning moves partly sideways to its waypoint.
                    thisUnit.position.Z += -(float)Math.Cos(thisUnit.rotationY) * thisUnit.speed;
                    thisUnit.position.X += -(float)Math.Sin(thisUnit.rotationY) * thisUnit.speed;
                }
                // If Slammed
                else
                {
                    // Thumped units ignore waypoints and slide away from the thumper along
                    // thumperRotation, at thumpPower units per frame. No code here clears
                    // isThumped, so the flight lasts until the unit is removed.
                    thisUnit.position.Z += -(float)Math.Cos(thisUnit.thumperRotation) * thisUnit.thumpPower;
                    thisUnit.position.X += -(float)Math.Sin(thisUnit.thumperRotation) * thisUnit.thumpPower;
                    // thumpPower loses 0.0075 per frame while it is positive and is left alone
                    // once it reaches zero or below. Starting from 2.5, it takes about 334 frames
                    // to run out.
                    if (thisUnit.thumpPower > 0)
                        thisUnit.thumpPower += -.0075f;

                    thisUnit.rotationX += thisUnit.thumpXrot;
                    thisUnit.rotationY += thisUnit.thumpYrot;
                    thisUnit.rotationZ += thisUnit.thumpZrot;

                    // Height follows an arc: starting at 0.8 and losing 0.025 per frame, the unit
                    // rises for 32 frames, about 13.2 units, and then keeps falling faster.
                    thisUnit.position.Y += thisUnit.thumpUpSpeed;
                    thisUnit.thumpUpSpeed += -.025f;

                    // After 500 frames of flight the unit is queued for removal with no credits.
                    // The Contains check stops it from being queued twice if it also escaped this
                    // frame.
                    thisUnit.thumpDistance++;
                    if (thisUnit.thumpDistance > 500 && !myEnemyUnitDeleteList.Contains(thisUnit))
                    {
                        myEnemyUnitDeleteList.Add(thisUnit);
                    }
                }

                // This is checked after movement; a unit that escaped or ended its thump flight
                // this frame is already queued, so it is neither paid for nor queued again.
                if (thisUnit.health <= 0 && !myEnemyUnitDeleteList.Contains(thisUnit))
                {
                    // Towers locked on this unit are released so they can pick a new target.
                    foreach (Tower thisTower in myTowerList)
                        if (thisUnit.UnitNumber == thisTower.TargetNumber)
                        {
                            thisTower.TargetNumber = 0;
                        }

                    // The bounty by type is 20, 25, 35, 50, 65 or 75 credits for types 1 to 6;
                    // other types pay nothing.
                    if (thisUnit.type == 1) player.credits += 20;
                    if (thisUnit.type == 2) player.credits += 25;
                    if (thisUnit.type == 3) player.credits += 35;
                    if (thisUnit.type == 4) player.credits += 50;
                    if (thisUnit.type == 5) player.credits += 65;
                    if (thisUnit.type == 6) player.credits += 75;

                    // A kill rumbles the right motor at full strength for 7 frames.
                    player.vibeDuration = 7;
                    player.vibeRight = 1;

                    // Explosion sound
                    float distance = Vector3.Distance(thisUnit.position, cursorPos);
                    // The sound is placed relative to cursorPos. Volume falls linearly from 0.4 at
                    // distance 0 to 0 at 500, and pan grows with distance: at 250 units the volume
                    // is 0.2 and the pan 0.5. The side comes from comparing Z alone, with a larger
                    // unit Z giving a negative pan. When both Z values are equal, neither branch
                    // plays.
                    if (distance < 500)
                    {
                        volumeCalculated = (500 - distance) / 250 / 5;
                        panCalculated = distance / 250 / 2;
                        if(thisUnit.position.Z > cursorPos.Z)
                            FXexplosion.Play(volumeCalculated, 0, -panCalculated);
                        if (thisUnit.position.Z < cursorPos.Z)
                            FXexplosion.Play(volumeCalculated, 0, panCalculated);
                    }

                    // Screen Shake
                    if (Vector3.Distance(thisUnit.position, cursorPos) < 60)
                    {
                        // A kill within 60 units of the cursor starts a 10-frame screen shake.
                        screenShake.duration = 10;
                        screenShake.strength = 1;
                        screenShake.isActive = true;
                    }
                    // The explosion and the delete-list entry are made only here, after the
                    // payouts, and the Contains guard above keeps a unit from being paid twice.
                    createExplosion(thisUnit.position, thisUnit.type);
                    myEnemyUnitDeleteList.Add(thisUnit);
                }

            }

            // Every removed unit adds to enemiesDestroyed, including units that escaped or ended a
            // thump flight, not just kills.
            foreach (EnemyUnit thisUnit in myEnemyUnitDeleteList)
            {
                player.enemiesDestroyed++;
                myEnemyUnitList.Remove(thisUnit);
            }
            // Clearing empties the list for the next frame, so no unit is removed twice.
            myEnemyUnitDeleteList.Clear();
        }
        /// <summary>
        /// Runs one frame for every tower. buildStage works as a small state machine: 1 rises to
        /// buildHeight, 2 is built and active, 3 sinks to unbuiltHeight, and 0 is sunk and ready to
        /// upgrade. While built, a tower animates when idle, and the firing towers lock onto an
        /// enemy by UnitNumber and spawn bullets once fireTimer reaches fireRate.
        /// </summary>
        public void updateTowers()
        {
            foreach (Tower thisTower in myTowerList)
            {

                // The upgrade checks come before the stage blocks, so a tower switched to 3 starts
                // sinking, and one switched to 1 starts rising, in this same frame. Stage 0 is set
                // at the end of the sinking block, so the level rise follows on the next frame.
                if (thisTower.isUpgrading && thisTower.buildStage == 2)
                {
                    thisTower.buildStage = 3;
                }
                if (thisTower.isUpgrading && thisTower.buildStage == 0)
                {
                    thisTower.isUpgrading = false;
                    thisTower.buildStage = 1;
                    thisTower.level++;
                    // level is raised before initializeTower runs, so that call sees the new
                    // level.
                    thisTower.initializeTower();
                }

                // Rise out of the ground if it is new
                if (thisTower.buildStage == 1)
                {
                    // Y can overshoot buildHeight by up to one buildSpeed step. With buildHeight
                    // 10 and buildSpeed 3 from 0 it goes 3, 6, 9, 12, and the tower turns active
                    // at 12. The stage-2 block comes after this one, so the tower already acts in
                    // that frame.
                    if (thisTower.position.Y < thisTower.buildHeight)
                        thisTower.position.Y += thisTower.buildSpeed;

                    if (thisTower.position.Y >= thisTower.buildHeight)
                        thisTower.buildStage = 2;
                }

                // Sink into the ground if it is upgrading
                if (thisTower.buildStage == 3)
                {
                    // Sinking uses the same step and can likewise pass unbuiltHeight by up to one
                    // step before stage 0 is set.
                    if (thisTower.position.Y >= thisTower.unbuiltHeight)
                        thisTower.position.Y -= thisTower.buildSpeed;

                    if (thisTower.position.Y <= thisTower.unbuiltHeight)
                        thisTower.buildStage = 0;
                }

                // Do everything else if it is already built
                if (thisTower.buildStage == 2)
                {
                    // If isn't attacking, keep turning turrets
                    if (!thisTower.isAttacking)
                    {
                        if (thisTower.type == 1)
                        {
                            thisTower.gunRotationY += 0.025f;
                        }
                        if (thisTower.type == 2)
                        {
                            thisTower.gunRotationY += 0.1f;
                            // The laser head pitches 0.02 radians per frame between about -0.2 and
                            // 0.2. laserRotXdirection 1 increases gunRotationX and 2 decreases it;
                            // any other value leaves the pitch unchanged.
                            if (thisTower.laserRotXdirection == 1)
                                thisTower.gunRotationX += 0.02f;
                            if (thisTower.laserRotXdirection == 2)
                                thisTower.gunRotationX -= 0.02f;
                            if (thisTower.laserRotXdirection == 1 && thisTower.gunRotationX > 0.2)
                                thisTower.laserRotXdirection = 2;
                            if (thisTower.laserRotXdirection == 2 && thisTower.gunRotationX < -0.2)
                                thisTower.laserRotXdirection = 1;
                        }
                        if (thisTower.type == 3)
                        {
                            // Rotate thingy
                            thisTower.stasisRotation1 += 0.05f;
                            thisTower.stasisRotation2 += -0.03f;
                            thisTower.stasisRotation3 += 0.025f;

                            // Levels 1 to 3 give a slowing radius of 35, 45 or 55; any other level
                            // keeps the previous stasisRange.
                            if (thisTower.level == 1) thisTower.stasisRange = 35;
                            if (thisTower.level == 2) thisTower.stasisRange = 45;
                            if (thisTower.level == 3) thisTower.stasisRange = 55;


                            // Type 3 towers never set isAttacking, so after their first built
                            // frame this pass runs every frame. Each enemy except type 3 counts
                            // stasisTimer up and returns to normalSpeed once the timer reaches
                            // stasisThreshold. Being in range resets the timer and applies
                            // stasisSpeed. The restore comes first, so an enemy in range ends the
                            // frame slowed. With several stasis towers the timer advances once per
                            // tower per frame, so slowed units recover sooner.
                            foreach (EnemyUnit thisEnemyUnit in myEnemyUnitList)
                                if (thisEnemyUnit.type != 3)
                                {
                                    thisEnemyUnit.stasisTimer++;
                                    if (thisEnemyUnit.stasisTimer >= thisEnemyUnit.stasisThreshold)
                                    {
                                        thisEnemyUnit.speed = thisEnemyUnit.normalSpeed;
                                    }

                                    if (Vector3.Distance(thisEnemyUnit.position, thisTower.position) < thisTower.stasisRange)
                                    {
                                        thisEnemyUnit.speed = thisEnemyUnit.stasisSpeed;
                                        thisEnemyUnit.stasisTimer = 0;
                                    }
                                }

                        }
                        if (thisTower.type == 4)
                        {
                            thisTower.gunRotationY += -0.015f;
                        }
                        if (thisTower.type == 5)
                        {
                            // Thumpers never set isAttacking, so this cycle runs every built
                            // frame. In direction 1 thumperOffset rises 0.005 per frame until it
                            // passes 4.5, about 900 frames. In direction 2 it falls 0.1 every
                            // thumperThreshold frames, roughly 45 steps, and the slam fires when
                            // it reaches 0 or below.
                            if (thisTower.thumperDirection == 1)
                                thisTower.thumperOffset += .005f;
                            if (thisTower.thumperDirection == 1 && thisTower.thumperOffset > 4.5)
                                thisTower.thumperDirection = 2;

                            if (thisTower.thumperDirection == 2)
                            {
                                thisTower.thumperTimer++;
                                if (thisTower.thumperTimer >= thisTower.thumperThreshold)
                                {
                                    thisTower.thumperTimer = 0;
                                    if(thisTower.thumperOffset > 0)
                                        thisTower.thumperOffset += -.1f;
                                }
                                if (thisTower.thumperOffset <= 0 && thisTower.thumperDirection == 2)
                                {
                                    // Switching back to direction 1 first makes the slam run once
                                    // per cycle.
                                    thisTower.thumperDirection = 1;

                                    // effects
                                    float distance = Vector3.Distance(thisTower.position, cursorPos);
                                    if (distance < 500)
                                    {
                                        volumeCalculated = (500 - distance) / 250 / 2;
                                        panCalculated = distance / 250 / 2;
                                        if (thisTower.position.Z > cursorPos.Z)
                                            FXthumper.Play(volumeCalculated, 0, -panCalculated);
                                        if (thisTower.position.Z < cursorPos.Z)
                                            FXthumper.Play(volumeCalculated, 0, panCalculated);
                                    }

                                    // Screen Shake
                                    screenShake.duration = 5;
                                    screenShake.strength = 1;
                                    screenShake.isActive = true;

                                    // Damage nearby enemies
                                    foreach (EnemyUnit thisEnemyUnit in myEnemyUnitList)
                                        if (thisEnemyUnit.type != 3 && thisEnemyUnit.type != 5 && 
                                            thisEnemyUnit.type != 6)
                                        {
                                            distance = Vector3.Distance(thisEnemyUnit.position, thisTower.position);
                                            // Units within thumperRange that are not types 3, 5 or
                                            // 6 are knocked. thumperRotation points from the unit
                                            // toward the tower, and the flight code in updateEnemy
                                            // moves against it, so the unit is pushed away.
                                            // thumpPower is 25 divided by distance: 2.5 units per
                                            // frame at distance 10 and 1 at distance 25, so nearer
                                            // units fly faster.
                                            if (distance < tower.thumperRange)
                                            {
                                                Vector3 moveVector = thisTower.position - thisEnemyUnit.position;
                                                thisEnemyUnit.thumperRotation = (float)Math.Atan2(moveVector.X, moveVector.Z);
                                                thisEnemyUnit.isThumped = true;
                                                thisEnemyUnit.thumpPower = 50 / distance * .5f;

                                                // Random.Next excludes its upper bound, so each spin
                                                // rate lies between -0.05 and 0.04 radians per
                                                // frame.
                                                thisEnemyUnit.thumpXrot = randomizer.Next(-5, 5) / 100f;
                                                thisEnemyUnit.thumpYrot = randomizer.Next(-5, 5) / 100f;
                                                thisEnemyUnit.thumpZrot = randomizer.Next(-5, 5) / 100f;
                                                thisEnemyUnit.thumpUpSpeed = 0.8f;
                                            }
                                        }
                                }
                            }
                        }
                        if (thisTower.type == 6)
                        {
                            thisTower.gunRotationY += 0.035f;
                        }
                        if (thisTower.type == 7)
                        {
                            thisTower.gunRotationY += 0.008f;
                        }
                    }

                    // isAttacking is reset here and set again only by the targeting code below. It
                    // therefore reports whether the tower had its target in sight this frame.
                    thisTower.isAttacking = false;
                    // If Tower uses Lock-ON
                    if (thisTower.type == 2 || thisTower.type == 4 || thisTower.type == 7)
                    {
                        // fireTimer counts frames since the last shot and keeps counting while
                        // there is no target, so the first shot at a new target can come at once.
                        thisTower.fireTimer++;
                        foreach (EnemyUnit thisEnemy in myEnemyUnitList)
                            if (thisEnemy.type != 3)
                            {
                                if (thisTower.TargetNumber == 0)
                                {
                                    if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                    {
                                        thisTower.TargetNumber = thisEnemy.UnitNumber;
                                    }

                                }

                                if (thisTower.TargetNumber == thisEnemy.UnitNumber)
                                {
                                    if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                    {
                                        thisTower.isAttacking = true;
                                        // Rotation based on position
                                        Vector3 moveVector = thisEnemy.position - thisTower.position;
                                        float angle = (float)Math.Atan2(moveVector.X, moveVector.Z);
                                        // The turret turns by the wrapped angle difference times
                                        // turnRate, which closes a fraction of the remaining angle
                                        // each frame.
                                        float accel = MathHelper.WrapAngle(angle - thisTower.gunRotationY) * thisTower.turnRate;
                                        thisTower.gunRotationY += accel;
                                    }
                                    else
                                        thisTower.TargetNumber = 0;

                                    // Firing needs the enemy 10 units inside sightRange. With
                                    // sightRange 60, for example, the tower starts turning at 60
                                    // but fires only under 50.
                                    if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange - 10)
                                    {
                                        if (thisTower.fireTimer >= thisTower.fireRate)
                                        {
                                            thisTower.fireTimer = 0;

                                            if (thisTower.type == 2)
                                            {
                                                // effects
                                                float distance = Vector3.Distance(thisTower.position, cursorPos);
                                                if (distance < 500)
                                                {
                                                    // Weapon sounds take their volume from the tower's
                                                    // distance to cursorPos, 0.5 at distance 0, but the
                                                    // pan side from the enemy's Z.
                                                    volumeCalculated = (500 - distance) / 250 / 2 / 2;
                                                    panCalculated = distance / 250 / 2;
                                                    if (thisEnemy.position.Z > cursorPos.Z)
                                                        FXlaser.Play(volumeCalculated, 0, -panCalculated);
                                                    if (thisEnemy.position.Z < cursorPos.Z)
                                                        FXlaser.Play(volumeCalculated, 0, panCalculated);
                                                }

                                                // bullet is a shared field that is simply rebound,
                                                // and each new Bullet is kept by myBulletList.
                                                // Bullets start at the tower's position and take its
                                                // current gun heading.
                                                bullet = new Bullet();
                                                bullet.speed = 3;
                                                bullet.type = thisTower.type;
                                                bullet.level = thisTower.level;
                                                bullet.position.X = thisTower.position.X;
                                                bullet.position.Y = thisTower.position.Y;
                                                bullet.position.Z = thisTower.position.Z;
                                                bullet.rotY = thisTower.gunRotationY;
                                                myBulletList.Add(bullet);
                                            }
                                            if (thisTower.type == 7)
                                            {
                                                // effects
                                                float distance = Vector3.Distance(thisTower.position, cursorPos);
                                                if (distance < 500)
                                                {
                                                    volumeCalculated = (500 - distance) / 250 / 2 / 2;
                                                    panCalculated = distance / 250 / 2;
                                                    if (thisEnemy.position.Z > cursorPos.Z)
                                                        FXphaser.Play(volumeCalculated, 0, -panCalculated);
                                                    if (thisEnemy.position.Z < cursorPos.Z)
                                                        FXphaser.Play(volumeCalculated, 0, panCalculated);
                                                }

                                                bullet = new Bullet();
                                                // Type 7 shots travel at 9 units, three times the
                                                // laser's speed of 3.
                                                bullet.speed = 9;
                                                bullet.type = thisTower.type;
                                                bullet.level = thisTower.level;
                                                bullet.position.X = thisTower.position.X;
                                                bullet.position.Y = thisTower.position.Y;
                                                bullet.position.Z = thisTower.position.Z;
                                                bullet.rotY = thisTower.gunRotationY;
                                                myBulletList.Add(bullet);
                                            }
                                            if (thisTower.type == 4)
                                            {
                                                // effects
                                                float distance = Vector3.Distance(thisTower.position, cursorPos);
                                                if (distance < 500)
                                                {
                                                    volumeCalculated = (500 - distance) / 250 / 2 / 2;
                                                    panCalculated = distance / 250 / 2;
                                                    if (thisEnemy.position.Z > cursorPos.Z)
                                                        FXshotgun.Play(volumeCalculated, 0, -panCalculated);
                                                    if (thisEnemy.position.Z < cursorPos.Z)
                                                        FXshotgun.Play(volumeCalculated, 0, panCalculated);
                                                }

                                                // Type 4 fires 20 pellets at once. Random.Next
                                                // excludes its upper bound, so speeds run from 3.0
                                                // to 3.8, yaw offsets from -0.24 to 0.22 radians and
                                                // rotZ from -0.1 to 0.18. The pellets start one unit
                                                // above the tower and spread around the gun heading.
                                                for (int i = 0; i < 20; i++)
                                                {
                                                    bullet = new Bullet();
                                                    bullet.speed = randomizer.Next(15, 20) / 5f;
                                                    bullet.type = thisTower.type;
                                                    bullet.level = thisTower.level;
                                                    bullet.position.X = thisTower.position.X;
                                                    bullet.position.Y = thisTower.position.Y + 1;
                                                    bullet.position.Z = thisTower.position.Z;
                                                    float offset = randomizer.Next(-12, 12) / 50f;
                                                    float offsetY = randomizer.Next(-5, 10) / 50f;
                                                    bullet.rotY = thisTower.gunRotationY + offset;
                                                    bullet.rotZ = 0 + offsetY;
                                                    myBulletList.Add(bullet);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                    }
                    // If Tower uses Not Lock-ON
                    if (thisTower.type == 1)
                    {
                        thisTower.fireTimer++;
                        foreach (EnemyUnit thisEnemy in myEnemyUnitList)
                        {
                            if (thisTower.TargetNumber == 0)
                            {
                                if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                {
                                    thisTower.TargetNumber = thisEnemy.UnitNumber;
                                }

                            }

                            if (thisTower.TargetNumber == thisEnemy.UnitNumber)
                            {
                                if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                {
                                    thisTower.isAttacking = true;
                                    // Rotation based on position
                                    Vector3 moveVector = thisEnemy.position - thisTower.position;
                                    float angle = (float)Math.Atan2(moveVector.X, moveVector.Z);
                                    float accel = MathHelper.WrapAngle(angle - thisTower.gunRotationY) * thisTower.turnRate;
                                    thisTower.gunRotationY += accel;
                                    
                                }
                                else if (Vector3.Distance(thisTower.position, thisEnemy.position) >= thisTower.sightRange)
                                    thisTower.TargetNumber = 0;

                                if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange - 10)
                                {
                                    if (thisTower.fireTimer >= thisTower.fireRate)
                                    {
                                        thisTower.fireTimer = 0;

                                        if (thisTower.type == 1)
                                        {
                                            // effects
                                            float distance = Vector3.Distance(thisTower.position, cursorPos);
                                            if (distance < 500)
                                            {
                                                // Machine-gun volume is (500 - distance) / 1000,
                                                // which is 0.5 at distance 0, the same curve as the
                                                // other weapons.
                                                volumeCalculated = (500 - distance) / 250 / 4;
                                                panCalculated = distance / 250 / 2;
                                                if (thisEnemy.position.Z > cursorPos.Z)
                                                    FXmachineGun.Play(volumeCalculated, 0, -panCalculated);
                                                if (thisEnemy.position.Z < cursorPos.Z)
                                                    FXmachineGun.Play(volumeCalculated, 0, panCalculated);
                                            }

                                            bullet = new Bullet();
                                            bullet.speed = 3.5f;
                                            bullet.type = thisTower.type;
                                            bullet.level = thisTower.level;
                                            bullet.position.X = thisTower.position.X;
                                            bullet.position.Y = thisTower.position.Y;
                                            bullet.position.Z = thisTower.position.Z;
                                            bullet.rotY = thisTower.gunRotationY;
                                            myBulletList.Add(bullet);
                                        }

                                    }
                                }
                            }

                        }
                    }
                    // if its anti-air
                    if (thisTower.type == 6)
                    {
                        thisTower.fireTimer++;
                        foreach (EnemyUnit thisEnemy in myEnemyUnitList)
                            if (thisEnemy.type == 3 || thisEnemy.type == 5 || thisEnemy.type == 6)
                            {
                                if (thisTower.TargetNumber == 0)
                                {
                                    if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                    {
                                        thisTower.TargetNumber = thisEnemy.UnitNumber;
                                    }

                                }
                                if (thisEnemy.type == 3 || thisEnemy.type == 5 || thisEnemy.type == 6)
                                {
                                    if (thisTower.TargetNumber == thisEnemy.UnitNumber)
                                    {
                                        if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange)
                                        {
                                            thisTower.isAttacking = true;
                                            // Rotation based on position
                                            Vector3 moveVector = thisEnemy.position - thisTower.position;
                                            float angle = (float)Math.Atan2(moveVector.X, moveVector.Z);
                                            float accel = MathHelper.WrapAngle(angle - thisTower.gunRotationY) * thisTower.turnRate;
                                            thisTower.gunRotationY += accel;
                                        }
                                        else if (Vector3.Distance(thisTower.position, thisEnemy.position) >= thisTower.sightRange)
                                        {
                                            thisTower.TargetNumber = 0;
                                            // Unlike the other groups, losing the target here also
                                            // clears isAttacking at once.
                                            thisTower.isAttacking = false;
                                        }
                                        if (Vector3.Distance(thisTower.position, thisEnemy.position) < thisTower.sightRange - 10)
                                        {
                                            if (thisTower.fireTimer >= thisTower.fireRate)
                                            {
                                                thisTower.fireTimer = 0;

                                                if (thisTower.type == 6)
                                                {
                                                    // effects
                                                    float distance = Vector3.Distance(thisTower.position, cursorPos);
                                                    if (distance < 500)
                                                    {
                                                        volumeCalculated = (500 - distance) / 250 / 2 / 2;
                                                        panCalculated = distance / 250 / 2;
                                                        if (thisEnemy.position.Z > cursorPos.Z)
                                                            FXmissile.Play(volumeCalculated, 0, -panCalculated);
                                                        if (thisEnemy.position.Z < cursorPos.Z)
                                                            FXmissile.Play(volumeCalculated, 0, panCalculated);
                                                    }

                                                    bullet = new Bullet();
                                                    bullet.speed = 4f;
                                                    bullet.type = thisTower.type;
                                                    bullet.level = thisTower.level;
                                                    // Missiles are drawn at scale 6 and fly at 4 units
                                                    // per frame.
                                                    bullet.scale = 6;
                                                    bullet.position.X = thisTower.position.X;
                                                    bullet.position.Y = thisTower.position.Y;
                                                    bullet.position.Z = thisTower.position.Z;
                                                    bullet.rotY = thisTower.gunRotationY;
                                                    myBulletList.Add(bullet);
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                    }
                }
            }
            // Towers queued in myTowerDeleteList are removed after the loop, because removing from
            // myTowerList while enumerating it would throw. Clearing the list afterwards prevents
            // repeat removals next frame.
            foreach (Tower thisTower in myTowerDeleteList)
            {
                myTowerList.Remove(thisTower);
            }
            myTowerDeleteList.Clear();
        }
        #endregion

    }
}
