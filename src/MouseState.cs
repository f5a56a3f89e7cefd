/*
 * An empty MouseState type, and a Mouse.GetState that returns a new, empty instance on each call.
 */
namespace Defense 
{ 
   public class MouseState 
    { 
   } 

   public static class Mouse 
   { 
        public static MouseState GetState() 
       { 
        return new MouseState(); 
       } 
   } 
}
