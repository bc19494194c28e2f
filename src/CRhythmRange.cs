/*
 * Classifies a rhythm ball's signed offset from the hit point, deciding whether it lies inside the
 * checkable window and which beat rank it earns. A single lazily created instance computes
 * everything once, in its constructor. It takes a total window from CRhythmMode's area bounds and
 * scales a nested band for each rank from it; the check methods only read these values. Negative
 * offsets are measured by magnitude against the left bound, and zero or positive ones against the
 * right bound. Fuzzy variants repeat the check with the offset nudged by a tolerance, and a
 * separate percentage rule ranks long-press drags.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;

/// <summary>
/// Rhythm球区间计算
/// </summary>
public class CRhythmRange
{
    //
    // 数据
    //

    private Vector2                          m_pointTotalRange = Vector2.zero;
    /// <summary>
    /// Per-rank bands, where x is the left limit and y the right limit. They are added from widest
    /// (Bad) to narrowest (Perfect), and CalcResultRank depends on meeting them in that order.
    /// </summary>
    private Dictionary<BeatResultRank, Vector2> m_dicPointRange  = new Dictionary<BeatResultRank,Vector2>();

    //
    // 方法
    //

    // 构造函数
    private CRhythmRange()
    {
        InitData();
    }

    // 单例
    private static CRhythmRange instance = null;

    private static readonly object padlock = new object();
    public static CRhythmRange Instance
    {
        get
        {
            if (instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each building an instance.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CRhythmRange();
                    }
                }
            }
            return instance;
        }
    }

    private void InitData()
    {
        m_pointTotalRange.x = CRhythmMode.CheckAreaLeft;
        m_pointTotalRange.y = CRhythmMode.CheckAreaRight;

        // This guard keeps a repeat call from adding duplicate keys, which Dictionary.Add would
        // throw on.
        if (m_dicPointRange.Count <= 0)
        {
            Dictionary<BeatResultRank, float> dicResultRange = new Dictionary<BeatResultRank, float>();
            dicResultRange.Add(BeatResultRank.Bad, 1f);
            dicResultRange.Add(BeatResultRank.Good, 84.615f / 100f);        // 11/13
            dicResultRange.Add(BeatResultRank.Cool, 53.846f / 100f);        // 07/13
            dicResultRange.Add(BeatResultRank.Perfect, 23.077f / 100f);     // 03/13

            // Stepping the enum with ++ assumes Bad, Good, Cool and Perfect are consecutive
            // ascending values; a value missing from dicResultRange would make the lookup throw.
            for (BeatResultRank beatRank = BeatResultRank.Bad; beatRank <= BeatResultRank.Perfect; ++beatRank)
            {
                float range = dicResultRange[beatRank];
                // For example, with a left bound of 13, Good gets 13 × 0.84615 ≈ 11, Cool about 7
                // and Perfect about 3.
                Vector2 v2Range = new Vector2(m_pointTotalRange.x * range, m_pointTotalRange.y * range);
                m_dicPointRange.Add(beatRank, v2Range);
            }
        }

        // The right bound is extended only after the bands are built, so the miss area counts as
        // in range for CheckBallInRange but falls outside every rank band and ranks Miss.
        m_pointTotalRange.y += CRhythmMode.MissAreaRight;
    }

    /// <summary>
    /// 判断当前球位置范围
    /// 范围   : 返回在判定范围内
    /// 未到达 : 表示超前
    /// 漏掉了 : 表示过了
    /// </summary>
    public RhythmBallRange CheckBallInRange(float range)
    {
        RhythmBallRange type = RhythmBallRange.Right;

        // With total bounds (13, 18), -10 gives Range, -15 gives Left, 17 gives Range and 20 gives
        // Right.
        if (range < 0)
        {
            type = RhythmBallRange.Left;
            if (Mathf.Abs ( range ) <= m_pointTotalRange.x)
            {
                type = RhythmBallRange.Range;
            }
        }
        else
        {
            type = RhythmBallRange.Right;
            if (range <= m_pointTotalRange.y)
            {
                type = RhythmBallRange.Range;
            }
        }

        return type;
    }

    /// <summary>
    /// 模糊判断球的位置
    /// </summary>
    /// <returns></returns>
    public bool IsBallInRange_FuzzyCheck(float fBeatOffset, int nDeltaFuzzy)
    {
        RhythmBallRange type = CheckBallInRange(fBeatOffset);

        if (RhythmBallRange.Range == type)
        {
            // 非常幸福，直接在判定区间内
            return true;
        }

        // With a positive tolerance, both retries move the offset toward zero; for example, with a
        // left bound of 13 and tolerance 3, -15 becomes -12 and passes.
        if (RhythmBallRange.Left == type)
        {
            // 判定不成功，尝试向右再偏移一点，看是否能落在范围内
            return RhythmBallRange.Range == CheckBallInRange(fBeatOffset + nDeltaFuzzy);
        }

        if (RhythmBallRange.Right == type)
        {
            // 判定不成功，尝试向左再偏移一点，看是否能落在范围内
            return RhythmBallRange.Range == CheckBallInRange(fBeatOffset - nDeltaFuzzy);
        }

        return false;
    }

    /// <summary>
    /// 计算判定结果等级
    /// </summary>
    /// <returns></returns>
    public BeatResultRank CalcResultRank(float range)
    {
        BeatResultRank result = BeatResultRank.Miss;

        // Walks the bands from widest to narrowest and stops at the first one that does not
        // contain the offset, so the result is the narrowest containing band; offsets outside Bad
        // stay Miss. With a right bound of 13, an offset of 5 fits Bad (13), Good (11) and Cool
        // (7) but not Perfect (3), giving Cool.
        foreach (KeyValuePair<BeatResultRank, Vector2> kvp in m_dicPointRange)
        {
            bool bCheckIn = false;

            if (range < 0)
            {
                if (Mathf.Abs(range) <= kvp.Value.x)
                {
                    bCheckIn = true;
                }
            }
            else
            {
                if (range <= kvp.Value.y)
                {
                    bCheckIn = true;
                }
            }

            // 小范围
            if (bCheckIn)
            {
                result = kvp.Key;
            }
            else
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the best of three ranks: at the offset, and at the offset shifted each way by
    /// nDeltaFuzzy. Comparing by byte value assumes better ranks have larger values, and a zero
    /// tolerance skips the extra checks.
    /// </summary>
    public BeatResultRank CalcResultRank_Fuzzy(float range, int nDeltaFuzzy)
    {
        BeatResultRank result = CalcResultRank(range);

        if (0 == nDeltaFuzzy)
        {
            // 无模糊判定
            return result;
        }

        // 取得向左偏移nDeltaFuzzy后的判定结果
        BeatResultRank res_left = CalcResultRank(range - nDeltaFuzzy);

        // 取得向右偏移nDeltaFuzzy后的判定结果
        BeatResultRank res_right = CalcResultRank(range + nDeltaFuzzy);

        // 取得上述3者中效果最好的一个
        result = (BeatResultRank)Mathf.Max((byte)result, (byte)res_left, (byte)res_right);

        return result;
    }

    // 长按拖动 类型，计算判定结果等级 
    public BeatResultRank CalcResultRankByPercent(float dragLength, float totalLength)
    {
        BeatResultRank beatResult = BeatResultRank.Miss;

        // For example, 9 / 10 = 0.9 ranks Cool. A zero totalLength gives infinity for a positive
        // drag, which ranks Perfect, and NaN for a zero drag, which fails every test and stays
        // Miss.
        float fPercent = dragLength / totalLength;
        if (fPercent >= 0.95f)
        {
            beatResult = BeatResultRank.Perfect;
        }
        else if (fPercent >= 0.9f)
        {
            beatResult = BeatResultRank.Cool;
        }
        else if (fPercent >= 0.85f)
        {
            beatResult = BeatResultRank.Good;
        }
        else if (fPercent >= 0.8f)
        {
            beatResult = BeatResultRank.Bad;
        }

        return beatResult;
    }
}
