/*
 * Steps projectiles, explosion particles and camera shake forward by one frame, with each update
 * method meant to be called once per frame. updateBullets moves each projectile on the ground
 * plane along its heading, damages enemies inside a hit radius (shield first, then health), and
 * queues spent projectiles. createExplosion fills myExplodeList with particles, and
 * updateExplosions moves, spins, slows and expires them. Both update methods collect removals in a
 * delete list and remove them only after the loop, because removing from a List inside its own
 * foreach throws. updateScreenShake removes last frame's camera offset before applying a new one,
 * so fpsCam.cameraPosition ends the shake back where it started.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Defense
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Projectile types other than 1, 2, 4, 6 and 7 pass through untouched and are never
        /// queued, so they stay in myBulletList. Levels other than 1 to 3 move and get removed on a
        /// hit but deal no damage.
        /// </summary>
        public void updateBullets()
        {
            foreach (Bullet tempBullet in myBulletList)
            {
                if (tempBullet.type == 1) //bazooka rocket
                {
                    // The heading is read in the X/Z plane: rotY 0 moves along +Z, and rotY π/2
                    // moves along +X. With speed 2 and rotY 0, Z grows by 2 and X stays put.
                    tempBullet.position.Z += (float)Math.Cos(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.position.X += (float)Math.Sin(tempBullet.rotY) * tempBullet.speed;
                    // distance counts update steps, not world units, so the ground covered before
                    // expiry is roughly speed times range.
                    tempBullet.distance++;
                    if (tempBullet.distance > tempBullet.range)
                        myBulletDeleteList.Add(tempBullet);

                    foreach (EnemyUnit tempUnit in myEnemyUnitList)
                    {
                        // The inner loop has no break, so one rocket damages every enemy within 3
                        // units in the frame it connects. A rocket already queued for range this
                        // frame can still hit.
                        if (Vector3.Distance(tempBullet.position, tempUnit.position) < 3f)
                        {
                            // reduce shield
                            if (tempUnit.shield > 0)
                            {
                                // A shield is only reduced while it is above zero. It can end
                                // negative, for example 5 minus 10 gives -5.
                                if (tempBullet.level == 1)
                                    tempUnit.shield -= 10;
                                if (tempBullet.level == 2)
                                    tempUnit.shield -= 12;
                                if (tempBullet.level == 3)
                                    tempUnit.shield -= 15;

                            }

                            // reduce health
                            if (tempUnit.shield <= 0)
                            {
                                // Shield is re-read after the reduction above, so the hit that
                                // breaks a shield also reaches health. Shield 5 and a level 1
                                // rocket gives shield -5, then health minus 8.
                                if (tempBullet.level == 1)
                                    tempUnit.health -= 8;
                                if (tempBullet.level == 2)
                                    tempUnit.health -= 10;
                                if (tempBullet.level == 3)
                                    tempUnit.health -= 13;
                            }


                            // A bullet can be queued twice, once for range and once for a hit, or
                            // once per enemy touched. The extra List.Remove calls later find
                            // nothing and return false.
                            myBulletDeleteList.Add(tempBullet);
                        }
                    }
                }


                // Same flight and expiry as the rocket but with a 4 unit radius. Shield damage is
                // small and health damage high. A level 2 bullet against shield 3 leaves shield at
                // -2 and takes 30 health.
                if (tempBullet.type == 2) //machine gun bullet
                {
                    tempBullet.position.Z += (float)Math.Cos(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.position.X += (float)Math.Sin(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.distance++;
                    if (tempBullet.distance > tempBullet.range)
                        myBulletDeleteList.Add(tempBullet);

                    foreach (EnemyUnit tempUnit in myEnemyUnitList)
                    {
                        if (Vector3.Distance(tempBullet.position, tempUnit.position) < 4f)
                        {
                            // reduce shield
                            if (tempUnit.shield > 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.shield -= 2;
                                if (tempBullet.level == 2)
                                    tempUnit.shield -= 5;
                                if (tempBullet.level == 3)
                                    tempUnit.shield -= 10;

                            }

                            // reduce health
                            if (tempUnit.shield <= 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.health -= 20;
                                if (tempBullet.level == 2)
                                    tempUnit.health -= 30;
                                if (tempBullet.level == 3)
                                    tempUnit.health -= 40;
                            }


                            myBulletDeleteList.Add(tempBullet);
                        }
                    }
                }


                if (tempBullet.type == 4) //flamethower fire
                {
                    tempBullet.position.Z += (float)Math.Cos(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.position.X += (float)Math.Sin(tempBullet.rotY) * tempBullet.speed;
                    // Fire shrinks and slows every frame. Starting at speed 3, it drops to 1 or
                    // below after about 25 frames, which is (3 - 1) / 0.08, unless range runs out
                    // first.
                    tempBullet.scale -= 0.02f;
                    tempBullet.speed -= 0.08f;
                    // This speed test and the range test below can both queue the same particle in
                    // one frame.
                    if (tempBullet.speed <= 1)
                        myBulletDeleteList.Add(tempBullet);
                    tempBullet.distance++;
                    if (tempBullet.distance > tempBullet.range)
                        myBulletDeleteList.Add(tempBullet);

                    foreach (EnemyUnit tempUnit in myEnemyUnitList)
                    {
                        // Damage is applied every frame the fire is within 4 units, until the hit
                        // queues it for removal at the end of this call.
                        if (Vector3.Distance(tempBullet.position, tempUnit.position) < 4f)
                        {
                            // reduce shield
                            if (tempUnit.shield > 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.shield -= 15;
                                if (tempBullet.level == 2)
                                    tempUnit.shield -= 20;
                                if (tempBullet.level == 3)
                                    tempUnit.shield -= 25;

                            }

                            // reduce health
                            if (tempUnit.shield <= 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.health -= 8;
                                if (tempBullet.level == 2)
                                    tempUnit.health -= 10;
                                if (tempBullet.level == 3)
                                    tempUnit.health -= 12;
                            }


                            myBulletDeleteList.Add(tempBullet);
                        }
                    }
                }


                // Grenades hit in a 5 unit radius. No explosion particles are spawned here; only
                // damage is applied.
                if (tempBullet.type == 6) // grenade
                {
                    tempBullet.position.Z += (float)Math.Cos(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.position.X += (float)Math.Sin(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.distance++;
                    if (tempBullet.distance > tempBullet.range)
                        myBulletDeleteList.Add(tempBullet);

                    foreach (EnemyUnit tempUnit in myEnemyUnitList)
                    {
                        if (Vector3.Distance(tempBullet.position, tempUnit.position) < 5f)
                        {
                            // reduce shield
                            if (tempUnit.shield > 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.shield -= 25;
                                if (tempBullet.level == 2)
                                    tempUnit.shield -= 35;
                                if (tempBullet.level == 3)
                                    tempUnit.shield -= 50;
                            }

                            // reduce health
                            if (tempUnit.shield <= 0)
                            {
                                if (tempBullet.level == 1)
                                    tempUnit.health -= 50;
                                if (tempBullet.level == 2)
                                    tempUnit.health -= 100;
                                if (tempBullet.level == 3)
                                    tempUnit.health -= 150;
                             }


                            myBulletDeleteList.Add(tempBullet);
                        }
                    }
                }
                // Missiles use the widest radius, 10 units. They skip the shield check entirely,
                // so health drops by the full amount and shield is left unchanged.
                if (tempBullet.type == 7) // missile
                {
                    tempBullet.position.Z += (float)Math.Cos(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.position.X += (float)Math.Sin(tempBullet.rotY) * tempBullet.speed;
                    tempBullet.distance++;
                    if (tempBullet.distance > tempBullet.range)
                        myBulletDeleteList.Add(tempBullet);

                    foreach (EnemyUnit tempUnit in myEnemyUnitList)
                    {
                        if (Vector3.Distance(tempBullet.position, tempUnit.position) < 10f)
                        {
                            // reduce health
                            if (tempBullet.level == 1)
                                tempUnit.health -= 75;
                            if (tempBullet.level == 2)
                                tempUnit.health -= 125;
                            if (tempBullet.level == 3)
                                tempUnit.health -= 175;

                            myBulletDeleteList.Add(tempBullet);
                        }
                    }
                }
            }

            // delete bullet
            foreach (Bullet tempBullet in myBulletDeleteList)
            {
                // Removal runs only after iteration over myBulletList has finished, since changing
                // the list during its foreach would throw InvalidOperationException.
                myBulletList.Remove(tempBullet);
            }
            // Clearing keeps queued bullets from being removed again on the next call and keeps
            // the list empty between frames.
            myBulletDeleteList.Clear();
        }
        /// <summary>
        /// Particle count depends on type: 30 of kind 1 and 3 of kind 3 always, plus 4 of kind 2
        /// for types 1 and 2, plus 3 of kind 4 for type 2. That gives 37 particles for type 1, 40
        /// for type 2 and 33 for anything else.
        /// </summary>
        public void createExplosion(Vector3 position, int type)
        {
            for (int i = 1; i <= 30; i++)
            {
                // explode is a shared field reused as scratch. Each pass creates a fresh Explode,
                // so list entries are distinct objects.
                explode = new Explode();
                explode.particleType = 1;
                // Vector3 is a struct, so each particle gets its own copy of position and can move
                // independently.
                explode.position = position;
                // Random.Next excludes its upper bound, so Next(-10, 10) gives -10 to 9. Divided
                // by 50 this is a spin from -0.2 to 0.18 per frame, biased slightly negative.
                explode.rotXspeed = randomizer.Next(-10, 10) / 50f;
                explode.rotYspeed = randomizer.Next(-10, 10) / 50f;
                explode.rotZspeed = randomizer.Next(-10, 10) / 50f;
                explode.speed.X = randomizer.Next(-10, 10) / 10f;
                // Kind 1 particles launch upward at 0 to 1.4, while the other kinds use Next(15,
                // 20) for 1.5 to 1.9, so the larger pieces fly higher.
                explode.speed.Y = randomizer.Next(0, 15) / 10f;
                explode.speed.Z = randomizer.Next(-10, 10)  / 10f;
                myExplodeList.Add(explode);
            }

            if (type == 1 || type == 2)
            {
                for (int i = 1; i <= 4; i++)
                {
                    explode = new Explode();
                    explode.particleType = 2;
                    explode.position = position;
                    explode.rotXspeed = randomizer.Next(-10, 10) / 50f;
                    explode.rotYspeed = randomizer.Next(-10, 10) / 50f;
                    explode.rotZspeed = randomizer.Next(-10, 10) / 50f;
                    explode.speed.X = randomizer.Next(-10, 10) / 10f;
                    explode.speed.Y = randomizer.Next(15, 20) / 10f;
                    explode.speed.Z = randomizer.Next(-10, 10) / 10f;
                    myExplodeList.Add(explode);
                }
            }
            if (type == 2)
            {
                for (int i = 1; i <= 3; i++)
                {
                    explode = new Explode();
                    explode.particleType = 4;
                    explode.position = position;
                    explode.rotXspeed = randomizer.Next(-10, 10) / 50f;
                    explode.rotYspeed = randomizer.Next(-10, 10) / 50f;
                    explode.rotZspeed = randomizer.Next(-10, 10) / 50f;
                    explode.speed.X = randomizer.Next(-10, 10) / 10f;
                    explode.speed.Y = randomizer.Next(15, 20) / 10f;
                    explode.speed.Z = randomizer.Next(-10, 10) / 10f;
                    myExplodeList.Add(explode);
                }
            }
            for (int i = 1; i <= 3; i++)
            {
                explode = new Explode();
                explode.particleType = 3;
                explode.position = position;
                explode.rotXspeed = randomizer.Next(-10, 10) / 50f;
                explode.rotYspeed = randomizer.Next(-10, 10) / 50f;
                explode.rotZspeed = randomizer.Next(-10, 10) / 50f;
                explode.speed.X = randomizer.Next(-10, 10) / 10f;
                explode.speed.Y = randomizer.Next(15, 20) / 10f;
                explode.speed.Z = randomizer.Next(-10, 10) / 10f;
                myExplodeList.Add(explode);
            }
        }
        /// <summary>
        /// range is not set in createExplosion, so a particle's lifetime comes from whatever value
        /// Explode starts with.
        /// </summary>
        public void updateExplosions()
        {
            foreach (Explode tempExplosion in myExplodeList)
            {
                tempExplosion.position.X += tempExplosion.speed.X;
                tempExplosion.position.Y += tempExplosion.speed.Y;
                tempExplosion.position.Z += tempExplosion.speed.Z;

                tempExplosion.rotX += tempExplosion.rotXspeed;
                tempExplosion.rotY += tempExplosion.rotYspeed;
                tempExplosion.rotZ += tempExplosion.rotZspeed;

                // Horizontal speed loses 0.01 per frame toward zero. A particle starting at 0.9 on
                // X slows to near zero after about 90 frames.
                if (tempExplosion.speed.X > 0)
                    tempExplosion.speed.X -= 0.01f;
                if (tempExplosion.speed.X < 0)
                    tempExplosion.speed.X += 0.01f;
                    
                if (tempExplosion.speed.Z > 0)
                    tempExplosion.speed.Z -= 0.01f;
                if (tempExplosion.speed.Z < 0)
                    tempExplosion.speed.Z += 0.01f;

                // Constant gravity of 0.015 per frame. A particle launched at 1.5 upward peaks
                // after 100 frames and then falls.
                tempExplosion.speed.Y -= 0.015f;

                tempExplosion.distance++;

                // Uses >=, so a particle is queued on the frame distance reaches range. Bullets
                // instead wait until they exceed it.
                if (tempExplosion.distance >= tempExplosion.range)
                    myExplodeDeleteList.Add(tempExplosion);
            }
            // Same deferred removal as the bullets, for the same reason.
            foreach (Explode tempExplosion in myExplodeDeleteList)
            {
                myExplodeList.Remove(tempExplosion);
            }
            myExplodeDeleteList.Clear();
        }
        /// <summary>
        /// Jitters the camera on the ground plane while duration lasts. screenShake.position holds
        /// the offset given to the camera; its Y is the offset on the camera's Z, not its height.
        /// </summary>
        public void updateScreenShake()
        {
            // Once duration reaches zero the shake is switched off, but the undo below still runs,
            // so the final offset is removed on this call.
            if (screenShake.duration <= 0)
                screenShake.isActive = false;
            // Last frame's offset is taken off first, so the jitter does not add up and the
            // camera is back on its own spot once the shake ends.
            fpsCam.cameraPosition.X -= screenShake.position.X;
            fpsCam.cameraPosition.Z -= screenShake.position.Y;
            screenShake.position = Vector2.Zero;
            // A shake with duration left but isActive false only undoes its offset and does not
            // jitter.
            if (screenShake.duration > 0 && screenShake.isActive == true)
            {
                screenShake.duration--;

                // Next(1, 3) returns 1 or 2, so each axis goes positive or negative with equal
                // odds.
                int directionX = randomizer.Next(1, 3);
                int directionY = randomizer.Next(1, 3);
                // The magnitude is 1 to strength - 1; with strength 4 each axis moves 1 to 3
                // units. Next throws ArgumentOutOfRangeException if strength is below 1.
                int distanceX = randomizer.Next(1, screenShake.strength);
                int distanceY = randomizer.Next(1, screenShake.strength);
                if (directionX == 1)
                {
                    // Adding to position works here because it was zeroed above, so the offset
                    // never builds up across frames.
                    screenShake.position.X += distanceX;
                }
                if (directionX == 2)
                {
                    screenShake.position.X -= distanceX;
                }
                    
                if (directionY == 1)
                {
                    screenShake.position.Y += distanceY;
                }

                if (directionY == 2)
                {
                    screenShake.position.Y -= distanceY;
                }

                // The camera gets exactly this frame's offset, which is what the next call
                // subtracts before picking a new one.
                fpsCam.cameraPosition.X += screenShake.position.X;
                fpsCam.cameraPosition.Z += screenShake.position.Y;
            }
        }
    }
}
