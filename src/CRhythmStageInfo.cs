/*
 * Parses a stage definition from text bytes into per-round lists of ball types, hint display
 * windows and match values. LoadStageInfo reads the text line by line. Lines starting with '#'
 * carry tags: a Round line collects a numbered note string, and a PatEnd line hands the collected
 * rounds to AnalysisRoundNote and clears them. Lines starting with '@' give show-time windows, and
 * any other line is a key:value pair. AnalysisRoundNote turns each note digit into a ball type and
 * simulates perfect play with a CRhythmResult, totalling the score reachable in the block into
 * m_AllCombo.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Common;

/// <summary>
/// 节奏互动比赛舞台球显示时间
/// </summary>
public class CRhythmShowTime
{
    public int BeginTime;
    public int EndTime;
}

/// <summary>
/// Rhythm互动轮信息
/// </summary>
public class CRhythmRoundInfo
{
    public int RoundNO;
    /// <summary>
    /// Holds the Begin and End markers as well as playable balls, in note order.
    /// </summary>
    public List<RhythmBallType> BallList = new List<RhythmBallType>();
    /// <summary>
    /// Stays true until the round holds a ball type that CRhythmBallType.IsValid accepts; Begin and
    /// End markers alone leave it true.
    /// </summary>
    public bool m_bAllEmpty = true;
}

/// <summary>
/// Rhythm比赛阶段信息
/// </summary>
public class CRhythmStageInfo : CMatchStageInfo
{
    /// <summary>
    /// 回合信息
    /// </summary>
    public List<CRhythmRoundInfo> RoundInfoList = new List<CRhythmRoundInfo>();

    /// <summary>
    /// 球显示时间，用于提示
    /// </summary>
    public List<CRhythmShowTime> ShowTimeList = new List<CRhythmShowTime>();

    public uint MaxBallNum
    {
        get
        {
            return CRhythmBallType.Count;
        }
    }

    /// <summary>
    /// 读取阶段信息
    /// </summary>
    /// <param name="stageInfo"></param>
    public override void LoadStageInfo(byte[] stageInfo)
    {
        using (MemoryStream ms = new MemoryStream(stageInfo))
        {
            using (StreamReader sr = new StreamReader(ms, CommonFunc.GetCharsetEncoding()))
            {
                char[] slash = { ' ', '\t' };
                char[] enterslash = { ' ', '\r', '\n', '\t' };

                Dictionary<int, string> RoundIndexNote = new Dictionary<int, string>();
                string strLine = null;
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine != string.Empty)
                    {
                        // Trailing CR, LF, spaces and tabs, and leading spaces and tabs, are
                        // stripped before the first character is tested for a flag.
                        strLine = strLine.TrimEnd(enterslash);
                        strLine = strLine.TrimStart(slash);

                        if (BeginWithFlag(strLine, '#'))
                        {
                            // stage tag
                            StageTag tag = AnalyseTag(ref strLine, '#');
                            if (tag == StageTag.Round)
                            {
                                // note
                                strLine = strLine.Replace(" ", string.Empty);
                                string strRoundNO = string.Empty;
                                string strRoundNote = string.Empty;
                                SeparateString(strLine, ':', ref strRoundNO, ref strRoundNote);
                                int roundNO = Convert.ToInt32(strRoundNO);
                                // A repeated round number within one block is logged, and the
                                // first note is kept.
                                if (!RoundIndexNote.ContainsKey(roundNO))
                                {
                                    RoundIndexNote.Add(roundNO, strRoundNote);
                                }
                                else
                                {
                                    Debug.LogError("CRhythmStageInfo LoadStageInfo Error: Round NO is duplicate " + strRoundNO);
                                }
                            }
                            else if (tag == StageTag.PatEnd)
                            {
                                // 解析当前小节
                                AnalysisRoundNote(RoundIndexNote);
                                // Clearing after each block means a round number can appear again
                                // in a later block, and its round is appended to RoundInfoList
                                // once more.
                                RoundIndexNote.Clear();
                            }
                        }
                        else if (BeginWithFlag(strLine, '@'))
                        {
                            // show time data
                            strLine = strLine.Replace(" ", string.Empty);
                            string strShowTime = string.Empty;
                            string strBeginTime = string.Empty;
                            string strEndTime = string.Empty;
                            SeparateString(strLine, ':', ref strShowTime, ref strBeginTime, ref strEndTime);
                            int nBeginTime = Convert.ToInt32(strBeginTime);
                            int nEndTime = Convert.ToInt32(strEndTime);
                            // A window is kept only if it starts after zero and ends later than it
                            // starts; other windows are dropped without a log.
                            if (nBeginTime > 0 && nBeginTime < nEndTime)
                            {
                                CRhythmShowTime newShowTime = new CRhythmShowTime();
                                newShowTime.BeginTime = nBeginTime;
                                newShowTime.EndTime = nEndTime;
                                ShowTimeList.Add(newShowTime);
                            }
                        }
                        else
                        {
                            // Info
                            string key = string.Empty;
                            string value = string.Empty;
                            SeparateString(strLine, ':', ref key, ref value);
                            // Keys are upper-cased, so any letter casing in the file reaches
                            // SetMatchValue as the same key.
                            key = key.ToUpper();
                            SetMatchValue(key, value);
                        }
                    }
                }

                sr.Close();
            }

            ms.Close();
        }
    }

    /// <summary>
    /// Builds a CRhythmRoundInfo for each collected round, and adds up into m_AllCombo the beat
    /// scores a player would earn by ranking every ball Perfect, with the combo carried across the
    /// block's rounds.
    /// </summary>
    private void AnalysisRoundNote(Dictionary<int, string> roundNote)
    {
        CRhythmResult perfectRR = new CRhythmResult();

        CRhythmOverInfo overInfo = null;
        CRhythmOperator Operator = null;

        // 预分配好，精确状态下的各种节拍的结果数据
        Dictionary<RhythmBallType, CRhythmOverInfo> dicPerfectOverInfo = new Dictionary<RhythmBallType, CRhythmOverInfo>();
        // Byte values 0 to 9 are probed, matching the one-digit codes a note string can hold.
        // Begin and End get no operator, so they have no perfect result. The other operators are
        // built with null only to read their perfect result.
        for (int byType = 0; byType < 10; ++byType)
        {
            RhythmBallType theBallType = (RhythmBallType)(byte)byType;

            switch (theBallType)
            {
                case RhythmBallType.Begin:
                    Operator = null;
                    break;
                case RhythmBallType.Click:
                    Operator = new CRhythmOperatorClick(null);
                    break;
                case RhythmBallType.DoubleClick:
                    Operator = new CRhythmOperatorDoubleClick(null);
                    break;
                case RhythmBallType.BevelTR:
                    Operator = new CRhythmOperatorBevelTR(null);
                    break;
                case RhythmBallType.BevelBL:
                    Operator = new CRhythmOperatorBevelBL(null);
                    break;
                case RhythmBallType.LongPress:
                    Operator = new CRhythmOperatorLongPress(null);
                    break;
                case RhythmBallType.DoubleLongPress:
                    Operator = new CRhythmOperatorDoubleLongPress(null);
                    break;
                case RhythmBallType.SlideByArc:
                    Operator = new CRhythmOperatorSlideByArc(null);
                    break;
                case RhythmBallType.Batter:
                    Operator = new CRhythmOperatorBatter(null);
                    break;
                case RhythmBallType.End:
                    Operator = null;
                    break;
            }

            if (Operator != null)
            {
                dicPerfectOverInfo.Add(theBallType, Operator.GetPerfectOverInfo());
            }
        }

        // perfectRR
        perfectRR.InitResult();

        // All combo 
        m_AllCombo = 0;

        // lastBall persists across the block's rounds, so an End at the start of a round refers to
        // the last ball of the previous round.
        RhythmBallType lastBall = RhythmBallType.Begin;
        foreach (KeyValuePair<int, string> item in roundNote)
        {
            // create round
            CRhythmRoundInfo RoundInfo = new CRhythmRoundInfo();

            // insert round NO.
            RoundInfo.RoundNO = item.Key;

            // round note
            string str1 = item.Value;
            for (int i = 0; i < str1.Length; ++i)
            {
                // Each character is one ball code; a non-digit makes int.Parse throw and ends the
                // load.
                RhythmBallType val1 = (RhythmBallType)(byte)int.Parse(str1.Substring(i, 1));
                // Begin and End markers are kept alongside playable types; any other code is
                // logged and skipped.
                if (CRhythmBallType.IsValid(val1) || (RhythmBallType.Begin == val1) || (RhythmBallType.End == val1))
                {
                    // insert ball NO.
                    RoundInfo.BallList.Add(val1);

                    if (RoundInfo.m_bAllEmpty && CRhythmBallType.IsValid(val1))
                    {
                        RoundInfo.m_bAllEmpty = false;
                    }

                    // 舞蹈信息
                    if (RhythmBallType.Begin != val1)
                    {
                        // Begin markers neither score nor change lastBall. An End scores again as
                        // the ball before it, so LongPress followed by End adds two LongPress
                        // beats. Two Ends in a row score only once, because lastBall becomes End,
                        // which has no perfect result.
                        if (RhythmBallType.End != val1)
                        {
                            lastBall = val1;
                        }

                        // 找到当前节拍的 完美判定结果数据
                        if (dicPerfectOverInfo.ContainsKey(lastBall))
                        {
                            overInfo = dicPerfectOverInfo[lastBall];
                            perfectRR.AddBeatCheck(overInfo);

                            // 增加当前完美情况下，可以获得的反馈奖励
                            m_AllCombo += perfectRR.LatestBeatMark.Value;
                        }

                        lastBall = val1;
                    }
                }
                else
                {
                    Debug.LogError("CRhythmStageInfo.AnalysisRoundNote Error: Ball type = " + val1.ToString ());
                }
            }

            RoundInfoList.Add(RoundInfo);
            // Only the round score and rank list reset here; the combo, and with it the score
            // multiplier, keeps growing through the block.
            perfectRR.StartNewRound();
        }
    }
}
