/*
 * Scores beat rounds by sorting a timing offset into rank bands, building a base mark from the
 * ball count plus a fashion-value addition, scaling that by a percentage for the rank, and adding
 * a bonus for a Perfect streak. InitResult must run first, because it sets the bands and loads the
 * addition list that AddRoundCheck reads.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Common;


public class TranditionalResult
{
    /// <summary>
    /// Indexed by (int)rank - 1 in AddRoundCheck; AddRoundMiss uses index 0, which is zero.
    /// </summary>
    private int[] mBasePercent = {0, 30, 50, 70, 100};

    private const int mContinuousPBonus = 50;
    private WrappedInt mContinuousPCount = new WrappedInt();
    private WrappedInt mLatestRoundMark = new WrappedInt();
    private WrappedInt mLatestRoundRank = new WrappedInt();
    private float mTotalRange;
    private float mPerfectRange;
    private float mCoolRange;
    private float mGoodRange;
    private List<uint> mAdditionList;

    public WrappedInt ContinuousPCount
    {
        get { return mContinuousPCount; }
    }

    public WrappedInt LatestRoundMark
    {
        get { return mLatestRoundMark; }
    }

    public WrappedInt LatestRoundRank
    {
        get { return mLatestRoundRank; }
    }

    /// <summary>
    /// 50·n·(n-1)+500 for n above zero, so 1 ball gives 500 and 3 balls give 800; zero or negative
    /// counts give 0.
    /// </summary>
    private int _CalcuBaseMark(int ballCount)
    {
        int BaseMark = 0;
        if (ballCount > 0)
        {
            BaseMark = mContinuousPBonus * ballCount * (ballCount - 1) + 500;
        }

        return BaseMark;
    }

    /// <summary>
    /// The bands sit at 3/13, 7/13 and 11/13 of the range. With range 13, Perfect is within ±3,
    /// Cool ±7, Good ±11 and Bad ±13, and anything further away is a miss.
    /// </summary>
    public void InitResult(float range)
    {
        mTotalRange = range;
        mPerfectRange = (range*3) / 13; // 0.23076923076923076923076923076923 * r
        mCoolRange = (range*7) / 13; // 0.53846153846153846153846153846154 * r
        mGoodRange = (range*11) / 13; // 0.84615384615384615384615384615385 * r
        mContinuousPCount.Value = 0;
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Value = 0;
        mAdditionList = FashionValueData.GetAdditionData();
    }

    /// <summary>
    /// A Perfect round adds one to the streak; any other rank within the window resets it, and an offset
    /// outside it counts as a miss, which resets it too.
    /// </summary>
    public void AddRoundCheck(float offset, int ballCount)
    {
        BeatResultRank resultRank = BeatResultRank.None;
        
        // Every band bound is inclusive, so an offset exactly on a limit gets the better rank.
        if (offset >= -mPerfectRange && offset <= mPerfectRange)
        {
            resultRank = BeatResultRank.Perfect;
            mContinuousPCount.Value += 1;
        }
        else 
        {
            if (offset >= -mCoolRange && offset <= mCoolRange)
            {
                resultRank = BeatResultRank.Cool;
            }
            else if (offset >= -mGoodRange && offset <= mGoodRange)
            {
                resultRank = BeatResultRank.Good;
            }
            else if (offset >= -mTotalRange && offset <= mTotalRange)
            {
                resultRank = BeatResultRank.Bad;
            }
            else
            {
                AddRoundMiss(ballCount);
                return;
            }
            mContinuousPCount.Value = 0;
        }
        
        // The fashion addition is counted once per ball on top of the base mark.
        int baseMark = _CalcuBaseMark(ballCount);
        baseMark += ballCount * (FashionValueData.GetAdditionFashionValue(resultRank, mAdditionList));
        
        // baseMark * basePercent
        int percentIndex = (int)resultRank - 1;
        // Integer division truncates, so fractional points are dropped.
        int resultValue = (baseMark * mBasePercent[percentIndex]) / 100;

        // The streak already includes this round. With 1 ball and a base of 500 at 100%, the first
        // Perfect scores 500 + 500·1·50/100 = 750 and the second 1000; a non-Perfect round has a
        // streak of 0 and gets no bonus.
        mLatestRoundMark.Value = resultValue + (resultValue * mContinuousPCount.Value * mContinuousPBonus/100);

        mLatestRoundRank.Value = (int)resultRank;
    }

    /// <summary>
    /// The mark is always 0, because index 0 is 0%; the method only resets the streak and records
    /// the Miss rank.
    /// </summary>
    public void AddRoundMiss(int ballCount)
    {
        mContinuousPCount.Value = 0;
        int baseMark = _CalcuBaseMark(ballCount);
        // baseMark * basePercent
        int percentIndex = 0;
        int resultValue = (baseMark * mBasePercent[percentIndex]);
        mLatestRoundMark.Value = resultValue;
        mLatestRoundRank.Value = (int)BeatResultRank.Miss;
    }
}
