// Stand-in for the engine's audio (AudioClip, AudioSource, AudioListener): they hold what is set and play nothing;
// a playing source reports isPlaying until its clip length has passed (or forever when looping).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip()
        {
            length = 1f;
            frequency = 44100;
            channels = 2;
            samples = 44100;
        }

        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; }
        public int frequency { get; set; }
        public bool isReadyToPlay { get { return true; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }

        /// <summary>
        /// True is returned but the array is left unchanged, unlike Unity, which copies the clip's
        /// samples into it.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples) { return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return c;
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, false, stream);
        }
    }

    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3
    }

    public sealed class AudioSource : Behaviour
    {
        float m_PlayStart = -1f;
        bool m_Paused;
        float m_PausedAt;

        public AudioSource()
        {
            volume = 1f;
            pitch = 1f;
            playOnAwake = true;
            maxDistance = 500f;
            minDistance = 1f;
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public int priority { get; set; }
        public float panStereo { get; set; }
        public float pan { get; set; }
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; }
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }

        public float time
        {
            get
            {
                if (m_PlayStart < 0f || clip == null)
                {
                    return 0f;
                }
                float t = (m_Paused ? m_PausedAt : Time.time) - m_PlayStart;
                return loop && clip.length > 0f ? t % clip.length : Mathf.Min(t, clip.length);
            }
            set
            {
                m_PlayStart = (m_Paused ? m_PausedAt : Time.time) - value;
            }
        }

        public int timeSamples
        {
            get { return clip != null ? (int)(time * clip.frequency) : 0; }
            set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
        }

        public bool isPlaying
        {
            get
            {
                if (m_PlayStart < 0f || m_Paused || clip == null)
                {
                    return false;
                }
                return loop || Time.time - m_PlayStart < clip.length;
            }
        }

        public void Play()
        {
            m_PlayStart = Time.time;
            m_Paused = false;
        }

        /// <summary>
        /// The delay is ignored and playback starts now, unlike Unity, which waits that many
        /// samples at 44.1 kHz before playing.
        /// </summary>
        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            m_PlayStart = Time.time + delay;
            m_Paused = false;
        }

        /// <summary>
        /// Playback starts at once, unlike Unity, which starts it at the given DSP time.
        /// </summary>
        public void PlayScheduled(double time)
        {
            Play();
        }

        /// <summary>
        /// Nothing plays and isPlaying stays as it was, unlike Unity, which plays the clip on this
        /// source.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            m_PlayStart = -1f;
            m_Paused = false;
        }

        public void Pause()
        {
            if (!m_Paused && m_PlayStart >= 0f)
            {
                m_Paused = true;
                m_PausedAt = Time.time;
            }
        }

        public void UnPause()
        {
            if (m_Paused)
            {
                m_PlayStart += Time.time - m_PausedAt;
                m_Paused = false;
            }
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
        }

        public void GetOutputData(float[] samples, int channel)
        {
        }

        /// <summary>
        /// Nothing is made or played, unlike Unity, which creates a temporary object with an
        /// AudioSource to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public enum FFTWindow
    {
        Rectangular = 0,
        Triangle = 1,
        Hamming = 2,
        Hanning = 3,
        Blackman = 4,
        BlackmanHarris = 5
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; }
        public static bool pause { get; set; }

        static AudioListener()
        {
            volume = 1f;
        }
    }
}
