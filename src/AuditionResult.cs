/*
 * Scores a single round from a timing offset. InitResult must run first: it splits the timing
 * window into Perfect, Cool, Good and Bad bands, resets the counters and loads the fashion
 * additions. After that, AddRoundCheck or AddRoundMiss stores the latest mark and rank, which are
 * exposed through the wrapped properties.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.FashionValue;

public class AuditionResult
{
	/// <summary>
	/// Percent of the base mark paid for each level. The level is the rank value minus one, and
	/// index 0 is used for a miss.
	/// </summary>
	private int[] mBasePercent = { 0, 30, 50, 70, 100 }; //积分比例
	private float mTotalRange;
	private float mPerfectRange;
	private float mCoolRange;
	private float mGoodRange;

	private WrappedInt mContinuousPCount = new WrappedInt();
	private WrappedInt mLatestRoundMark = new WrappedInt();
	private WrappedInt mLatestRoundRank = new WrappedInt();
    private List<uint> mAdditionList;
	public WrappedInt ContinuousPCount { get { return mContinuousPCount; } }
	public WrappedInt LatestRoundMark { get { return mLatestRoundMark; } }
	public WrappedInt LatestRoundRank { get { return mLatestRoundRank; } }

    const int mContinuousPBonus = 50;   //击中加分万分比

    private int _CalcuBaseMark(int ballCount)
    {
        int _iMark = 0;
        if (ballCount > 0)
        {
            // Grows with the ball count: 1 ball gives 500 and 4 balls give 50*4*3+500 = 1100. Zero
            // or negative counts give 0.
            _iMark = mContinuousPBonus * ballCount * (ballCount - 1) + 500;
        }
        return _iMark;
    } 

	public void InitResult(float range)
	{
		mTotalRange = range;
		// Bands are fractions of the full window. For example, range 13 gives Perfect within ±3,
		// Cool ±7, Good ±11 and Bad ±13.
		mPerfectRange = 3.0f * mTotalRange / 13.0f;
		mCoolRange = 7.0f * mTotalRange / 13.0f;
		mGoodRange = 11.0f * mTotalRange / 13.0f;

		mContinuousPCount.Value = 0;
		mLatestRoundMark.Value = 0;
		mLatestRoundRank.Value = 0;

        mAdditionList = FashionValueData.GetAdditionData();
	}

	/// <summary>
	/// A Perfect increases the combo count and any other in-window rank resets it; an offset outside the window counts as a miss. The rank value minus one indexes mBasePercent, so
	/// rank values must stay within 1 to 5.
	/// </summary>
	public void AddRoundCheck(float offset, int ballCount)
	{
		BeatResultRank rank = BeatResultRank.None;

		if (offset >= -mPerfectRange && offset <= mPerfectRange)
		{
			rank = BeatResultRank.Perfect;
			mContinuousPCount.Value += 1;
		}
		else if (offset >= -mCoolRange && offset <= mCoolRange)
		{
			rank = BeatResultRank.Cool;
			mContinuousPCount.Value = 0;
		}
		else if (offset >= -mGoodRange && offset <= mGoodRange)
		{
			rank = BeatResultRank.Good;
			mContinuousPCount.Value = 0;
		}
		else if (offset >= -mTotalRange && offset <= mTotalRange)
		{
			rank = BeatResultRank.Bad;
			mContinuousPCount.Value = 0;
		}
		else 
		{
			AddRoundMiss(ballCount);
			return;
		}

        int _iBaseMark = _CalcuBaseMark(ballCount);

        int _iLevel = (int)rank - 1;
        // The fashion addition for the rank is added before the percent is applied.
        _iBaseMark += FashionValueData.GetAdditionFashionValue(rank, mAdditionList);
		// Example: base 1100, no addition and 70% give 770. A combo count of 2 then adds
		// 770*2*50/100 = 770, for 1540. The count is raised before this step, so a first Perfect
		// already counts 1.
		int tempMark = (_iBaseMark * mBasePercent[_iLevel]) / 100;
		mLatestRoundMark.Value = tempMark + ((tempMark * mContinuousPCount.Value * mContinuousPBonus) / 100);
		mLatestRoundRank.Value = (int)rank;
	}

	public void AddRoundMiss(int ballCount)
	{
		mContinuousPCount.Value = 0;
        int _iMark = _CalcuBaseMark(ballCount);

		int _iLevel = 0;
		// mBasePercent[0] is 0, so a miss scores 0 whatever the ball count, and its rank is stored
		// as 1.
		int tempMark = mBasePercent[_iLevel] * _iMark;
		mLatestRoundMark.Value = tempMark;
		mLatestRoundRank.Value = 1;
	}
}
