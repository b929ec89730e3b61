// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener) and ParticleSystem. No sound is made
// and no particle drawn: clips are silent, but what plays, loops, stops and is muted is tracked over the frames.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>
        /// The stream argument is ignored and the clip keeps no sample data, only its counts;
        /// length comes from them, so 44100 samples at 44100 Hz give 1 second.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        private bool mPlaying;
        private float mOneShotLeft;

        public bool isPlaying { get { return mPlaying || mOneShotLeft > 0f; } }

        public AudioSource()
        {
            FrameRunner.OnFrame += Tick;
        }

        public void Play()
        {
            time = 0f;
            mPlaying = clip != null;
        }

        public void PlayDelayed(float delay)
        {
            time = -delay;
            mPlaying = clip != null;
        }

        /// <summary>
        /// volumeScale is ignored and nothing is mixed: a one-shot only keeps isPlaying true for
        /// the length of the longest clip given, counted down by scaled frame time.
        /// </summary>
        public void PlayOneShot(AudioClip shot, float volumeScale = 1f)
        {
            if (shot != null) mOneShotLeft = System.Math.Max(mOneShotLeft, shot.length);
        }

        public void Stop()
        {
            mPlaying = false;
            mOneShotLeft = 0f;
            time = 0f;
        }

        public void Pause() { mPlaying = false; }

        internal override void OnActivated()
        {
            bool first = !mAwoken;
            base.OnActivated();
            if (first && playOnAwake && enabled) Play();
        }

        private void Tick(float dt, float unscaledDt)
        {
            if (mDestroyed)
            {
                FrameRunner.OnFrame -= Tick;
                return;
            }
            if (!isActiveAndEnabled) return;
            if (mOneShotLeft > 0f) mOneShotLeft -= dt;
            if (!mPlaying) return;
            time += dt * pitch;
            float length = clip != null ? clip.length : 0f;
            if (time < length) return;
            if (loop && length > 0f) time %= length;
            else Stop();
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public bool playOnAwake = true;
        public float time { get; private set; }
        private bool mPlaying;
        private bool mPaused;

        public ParticleSystem()
        {
            FrameRunner.OnFrame += Tick;
        }

        public bool isPlaying { get { return mPlaying && !mPaused; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!mPaused) time = 0f;
            mPlaying = true;
            mPaused = false;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            mPlaying = false;
            mPaused = false;
            if (withChildren) ForChildren(p => p.Stop(false));
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            if (mPlaying) mPaused = true;
            if (withChildren) ForChildren(p => p.Pause(false));
        }

        /// <summary>
        /// withChildren is ignored and only time goes back to zero, where Unity's Clear also clears
        /// the child systems by default.
        /// </summary>
        public void Clear(bool withChildren = true) { time = 0f; }

        /// <summary>
        /// withChildren is ignored and the answer is only whether this system is playing; Unity
        /// also counts particles still alive and, by default, the children.
        /// </summary>
        public bool IsAlive(bool withChildren = true) { return mPlaying; }

        private void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this) action(p);
            }
        }

        private void Tick(float dt, float unscaledDt)
        {
            if (mDestroyed)
            {
                FrameRunner.OnFrame -= Tick;
                return;
            }
            if (!isPlaying || gameObject == null || !gameObject.activeInHierarchy) return;
            time += dt;
            if (time < duration) return;
            if (loop) time %= duration;
            else mPlaying = false;
        }

        internal override void OnActivated()
        {
            if (playOnAwake && !mPlaying) Play(false);
        }
    }
}
