/*
 * Parses a Rainbow text stage line by line. Lines starting with '#' are tags: Round tags collect
 * note strings until a PatEnd tag hands the batch to AnalysisRoundNote. AnalysisRoundNote turns
 * each string into a RainbowRoundInfo of ball types. Lines starting with '@' add show-time
 * windows. Any other line is a key:value pair, passed to SetMatchValue with its key uppercased.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

public class CRainbowShowTime
{
    public Int32 BeginTime;//this round begin show drama
    public int EndTime;//this round end show drama
}

public class RainbowRoundInfo
{
    public List<RainbowBallType> BallList = new List<RainbowBallType>();
    public bool m_bAllEmpty = true;//if all ball is empty or "0", this round will be end
};

public class CRainbowStageInfo : CMatchStageInfo
{   
    public List<RainbowRoundInfo> RoundInfoList = new List<RainbowRoundInfo>();
    public List<CRainbowShowTime> ShowTimeList = new List<CRainbowShowTime>();

    /// <summary>
    /// Maps note digits 1 to 7 to ball types; filled at the start of LoadStageInfo.
    /// </summary>
    private Dictionary<char, RainbowBallType> m_BeatTypeDic = new Dictionary<char, RainbowBallType>();

    public CRainbowStageInfo()
    { }

    /*local function: analysis the match note file and fill a queue*/
    public override void LoadStageInfo(byte[] stageInfo)
    {
        // Dictionary.Add throws on a duplicate key, so LoadStageInfo can run only once per
        // instance.
        m_BeatTypeDic.Add('1', RainbowBallType.Red);
        m_BeatTypeDic.Add('2', RainbowBallType.Yellow);
        m_BeatTypeDic.Add('3', RainbowBallType.RY);
        m_BeatTypeDic.Add('4', RainbowBallType.Blue);
        m_BeatTypeDic.Add('5', RainbowBallType.RB);
        m_BeatTypeDic.Add('6', RainbowBallType.YB);
        m_BeatTypeDic.Add('7', RainbowBallType.RYB);

        using (MemoryStream ms = new MemoryStream(stageInfo))
        {
            using (StreamReader sr = new StreamReader(ms, CommonFunc.GetCharsetEncoding()))
            {
                char[] tabspaceSplitter = { ' ', '\t' };
                char[] lineSplitter = { ' ', '\r', '\n', '\t' };

                List<string> roundLineList = new List<string>();
                String tempStr = null;
                while ((tempStr = sr.ReadLine()) != null)
                {
                    if (tempStr != string.Empty)
                    {
                        tempStr = tempStr.TrimEnd(lineSplitter);
                        tempStr = tempStr.TrimStart(tabspaceSplitter);

                        StageTag curTag = StageTag.none;
                        // 标签开始
                        if (this.BeginWithFlag(tempStr, '#'))
                        {
                            // 获取标签
                            curTag = this.AnalyseTag(ref tempStr, '#');
                            if (curTag == StageTag.Round)//round line
                            {
                                // 剔除空格字符
                                tempStr = tempStr.Replace(" ", string.Empty);

                                // 行赋值操作
                                String head = string.Empty;
                                String body = string.Empty;
                                this.SeparateString(tempStr, ':', ref head, ref body);
                                // Round lines from several tags accumulate until PatEnd. Round
                                // lines after the last PatEnd are never analysed.
                                roundLineList.Add(body);
                            }
                            else if (curTag == StageTag.PatEnd)//pattern end
                            {
                                AnalysisRoundNote(roundLineList);
                                // Cleared so the next pattern starts with no rows.
                                roundLineList.Clear();
                            }
                        }
                        else if (this.BeginWithFlag(tempStr, '@'))
                        {
                            tempStr = tempStr.Replace(" ", string.Empty);

                            String sFlag = string.Empty;
                            String sBeginTime = string.Empty;
                            String sEndTime = string.Empty;
                            this.SeparateString(tempStr, ':', ref sFlag, ref sBeginTime, ref sEndTime);
                            // Convert.ToInt32 throws FormatException on non-numeric text, and that
                            // exception is not handled here.
                            int iBeginTime = System.Convert.ToInt32(sBeginTime);
                            int iEndTime = System.Convert.ToInt32(sEndTime);

                            // Windows with a begin of 0 or less, or an end not after the begin,
                            // are dropped.
                            if (iBeginTime > 0 && iBeginTime < iEndTime)
                            {
                                CRainbowShowTime showTime = new CRainbowShowTime();
                                showTime.BeginTime = iBeginTime;
                                showTime.EndTime = iEndTime;
                                ShowTimeList.Add(showTime);
                            }
                        }
                        else
                        {
                            String headString = string.Empty;
                            String bodyString = string.Empty;
                            this.SeparateString(tempStr, ':', ref headString, ref bodyString);

                            // Uppercasing makes any letter case in the file yield the same key.
                            headString = headString.ToUpper();

                            SetMatchValue(headString, bodyString);
                        }
                    } // if (tempStr != string.Empty)
                }//while
                sr.Close();
            }//using
            ms.Close();
        }
    }

    /*local fuction: analysis the note line*/
    private void AnalysisRoundNote(List<string> roundNote)
    {
        // The total and the result are reset on each call, so after loading m_AllCombo covers only
        // the last pattern block.
        CRainbowBeatResult allCombo = new CRainbowBeatResult();
        m_AllCombo = 0;
        for (int j = 0; j < roundNote.Count; j ++)
        {
            String noteString = roundNote[j];
            RainbowRoundInfo eachRound = new RainbowRoundInfo();
            // One entry per character keeps slot positions: '0300' gives Empty, RY, Empty, Empty.
            for (int i = 0; i < noteString.Length; i ++ )
            {
                bool isAll = true;
                Char oneChar = noteString[i];
                if (m_BeatTypeDic.ContainsKey(oneChar))// if has a ball 
                {
                    eachRound.BallList.Add(m_BeatTypeDic[oneChar]);
                    // Each ball adds the mark from its beat check to the combo total; empty slots
                    // add nothing.
                    allCombo.AddBeatCheck(0);
                    m_AllCombo += allCombo.LatestBeatMark.Value;
                }
                else
                {
                    eachRound.BallList.Add(RainbowBallType.Empty);
                    isAll = false;
                }
                // Any ball in the row clears m_bAllEmpty; a row such as '000' keeps it true.
                if (isAll)
                {
                    eachRound.m_bAllEmpty = false;
                }
            }
            // Rows from every pattern go into one list, in file order.
            RoundInfoList.Add(eachRound);
        }
    }
}
