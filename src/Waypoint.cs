/*
 * Pairs a position with an integer number.
 */
using Microsoft.Xna.Framework; 

namespace Defense 

{ 
    public class Waypoint 
    { 
        public Vector3 position; 
        public int number; 
    } 
} 
