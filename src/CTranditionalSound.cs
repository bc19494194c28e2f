/*
 * Plays match sounds for timeline events and beat results on two AudioSources created in Start.
 * One plays the countdown, show-time and hit clips; the other plays beat-rank and combo clips, so
 * a beat sound never shares a source with a countdown.
 */
using UnityEngine;


using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;



/// <summary>
/// 传统matchplay音效播放
/// </summary>
public class CTranditionalSound : MonoBehaviour 
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip m_HitClip;
    [SerializeField]
    private AudioClip[] m_BeatClip;
    [SerializeField]
    private AudioClip[] m_ContinuousPClip;
    [SerializeField]
    private AudioClip m_ShowTime;
    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;

    void Start() 
    {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio = gameObject.AddComponent<AudioSource>();
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // Param 0 is read as a byte and cast to MatchCountDown; values other than Ready and Go
        // play nothing.
        MatchCountDown countDownType = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (countDownType == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (countDownType == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    void OnBeatContinuousP(int continuousPCount)
    { 
        ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(continuousPCount);
        // A bonus level n above zero plays combo clip n - 1, so level 2 plays
        // m_ContinuousPClip[1].
        if ((byte)bonus > 0)
        {
            int index = (byte)bonus - 1;

            mBeatAudio.PlayOneShot(m_ContinuousPClip[index]);
        }
    }

    void OnBeatResult(BeatResultRank rank)
    {
        // Rank 1 plays the first clip; ranks past the end of m_BeatClip play nothing.
        int index = (byte)rank - 1;
        if (index < m_BeatClip.Length)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[index]);
        }
    }

    public void OnBallHit()
    {
        mRoundAudio.PlayOneShot(m_HitClip);
    }
}
