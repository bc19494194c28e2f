/*
 * Plays visual effects through a common base type, so callers can start, stop and time an effect
 * without knowing whether it is built from Animation components or a particle system. The base
 * class does nothing and reports zero duration and no object; each subclass forwards these calls
 * to its components.
 */
using UnityEngine;

public class CSuperOsuEffectAnimation : CSuperOsuEffectBase
{
    [SerializeField]
    private Animation[] m_AniArray;

    private float m_Duration;

    /// <summary>
    /// Caches the longest default clip length among the Animation components, so Duration covers
    /// the whole effect; every array entry needs a clip.
    /// </summary>
    void Awake()
    {
        m_Duration = 0;
        for( int i=0; i < m_AniArray.Length; ++i )
        {
            AnimationClip anim = m_AniArray[i].clip;
            AnimationState state = m_AniArray[i][anim.name];
            m_Duration = Mathf.Max( m_Duration, state.length );
        }
    }

    public override float Duration()
    {
        return m_Duration;
    }

    public override GameObject GetGameObject()
    {
        return gameObject;
    }

    public override void Play()
    {
        for ( int i = 0; i < m_AniArray.Length; ++i )
        {
            m_AniArray[i].Play();
        }
    }

    public override void Stop()
    {
        for ( int i = 0; i < m_AniArray.Length; ++i )
        {
            m_AniArray[i].Stop();
        }
    }
}

public class CSuperOsuEffectBase : MonoBehaviour
{
    virtual public float Duration()
    {
        return 0;
    }

    virtual public GameObject GetGameObject()
    {
        return null;
    }

    virtual public void Play()
    {
    }

    virtual public void Stop()
    {
    }
}

public class CSuperOsuEffectParticle : CSuperOsuEffectBase
{
    [SerializeField]
    private ParticleSystem m_Particle;

    /// <summary>
    /// Reads the particle system's configured duration.
    /// </summary>
    public override float Duration()
    {
        return m_Particle.duration;
    }

    public override GameObject GetGameObject()
    {
        return gameObject;
    }

    public override void Play()
    {
        m_Particle.Play();
    }

    public override void Stop()
    {
        m_Particle.Stop();
    }
}
