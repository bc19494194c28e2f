/*
 * Reads an audition stage's bytes line by line in the stage encoding, sending each trimmed line to
 * one of three places: round lines fill RoundInfoMap keyed by round number, show-time lines append
 * to ShowTimeList, and every other line goes to the shared SetMatchValue. GetRoundInfoByIndex then
 * serves the parsed rounds to the match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

/// <summary>
/// Stage of the audition mode. Besides the shared "KEY:value" settings, "#Round n: keys" lines
/// give the arrow keys of round n (1 up, 2 down, 3 left, 4 right; 5 to 8 the same keys reversed;
/// any other character no key) and "@ShowTime:b:e" lines the show-time rounds.
/// </summary>
public class AuditionStageInfo : CMatchStageInfo
{
    public Dictionary<int, AuditionRoundInfo> RoundInfoMap = new Dictionary<int, AuditionRoundInfo>();
    public List<AuditionShowTime> ShowTimeList = new List<AuditionShowTime>();

    public override void LoadStageInfo(byte[] stageInfo)
    {
        using (MemoryStream ms = new MemoryStream(stageInfo))
        {
            using (StreamReader sr = new StreamReader(ms, CommonFunc.GetCharsetEncoding()))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (IsComment(line))
                    {
                        continue;
                    }
                    if (BeginWithFlag(line, '#'))
                    {
                        // AnalyseTag strips the flag and the tag word, so "#Round 3: 1 2 5" leaves
                        // "3: 1 2 5", and removing spaces gives "3:125"; lines with any other tag
                        // are skipped.
                        StageTag tag = AnalyseTag(ref line, '#');
                        if (tag == StageTag.Round)
                        {
                            line = line.Replace(" ", string.Empty);
                            string roundNO = string.Empty;
                            string keys = string.Empty;
                            SeparateString(line, ':', ref roundNO, ref keys);
                            int round = 0;
                            if (int.TryParse(roundNO, out round))
                            {
                                // A repeated round number replaces the earlier entry, so the last
                                // line for a round wins.
                                RoundInfoMap[round] = ReadRound(round, keys);
                            }
                        }
                    }
                    else if (BeginWithFlag(line, '@'))
                    {
                        line = line.Replace(" ", string.Empty);
                        string head = string.Empty;
                        string begin = string.Empty;
                        string end = string.Empty;
                        // "@ShowTime:10:20" splits into head "@ShowTime", begin "10" and end "20";
                        // the head is not checked, and a line like "@x:20:10" or one with begin 0
                        // is dropped.
                        SeparateString(line, ':', ref head, ref begin, ref end);
                        int nBegin = 0;
                        int nEnd = 0;
                        if (int.TryParse(begin, out nBegin) && int.TryParse(end, out nEnd) && nBegin > 0 && nBegin < nEnd)
                        {
                            AuditionShowTime showTime = new AuditionShowTime();
                            showTime.BeginTime = nBegin;
                            showTime.EndTime = nEnd;
                            ShowTimeList.Add(showTime);
                        }
                    }
                    else
                    {
                        string key = string.Empty;
                        string value = string.Empty;
                        SeparateString(line, ':', ref key, ref value);
                        SetMatchValue(key.ToUpper(), value);
                    }
                }
            }
        }
    }

    private AuditionRoundInfo ReadRound(int round, string keys)
    {
        AuditionRoundInfo info = new AuditionRoundInfo();
        info.RoundNO = round;
        for (int i = 0; i < keys.Length; ++i)
        {
            // Each character maps to its digit value, so '6' gives 6: reversed, ball type 2; '0',
            // '9' or a letter falls outside 1 to 8 and is skipped.
            int key = keys[i] - '0';
            if (key < 1 || key > 8)
            {
                continue;
            }
            AuditionBallInfo ball = new AuditionBallInfo();
            ball.m_bIsReverse = key > 4;
            ball.m_BallType = (AuditionBallType)(key > 4 ? key - 4 : key);
            info.BallList.Add(ball);
            // Cleared by the first valid key; a round with no valid keys keeps the value
            // AuditionRoundInfo starts with.
            info.m_bAllEmpty = false;
        }
        return info;
    }

    /// <summary>
    /// Returns null when the round was never read.
    /// </summary>
    public AuditionRoundInfo GetRoundInfoByIndex(int round)
    {
        AuditionRoundInfo info = null;
        RoundInfoMap.TryGetValue(round, out info);
        return info;
    }
}
