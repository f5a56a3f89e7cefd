// Stand-in for XNA Framework 3.1: the gamepad and keyboard, played from a pad script on standard
// input. A line is an optional frame count N (default 1) and the names held for those N frames:
// Buttons names, LeftStick=x,y, RightStick=x,y and Space. A blank line idles one frame, a line
// with only a number idles that many, and # starts a comment. The script drives PlayerIndex.One.
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Frames of the pad script are pulled one at a time by PadScript.Next, which copies each step
    /// into the static Pad and Space fields that GamePad.GetState and Keyboard.GetState return.
    /// PadScript.Start must run before Next, because Next reads from the reader that Start sets.
    /// Buttons, Keys and GamePadButtons carry only a small part of XNA's members.
    /// </summary>
    [Flags]
    public enum Buttons
    {
        A = 1, B = 2, X = 4, Y = 8, Start = 16, Back = 32, LeftShoulder = 64, RightShoulder = 128,
        DPadUp = 256, DPadDown = 512, DPadLeft = 1024, DPadRight = 2048
    }

    public enum ButtonState { Released, Pressed }

    public enum Keys { Space }

    public struct GamePadThumbSticks
    {
        public GamePadThumbSticks(Vector2 left, Vector2 right) : this() { Left = left; Right = right; }

        public Vector2 Left { get; private set; }
        public Vector2 Right { get; private set; }
    }

    public struct GamePadButtons
    {
        readonly Buttons held;

        internal GamePadButtons(Buttons held) { this.held = held; }

        public ButtonState Start { get { return (held & Buttons.Start) != 0 ? ButtonState.Pressed : ButtonState.Released; } }
    }

    public struct GamePadState
    {
        readonly Buttons held;
        readonly GamePadThumbSticks thumbSticks;

        internal GamePadState(Buttons held, GamePadThumbSticks thumbSticks)
        {
            this.held = held;
            this.thumbSticks = thumbSticks;
        }

        public GamePadButtons Buttons { get { return new GamePadButtons(held); } }

        public GamePadThumbSticks ThumbSticks { get { return thumbSticks; } }

        public bool IsButtonDown(Buttons button) { return (held & button) == button; }

        public bool IsButtonUp(Buttons button) { return !IsButtonDown(button); }
    }

    public static class GamePad
    {
        internal static float LeftMotor, RightMotor;

        /// <summary>The scripted state for pad one; the other pads report nothing pressed.</summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return playerIndex == PlayerIndex.One ? PadScript.Pad : new GamePadState();
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            if (playerIndex == PlayerIndex.One)
            {
                LeftMotor = leftMotor;
                RightMotor = rightMotor;
            }
            // This always returns true, even for pads other than pad one; XNA returns false when
            // the controller is not connected.
            return true;
        }
    }

    public struct KeyboardState
    {
        readonly bool space;

        internal KeyboardState(bool space) { this.space = space; }

        public bool IsKeyDown(Keys key) { return key == Keys.Space && space; }
    }

    public static class Keyboard
    {
        /// <summary>
        /// Only Space can ever read as down here, while XNA's keyboard state reports every key.
        /// </summary>
        public static KeyboardState GetState() { return new KeyboardState(PadScript.Space); }
    }

    /// <summary>Reads the pad script one frame at a time.</summary>
    internal static class PadScript
    {
        static TextReader reader;
        static int framesLeft;
        static GamePadState stepPad;
        static bool stepSpace;

        internal static GamePadState Pad;
        internal static bool Space;

        internal static void Start(TextReader input)
        {
            reader = input;
            framesLeft = 0;
            Pad = new GamePadState();
            Space = false;
        }

        /// <summary>Takes the next frame's step; false once the script has run out.</summary>
        internal static bool Next()
        {
            while (framesLeft == 0)
            {
                string line = reader.ReadLine();
                if (line == null)
                    return false;
                if (line.TrimStart().StartsWith("#"))
                    continue;
                ParseLine(line);
            }
            framesLeft--;
            Pad = stepPad;
            Space = stepSpace;
            return true;
        }

        static void ParseLine(string line)
        {
            int comment = line.IndexOf('#');
            if (comment >= 0)
                line = line.Substring(0, comment);
            string[] names = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            int first = 0;
            framesLeft = 1;
            if (names.Length > 0 && int.TryParse(names[0], NumberStyles.None, CultureInfo.InvariantCulture, out framesLeft))
                first = 1;
            else
                framesLeft = 1;

            Buttons held = 0;
            Vector2 left = Vector2.Zero, right = Vector2.Zero;
            stepSpace = false;
            for (int i = first; i < names.Length; i++)
            {
                string name = names[i];
                Buttons button;
                if (name.StartsWith("LeftStick="))
                    left = ParseStick(name);
                else if (name.StartsWith("RightStick="))
                    right = ParseStick(name);
                else if (name == "Space")
                    stepSpace = true;
                else if (Enum.TryParse(name, false, out button) && Enum.IsDefined(typeof(Buttons), button) && !char.IsDigit(name[0]))
                    held |= button;
                else
                    throw new FormatException("Unknown name in the pad script: " + name);
            }
            stepPad = new GamePadState(held, new GamePadThumbSticks(left, right));
        }

        static Vector2 ParseStick(string name)
        {
            string[] parts = name.Substring(name.IndexOf('=') + 1).Split(',');
            float x, y;
            if (parts.Length != 2 ||
                !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) ||
                !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                throw new FormatException("Unknown name in the pad script: " + name);
            return new Vector2(x, y);
        }
    }
}
