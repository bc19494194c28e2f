/*
 * Parses a text stage chart in an osu-like sectioned format into an ordered list of game
 * operators, plus timing, difficulty and metadata values. LoadStageInfo reads line by line,
 * GetSection switches the current section, and each numeric line in HitObjects goes through
 * AddNewOperator, which builds clicks, long presses, slides and round tags and appends them with
 * AddOperatorToList. Round counters, the pending long-press begins and the first-hit time used by
 * AdjustBeginTime build up across lines, so timing points must come before hit objects for their
 * offset to apply. After the whole file is read, SetKeyBall flags the last operator of each round.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using UnityEngine;

public class CSuperOsuStageInfo : CMatchStageInfo
{
    /// <summary>
    /// Path length at or below which a straight two-point slider becomes a short slide with a
    /// single direction instead of a broken slider.
    /// </summary>
    public const float SHORTSLIDETHRESHOLD = 36f;

    /// <summary>
    /// File time in milliseconds of the first hit object passed to AdjustBeginTime; zero means none
    /// has been seen yet.
    /// </summary>
    private float m_firstOperatorTime;
    /// <summary>
    /// Index the next operator gets within the current round; reset to zero after each round tag.
    /// </summary>
    private int m_nCurrentRoundOperatorCount;
    /// <summary>
    /// Round numbers listed in the Metadata "Source" value; a round tag whose round is in this list
    /// is marked as a showtime.
    /// </summary>
    public int[] mShowtimeRound;
    private List<CSuperOsuOperator> m_OperatorList = new List<CSuperOsuOperator>();
    /// <summary>
    /// Round number stamped on operators until the next round tag; starts at 1 and is incremented
    /// after each tag.
    /// </summary>
    private int m_nRoundCount = 1;
    private bool m_IsRoundEnd = true;
    /// <summary>
    /// Used with mBPM to derive a broken slider's MoveTime; replaced by the Difficulty
    /// "SliderMultiplier" value.
    /// </summary>
    private float m_SliderMultiplier = 1.4f;
    /// <summary>
    /// Long-press begin operators waiting for their matching end line; they are never added to the
    /// operator list themselves.
    /// </summary>
    private List<CSuperOsuOperator> m_ListLongPressBeginOp = new List<CSuperOsuOperator>();

    private enum EOSU_SECTION : byte
    {
        EOSU_SECTION_NON,
        EOSU_SECTION_HITOBJECTS,
        EOSU_SECTION_TIMEPOINT,
        EOSU_SECTION_DIFFICULTY,
        EOSU_SECTION_METADATA
    }

    public List<CSuperOsuOperator> OperatorList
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
    /// <summary>
    /// Resets the combo total, then trims each line, skips comments and section headers, and routes
    /// numeric lines by section: hit objects become operators, and timing points set offset and
    /// tempo. Other lines are "key:value" pairs, read only in Metadata and Difficulty. Values that
    /// fail to parse become zero, because TryParse outputs its default.
    /// </summary>
    public override void LoadStageInfo( byte[] stageInfo )
    {
        using ( MemoryStream streamTrace = new MemoryStream( stageInfo ) )
        {
            using ( StreamReader streamTraceReader = new StreamReader( streamTrace, CommonFunc.GetCharsetEncoding() ) )
            {
                CSuperOsuResult superOsuResult = new CSuperOsuResult();
                m_AllCombo = 0;
                char[] charTrim = new char[] { ' ', '\t' };
                char[] charTrimEnd = new char[] { ' ', '\r', '\n', '\t' };
                string lineReader = null;
                EOSU_SECTION section = EOSU_SECTION.EOSU_SECTION_NON;
                while ( null != ( lineReader = streamTraceReader.ReadLine() ) )
                {
                    lineReader = lineReader.TrimEnd( charTrimEnd );
                    lineReader = lineReader.TrimStart( charTrim );
                    if ( IsComment( lineReader ) )
                    {
                        continue;
                    }
                    if ( GetSection( lineReader, ref section ) )
                    {
                        continue;
                    }
                    if ( BeginWithNum( lineReader ) )
                    {
                        if ( section == EOSU_SECTION.EOSU_SECTION_HITOBJECTS )
                        {
                            AddNewOperator( lineReader, superOsuResult, ref m_AllCombo );
                        }
                        else if ( section == EOSU_SECTION.EOSU_SECTION_TIMEPOINT )
                        {
                            // Each timing line overwrites the previous values, so the last one in
                            // the section wins. The fields are the offset in ms, the beat length
                            // in ms and the beats per measure; for example "1000,500,4" gives
                            // mOffset 1.0 and mBPM 120.
                            string[] result = lineReader.Split( new char[] { ',' } );
                            if ( result.Length >= 3 )
                            {
                                float time = 0;
                                float.TryParse( result[0], out time );
                                mOffset = time / 1000f;
                                float beat = 0;
                                float.TryParse( result[1], out beat );
                                mBPM = 60000 / beat;
                                int music = 0;
                                int.TryParse( result[2], out music );
                                // mBeatN is only ever set here, to 3; any other value leaves it as
                                // it was.
                                if ( music == 3 )
                                {
                                    mBeatN = 3;   //支持只有 3/4 节拍 的歌曲
                                }
                            }
                        }
                    }
                    else
                    {
                        string keyString = null, valueString = null;
                        if ( section == EOSU_SECTION.EOSU_SECTION_METADATA )
                        {
                            SeparateString( lineReader, ':', ref keyString, ref valueString );
                            if ( keyString == "Tags" )
                            {
                                float matchTime = 0;
                                float.TryParse( valueString, out matchTime );
                                mMatchTime = matchTime;		//歌曲持续时间
                            }
                            else if ( keyString == "Source" )
                            {
                                // Comma-separated round numbers, e.g. "2,5" makes rounds 2 and 5
                                // showtimes; entries that fail to parse become 0, which matches no
                                // round.
                                string[] result = valueString.Split( new char[] { ',' } );
                                mShowtimeRound = new int[result.Length];
                                for ( int i = 0; i < result.Length; ++i )
                                {
                                    int round = 0;
                                    int.TryParse( result[i], out round );
                                    mShowtimeRound[i] = round;
                                }
                            }
                        }
                        else if ( section == EOSU_SECTION.EOSU_SECTION_DIFFICULTY )
                        {
                            SeparateString( lineReader, ':', ref keyString, ref valueString );
                            if ( keyString == "OverallDifficulty" )
                            {
                                int emDifficultyLevel = 0;
                                int.TryParse( valueString, out emDifficultyLevel );
                                // These values go into static fields of COsuOpBaseMono, so they
                                // are shared by every operator display rather than kept per stage.
                                COsuOpBaseMono.s_nDifficultyLevel = emDifficultyLevel;
                            }
                            else if ( keyString == "ApproachRate" )
                            {
                                int approachRate = 0;
                                int.TryParse( valueString, out approachRate );
                                COsuOpBaseMono.s_nApproachRate = approachRate;
                            }
                            else if ( keyString == "SliderMultiplier" )
                            {
                                float multiplier = 0;
                                float.TryParse( valueString, out multiplier );
                                m_SliderMultiplier = multiplier;
                            }
                        }
                    }
                }
                streamTraceReader.Close();
            }
            streamTrace.Close();
        }
        // Must run after all operators are in the list, since each flag depends on the round tag
        // that follows.
        SetKeyBall();
    }

    /// <summary>
    /// Walks the list once, remembering the last operator that is not a round tag, and marks it as
    /// the key ball at each tag. Operators after the final tag are never marked, and two tags in a
    /// row mark the same operator twice.
    /// </summary>
    void SetKeyBall()
    {
        CSuperOsuOperator lastOp = null;
        for ( int i = 0; i < m_OperatorList.Count; i++ )
        {
            if ( m_OperatorList[i].OpType == ESUPEROSU_OPERATOR_TYPE.ROUNDTAG )
            {
                if ( null != lastOp ) { lastOp.IsKeyBall = true; }
            }
            else
            {
                lastOp = m_OperatorList[i];
            }
        }
    }

    /// <summary>
    /// Returns true for any line wrapped in square brackets, so the caller skips it even if the
    /// name is unknown. An unknown name sets the section to none, so lines up to the next header
    /// are ignored; for example "[Events]" returns true with section none.
    /// </summary>
    private bool GetSection( string strLine, ref EOSU_SECTION Section )
    {
        int lastPos = strLine.Length - 1;
        if ( strLine.Length < 2 || strLine[0] != '[' || strLine[lastPos] != ']' )
        {
            return false;
        }

        Section = EOSU_SECTION.EOSU_SECTION_NON;
        // Removes every bracket in the line, not just the outer pair.
        string sectionString = strLine.Replace( "[", string.Empty );
        sectionString = sectionString.Replace( "]", string.Empty );
        if ( sectionString == "HitObjects" )
        {
            Section = EOSU_SECTION.EOSU_SECTION_HITOBJECTS;
        }
        else if ( sectionString == "Metadata" )
        {
            Section = EOSU_SECTION.EOSU_SECTION_METADATA;
        }
        else if ( sectionString == "TimingPoints" )
        {
            Section = EOSU_SECTION.EOSU_SECTION_TIMEPOINT;
        }
        else if ( sectionString == "Difficulty" )
        {
            Section = EOSU_SECTION.EOSU_SECTION_DIFFICULTY;
        }
        return true;
    }

    /// <summary>
    /// Stamps the operator with the current round and its index within that round before appending,
    /// so the list keeps file order.
    /// </summary>
    void AddOperatorToList( CSuperOsuOperator o )
    {
        o.Round = m_nRoundCount;
        o.Index = m_nCurrentRoundOperatorCount;
        ++m_nCurrentRoundOperatorCount;
        m_OperatorList.Add( o );
    }

    // x,y,time,type,hitSound,objectParams,hitSample
    void AddNewOperator( string strLine, CSuperOsuResult allComboResult, ref int allCombo )
    {
        // The field count decides the kind. Six fields are a circle or long-press point, chosen by
        // the fifth field ("4" begin, "8" end, anything else a click); seven are a round tag;
        // eight are a slider whose sixth field holds the curve type and points and whose eighth
        // holds the length.
        string[] s = strLine.Split( new char[] { ',' } );
        if ( s.Length == 6 )
        {
            // Circle
            if ( s[4] != "4" && s[4] != "8" )
            {
                CSuperOsuOperatorClick click = new CSuperOsuOperatorClick();
                _GetPositionTimeFromHitObjects( click, s );
                AddOperatorToList( click );
                // Each scored operator records a Perfect rank and adds its beat mark, so allCombo
                // sums the marks of an all-Perfect run.
                allComboResult.AddRank( BeatResultRank.Perfect );
                allCombo += allComboResult.LatestBeatMark.Value;
            }
            else if ( s[4] == "4" ) // LongPress begin
            {
                CSuperOsuOperator op = new CSuperOsuOperator( ESUPEROSU_OPERATOR_TYPE.LONGPRESS );
                _GetPositionTimeFromHitObjects( op, s );
                // Only remembered here; the operator that goes into the list is created when the
                // matching end line arrives.
                m_ListLongPressBeginOp.Add( op );
            }
            else // 长按条的结束点
            {
                CSuperOsuOperatorLongPress longpress = new CSuperOsuOperatorLongPress();
                _GetPositionTimeFromHitObjects( longpress, s );

                // Begin and end are paired by exact position equality, and the first pending begin
                // at that spot is taken and removed. An end with no begin is logged and dropped,
                // adding no combo.
                CSuperOsuOperator longBeginOp = GetLongPressBeginOP( longpress.Position );
                if ( null != longBeginOp )
                {
                    // The end line's own time turns into the length: a begin at 2.0 s and an end
                    // at 3.5 s give BeginTime 2.0 and CountDownTime 1.5.
                    float LongPressEndPosition = longpress.BeginTime;
                    longpress.BeginTime = longBeginOp.BeginTime;
                    longpress.IntervalTime = BeatTime / 4;
                    longpress.CountDownTime = LongPressEndPosition - longpress.BeginTime;
                    AddOperatorToList( longpress );
                    allComboResult.AddRank( BeatResultRank.Perfect );
                    allCombo += allComboResult.LatestBeatMark.Value;
                } else {
                    Debug.LogError( "Can not find the begin op,op positon is : " + longpress.Position );
                }
            }
        }
        else if ( s.Length == 7 )
        {
            // RoundTag
            bool bShowTime = false;
            // No round gets a showtime if no Metadata "Source" line came before the first round tag.
            for ( int i = 0; null != mShowtimeRound && i < mShowtimeRound.Length; ++i )
            {
                int showRound = mShowtimeRound[i];
                if ( m_nRoundCount == showRound )
                {
                    bShowTime = true;
                    break;
                }
            }
            m_IsRoundEnd = !m_IsRoundEnd;
            CSuperOsuOperatorRoundTag roundTag = new CSuperOsuOperatorRoundTag();
            roundTag.m_nRound = m_nRoundCount;
            roundTag.m_bShowTime = bShowTime;
            float time = 0;
            float.TryParse( s[2], out time );
            // Goes through AdjustBeginTime, so a tag that is the first timed line sets the
            // reference time for all later objects.
            roundTag.BeginTime = AdjustBeginTime( time );
            float endTime = 0;
            float.TryParse( s[5], out endTime );
            // The sixth field holds the round's end time in milliseconds; the duration is taken
            // from the raw begin and end times of the tag.
            roundTag.m_Duration = ( endTime - time ) / 1000f;
            AddOperatorToList( roundTag );
            // Later operators belong to the next round and count from index 0, and the combo
            // result starts a new round.
            ++m_nRoundCount;
            m_nCurrentRoundOperatorCount = 0;
            allComboResult.StartNewRound();

        }
        else if ( s.Length == 8 )
        {
            // For example "L|300:200" splits into "L" and "300:200"; the points follow the curve
            // letter.
            string[] subResult = s[5].Split( new char[] { '|' } );
            int countBefore = m_OperatorList.Count;
            // Straight sliders with any number of points other than one are skipped and add no
            // combo below.
            if ( subResult[0] == "L" )
            {
                if ( subResult.Length == 2 )
                {
                    Vector2 endP = _GetPositionFromHitObjects( subResult[1].Split( new char[] { ':' } ) );
                    Vector2 startP = _GetPositionFromHitObjects( s );
                    float length = 0;
                    float.TryParse( s[7], out length );
                    // For example a length of 30 gives a short slide, and a length of 120 gives a
                    // broken slider.
                    if ( length <= SHORTSLIDETHRESHOLD )
                    {
                        CSuperOsuOperatorShortSlide shortSlide = new CSuperOsuOperatorShortSlide();
                        _GetPositionTimeFromHitObjects( shortSlide, s );
                        shortSlide.Direction = CalDirection( startP, endP, true );
                        AddOperatorToList( shortSlide );
                    }
                    else
                    {
                        CSuperOsuOperatorBrokenSlider brokenSlider = _CreateBrokenSlider( s, subResult );
                        AddOperatorToList( brokenSlider );
                    }
                }
            }
            else if ( subResult[0] == "B" )
            {
                CSuperOsuOperatorBrokenSlider brokenSlider = _CreateBrokenSlider( s, subResult );
                AddOperatorToList( brokenSlider );
            }
            // Combo is half the number of pipe-separated parts, counted only when an operator was
            // added: "L|300:200" gives 1 and "B|a|b|c" (four parts) gives 2.
            int combo = m_OperatorList.Count == countBefore ? 0 : subResult.Length / 2;
            for ( int i = 0; i < combo; ++i )
            {
                allComboResult.AddRank( BeatResultRank.Perfect );
                m_AllCombo += allComboResult.LatestBeatMark.Value;
            }

        }
    }

    /// <summary>
    /// Reads the first two entries as x and y; entries that fail to parse become 0.
    /// </summary>
    Vector2 _GetPositionFromHitObjects( string[] splitResult )
    {
        float tempResult = 0;
        Vector2 position = new Vector2();
        float.TryParse( splitResult[0], out tempResult );
        position.x = tempResult;
        float.TryParse( splitResult[1], out tempResult );
        position.y = tempResult;
        return position;
    }

    /// <summary>
    /// Reads x and y the same way, then converts the third entry, a file time in ms, through
    /// AdjustBeginTime into stage seconds.
    /// </summary>
    void _GetPositionTimeFromHitObjects( CSuperOsuOperator OsuOpt, string[] splitResult )
    {
        float tempResult = 0;
        Vector2 position = new Vector2();
        float.TryParse( splitResult[0], out tempResult );
        position.x = tempResult;
        float.TryParse( splitResult[1], out tempResult );
        position.y = tempResult;
        OsuOpt.Position = position;
        float.TryParse( splitResult[2], out tempResult );
        OsuOpt.BeginTime = AdjustBeginTime( tempResult );
    }

    private CSuperOsuOperator GetLongPressBeginOP( Vector2 pos )
    {
        CSuperOsuOperator op = null;
        for ( int i = 0; i < m_ListLongPressBeginOp.Count; i++ )
        {
            if ( m_ListLongPressBeginOp[i].Position.Equals( pos ) )
            {
                op = m_ListLongPressBeginOp[i];
                break;
            }
        }

        if ( null != op )
        {
            m_ListLongPressBeginOp.Remove( op );
        }
        return op;
    }

    /// <summary>
    /// The first call pins the reference time and returns mOffset; later calls return the seconds
    /// since that reference plus mOffset. Example: with mOffset 0.5 and the first object at 2000
    /// ms, that object gets 0.5 and one at 3500 ms gets 2.0. mOffset is read at call time, so
    /// timing points parsed later do not shift earlier objects.
    /// </summary>
    public float AdjustBeginTime( float time )
    {
        float BeginTime = 0;
        if ( m_firstOperatorTime == 0 )
        {
            BeginTime = mOffset;
            m_firstOperatorTime = time;
        }
        else
        {
            BeginTime = ( time - m_firstOperatorTime ) / 1000f + mOffset;
        }
        return BeginTime;
    }
    /// <summary>
    /// Builds a broken slider from its start point and the curve points at odd indices (1, 3, 5
    /// ...). Each point is stored relative to the start, with y negated so that positive y points
    /// up.
    /// </summary>
    CSuperOsuOperatorBrokenSlider _CreateBrokenSlider( string[] splitResult, string[] subsplitResult )
    {
        CSuperOsuOperatorBrokenSlider brokenSlider = new CSuperOsuOperatorBrokenSlider();
        _GetPositionTimeFromHitObjects( brokenSlider, splitResult );
        int size = subsplitResult.Length;
        for ( int i = 1; i < size; ++i )
        {
            if ( i % 2 == 0 )
            {
                continue;
            }
            Vector2 endP = _GetPositionFromHitObjects( subsplitResult[i].Split( new char[] { ':' } ) );
            Vector2 tempP = endP - brokenSlider.Position;

            tempP.y *= -1;
            brokenSlider.AddNote( tempP );
        }
        float length = 0;
        float.TryParse( splitResult[7], out length );
        brokenSlider.Length = length;
        // Example: length 140, multiplier 1.4 and mBPM 120 give 140 × 0.6 / 168 = 0.5 seconds.
        brokenSlider.MoveTime = brokenSlider.Length * 0.6f / ( m_SliderMultiplier * this.mBPM );
        brokenSlider.SpreadTime = GetBrokenSpreadTime();
        return brokenSlider;
    }
    /// <summary>
    /// Maps the vector from scr to des onto one of eight directions by its clockwise angle from up,
    /// each direction covering 45 degrees centred on it. With isYfowardDown the y axis is flipped
    /// first, because file coordinates grow downward.
    /// </summary>
    public static SUPEROSU_DIRECTION CalDirection( Vector2 scr, Vector2 des, bool isYfowardDown )
    {
        SUPEROSU_DIRECTION d = SUPEROSU_DIRECTION.UP;
        Vector2 va = des - scr;
        if ( isYfowardDown )
        {
            va.y *= -1;
        }
        // Vector2.Angle is unsigned (0 to 180), so a negative x mirrors it into 180 to 360 to give
        // a full clockwise angle. Example: va (-1,0) gives 90, then 270, which is LEFT.
        float angle = Vector2.Angle( Vector2.up, va );

        if ( va.x < 0 )
        {
            angle = 360 - angle;
        }
        if ( angle <= 22.5 )
        {
            d = SUPEROSU_DIRECTION.UP;
        }
        else if ( angle <= 67.5 )
        {
            d = SUPEROSU_DIRECTION.RIGHTUP;
        }
        else if ( angle <= 112.5 )
        {
            d = SUPEROSU_DIRECTION.RIGHT;
        }
        else if ( angle <= 157.5 )
        {
            d = SUPEROSU_DIRECTION.RIGHTDOWN;
        }
        else if ( angle <= 202.5 )
        {
            d = SUPEROSU_DIRECTION.DOWN;
        }
        else if ( angle <= 247.5 )
        {
            d = SUPEROSU_DIRECTION.DOWNLEFT;
        }
        else if ( angle <= 292.5 )
        {
            d = SUPEROSU_DIRECTION.LEFT;
        }
        else if ( angle <= 337.5 )
        {
            d = SUPEROSU_DIRECTION.LEFTUP;
        }
        else
        {
            d = SUPEROSU_DIRECTION.UP;
        }
        return d;
    }
    /// <summary>
    /// Fixed spread time given to every broken slider.
    /// </summary>
    public float GetBrokenSpreadTime()
    {
        return 0.2f;
    }
}
