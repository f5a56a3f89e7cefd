// Stand-in for XNA Framework 3.1: sound effects. Nothing is heard; a sound that starts is listed
// on the frame's output line. A blank sound never ends by itself.
namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState { Playing, Paused, Stopped }

    public class SoundEffect
    {
        readonly string name;

        internal SoundEffect(string name) { this.name = name; }

        public bool Play()
        {
            Display.Started(name);
            return true;
        }

        public bool Play(float volume, float pitch, float pan) { return Play(); }

        public SoundEffectInstance CreateInstance() { return new SoundEffectInstance(this); }
    }

    public class SoundEffectInstance
    {
        readonly SoundEffect sound;

        internal SoundEffectInstance(SoundEffect sound)
        {
            this.sound = sound;
            State = SoundState.Stopped;
        }

        public bool IsLooped { get; set; }

        public SoundState State { get; private set; }

        public void Play()
        {
            sound.Play();
            State = SoundState.Playing;
        }

        public void Pause()
        {
            if (State == SoundState.Playing)
                State = SoundState.Paused;
        }

        public void Resume()
        {
            if (State == SoundState.Paused)
                State = SoundState.Playing;
        }

        public void Stop() { State = SoundState.Stopped; }
    }
}
