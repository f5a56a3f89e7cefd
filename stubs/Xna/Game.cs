// Stand-in for XNA Framework 3.1: the game loop, its components and the graphics device manager.
// Run() steps frames at a fixed 1/60 s of game time without waiting on the clock, taking one pad
// script step from standard input before each frame.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime) { TotalGameTime = totalGameTime; }

        public TimeSpan TotalGameTime { get; private set; }
    }

    public class GameComponent
    {
        public GameComponent(Game game) { Game = game; }

        public Game Game { get; private set; }

        public virtual void Initialize() { }

        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { Visible = true; }

        public bool Visible { get; set; }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        public override void Initialize() { LoadContent(); }

        protected virtual void LoadContent() { }

        public virtual void Draw(GameTime gameTime) { }
    }

    public class GameComponentCollection : List<GameComponent> { }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        bool exitRequested;

        public Game()
        {
            Components = new GameComponentCollection();
            Content = new ContentManager();
        }

        public GameComponentCollection Components { get; private set; }

        public ContentManager Content { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDeviceManager == null ? null : graphicsDeviceManager.GraphicsDevice; }
        }

        /// <summary>
        /// Initialises the game, then runs frames until Exit() is called or the pad script on
        /// standard input runs out, writing one line to standard output per changed frame.
        /// </summary>
        public void Run()
        {
            PadScript.Start(Console.In);
            Display.Start();
            MediaPlayer.Reset();
            if (graphicsDeviceManager != null)
                graphicsDeviceManager.CreateDevice();

            Initialize();
            for (long frame = 1; !exitRequested && PadScript.Next(); frame++)
            {
                GameTime gameTime = new GameTime(TimeSpan.FromTicks((frame - 1) * TimeSpan.TicksPerSecond / 60));
                Update(gameTime);
                Draw(gameTime);
                Display.EndFrame(frame);
            }
            UnloadContent();
        }

        public void Exit() { exitRequested = true; }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components)
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }

        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
            {
                DrawableGameComponent drawable = component as DrawableGameComponent;
                if (drawable != null && drawable.Visible)
                    drawable.Draw(gameTime);
            }
        }

        public void Dispose() { }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }
        public ShaderProfile MinimumPixelShaderProfile { get; set; }

        public GraphicsDevice GraphicsDevice { get; private set; }

        internal void CreateDevice()
        {
            GraphicsDevice = new GraphicsDevice();
            ApplyChanges();
        }

        /// <summary>Gives the device's viewport and back buffer the preferred size.</summary>
        public void ApplyChanges()
        {
            GraphicsDevice.Resize(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    /// <summary>
    /// The screen and speakers as text: collects what each frame starts and draws and writes a
    /// line for the frame when its items differ from the last line written.
    /// </summary>
    internal static class Display
    {
        static readonly List<string> started = new List<string>();
        static readonly List<string> drawn = new List<string>();
        static string lastItems;

        internal static void Start()
        {
            started.Clear();
            drawn.Clear();
            lastItems = null;
        }

        internal static void Started(string assetName)
        {
            if (!started.Contains(assetName))
                started.Add(assetName);
        }

        internal static void Drawn(string item)
        {
            if (!drawn.Contains(item))
                drawn.Add(item);
        }

        internal static void EndFrame(long frame)
        {
            List<string> items = new List<string>(started);
            foreach (string item in drawn)
                if (!items.Contains(item))
                    items.Add(item);
            started.Clear();
            drawn.Clear();

            string line = string.Join(" | ", items);
            if (line == lastItems)
                return;
            lastItems = line;
            Console.Out.WriteLine("frame " + frame + ": " + line);
        }
    }
}
