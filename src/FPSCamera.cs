using Defense;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNAGameCamera
{
    /// <summary>
    /// Free-look camera. The game moves it by writing cameraPosition and the two angles directly;
    /// Update only adds turning from the right thumbstick.
    /// </summary>
    public class FPSCamera
    {
        // radians turned per frame at full stick
        const float rotationSpeed = 0.02f;

        public Vector3 cameraPosition;
        public float LeftRightRot;
        public float UpDownRot;
        public Matrix ProjectionMatrix;

        public FPSCamera(Viewport viewport)
        {
            // far plane covers the playfield seen from up to 130 units high, and the menu
            ProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, viewport.AspectRatio, 0.5f, 2000f);
        }

        public Vector3 Position
        {
            get { return cameraPosition; }
            set { cameraPosition = value; }
        }

        // built on every read so it always matches this frame's position and angles
        public Matrix ViewMatrix
        {
            get
            {
                Matrix rotation = Matrix.CreateRotationX(UpDownRot) * Matrix.CreateRotationY(LeftRightRot);
                Vector3 forward = Vector3.Transform(new Vector3(0, 0, -1), rotation);
                Vector3 up = Vector3.Transform(Vector3.Up, rotation);
                return Matrix.CreateLookAt(cameraPosition, cameraPosition + forward, up);
            }
        }

        // the game's MouseState carries no data, so only the pad turns the camera
        public void Update(MouseState mouse, KeyboardState keys, GamePadState gamepad)
        {
            LeftRightRot -= gamepad.ThumbSticks.Right.X * rotationSpeed;
            UpDownRot += gamepad.ThumbSticks.Right.Y * rotationSpeed;
        }
    }
}
