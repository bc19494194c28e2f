/*
 * Plays one-shot clips for timeline events: the show-time clip when show time starts, and the
 * Ready or Go clip during the countdown. It uses an AudioSource that it adds to itself in Start.
 */
using UnityEngine;

public class CSuperOsuSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ShowTime;
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    
    AudioSource mRoundAudio;
    
    void Start()
    {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
    }
    
    /// <summary>
    /// Runs only if it shares a GameObject with something that broadcasts the OnShowTimeBegin event
    /// name; it does nothing when no clip is assigned.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // The first parameter is unboxed as a byte before the cast, so the countdown stage must be
        // pushed as a byte value.
        var countDown = (PrideLor.Client.Common.MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (countDown == PrideLor.Client.Common.MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (countDown == PrideLor.Client.Common.MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }
}
