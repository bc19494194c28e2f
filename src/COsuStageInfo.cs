/*
 * Parses an osu-style text stage into a list of play operators. LoadStageInfo reads the file line
 * by line and tracks the current bracketed section. In HitObjects, numeric lines go to
 * AddNewOperator; in TimingPoints they set the offset and beat values. Metadata and Difficulty
 * key:value lines set the match length, the show-time rounds and shared difficulty values.
 * AddNewOperator picks the operator type by comma-field count, stamps round and index through
 * AddOperatorToList, and converts raw millisecond times with AdjustBeginTime. Every counted
 * operator is scored as Perfect into m_AllCombo, and SetKeyBall runs last to flag the final
 * operator of each round.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PrideLor.Client.Common;

public class COsuStageInfo : CMatchStageInfo
{
    /// <summary>
    /// Line sliders whose length field is at most this value become short slides; longer ones
    /// become press-on operators.
    /// </summary>
    public const float SHORTSLIDETHRESHOLD = 36f;   // 短滑条判断阈值

    private enum EOSU_SECTION : byte //配置文件段
    {
        EOSU_SECTION_NON = 0,
        EOSU_SECTION_HITOBJECTS,
        EOSU_SECTION_TIMEPOINT,
        EOSU_SECTION_DIFFICULTY,
        EOSU_SECTION_METADATA,
    };


    /// <summary>
    /// Filled in file order, with round tags sitting between the operators of consecutive rounds.
    /// </summary>
    private List<COsuOperator> m_OperatorList = new List<COsuOperator>();          //操作序列
    /// <summary>
    /// Raw millisecond time of the first operator converted. Zero means none yet; AdjustBeginTime
    /// measures later times from it.
    /// </summary>
    private float m_firstOperatorTime;                                //操作时间补偿

    /// <summary>
    /// Position of the next operator within the current round; reset to zero after each round tag.
    /// </summary>
    private int m_nCurrentRoundOperatorCount = 0;                           //当局中的操作序列
    /// <summary>
    /// Number of the round being parsed. It starts at 1 and grows after each round tag, so after
    /// loading it is one more than the tag count.
    /// </summary>
    private int m_nRoundCount = 1;                                          //局数
    /// <summary>
    /// Flipped on every round tag.
    /// </summary>
    private bool m_IsRoundEnd = true;                                       //表示当前局是否结束

    /// <summary>
    /// Filled from the Metadata Source line. It must be read before the HitObjects section, because
    /// round tags check it as they are parsed.
    /// </summary>
    public int[] mShowtimeRound;                                            //显示drama的局数
    public OsuMatchType MatchType = OsuMatchType.NormalOsu;

    public COsuStageInfo()
    {
        
    }

    public List<COsuOperator> OperatorList
    {
        get
        {
            return m_OperatorList;
        }
    }

    public int RoundCount
    {
        get
        {
            return m_nRoundCount;
        }
    }

    public override void LoadStageInfo(byte[] stageInfo)
    {
        using (MemoryStream ms = new MemoryStream(stageInfo))
        {
            using (StreamReader sr = new StreamReader(ms, CommonFunc.GetCharsetEncoding()))
            {
                COsuResult allCombo = new COsuResult();
                allCombo.InitOsuResult();
                // The combo total is rebuilt from zero on each load, using a fresh result that
                // scores every counted operator as Perfect.
                m_AllCombo = 0;
                char[] tabspaceSplitter = { ' ', '\t' };
                char[] lineSplitter = { ' ', '\r', '\n', '\t' };
                String tempStr = null;
                EOSU_SECTION curSection = EOSU_SECTION.EOSU_SECTION_NON;
                while ((tempStr = sr.ReadLine()) != null)
                {
                    // Trimming first lets indented section headers and digit-led lines still match
                    // the checks below.
                    tempStr = tempStr.TrimEnd(lineSplitter);
                    tempStr = tempStr.TrimStart(tabspaceSplitter);

                    // 注释的跳过
                    if (IsComment(tempStr))
                    {
                        continue;//如果数据中"//"开头则跳过
                    }

                    // 节
                    if (GetSection(tempStr, ref curSection))
                    {
                        continue;
                    }
                    else if (BeginWithNum(tempStr))  // 数字开头的行
                    {
                        // Numeric lines outside HitObjects and TimingPoints are skipped.
                        if (curSection == EOSU_SECTION.EOSU_SECTION_HITOBJECTS)
                        {
                            AddNewOperator(tempStr, allCombo, ref m_AllCombo);
                        }
                        else if (curSection == EOSU_SECTION.EOSU_SECTION_TIMEPOINT)
                        {
                            string[] numArray = tempStr.Split(',');
                            if (numArray.Length >= 3)
                            {
                                // Each timing line overwrites the previous values, so the last one
                                // wins. The offset is stored in seconds, and mBPM holds
                                // milliseconds per beat: 120 gives 500. A zero or unparsable BPM
                                // gives infinity, since float division does not throw.
                                float offsetTime = 0;
                                float.TryParse(numArray[0], out offsetTime);
                                mOffset = offsetTime / 1000;

                                float bpm = 0;
                                float.TryParse(numArray[1], out bpm);
                                mBPM = 60000 / bpm;

                                int beat = 0;
                                int.TryParse(numArray[2], out beat);
                                // Only a value of 3 changes mBeatN; any other value leaves the
                                // earlier setting.
                                if (beat == 3)
                                {
                                    mBeatN = 3;
                                }
                            }
                        }
                        continue;
                    }

                    // 内容
                    string headString = null;
                    string bodyString = null;
                    if (curSection == EOSU_SECTION.EOSU_SECTION_METADATA)
                    {
                        SeparateString(tempStr, ':', ref headString, ref bodyString);
                        // The Tags value is read as the match length; an unparsable value sets it
                        // to 0.
                        if (headString == "Tags")
                        {
                            float tempLength = 0;
                            float.TryParse(bodyString, out tempLength);
                            mMatchTime = tempLength;
                        }
                        else if (headString == "Source")
                        {
                            // Source holds a comma list of round numbers. Entries that fail to
                            // parse become 0, which no round matches because counting starts at 1.
                            string[] roundShowtimeArray = bodyString.Split(',');
                            mShowtimeRound = new int[roundShowtimeArray.Length];
                            for (int i = 0; i < roundShowtimeArray.Length; ++i )
                            {
                                int tempRoundNum = 0;
                                int.TryParse(roundShowtimeArray[i], out tempRoundNum);
                                mShowtimeRound[i] = tempRoundNum;
                            }
                        }
                    }
                    else if (curSection == EOSU_SECTION.EOSU_SECTION_DIFFICULTY)
                    {
                        SeparateString(tempStr, ':', ref headString, ref bodyString);
                        if (headString == "OverallDifficulty")
                        {
                            int nLevel = 0;
                            int.TryParse(bodyString, out nLevel);
                            // These are static fields, so they are shared by all operators and
                            // stay set until another stage overwrites them.
                            COsuOpBaseMono.s_nDifficultyLevel = nLevel;
                        }
                        else if (headString == "ApproachRate")
                        {
                            int nApproachRate = 0;
                            int.TryParse(bodyString, out nApproachRate);
                            COsuOpBaseMono.s_nApproachRate = nApproachRate;
                        }
                    }
                }
                sr.Close();
            }
            ms.Close();
        }
        // Must run after the whole list is built, because it needs the operator before each round
        // tag.
        SetKeyBall();
        
    }

    /// <summary>
    /// 处理每轮的最后一个操作为 KeyBall
    /// </summary>
    private void SetKeyBall()
    {
        // Example: Click, Click, Tag, Slide, Tag marks the second Click and the Slide. Operators
        // after the last tag are never marked, and a tag with no earlier operator marks nothing.
        COsuOperator lastLegalOperator = null;
        for (int i = 0; i < m_OperatorList.Count; i++ )
        {
            if (m_OperatorList[i].OpType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG)
            {
                if (lastLegalOperator != null)
                {
                    lastLegalOperator.IsKeyBall = true;
                }
            }
            else
            {
                lastLegalOperator = m_OperatorList[i];
            }
        }
    }

    /// <summary>
    /// 尝试解释节行
    /// </summary>
    /// <param name="strLine"></param>
    /// <param name="Section"></param>
    /// <returns></returns>
    private bool GetSection(string strLine, ref EOSU_SECTION Section)
    {
        // len is -1 for an empty line; the length test runs first, so no index is read in that
        // case.
        int len = strLine.Length - 1;
        if (strLine.Length >= 2 && strLine[0] == '[' && strLine[len] == ']')
        {
            // Any bracketed line counts as a header. An unknown name sets NON, so the lines under
            // it are ignored until the next known header.
            Section = EOSU_SECTION.EOSU_SECTION_NON;
            // Every bracket is removed, not just the outer pair.
            string strSection = strLine.Replace("[", string.Empty);
            strSection = strSection.Replace("]", string.Empty);

            if (strSection == "HitObjects")
            {
                Section = EOSU_SECTION.EOSU_SECTION_HITOBJECTS;
            }
            else if (strSection == "Metadata")
            {
                Section = EOSU_SECTION.EOSU_SECTION_METADATA;
            }
            else if (strSection == "TimingPoints")
            {
                Section = EOSU_SECTION.EOSU_SECTION_TIMEPOINT;
            }
            else if (strSection == "Difficulty")
            {
                Section = EOSU_SECTION.EOSU_SECTION_DIFFICULTY;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every operator type, round tags included, is added through here to get its round and index.
    /// Example: two clicks in round 1 get indices 0 and 1, the following tag gets round 1 index 2,
    /// and the next click gets round 2 index 0.
    /// </summary>
    private void AddOperatorToList(COsuOperator o)
    {
        o.Round = m_nRoundCount;
        o.Index = m_nCurrentRoundOperatorCount;
        m_nCurrentRoundOperatorCount++;
        m_OperatorList.Add(o);
    }

    private void AddNewOperator(string strLine, COsuResult allComboResult, ref int allComboMark)
    {
        // The field count selects the operator: 6 is a click, 7 a round tag, 8 a slider. Any other
        // count adds nothing.
        string[] splitResult = strLine.Split(',');
        if (splitResult.Length == 6)//判断Hitobject个数为6   单击
        {
            COsuOperatorClick clickOp = new COsuOperatorClick();
            _GetPositionTimeFromHitObjects(clickOp, splitResult);

            AddOperatorToList(clickOp);

            if (allComboResult != null)
            {
                // Each counted operator is scored as Perfect, so allComboMark accumulates the
                // highest reachable total.
                allComboResult.AddRank(BeatResultRank.Perfect);
                allComboMark += allComboResult.LatestBeatMark.Value;
            }
            else
            {
                Debug.LogError("COsuStageInfo.AddNewOperator allCombo can not be null");
            }
        }
        else if (splitResult.Length == 7)//判断Hitobject个数为7   间隙
        {
            bool isVisibleRound = false;
            COsuOperatorRoundTag rtOp = new COsuOperatorRoundTag();

            if (allComboResult != null)
            {
                // Round tags add no score; they only start a new round in the combo result.
                allComboResult.StartNewRound();
            }
            else
            {
                Debug.LogError("COsuStageInfo.AddNewOperator allCombo can not be null");
            }

            // isVisibleRound的设置
            if (mShowtimeRound != null)
            {
                // The round is marked for show time when its number appears in the Source list;
                // with no Source line it stays false.
                foreach(int roundNum in mShowtimeRound)
                {
                    if (m_nRoundCount == roundNum)
                    {
                        isVisibleRound = true;
                        break;
                    }
                }
            }
            m_IsRoundEnd = !m_IsRoundEnd;
            rtOp.m_nRound = m_nRoundCount;
            rtOp.m_bShowTime = isVisibleRound;

            float fBeginTime = 0.0f;
            float.TryParse(splitResult[2], out fBeginTime);
            // Field 2 is the raw begin time in ms, converted the same way as any other operator's.
            rtOp.BeginTime = AdjustBeginTime(fBeginTime);
            float fEndTime = 0.0f;
            float.TryParse(splitResult[5], out fEndTime);
            // Field 5 is the round's raw end time in ms; the duration is taken from the raw begin
            // and end times of the tag.
            rtOp.m_Duration = (fEndTime - fBeginTime) / 1000;

            AddOperatorToList(rtOp);

            // Incremented after the tag is added, so the tag carries the number of the round it
            // ends.
            m_nRoundCount++;
            m_nCurrentRoundOperatorCount = 0; // 新的一局，序列数重新计
        }
        else if (splitResult.Length == 8)//判断Hitobject个数为8
        {
            // Field 5 holds the curve type and its points separated by '|'; for example,
            // 'L|120:80' is a line to (120,80). Split always returns at least one element, so
            // index 0 exists.
            string[] subsplitResult = splitResult[5].Split('|');
            int nCountBefore = m_OperatorList.Count;

            // Line sliders with more than one target point are dropped and add nothing to the
            // combo total below.
            if (subsplitResult[0] == "L")
            {
                if (subsplitResult.Length == 2)
                {
                    // The target comes from 'x:y' and the start from fields 0 and 1. Passing true
                    // to CalDirection flips y, so a larger y counts as downward.
                    Vector2 des = _GetPositionFromHitObjects(subsplitResult[1].Split(':'));
                    Vector2 scr = _GetPositionFromHitObjects(splitResult);

                    float len = 0.0f;
                    float.TryParse(splitResult[7], out len);//判断操作长度

                    // Field 7 is the slider length: 30 gives a short slide, and 100 gives a
                    // press-on built from length 100.
                    if (len <= SHORTSLIDETHRESHOLD)
                    {
                        COsuOperatorShortSlide shortSlideOp = new COsuOperatorShortSlide();
                        _GetPositionTimeFromHitObjects(shortSlideOp, splitResult);

                        shortSlideOp.Direction = CalDirection(scr, des, true);
                        AddOperatorToList(shortSlideOp);
                    }
                    else
                    {
                        COsuOperatorPressOn pressOnOp = _CreatePressOn(CalDirection(scr, des, true), Mathf.CeilToInt(len));
                        _GetPositionTimeFromHitObjects(pressOnOp, splitResult);
                        AddOperatorToList(pressOnOp);
                    }
                }
            }
            else if (subsplitResult[0] == "B") // 滑条
            {
                float len = 0.0f;
                float.TryParse(splitResult[7], out len);//判断操作长度

                // Bezier sliders keep every control point and their length.
                COsuOperatorSlide osuSlide = _CreateSlide(splitResult, subsplitResult, len);
                AddOperatorToList(osuSlide);
            }

            // This also drops curve types other than L and B.
            if (m_OperatorList.Count == nCountBefore)
            {
                return;
            }

            if (allComboResult != null)
            {
                allComboResult.AddRank(BeatResultRank.Perfect);
                allComboMark += allComboResult.LatestBeatMark.Value;
            }
            else
            {
                Debug.LogError("COsuStageInfo.AddNewOperator allCombo can not be null");
            }
        }
    }

    /// <summary>
    /// Fields that fail to parse leave 0, because float.TryParse sets its output to 0 on failure.
    /// </summary>
    private Vector2 _GetPositionFromHitObjects(string[] splitResult)
    {
        float fTemp = 0.0f;
        Vector2 posDes = new Vector2();
        float.TryParse(splitResult[0], out fTemp);
        posDes.x = fTemp;
        float.TryParse(splitResult[1], out fTemp);
        posDes.y = fTemp;
        return posDes;
    }

    /// <summary>
    /// Fills the position from fields 0 and 1 and the begin time from field 2. The time goes
    /// through AdjustBeginTime, so this call may set the time reference.
    /// </summary>
    private void _GetPositionTimeFromHitObjects(COsuOperator OsuOpt, string[] splitResult)
    {
        float fTemp = 0.0f;
        Vector2 vec2Temp = new Vector2();
        float.TryParse(splitResult[0], out fTemp);
        vec2Temp.x = fTemp;
        float.TryParse(splitResult[1], out fTemp);
        vec2Temp.y = fTemp;
        OsuOpt.Position = vec2Temp;

        float.TryParse(splitResult[2], out fTemp);
        OsuOpt.BeginTime = AdjustBeginTime(fTemp);
    }

    /// <summary>
    /// Converts raw ms to seconds since the first operator, plus mOffset. Example with mOffset 1.5:
    /// a first call with 2000 stores 2000 and returns 1.5, and a later 2500 returns 2.0. The offset
    /// in effect at each call is used, so timing lines should come before hit objects.
    /// </summary>
    public float AdjustBeginTime(float time)
    {
        float fAdjust = 0.0f;
        if (m_firstOperatorTime == 0)
        {
            fAdjust = mOffset;
            m_firstOperatorTime = time;
        }
        else
        {
            fAdjust = (time - m_firstOperatorTime) / 1000 + mOffset;
        }
        return fAdjust;
    }

    /// <summary>
    /// Returns one of eight directions from the angle of des - scr measured clockwise from up. Each
    /// direction covers a 45-degree sector centred on it.
    /// </summary>
    public static OUS_DIRECTION CalDirection(Vector2 scr, Vector2 des, bool isYfowardDown)
    {
        OUS_DIRECTION dir = OUS_DIRECTION.eOUS_DIRECTION_UP;

        Vector2 dirVec = des - scr;
        if (isYfowardDown)//是否y方向向下
        {
            dirVec.y *= -1;
        }
        // Vector2.Angle gives 0 to 180, so leftward vectors are mirrored into 180 to 360. Example:
        // (10,10) with y flipped is (10,-10), angle 135, right-down; (-10,0) gives 90, mirrored to
        // 270, left.
        float ang = Vector2.Angle(Vector2.up, dirVec);
        if (dirVec.x < 0.0f)
        {
            ang = 360 - ang;
        }
        if (ang <= 22.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_UP;
        }
        else if (ang <= 67.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_RIGHTUP;
        }
        else if (ang <= 112.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_RIGHT;
        }
        else if (ang <= 157.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_RIGHTDOWN;
        }
        else if (ang <= 202.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_DOWN;
        }
        else if (ang <= 247.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_DOWNLEFT;
        }
        else if (ang <= 292.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_LEFT;
        }
        else if (ang <= 337.5)
        {
            dir = OUS_DIRECTION.eOUS_DIRECTION_LEFTUP;
        }
        else
        {
            // Angles above 337.5 wrap back to up.
            dir = OUS_DIRECTION.eOUS_DIRECTION_UP;
        }
        return dir;
    }

    private COsuOperatorPressOn _CreatePressOn(OUS_DIRECTION dir, float fLong)
    {
        COsuOperatorPressOn pressOnOp = new COsuOperatorPressOn();
        // Both operands are integers, so the division truncates: length 100 gives 2, and anything
        // under 35 gives 0.
        pressOnOp.time = (Mathf.CeilToInt(fLong)) / 35;
        pressOnOp.Direction = dir;
        pressOnOp.IntervalTime = BeatTime / 4;//节拍间隔1/4
        return pressOnOp;
    }

    /// <summary>
    /// Builds the point list from the start position, then adds each 'x:y' point from the '|' list,
    /// skipping the type token at index 0.
    /// </summary>
    private COsuOperatorSlide _CreateSlide(string[] splitResult, string[] subsplitResult, float len)
    {
        COsuOperatorSlide osuSlide = new COsuOperatorSlide();
        _GetPositionTimeFromHitObjects(osuSlide, splitResult);
        string strHead = null, strBody = null;
        float fx = 0.0f, fy = 0.0f;
        Vector2 vec2Temp = new Vector2();
        List<Vector2> lstPosition = new List<Vector2>();
        lstPosition.Add(osuSlide.Position);
        for (int idx = 1; idx < subsplitResult.Length; ++idx)
        {
            SeparateString(subsplitResult[idx], ':', ref strHead, ref strBody);
            float.TryParse(strHead, out fx);
            float.TryParse(strBody, out fy);
            vec2Temp.x = fx;
            vec2Temp.y = fy;
            // Vector2 is a struct, so reusing vec2Temp still adds a separate copy each time.
            lstPosition.Add(vec2Temp);
        }
        osuSlide.InitOsuSlide(lstPosition, len);
        return osuSlide;
    }
}
