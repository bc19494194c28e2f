/*
 * Scores a rhythm round. InitResult must run first: it turns one check half-width into nested
 * Perfect, Cool and Good windows, and resets all counters. After that, AddBeatCheck or AddBeatMiss
 * runs once per ball, picks a rank, updates the combo, and adds the beat's mark to the round
 * total. StartNewRound clears only the round total and the rank list, so the combo carries across
 * rounds.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.FashionValue;

public class CRainbowBeatResult
{
    private float mTotalRange = 0.0f;
    private float mPerfectRange = 0.0f;
    private float mCoolRange = 0.0f;
    private float mGoodRange = 0.0f;

    /// <summary>
    /// The base mark is picked by the rank's enum value minus one; a miss uses entry 0, which
    /// scores nothing.
    /// </summary>
    private int[] mBaseMark = new int[5] { 0, 250, 300, 400, 500 };
    private const int mComboBonus = 10;
    private List<uint> mAdditionList;

    private WrappedInt mComboCount = new WrappedInt();
    private WrappedInt mLatestBeatMark = new WrappedInt();
    private WrappedInt mLatestBeatRank = new WrappedInt();
    private WrappedInt mLatestRoundMark = new WrappedInt();
    private List<WrappedInt> mLatestRoundRank = new List<WrappedInt>();

    public WrappedInt ComboCount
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
        // The windows are 3/13, 7/13 and 11/13 of the half-width; for example, a range of 13 gives
        // 3, 7 and 11.
        mPerfectRange = 3.0f * mTotalRange / 13.0f;
        mCoolRange = 7.0f * mTotalRange / 13.0f;
        mGoodRange = 11.0f * mTotalRange / 13.0f;

        mComboCount.Value = 0;
        mLatestBeatMark.Value = 0;
        mLatestBeatRank.Value = 0;
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Clear();

        mAdditionList = FashionValueData.GetAdditionData();
    }

    public bool InCheckRange(float range)
    {
        if (range >= -mTotalRange && range <= mTotalRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Offsets are tested from the narrowest window outward, so the first window that contains the
    /// offset sets the rank. An offset outside the full range counts as a miss.
    /// </summary>
    public void AddBeatCheck(float offset)
    {
        BeatResultRank rank = BeatResultRank.None;
        if (offset >= -mPerfectRange && offset <= mPerfectRange)
        {
            rank = BeatResultRank.Perfect;
            mComboCount.Value += 1;
        }
        else if (offset >= -mCoolRange && offset <= mCoolRange)
        {
            rank = BeatResultRank.Cool;
            mComboCount.Value += 1;
        }
        else if (offset >= -mGoodRange && offset <= mGoodRange)
        {
            rank = BeatResultRank.Good;
            mComboCount.Value += 1;
        }
        else if (offset >= -mTotalRange && offset <= mTotalRange)
        {
            rank = BeatResultRank.Bad;
            // A Bad hit still scores its base mark, but it resets the combo to zero.
            mComboCount.Value = 0;
        }
        else
        {
            AddBeatMiss();
            return;
        }
        // The bonus step is combo/10, capped at 10 above a combo of 100. For example, a combo of
        // 35 gives 3, so a mark of 300 becomes 300 + 300*3*10/100 = 390.
        int combo = ((mComboCount.Value > 100) ? mComboBonus : (mComboCount.Value / mComboBonus));
        int index = (int)rank - 1;
        int mark = mBaseMark[index];
        mark += FashionValueData.GetAdditionFashionValue(rank, mAdditionList);

        mLatestBeatMark.Value = mark + mark * combo * mComboBonus / 100;
        mLatestBeatRank.Value = (int)rank;
        mLatestRoundMark.Value += mLatestBeatMark.Value;
        mLatestRoundRank.Add(mLatestBeatRank.Clone());
    }

    public void AddBeatMiss()
    {
        mComboCount.Value = 0;
        int index = 0;
        int mark = mBaseMark[index];

        mLatestBeatMark.Value = mark;
        mLatestBeatRank.Value = (int)BeatResultRank.Miss;
        mLatestRoundMark.Value += mLatestBeatMark.Value;
        mLatestRoundRank.Add(mLatestBeatRank.Clone());
    }

    /// <summary>
    /// The combo and the latest beat rank are left as they are, so a combo survives into the next
    /// round.
    /// </summary>
    public void StartNewRound()
    {
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Clear();
    }
}
