/*
 * Uses a TweenScale as the ring: its duration becomes the ring time, Play starts it with the given
 * offset, and reset hides and rewinds it.
 */
using UnityEngine;

public class CSuperOsuRingSprite : CSuperOsuRing
{
    [SerializeField]
    private TweenScale m_TweenScale;

    public override void InitRingTime(float ringTime)
    {
        m_TweenScale.duration = ringTime;
    }
    public override void Play(float offset)
    {
        gameObject.SetActive(true);
        m_TweenScale.Play(true, offset);
    }
    public override void OnReset()
    {
        gameObject.SetActive(false);
        m_TweenScale.Reset();
    }
}
