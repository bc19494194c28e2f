/*
 * Plays one-shot clips for timeline events through an AudioSource added in Start, so the event
 * handlers depend on Start having run. The show-time clip plays only when assigned, and the
 * countdown clip is chosen from the event's first parameter.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class COsuSound : MonoBehaviour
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
        //ֱԿʼ

        //֮ǰ2Dλ
        mRoundAudio = gameObject.AddComponent<AudioSource>();
	}

    void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The first parameter is cast to byte and then to MatchCountDown. Only Ready and Go play a
        // clip, and any other value plays nothing.
        MatchCountDown eState = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (eState == MatchCountDown.Ready)
        {                                      
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (eState == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }
}
