/*
 * Plays audition sound cues through two AudioSources added in Start. One source plays round cues
 * such as Ready, Go and show time. The other plays beat feedback: tap success or failure, judge
 * ranks and combo sounds. The show-time and judge clips are skipped when they are not assigned.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 播放试镜背景音
/// </summary>
public class AuditionSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_BeatMissClip;	//点击鼓点失败，播放的miss

    [SerializeField]
    private AudioClip m_BeatSucClip;   //点击鼓点成功，但是没有产生分值，用来播放的点击鼓声

    [SerializeField]
    private AudioClip[] m_JudgeClip;	//打点后倒计时的声音，比如perfect', 'cool', 'good', 'bad', 'miss'

    [SerializeField]
    private AudioClip[] m_ContinuousPClip;	//连击的声音，比如AllPerfect', 'Perfect2', 'Perfect3', , 'Perfect4  ,'Perfect5'

    [SerializeField]
    private AudioClip m_ReadyClip;

    [SerializeField]
    private AudioClip m_GoClip;

    [SerializeField]
    private AudioClip m_ShowTime;

    private AudioSource mRoundAudio; //轮次音效，比如准备、go等
    private AudioSource mBeatAudio; //鼓点上面的评分音效

    void Start()
    {
        // Both sources are created here, so every handler relies on Start having run first.
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio = gameObject.AddComponent<AudioSource>();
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
        // The first parameter is cast through byte to MatchCountDown; values other than Ready and
        // Go play nothing.
        MatchCountDown index = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (index == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if(index == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    void OnBeatResult(BeatResultRank rank)
	{
		// Rank value 1 plays the first judge clip; ranks past the end of the array are ignored.
		int rankIndex = (byte)rank - 1;
		if (rankIndex < m_JudgeClip.Length)
		{
			AudioClip clip = m_JudgeClip[rankIndex];
			if (clip != null)
			{
				mBeatAudio.PlayOneShot(clip);
			}
		}
    }

	void OnBeatContinuousP(int continuousPCount)
	{
		var bonus = CommonFunc.CalcuPerfectBonus(continuousPCount);

		// A bonus of 0 plays nothing, and bonus n plays combo clip n-1, so the array needs an
		// entry for each bonus level.
		if((byte)bonus > 0)
		{
			int index = ( (byte)bonus - 1 ) ;
			mBeatAudio.PlayOneShot(m_ContinuousPClip[index]);
		}
    }
    
    //打点的反馈音
    public void OnBeatDown(bool isValid)
    {
        if (isValid)
        {
            mBeatAudio.PlayOneShot(m_BeatSucClip);
        }
        else
        {
            mBeatAudio.PlayOneShot(m_BeatMissClip);
        }
    }
}
