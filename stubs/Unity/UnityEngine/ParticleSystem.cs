// Stand-in for the engine's UnityEngine.ParticleSystem: keeps its settings and play state (a system that does not loop
// plays for its duration and its particles' lifetime); emits nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_Playing;
        bool m_Paused;
        float m_StartTime;

        public ParticleSystem()
        {
            duration = 5f;
            playbackSpeed = 1f;
            startSize = 1f;
            startSpeed = 5f;
            startLifetime = 5f;
            startColor = Color.white;
            emissionRate = 10f;
            maxParticles = 1000;
            enableEmission = true;
            playOnAwake = true;
            loop = true;
        }

        public bool isPlaying { get { return Alive && !m_Paused; } }
        public bool isStopped { get { return !Alive; } }

        bool Alive { get { return m_Playing && (loop || Time.time - m_StartTime < duration + startLifetime); } }
        public bool isPaused { get { return m_Paused; } }
        public float time { get; set; }
        public float duration { get; set; }
        public float playbackSpeed { get; set; }
        /// <summary>
        /// The count is always 0, and Clear, Simulate and Emit do nothing. Unity spawns, counts and
        /// advances real particles here.
        /// </summary>
        public int particleCount { get { return 0; } }
        public bool enableEmission { get; set; }
        public float emissionRate { get; set; }
        public float startSpeed { get; set; }
        public float startSize { get; set; }
        public Color startColor { get; set; }
        public float startRotation { get; set; }
        public float startLifetime { get; set; }
        public float startDelay { get; set; }
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public uint randomSeed { get; set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public float safeCollisionEventSize { get; set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time;
            ForChildren(withChildren, p => p.Play(false));
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_Playing = false;
            m_Paused = false;
            ForChildren(withChildren, p => p.Stop(false));
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            m_Paused = true;
            ForChildren(withChildren, p => p.Pause(false));
        }

        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public void Emit(int count) { }
        public bool IsAlive() { return Alive; }
        /// <summary>
        /// withChildren is ignored here. Unity's IsAlive(true) also reports alive while any child
        /// system is alive.
        /// </summary>
        public bool IsAlive(bool withChildren) { return Alive; }

        void ForChildren(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren || gameObject == null)
            {
                return;
            }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this)
                {
                    action(p);
                }
            }
        }
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1
    }
}
