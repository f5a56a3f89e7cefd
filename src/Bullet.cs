using Microsoft.Xna.Framework; 

namespace Defense 

{ 
    /// <summary>
    /// type and level default to 1, the lowest type and level Tower handles.
    /// </summary>
    public class Bullet 
    { 
        public Vector3 position; 
        public float rotX, rotY, rotZ; 
        public int type = 1;
        public int level = 1; 
        public float scale = 3f; 
        public float speed = 3f; 
        public float distance = 0f; 
        public float range = 200f; 
        public float height = 0f; 
        public int radius = 4;     //distance in which bullet can destroy enemies, increase to make things easier 
    } 
}
