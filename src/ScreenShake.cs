/*
 * Holds screen-shake settings as public mutable fields with defaults and no methods; it starts
 * inactive with zero duration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Defense
{
    public class ScreenShake
    {
        /// <summary>
        /// Left unset, so it starts at Vector2.Zero.
        /// </summary>
        public Vector2 position;
        public int duration = 0;
        public float offset = 100f;
        public int strength = 5;
        public bool isActive = false;
    }
}
