using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// Scoring of the taigu drum balls. A hit is ranked by its distance from the check point
/// (Perfect within 3/13 of the judge range, Cool within 7/13, Good within 11/13, Bad within the
/// range, Miss beyond). The base marks are Miss 0, Bad 250, Good 300, Cool 400, Perfect 500;
/// Good and better add one to the combo, Bad and Miss break it; every ten combo add 10 percent,
/// up to 100 percent.
/// </summary>
public class CTaiguBeatResult
{
    private static readonly int[] s_BaseMark = new int[5] { 0, 250, 300, 400, 500 };
    private const int ComboBonusPercent = 10;

    private float mTotalRange = 0f;
    private float mPerfectRange = 0f;
    private float mCoolRange = 0f;
    private float mGoodRange = 0f;

    private WrappedInt mComboCount = new WrappedInt();
    private WrappedInt mLatestBeatMark = new WrappedInt();
    private WrappedInt mLatestBeatRank = new WrappedInt();
    private WrappedInt mLatestRoundMark = new WrappedInt();
    private List<WrappedInt> mLatestRoundRank = new List<WrappedInt>();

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

    public List<WrappedInt> LatestRoundRank
    {
        get { return mLatestRoundRank; }
    }

    public void InitResult(float range)
    {
        mTotalRange = range;
        mPerfectRange = 3f * range / 13f;
        mCoolRange = 7f * range / 13f;
        mGoodRange = 11f * range / 13f;

        mComboCount.Value = 0;
        mLatestBeatMark.Value = 0;
        mLatestBeatRank.Value = 0;
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Clear();
    }

    public bool InCheckRange(float offset)
    {
        return offset >= -mTotalRange && offset <= mTotalRange;
    }

    /// <summary>
    /// The rank a hit at this distance from the check point gets.
    /// </summary>
    public BeatResultRank RankOf(float offset)
    {
        float distance = offset < 0f ? -offset : offset;
        if (distance <= mPerfectRange)
        {
            return BeatResultRank.Perfect;
        }
        if (distance <= mCoolRange)
        {
            return BeatResultRank.Cool;
        }
        if (distance <= mGoodRange)
        {
            return BeatResultRank.Good;
        }
        if (distance <= mTotalRange)
        {
            return BeatResultRank.Bad;
        }
        return BeatResultRank.Miss;
    }

    /// <summary>
    /// Scores a hit at this distance from the check point.
    /// </summary>
    public void AddBeatCheck(float offset)
    {
        AddRank(RankOf(offset));
    }

    /// <summary>
    /// Scores a ball that passed without a hit.
    /// </summary>
    public void AddBeatMiss()
    {
        AddRank(BeatResultRank.Miss);
    }

    private void AddRank(BeatResultRank rank)
    {
        if (rank >= BeatResultRank.Good)
        {
            ++mComboCount.Value;
        }
        else
        {
            mComboCount.Value = 0;
        }

        int multiple = mComboCount.Value > 100 ? 10 : mComboCount.Value / 10;
        int mark = s_BaseMark[(int)rank - 1];
        mLatestBeatMark.Value = mark + mark * multiple * ComboBonusPercent / 100;
        mLatestBeatRank.Value = (int)rank;
        mLatestRoundMark.Value += mLatestBeatMark.Value;
        mLatestRoundRank.Add(mLatestBeatRank.Clone());
    }

    /// <summary>
    /// The round's mark and ranks start again; the combo carries on.
    /// </summary>
    public void StartNewRound()
    {
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Clear();
    }
}
