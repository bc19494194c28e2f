/*
 * Plays the rainbow match's audio through two sources created in Start. One carries the ready and
 * go countdown and the show-time cue; the other carries beat results and combo milestones.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class RainbowSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip[] m_BeatClip;
    [SerializeField]
    private AudioClip[] m_ComboClip;
    [SerializeField]
    private AudioClip m_ShowTime;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;

    private void Start()
    {
        // Both sources are added at runtime, so every playback call here relies on Start having
        // run first.
        mRoundAudio = this.gameObject.AddComponent<AudioSource>();
        mBeatAudio = this.gameObject.AddComponent<AudioSource>();
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // The element's first parameter selects the cue; any other countdown value plays nothing.
        MatchCountDown downTaype = (MatchCountDown)tle.GetParamByIndex(0);
        if (downTaype == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (downTaype == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    /// <summary>
    /// Last combo level that was announced; a clip plays only when the graded level changes.
    /// </summary>
    private ContinuousBeatBonus m_BeatBouns = ContinuousBeatBonus.None;
    private void OnBeatCombo(int comboCount)
    {
        ContinuousBeatBonus comboBonus = RainbowMatch.CalcComboBonus(comboCount);
        if (comboBonus > ContinuousBeatBonus.None && m_BeatBouns != comboBonus)
        {
            m_BeatBouns = comboBonus;
            // The clip index is one below the level's numeric value.
            int index = (int)comboBonus - 1;
            if (index < m_ComboClip.Length && m_ComboClip[index] != null)
            {
                mBeatAudio.PlayOneShot(m_ComboClip[index]);
            }
        }
        else if (comboBonus <= ContinuousBeatBonus.None)
        {
            m_BeatBouns = ContinuousBeatBonus.None;
        }
    }

    public void OnBeatResult(BeatResultRank rank, RainbowBallType ballType)
    {
        // Clip slots: 3 for a miss, 0 for single-colour balls, 1 for two-colour balls, and 2 for
        // any other type.
        if (rank == BeatResultRank.Miss)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[3]);
        }
        else
        {
            if (ballType == RainbowBallType.Red ||
                ballType == RainbowBallType.Yellow ||
                ballType == RainbowBallType.Blue)
            {
                mBeatAudio.PlayOneShot(m_BeatClip[0]);
            }
            else if (ballType == RainbowBallType.RB ||
                ballType == RainbowBallType.RY ||
                ballType == RainbowBallType.YB)
            {
                mBeatAudio.PlayOneShot(m_BeatClip[1]);
            }
            else
            {
                mBeatAudio.PlayOneShot(m_BeatClip[2]);
            }
        }
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        if (null != m_ShowTime)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

}
