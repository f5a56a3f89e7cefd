/*
 * Per-enemy state: position and rotations, movement speeds, health and shield, stasis and thumper
 * fields, and progress along waypoints. initializeEnemy overwrites the speed, health, shield,
 * weight and immunity fields from a fixed table keyed by type, so type must be set before it is
 * called. A type outside 1 to 6 matches no branch, and the field defaults stay in place (speed
 * 0.25, health 100, shield 0, weight 0).
 */
using Microsoft.Xna.Framework; 

namespace Defense 
{ 
    public class EnemyUnit
    { 
        public Vector3 position; 
        public float rotationX, rotationY, rotationZ; 
        public float wheelRotation = 0f;
        public int type = 1;
        /// <summary>
        /// For every type, initializeEnemy sets speed equal to normalSpeed and gives stasisSpeed a
        /// lower value, for example 0.30 against 0.15 for type 1.
        /// </summary>
        public float speed = 0.25f; 
        public float normalSpeed = 0.25f; 
        public float stasisSpeed = 0f;
        public Vector2 direction; 
        public bool stasis = false;
        public int stasisTimer = 0;
        public int stasisThreshold = 100;
        public int health = 100;
        /// <summary>
        /// Has no initializer, so it stays 0 until initializeEnemy runs with a type from 1 to 6.
        /// Each of those types sets it to 10.
        /// </summary>
        public int weight;
        public int shield = 0;
        public bool thumperImmune = false;
        /// <summary>
        /// Starts at 2, not 0 or 1.
        /// </summary>
        public int currentWaypoint = 2;
        public Vector3 thisWaypoint;
        public int UnitNumber = 0;

        public float thumperRotation = 0f;
        public float thumpPower = 0f;
        public float thumpXrot = 0f;
        public float thumpYrot = 0f;
        public float thumpZrot = 0f;
        public bool isThumped = false;
        public int thumpDistance = 0;
        public float thumpUpSpeed;

        /// <summary>
        /// The checks are separate ifs on one type value, so at most one block runs, and it
        /// overwrites every tuned field. Type 6, for example, gives speed 0.15, stasisSpeed 0.075,
        /// health 500, shield 350 and immunity to thumpers. Fields such as position, stasis and
        /// currentWaypoint are left alone, so calling it again resets only the tuned stats.
        /// </summary>
        public void initializeEnemy()
        { 
            if (type == 1) 
            { 
                speed = 0.30f; 
                normalSpeed = 0.30f; 
                stasisSpeed = 0.15f;
                health = 100;
                shield = 0;
                weight = 10;
                thumperImmune = false;
            } 
            if (type == 2) 
            { 
                speed = 0.25f; 
                normalSpeed = 0.25f;
                stasisSpeed = 0.2f;
                health = 100;
                shield = 50;
                weight = 10;
                thumperImmune = false;
            } 
            if(type==3) 
            { 
                speed = 0.4f; 
                normalSpeed = 0.4f;
                stasisSpeed = 0.35f;
                health = 150;
                shield = 0;
                weight = 10;
                thumperImmune = false;
            } 
            if(type==4) 
            { 
                speed = 0.2f; 
                normalSpeed = 0.2f; 
                stasisSpeed = 0.15f;
                health = 200;
                shield = 150;
                weight = 10;
                thumperImmune = false;
            } 
            if(type==5) 
            { 
                speed = 0.2f; 
                normalSpeed = 0.2f; 
                stasisSpeed = 0.1f;
                health = 500;
                shield = 0;
                weight = 10;
                // Types 5 and 6 are the only ones set immune to thumpers.
                thumperImmune = true;
            } 
            if(type==6) 
            { 
                speed = 0.15f; 
                normalSpeed = 0.15f; 
                stasisSpeed = 0.075f;
                health = 500;
                shield = 350;
                weight = 10;
                thumperImmune = true;
            }
        }
    } 
}
