// Stand-in for XNA Framework 3.1: songs and videos. A song or video that starts is listed on the
// frame's output line; a video's frame is a blank texture named after the video.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Song
    {
        internal readonly string Name;

        internal Song(string name) { Name = name; }
    }

    public static class MediaPlayer
    {
        internal static Song Current;

        public static float Volume { get; set; }

        public static bool IsRepeating { get; set; }

        internal static void Reset()
        {
            Current = null;
            Volume = 1;
            IsRepeating = false;
        }

        public static void Play(Song song)
        {
            Current = song;
            Display.Started(song.Name);
        }

        public static void Stop() { Current = null; }
    }

    public class Video
    {
        internal readonly Texture2D Frame;

        internal Video(string name) { Frame = new Texture2D(name); }
    }

    public class VideoPlayer
    {
        Video current;
        bool playing;

        /// <summary>Starts the video unless it is already the one playing.</summary>
        public void Play(Video video)
        {
            if (video == current && playing)
                return;
            current = video;
            playing = true;
            Display.Started(video.Frame.Name);
        }

        public void Pause() { playing = false; }

        public Texture2D GetTexture()
        {
            if (current == null)
                throw new InvalidOperationException("No video has been played.");
            return current.Frame;
        }
    }
}
