// Stand-in for XNA Framework 3.1: the content manager. The game's art is missing, so each .xnb
// file is a blank placeholder whose bytes are not read: Load<T> checks the file is there and
// hands back a blank asset of type T carrying the asset name.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public string RootDirectory { get; set; }

        /// <summary>
        /// Loads RootDirectory/name.xnb from the program's folder; backslashes in the name are
        /// folder separators. A repeated name returns the cached asset.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (loaded.TryGetValue(assetName, out asset))
                return (T)asset;

            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory ?? "",
                                       assetName.Replace('\\', Path.DirectorySeparatorChar) + ".xnb");
            if (!File.Exists(path))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");

            asset = Create(typeof(T), assetName);
            loaded[assetName] = asset;
            return (T)asset;
        }

        static object Create(Type type, string name)
        {
            if (type == typeof(Texture2D)) return new Texture2D(name);
            if (type == typeof(TextureCube)) return new TextureCube(name);
            if (type == typeof(SpriteFont)) return new SpriteFont();
            if (type == typeof(Effect)) return new Effect();
            if (type == typeof(Model)) return new Model(name);
            if (type == typeof(SoundEffect)) return new SoundEffect(name);
            if (type == typeof(Song)) return new Song(name);
            if (type == typeof(Video)) return new Video(name);
            throw new ContentLoadException("Error loading \"" + name + "\". No reader for " + type.Name + ".");
        }
    }
}
