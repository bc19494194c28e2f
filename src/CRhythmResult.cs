/*
 * Tracks scoring for a run of rhythm beats: the current combo, the latest beat's score and rank,
 * the current round's running score and the ranks recorded this round. AddBeatCheck updates all of
 * these from one beat's outcome. StartNewRound clears only the round totals, so the combo carries
 * across rounds, while InitResult clears everything.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;

public class CRhythmResult
{
    //
    // 数据
    //
    private WrappedInt          mComboCount     = new WrappedInt();         // 当前连击数
    private WrappedInt          mLatestBeatMark     = new WrappedInt();     // 最新一个节拍的得分
    private WrappedInt          mLatestBeatRank     = new WrappedInt();     // 最新一个节拍的判定等级
    private WrappedInt          mLatestRoundMark    = new WrappedInt();     // 目前一共的反馈得分
    private List<WrappedInt>    m_listLatestRoundRank = new List<WrappedInt>(); // 最新一组的节拍判定等级列表， 以当前判定为准

    // 无参数构造函数
    public CRhythmResult() 
    { 

    }

    //
    // 属性
    //

    public WrappedInt ComnoCount
    {
        get { return mComboCount; }
    }

    public WrappedInt LatestBeatMark
    {
        get { return mLatestBeatMark; }
    }

    public WrappedInt LatestBeatRank
    {
        get { return mLatestBeatRank; }
    }

    public WrappedInt LatestRoundMark
    {
        get { return mLatestRoundMark; }
    }

    public List<WrappedInt> ListLatestRoundRank
    {
        get { return m_listLatestRoundRank; }
    }

    //
    // 方法
    //
    public void InitResult()
    {
        mComboCount.Value = 0;
        mLatestBeatMark.Value = 0;
        mLatestBeatRank.Value = 0;
        mLatestRoundMark.Value = 0;

        m_listLatestRoundRank.Clear();
    }
    public void AddBeatCheck(CRhythmOverInfo overInfo)
    {
        BeatResultRank latestRank = overInfo.m_ResultRank;
        // A rank with byte value 0 breaks the combo; any higher rank extends it.
        if ((byte)latestRank <= 0)
        {
            mComboCount.Value = 0;
        }
        else
        {
            ++mComboCount.Value;
        }

        // The multiplier is combo / 10 in integer steps up to a combo of 100, and 10 above that.
        // For example, score 100, combo 25 and bonus 5 give 100 + 100 × 2 × 5 / 100 = 110.
        int multiple = mComboCount.Value > 100 ? 10 : mComboCount.Value / 10;
        int score = overInfo.m_nScore;
        mLatestBeatMark.Value = score + (score * multiple * overInfo.m_nBonus) / 100;
        mLatestBeatRank.Value = (byte)latestRank;
        mLatestRoundMark.Value += mLatestBeatMark.Value;

        // 记录当前节拍 判定等级
        m_listLatestRoundRank.Add(mLatestBeatRank.Clone());
    }
    public void StartNewRound()
    {
        mLatestRoundMark.Value = 0;

        m_listLatestRoundRank.Clear();
    }
}
