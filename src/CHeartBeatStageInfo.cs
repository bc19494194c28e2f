/*
 * Parses a stage text file into play-time windows and per-round note layouts. LoadStageInfo reads
 * it line by line. '#' lines with the Round tag are buffered by round number in roundNote, and a
 * PatEnd tag turns that buffer into HeartBeatRoundInfo entries in RoundInfoMap and then empties
 * it. '@' lines add begin/end windows to the Select, Tradition, Taigu or ShowTime lists, and other
 * lines are name:value pairs handed to SetMatchValue. Round data is stored only once a PatEnd line
 * follows it, and GetRoundInfoByIndex looks rounds up by number.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

public class HeartBeatSelectTime
{
    public int BeginTime = 0;                                               //叫歌角色ui显示起始点
    public int EndTime = 0;                                                 //叫歌角色ui显示结束点
}

public class HeartBeatTranditionalTime
{
    public int BeginTime = 0;                                               //传统模式起始点
    public int EndTime = 0;                                                 //传统模式结束点
}

public class HeartBeatTaiguTime
{
    public int BeginTime = 0;                                               //太鼓模式起始点
    public int EndTime = 0;                                                 //太鼓模式结束点
}

public class HeartBeatShowTime
{
    public int BeginTime = 0;                                               //showTime起始点
    public int EndTime = 0;                                                 //showTime结束点
}

public class HeartBeatRoundInfo
{
    public byte m_RoundType = 0;                                            //回合类型
    public TaiguRoundInfo m_TaiguInfo = new TaiguRoundInfo();               //太鼓回合数据
    public TranditionalRoundInfo m_TranditionalInfo = new TranditionalRoundInfo(); //传统回合数据
}

public class CHeartBeatStageInfo : CMatchStageInfo 
{
    /// <summary>
    /// Round number to raw text: element 0 holds the mode name, then one note row for Taigu rounds
    /// or two rows for traditional rounds.
    /// </summary>
    Dictionary<int, string[]> roundNote = new Dictionary<int, string[]>();
    public Dictionary<int, HeartBeatRoundInfo> RoundInfoMap = new Dictionary<int, HeartBeatRoundInfo>();


    public List<HeartBeatSelectTime> SelectTimeList = new List<HeartBeatSelectTime>();                 //叫歌角色ui显示时间段表
    public List<HeartBeatTranditionalTime> TranditionalTimeList = new List<HeartBeatTranditionalTime>();//传统模式时间段表
    public List<HeartBeatTaiguTime> TaiguTimeList = new List<HeartBeatTaiguTime>();                     //太鼓模式时间段表
    public List<HeartBeatShowTime> ShowTimeList = new List<HeartBeatShowTime>();
    

    /// <summary>
    /// Each traditional note row must be exactly this many characters long, one per column.
    /// </summary>
    public int MaxBallNum { get { return 6; } }

    public override void LoadStageInfo(byte[] stageInfo)
    {
        using (MemoryStream stream = new MemoryStream(stageInfo))
        {
            using (StreamReader reader = new StreamReader(stream, CommonFunc.GetCharsetEncoding()))
            {
                char[] trimHead = { ' ', '\t' };
                char[] trimEnd = { ' ', '\r', '\n', '\t' };

                roundNote.Clear();
                string statement = null;

                //读歌谱文件
                while ((statement = reader.ReadLine()) != null)
                {
                    // Blank lines are skipped.
                    if (statement != string.Empty)
                    {

                        statement.TrimEnd(trimEnd);
                        statement.TrimStart(trimHead);

                        if (BeginWithFlag(statement, '#'))
                        {
                            // The statement as left by AnalyseTag is what the Round branch parses.
                            StageTag stageTag = AnalyseTag(ref statement, '#');
                            if (stageTag == StageTag.Round)
                            {
                                //去除空格字符便于解析
                                statement = statement.Replace(" ", string.Empty);

                                //按照轮次号进行解析存储
                                SetRoundInfo(statement);
                            }
                            else if (stageTag == StageTag.PatEnd)
                            {
                                //解析同1个轮次号的两行数据
                                AnalysisRoundNote(roundNote);
                                // Emptied after each PatEnd so the next block starts with no
                                // leftover rows.
                                roundNote.Clear();
                            }
                        }
                        else if (BeginWithFlag(statement, '@'))
                        {
                            // Drops the '@'. After spaces are removed, a line such as "@ TAIGU :
                            // 1000 : 5000" becomes "TAIGU:1000:5000" before SeparateString divides
                            // it on ':' into head, begin and end.
                            statement = statement.Substring(1, statement.Length-1);

                            //去除空格字符便于解析
                            statement = statement.Replace(" ", string.Empty);

                            //角色对应的时间段解析
                            string headStr = string.Empty;
                            string beginStr = string.Empty;
                            string endStr = string.Empty;
                            SeparateString(statement, ':', ref headStr, ref beginStr, ref endStr);
                            // Uppercasing lets the head match the uppercase names in
                            // SetRoundTypeTime whatever case the file uses.
                            headStr = headStr.ToUpper();
                            SetRoundTypeTime(headStr, beginStr, endStr);
                        }
                        else
                        {
                            string headString = string.Empty;
                            string endString = string.Empty;
                            SeparateString(statement, ':', ref headString, ref endString);
                            headString = headString.ToUpper();
                            // Any line that is not a tag or a time window is treated as a
                            // name:value setting with an uppercased name.
                            SetMatchValue(headString, endString);
                        }
                    }
                }

                reader.Close();
            }
            stream.Close();
        }
    }

    private void SetRoundInfo(string info)
    {
        // The first character selects the mode: '1' is Taigu, '2' is traditional, and any other
        // character leaves the line unused.
        char type = info[0];
        if (type == '1')          //太鼓模式
        {
            //去除类型字符
            string typeSubStr = info.Substring(1, info.Length - 1);

            string indexStr = string.Empty;
            string noteStr = string.Empty;
            SeparateString(typeSubStr, ':', ref indexStr, ref noteStr);

            // Convert.ToInt32 throws a FormatException if the text before ':' is not a number.
            int index = Convert.ToInt32(indexStr);

            if(!roundNote.ContainsKey(index))
            {
                // A Taigu round gets two slots, the mode name and one note row; a later line with
                // the same index replaces that row.
                roundNote.Add(index, new string[2]);
                roundNote[index][0] = "TAIGU";
            }

            // An index first registered by a traditional line has three slots, so a Taigu line for
            // it overwrites row 1.
            if (roundNote[index].Length > 1)
            {
                roundNote[index][1] = noteStr;
            }
        }
        else if (type == '2')    //传统模式
        {
            //去除类型字符
            string typeSubStr = info.Substring(1, info.Length - 1);

            string indexStr = string.Empty;
            string noteStr = string.Empty;
            SeparateString(typeSubStr, ':', ref indexStr, ref noteStr);

            // The number packs the round and the row: the last digit picks the row, and the rest
            // is the round. For example, "152" gives round 15 and row 2. Last digits 0 or 1 map to
            // row 1, and 2 through 9 map to row 2.
            int numbers = Convert.ToInt32(indexStr);
            int number1 = numbers % 10;
            numbers = numbers / 10;
            number1 = number1 <= 1 ? 1 : 2;

            if (!roundNote.ContainsKey(numbers))
            {
                roundNote.Add(numbers, new string[3]);
                roundNote[numbers][0] = "TRANDITIONAL";
            }

            // If the round was first registered by a Taigu line, its array has only two slots, so
            // a row-2 line is dropped and a row-1 line replaces the Taigu row.
            if (roundNote[numbers].Length > number1)
            {
                roundNote[numbers][number1] = noteStr;
            }
        }
    }

    private void SetRoundTypeTime(string head,string begin,string end)
    {
        // Both bounds must parse as integers. A window is kept only when begin is positive and
        // earlier than end, so "0" to "500" is dropped, and unknown heads are ignored.
        int front = Convert.ToInt32(begin);
        int next = Convert.ToInt32(end);

        if(string.Compare(head, "SELECT") == 0)
        {
            if (front > 0 && front < next)
            {
                HeartBeatSelectTime tempTime = new HeartBeatSelectTime();
                tempTime.BeginTime = front;
                tempTime.EndTime = next;

                SelectTimeList.Add(tempTime);
            } 
        }
        else if (string.Compare(head, "TRADITION") == 0)
        {
            if (front > 0 && front < next)
            {
                HeartBeatTranditionalTime tempTime = new HeartBeatTranditionalTime();
                tempTime.BeginTime = front;
                tempTime.EndTime = next;

                TranditionalTimeList.Add(tempTime);
            } 
        }
        else if (string.Compare(head, "TAIGU") == 0)
        {
            if (front > 0 && front < next)
            {
                HeartBeatTaiguTime tempTime = new HeartBeatTaiguTime();
                tempTime.BeginTime = front;
                tempTime.EndTime = next;

                TaiguTimeList.Add(tempTime);
            } 
        }
        else if (string.Compare(head, "SHOWTIME") == 0)
        {
            if (front > 0 && front < next)
            {
                HeartBeatShowTime tempTime = new HeartBeatShowTime();
                tempTime.BeginTime = front;
                tempTime.EndTime = next;

                ShowTimeList.Add(tempTime);
            } 
        }
    }

    //分析回合数据
    private void AnalysisRoundNote(Dictionary<int, string[]> roundNote)
    {
        foreach(var item in roundNote)
        {
            // Entries with an empty mode name are skipped.
            if(item.Value[0].Length > 0)
            {
                string head = item.Value[0].ToUpper();
                if(string.Compare(head, "TAIGU") == 0)
                {
                    HeartBeatRoundInfo tempTaiguInfo = new HeartBeatRoundInfo();
                    tempTaiguInfo.m_RoundType = (byte)BeatModeType.Taigu;

                    string ballInfoStr = item.Value[1];

                    // Each character becomes one ball: '1' red, '2' blue, '3' boom, and anything
                    // else a Null placeholder that keeps later positions aligned. For example,
                    // "1023" gives Red, Null, Blue, Boom and sets m_bAllEmpty false.
                    for(int i = 0; i < ballInfoStr.Length; ++i)
                    {
                        bool bIsNotNull = true;
                        if(ballInfoStr[i] == '1')
                        {
                            tempTaiguInfo.m_TaiguInfo.BallList.Add((TaiguBallType)((byte)TaiguBallType.Red));
                        }
                        else if (ballInfoStr[i] == '2')
                        {
                            tempTaiguInfo.m_TaiguInfo.BallList.Add((TaiguBallType)((byte)TaiguBallType.Blue));
                        }
                        else if (ballInfoStr[i] == '3')
                        {
                            tempTaiguInfo.m_TaiguInfo.BallList.Add((TaiguBallType)((byte)TaiguBallType.Boom));
                        }
                        else
                        {
                            tempTaiguInfo.m_TaiguInfo.BallList.Add((TaiguBallType)((byte)TaiguBallType.Null));
                            bIsNotNull = false;
                        }

                        if (bIsNotNull)
                        {
                            tempTaiguInfo.m_TaiguInfo.m_bAllEmpty = false;
                        }
                    }

                    RoundInfoMap.Add(item.Key, tempTaiguInfo);
                }
                else if (string.Compare(head, "TRANDITIONAL") == 0 &&
                    item.Value[1].Length == MaxBallNum && item.Value[2].Length == MaxBallNum)
                {
                    HeartBeatRoundInfo tempTranditionalInfo = new HeartBeatRoundInfo();
                    tempTranditionalInfo.m_RoundType = (byte)BeatModeType.Tranditional;

                    List<TranditionalSubNote> pairBall = new List<TranditionalSubNote>();
                    
                    // Columns are scanned in the outer loop and rows in the inner one, so notes
                    // are visited column 0 row 1, column 0 row 2, column 1 row 1, and so on.
                    // Position[0] is the column and Position[1] is the row as 0 or 1.
                    for (int i = 0; i < MaxBallNum; i++)
                    {
                        for (int j = 1; j < 3; j++)
                        {
                            // '8' adds a note to the pending group without emitting it. '9' adds
                            // itself and emits the whole group as one BallList entry. For example,
                            // row 1 "800900" yields a single entry with notes at columns 0 and 3.
                            if (item.Value[j][i] == '8')
                            {
                                TranditionalSubNote dataNote = new TranditionalSubNote();
                                dataNote.Position[0] = i;
                                dataNote.Position[1] = (j-1);

                                pairBall.Add(dataNote);
                            }
                            else if (item.Value[j][i] == '9')
                            {

                                TranditionalSubNote dataNote = new TranditionalSubNote();
                                dataNote.Position[0] = i;
                                dataNote.Position[1] = (j-1);
                                pairBall.Add(dataNote);
                                tempTranditionalInfo.m_TranditionalInfo.BallList.Add(pairBall.ToArray());

                                pairBall.Clear();
                            }
                            else if (item.Value[j][i] != '0')
                            {
                                TranditionalSubNote dataNote = new TranditionalSubNote();
                                dataNote.Position[0] = i;
                                dataNote.Position[1] = (j-1);
                                if (item.Value[j][i] != '1')
                                {
                                    dataNote.Double = true;
                                }
                                pairBall.Add(dataNote);
                                tempTranditionalInfo.m_TranditionalInfo.BallList.Add(pairBall.ToArray());

                                pairBall.Clear();
                            }
                        }
                    }

                    // Dictionary.Add throws if a later PatEnd block defines the same round number
                    // again.
                    RoundInfoMap.Add(item.Key, tempTranditionalInfo);
                }
            }
        }
    }

    public HeartBeatRoundInfo GetRoundInfoByIndex(int nIndex)
    {
        // Returns null for a round number that was never stored.
        if (!RoundInfoMap.ContainsKey(nIndex))
        {
            return null;
        }

        return RoundInfoMap[nIndex];
    }
}
