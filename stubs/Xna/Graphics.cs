// Stand-in for XNA Framework 3.1: the graphics device, textures, sprites, effects and models.
// Nothing is rendered: the device keeps what it is given, and what a frame draws from content
// (textures, models, strings) is listed on the frame's output line.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a) : this()
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Orange { get { return new Color(255, 165, 0, 255); } }

        public Vector3 ToVector3() { return new Vector3(R / 255f, G / 255f, B / 255f); }
    }

    [Flags]
    public enum ClearOptions { Target = 1, DepthBuffer = 2, Stencil = 4 }

    public enum CullMode { None, CullClockwiseFace, CullCounterClockwiseFace }

    public enum ShaderProfile { PS_1_1, PS_2_0, PS_3_0 }

    public enum SurfaceFormat { Color }

    public enum BufferUsage { None, WriteOnly }

    public enum PrimitiveType { TriangleList, TriangleStrip }

    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SpriteSortMode { Deferred, Immediate }

    public enum SaveStateMode { None, SaveState }

    public enum SpriteEffects { None, FlipHorizontally }

    public class Viewport
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }

        public float AspectRatio { get { return (float)Width / Height; } }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; internal set; }
        public int BackBufferHeight { get; internal set; }
        public SurfaceFormat BackBufferFormat { get; internal set; }
    }

    public class RenderState
    {
        public CullMode CullMode { get; set; }
        public bool DepthBufferEnable { get; set; }
    }

    public class VertexStream
    {
        internal VertexBuffer Buffer;
        internal int Offset, Stride;

        public void SetSource(VertexBuffer buffer, int offsetInBytes, int vertexStride)
        {
            Buffer = buffer;
            Offset = offsetInBytes;
            Stride = vertexStride;
        }
    }

    public class VertexStreamCollection
    {
        readonly VertexStream[] streams = { new VertexStream(), new VertexStream() };

        public VertexStream this[int index] { get { return streams[index]; } }
    }

    public class TextureCollection
    {
        readonly Texture[] textures = new Texture[16];

        public Texture this[int index]
        {
            get { return textures[index]; }
            set { textures[index] = value; }
        }
    }

    public class GraphicsDevice
    {
        readonly RenderTarget2D[] renderTargets = new RenderTarget2D[4];

        internal GraphicsDevice()
        {
            Viewport = new Viewport();
            PresentationParameters = new PresentationParameters();
            RenderState = new RenderState();
            Vertices = new VertexStreamCollection();
            Textures = new TextureCollection();
        }

        internal void Resize(int width, int height)
        {
            Viewport.Width = PresentationParameters.BackBufferWidth = width;
            Viewport.Height = PresentationParameters.BackBufferHeight = height;
        }

        public Viewport Viewport { get; private set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public RenderState RenderState { get; private set; }
        public VertexStreamCollection Vertices { get; private set; }
        public TextureCollection Textures { get; private set; }
        public IndexBuffer Indices { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }

        public void Clear(ClearOptions options, Color color, float depth, int stencil) { }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex,
                                          int numVertices, int startIndex, int primitiveCount) { }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            renderTargets[renderTargetIndex] = renderTarget;
        }

        /// <summary>Copies the back buffer into the texture; a blank buffer copies as blank.</summary>
        public void ResolveBackBuffer(ResolveTexture2D destination) { }
    }

    public class Texture
    {
        /// <summary>The content asset name, or null for textures made at run time.</summary>
        internal readonly string Name;

        internal Texture(string name) { Name = name; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D(string name) : base(name) { }
    }

    public class TextureCube : Texture
    {
        internal TextureCube(string name) : base(name) { }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice device, int width, int height, int levels, SurfaceFormat format)
            : base(null) { }
    }

    public class RenderTarget2D
    {
        readonly Texture2D texture = new Texture2D(null);

        public RenderTarget2D(GraphicsDevice device, int width, int height, int levels, SurfaceFormat format) { }

        public Texture2D GetTexture() { return texture; }
    }

    public class SpriteFont
    {
        internal SpriteFont() { }
    }

    public class SpriteBatch
    {
        bool begun;

        public SpriteBatch(GraphicsDevice device) { }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            if (begun)
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            begun = true;
        }

        public void End()
        {
            CheckBegun("End");
            begun = false;
        }

        public void Draw(Texture2D texture, Rectangle destination, Color color) { Record(texture); }

        public void Draw(Texture2D texture, Vector2 position, Color color) { Record(texture); }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? source, Color color, float rotation,
                         Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Record(texture);
        }

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color)
        {
            CheckBegun("DrawString");
            Display.Drawn("\"" + text + "\"");
        }

        void Record(Texture2D texture)
        {
            CheckBegun("Draw");
            if (texture == null)
                throw new ArgumentNullException("texture");
            if (texture.Name != null)
                Display.Drawn(texture.Name);
        }

        void CheckBegun(string call)
        {
            if (!begun)
                throw new InvalidOperationException("Begin must be called successfully before " + call + " can be called.");
        }
    }

    public class EffectParameter
    {
        internal object Value;

        public void SetValue(float value) { Value = value; }
        public void SetValue(float[] value) { Value = value; }
        public void SetValue(Vector2 value) { Value = value; }
        public void SetValue(Vector2[] value) { Value = value; }
        public void SetValue(Vector3 value) { Value = value; }
        public void SetValue(Vector4 value) { Value = value; }
        public void SetValue(Matrix value) { Value = value; }
        public void SetValue(Texture value) { Value = value; }
    }

    /// <summary>An effect's parameters or techniques, each made on first use by name.</summary>
    public class EffectNamedCollection<T>
    {
        readonly Dictionary<string, T> items = new Dictionary<string, T>();
        readonly Func<T> make;

        internal EffectNamedCollection(Func<T> make) { this.make = make; }

        public T this[string name]
        {
            get
            {
                T item;
                if (!items.TryGetValue(name, out item))
                    items[name] = item = make();
                return item;
            }
        }
    }

    public class EffectParameterCollection : EffectNamedCollection<EffectParameter>
    {
        internal EffectParameterCollection() : base(() => new EffectParameter()) { }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectPassCollection : List<EffectPass> { }

    public class EffectTechnique
    {
        internal EffectTechnique()
        {
            Passes = new EffectPassCollection();
            Passes.Add(new EffectPass());
        }

        public EffectPassCollection Passes { get; private set; }
    }

    /// <summary>Techniques have one pass each.</summary>
    public class EffectTechniqueCollection : EffectNamedCollection<EffectTechnique>
    {
        internal EffectTechniqueCollection() : base(() => new EffectTechnique()) { }
    }

    public class Effect
    {
        internal Effect()
        {
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection();
            CurrentTechnique = Techniques[""];
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechniqueCollection Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin() { }
        public void End() { }
    }

    public class BasicDirectionalLight
    {
        public bool Enabled { get; set; }
        public Vector3 Direction { get; set; }
    }

    public class BasicEffect : Effect
    {
        internal BasicEffect() { DirectionalLight0 = new BasicDirectionalLight(); }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool FogEnabled { get; set; }
        public Vector3 FogColor { get; set; }
        public float FogStart { get; set; }
        public float FogEnd { get; set; }
        public BasicDirectionalLight DirectionalLight0 { get; private set; }

        public void EnableDefaultLighting() { DirectionalLight0.Enabled = true; }
    }

    public class ModelBone
    {
        public int Index { get; internal set; }
    }

    public class ModelBoneCollection : List<ModelBone> { }

    public class ModelEffectCollection : List<Effect> { }

    public class ModelMesh
    {
        readonly Model model;

        internal ModelMesh(Model model, ModelBone parentBone)
        {
            this.model = model;
            ParentBone = parentBone;
            Effects = new ModelEffectCollection();
            Effects.Add(new BasicEffect());
        }

        public ModelBone ParentBone { get; private set; }
        public ModelEffectCollection Effects { get; private set; }

        /// <summary>Draws nothing (the mesh holds no geometry) and marks the model drawn.</summary>
        public void Draw() { Display.Drawn(model.Name); }
    }

    public class ModelMeshCollection : List<ModelMesh> { }

    /// <summary>A blank model: one bone and one mesh with one BasicEffect and no geometry.</summary>
    public class Model
    {
        internal readonly string Name;

        internal Model(string name)
        {
            Name = name;
            Bones = new ModelBoneCollection();
            Bones.Add(new ModelBone());
            Meshes = new ModelMeshCollection();
            Meshes.Add(new ModelMesh(this, Bones[0]));
        }

        public ModelBoneCollection Bones { get; private set; }
        public ModelMeshCollection Meshes { get; private set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            for (int i = 0; i < Bones.Count; i++)
                destinationBoneTransforms[i] = Matrix.Identity;
        }
    }

    public struct VertexElement { }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
        }

        public const int SizeInBytes = 20;

        public static readonly VertexElement[] VertexElements = new VertexElement[2];
    }

    public class VertexDeclaration
    {
        internal readonly VertexElement[] Elements;

        public VertexDeclaration(GraphicsDevice device, VertexElement[] elements) { Elements = elements; }
    }

    public class VertexBuffer
    {
        internal Array Data;

        public VertexBuffer(GraphicsDevice device, int sizeInBytes, BufferUsage usage) { }

        public void SetData<T>(T[] data) where T : struct { Data = data; }
    }

    public class IndexBuffer
    {
        internal Array Data;

        public IndexBuffer(GraphicsDevice device, Type indexType, int elementCount, BufferUsage usage) { }

        public void SetData<T>(T[] data) where T : struct { Data = data; }
    }
}
