/*
 * Plays match sound effects through two AudioSource components that Start adds to this GameObject,
 * so Start must run before any handler is called. Countdown, show-time and ball-hit cues go to one
 * source and per-beat feedback goes to the other. Combo and perfect-streak counts are first turned
 * into a ContinuousBeatBonus step, and that step's value minus one picks the clip from the
 * matching array.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CHeartBeatSound : MonoBehaviour
{
    [SerializeField]
    AudioClip                   m_ReadyClip;
    [SerializeField]
    AudioClip                   m_GoClip;
    [SerializeField]
    AudioClip                   m_ShowTime;                                 //show time

    [SerializeField]
    AudioClip[]                 m_TGBeatClip;
    [SerializeField]
    AudioClip[]                 m_TGComboClip;

    [SerializeField]
    AudioClip                   m_TraHitClip;
    [SerializeField]
    AudioClip[]                 m_TraBeatClip;
    [SerializeField]

    AudioClip[]                 m_TraContinuousPClip;

    AudioSource                 mRoundAudio;
    AudioSource                 mBeatAudio;

    // Use this for initialization
    void Start()
    {
        mRoundAudio = this.gameObject.AddComponent<AudioSource>();
        mBeatAudio = this.gameObject.AddComponent<AudioSource>();
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline parameter is cast through byte to MatchCountDown; any value other
        // than Ready or Go plays nothing.
        MatchCountDown countDown = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (countDown == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (countDown == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        if(m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    void OnBeatCombo(int comboCount)
    {
        ContinuousBeatBonus step = CHeartBeatMatch.CalcuTaiguComboStep(comboCount);
        
        if(step != ContinuousBeatBonus.Null)
        {
            // Null steps are skipped before this, so a step whose value is 1 plays element 0 and a
            // step of 3 plays element 2.
            int index = (int)step - 1;
            if(m_TGComboClip[index] != null)
            {
                mBeatAudio.PlayOneShot(m_TGComboClip[index]);
            }
        }
    }

    void OnBeatResultTG(BeatResultRank rank)
    {
        if (rank == BeatResultRank.Miss)
        {

        }
        else
        {
            // Every rank other than Miss plays the same first clip, and Miss plays nothing.
            mBeatAudio.PlayOneShot(m_TGBeatClip[0]);
        }
    }

    void OnBeatContinuousP(int continuousPCount)
    {
        ContinuousBeatBonus step = CommonFunc.CalcuPerfectBonus(continuousPCount);

        if (step != ContinuousBeatBonus.Null)
        {
            int index = (int)step - 1;
            mBeatAudio.PlayOneShot(m_TraContinuousPClip[index]);
        }
    }

    void OnBeatResultTra(BeatResultRank rank)
    {
        // A rank value of 1 plays element 0; ranks beyond the end of the array play nothing.
        int index = (int)rank - 1;
        if(index < m_TraBeatClip.Length)
        {
            mBeatAudio.PlayOneShot(m_TraBeatClip[index]);
        }
    }

    public void OnBallHit()
    {
        mRoundAudio.PlayOneShot(m_TraHitClip);
    }
}
