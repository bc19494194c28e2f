/*
 * Reads a taigu stage file line by line, filling the round and show-time lists and passing every
 * other non-comment line to the shared setting parser. Spaces are stripped from each line, and it
 * is sorted by its first character. LoadStageInfo only appends to the lists, so a second load adds
 * to what the first one left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

/// <summary>
/// The stage of the taigu mode: the shared "KEY:value" settings, one "#Round n: balls" line per
/// round up to "#PatEnd" (a ball per character: '1' red, '2' blue, '3' both drums, any other an
/// empty slot) and "@ShowTime:begin:end" rounds.
/// </summary>
public class CTaiguStageInfo : CMatchStageInfo
{
    public List<TaiguRoundInfo> RoundInfoList = new List<TaiguRoundInfo>();
    public List<CTaiguShowTime> ShowTimeList = new List<CTaiguShowTime>();

    public override void LoadStageInfo(byte[] stageInfo)
    {
        using (StreamReader sr = new StreamReader(new MemoryStream(stageInfo), CommonFunc.GetCharsetEncoding()))
        {
            string line = null;
            while ((line = sr.ReadLine()) != null)
            {
                // Removing every space means no key or value can hold one, and "1 0 2" in a round
                // reads as "102".
                line = line.Trim().Replace(" ", string.Empty);
                string head = string.Empty;
                string body = string.Empty;
                string end = string.Empty;
                if (BeginWithFlag(line, '#'))
                {
                    // Only lines tagged Round are read here; other '#' lines are skipped.
                    if (AnalyseTag(ref line, '#') == StageTag.Round)
                    {
                        SeparateString(line, ':', ref head, ref body);
                        TaiguRoundInfo round = new TaiguRoundInfo();
                        foreach (char c in body)
                        {
                            // Subtracting '0' maps '1' to '3' onto ball types 1 to 3. For example,
                            // the body "1x3" gives 1, Null, 3, and one ball anywhere clears
                            // m_bAllEmpty.
                            TaiguBallType ball = c >= '1' && c <= '3' ? (TaiguBallType)(c - '0') : TaiguBallType.Null;
                            round.BallList.Add(ball);
                            round.m_bAllEmpty &= ball == TaiguBallType.Null;
                        }
                        RoundInfoList.Add(round);
                    }
                }
                else if (BeginWithFlag(line, '@'))
                {
                    SeparateString(line, ':', ref head, ref body, ref end);
                    CTaiguShowTime showTime = new CTaiguShowTime();
                    // Non-numeric text makes Convert.ToInt32 throw a FormatException out of
                    // LoadStageInfo.
                    showTime.BeginTime = Convert.ToInt32(body);
                    showTime.EndTime = Convert.ToInt32(end);
                    // Kept only when it starts at round 1 or later and ends after it.
                    // "@ShowTime:2:5" is kept, while "@ShowTime:5:5" and "@ShowTime:0:3" are
                    // dropped.
                    if (showTime.BeginTime > 0 && showTime.BeginTime < showTime.EndTime)
                    {
                        ShowTimeList.Add(showTime);
                    }
                }
                else if (!IsComment(line))
                {
                    SeparateString(line, ':', ref head, ref body);
                    // Keys are upper-cased first, so "kspeed:2" and "KSPEED:2" pass the same key.
                    SetMatchValue(head.ToUpper(), body);
                }
            }
        }
    }
}
