/*
 * Drives legacy Animation components as the ring: each is rescaled to fit the ring time, all play
 * together, and reset hides and stops them.
 */
using UnityEngine;

public class CSuperOsuRingParticle: CSuperOsuRing {

    [SerializeField]
    private Animation[] m_AniArray;
    
    public override void InitRingTime(float ringTime)
    {
        for (int i = 0; i < m_AniArray.Length; i++)
        {
            AnimationClip clip = m_AniArray[i].clip;
            AnimationState aniState = m_AniArray[i][clip.name];
            // Scaling speed by clip length over ring time makes the clip end at ring time; for
            // example, a 1.5 s clip with a 0.75 s ring runs at double speed. It multiplies, so
            // repeated calls compound.
            aniState.speed *= clip.length / ringTime;
        }
    }
    public override void Play(float offset)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < m_AniArray.Length; i++)
        {
            m_AniArray[i].Play();
        }
    }

    public override void OnReset()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < m_AniArray.Length; i++)
        {
            m_AniArray[i].Stop();
        }
    }
}
