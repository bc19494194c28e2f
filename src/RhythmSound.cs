/*
 * Plays rhythm-mode sounds through three AudioSources added in Start: one for the round cues, one
 * for hit, beat and miss sounds, and one for combo bonuses. Hit and beat sounds share a source, so
 * a new one cuts off the last, and a miss also silences the combo source and resets the bonus
 * tier. Any call that plays audio before Start has run finds the sources unset.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class RhythmSound:MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;

    [SerializeField]
    private AudioClip m_GoClip;

    [SerializeField]
    private AudioClip []m_HitClip;  // 击中 index = ballType - 1 // 打击的音效，不能单独列出来。

    [SerializeField]
    private AudioClip []m_BeatClip; // 节拍 index = ballType - 1

    [SerializeField]
    private AudioClip []m_ContinuousPClip;
    [SerializeField]
    private AudioClip m_ShowTime;
    [SerializeField]
    private AudioClip m_MissClip;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;
    private AudioSource mComboAudio;

    private ContinuousBeatBonus m_BeatBouns = ContinuousBeatBonus.None;

    void Start()
    {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio = gameObject.AddComponent<AudioSource>();
        mComboAudio = gameObject.AddComponent<AudioSource>();
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        if(m_ShowTime != null){
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline parameter is cast to a byte and then to MatchCountDown; values other
        // than Ready and Go play nothing.
        MatchCountDown eCount = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if(eCount == MatchCountDown.Ready){
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }else if(eCount == MatchCountDown.Go){
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    /// <summary>
    /// The bonus clip plays only when the tier differs from the last one played; for example tier 2
    /// plays m_ContinuousPClip[1] once, and repeats at tier 2 stay silent until a miss resets the
    /// tier.
    /// </summary>
    public void OnBeatCombo(int continuousPCount)
    {
        ContinuousBeatBonus bonus = CRhythmMatch.CalcComboBonus_RhythmMode(continuousPCount);
        if(bonus > ContinuousBeatBonus.None &&
            m_BeatBouns != bonus){
            m_BeatBouns = bonus;
            int idx = (byte)bonus - 1;
            if(idx < m_ContinuousPClip.Length && m_ContinuousPClip[idx] != null) {
                mComboAudio.PlayOneShot(m_ContinuousPClip[idx]);
            }
        }
    }

    public void OnBeatResult(BeatResultRank rank, RhythmBallType ballType)
    {
        if(rank == BeatResultRank.Miss){
            // Cuts off any bonus sound and resets the tier so the next bonus can play again.
            mComboAudio.Stop();
            m_BeatBouns = ContinuousBeatBonus.None;
            mBeatAudio.PlayOneShot(m_MissClip);
        }else{
            int idx = (int)ballType - 1;
            if(idx < m_BeatClip.Length && m_BeatClip[idx] != null){
                // Assigning the clip and calling Play replaces whatever mBeatAudio is playing,
                // unlike the PlayOneShot used for a miss.
                mBeatAudio.clip = m_BeatClip[idx];
                mBeatAudio.Play();
            }
        }
    }

    public void OnBallHit(RhythmBallType ballType, bool isLoop)
    {
        int idx = (int)ballType - 1;
        // Shares mBeatAudio with OnBeatResult, so a hit sound and a beat sound interrupt each
        // other.
        if(idx < m_HitClip.Length && m_HitClip[idx] != null){
            mBeatAudio.clip = m_HitClip[idx];
            mBeatAudio.Play();
        }
    }
}
