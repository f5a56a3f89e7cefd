/*
 * Per-tower state: placement and rotations for the base and the gun, firing stats, build progress,
 * and the animation values for the laser, thumper and stasis effects. initializeTower reads type
 * and level, so both must be set before it is called. For each type it sets cost, and for types 1,
 * 2, 4, 6 and 7 it also sets fireRate and sightRange for levels 1 to 3 and resets fireTimer. The
 * data fields are declared after the method, which C# allows.
 */
using Microsoft.Xna.Framework; 

namespace Defense 

{ 
    public class Tower 
    { 
        public Vector3 position; 
        public float rotationX = 0f; 
        public float rotationY = 0f;
        public float rotationZ = 0f;

        public float gunRotationX = 0f;
        public float gunRotationY = 0f;
        public float gunRotationZ = 0f;

        public float scale = 2f;

        /// <summary>
        /// Within a type, a higher level lowers fireRate and raises sightRange. For type 1, level 1
        /// gives 15 and 60, and level 3 gives 10 and 100. A level outside 1 to 3 still sets cost,
        /// but leaves fireRate at 25, sightRange at 50 and fireTimer unchanged. A type outside 1 to
        /// 7 changes nothing, so cost stays 0.
        /// </summary>
        public void initializeTower()
        {
            if(type==1)
            {
                cost = 100;

                if(level == 1)
                {
                    fireTimer = 0;
                    fireRate = 15;
                    sightRange = 60;
                }
                if(level == 2)
                {
                    fireTimer = 0;
                    fireRate = 12;
                    sightRange = 75;
                }
                if(level == 3)
                {
                    fireTimer = 0;
                    fireRate = 10;
                    sightRange = 100;
                }
            }
            if(type==2)
            {
                cost = 200;
                // Type 2 is the only branch that sets turnRate. Every other type keeps the default
                // of 0.1.
                turnRate = 0.5f;

                if(level == 1)
                {
                    fireTimer = 0;
                    fireRate = 40;
                    sightRange = 40;
                }
                if(level == 2)
                {
                    fireTimer = 0;
                    fireRate = 30;
                    sightRange = 50;
                }
                if(level == 3)
                {
                    fireTimer = 0;
                    fireRate = 20;
                    sightRange = 60;
                }
            }
            // Types 3 and 5 set only cost. Their fire stats stay at the field defaults whatever
            // the level.
            if(type==3)
            {
                cost = 500;
            }
            if(type==4)
            {
                cost = 250;

                if(level == 1)
                {
                    fireTimer = 0;
                    fireRate = 150;
                    sightRange = 35;
                }
                if(level == 2)
                {
                    fireTimer = 0;
                    fireRate = 125;
                    sightRange = 40;
                }
                if(level == 3)
                {
                    fireTimer = 0;
                    fireRate = 100;
                    sightRange = 45;
                }
            }
            if(type==5)
            {
                cost = 2000;
            }
            if(type==6)
            {
                cost = 750;

                if(level == 1)
                {
                    fireTimer = 0;
                    fireRate = 125;
                    sightRange = 100;
                }
                if(level == 2)
                {
                    fireTimer = 0;
                    fireRate = 100;
                    sightRange = 125;
                }
                if(level == 3)
                {
                    fireTimer = 0;
                    fireRate = 75;
                    sightRange = 150;
                }
            }
            if(type==7)
            {
                cost = 5000;

                if(level == 1)
                {
                    fireTimer = 0;
                    fireRate = 400;
                    sightRange = 75;
                }
                if(level == 2)
                {
                    fireTimer = 0;
                    fireRate = 350;
                    sightRange = 100;
                }
                if(level == 3)
                {
                    fireTimer = 0;
                    fireRate = 300;
                    sightRange = 125;
                }
            }
        }
        public int TargetNumber = 0; 
        public int fireRate = 25;
        /// <summary>
        /// Set back to 0 on every initializeTower call for a type that has level stats, so
        /// re-initializing after a level change restarts it.
        /// </summary>
        public int fireTimer = 0;
        /// <summary>
        /// Not assigned anywhere in initializeTower, so it stays 0 unless set elsewhere.
        /// </summary>
        public int fireDamage;
        public float turnRate = 0.1f; 
        public int sightRange = 50; 
        public int bulletRange = 100; 
        /// <summary>
        /// Has no initializer, so a new Tower has type 0 and initializeTower leaves it unchanged
        /// until type is set.
        /// </summary>
        public int type;
        /// <summary>
        /// initializeTower reads level, not this field, so changing upgrade alone does not alter
        /// the fire stats.
        /// </summary>
        public int upgrade = 1;  
        public bool isAttacking = false; 
        public bool isUpgrading = false; 
        public int buildStage = 0; 
        /// <summary>
        /// Differs from unbuiltHeight by 4.
        /// </summary>
        public float buildHeight = 55.5f; 
        public float unbuiltHeight = 51.5f; 
        public float buildSpeed = 0.05f; 
        public int cost;
        public int level = 1;
        public float laserRotXdirection = 1f;
        public float thumperDirection = 1f;
        public float thumperThreshold = 5f;
        public float thumperOffset = 0f;
        public float thumperRange = 50f;
        public float thumperTimer = 0f;
        public float stasisDirection = 1f;
        public float stasisRange = 35f;
        public float stasisRotation1 = 0f;
        public float stasisRotation2 = 0f;
        public float stasisRotation3 = 0f;
    } 
}
