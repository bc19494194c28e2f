/*
 * Keeps the local player's running score. AddRank turns each beat result into a mark, from the
 * combo-scaled table for good ranks or from a flat bad mark, and adds a fashion-value bonus. It
 * then adds the mark to the per-round totals and rank list. InitOsuResult must run first to load
 * the bonus data; StartNewRound clears only the per-round values, so the combo continues from one
 * round to the next.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Common;

public class CSuperOsuResult
{
    List<uint> mAdditionList;
    
    private WrappedInt mComboCount = new WrappedInt();
    private WrappedInt mLatestBeatMark = new WrappedInt();
    private WrappedInt mLatestBeatRank = new WrappedInt();
    private WrappedInt mLatestRoundMark = new WrappedInt();
    private List<WrappedInt> mLatestRoundRank = new List<WrappedInt>();
    private WrappedInt mLatestRoundComboCount = new WrappedInt();
    private WrappedInt mLatestRoundOperatorCount = new WrappedInt();
    private WrappedInt mAllComboCombo = new WrappedInt();

    /// <summary>
    /// Rows are combo tiers of ten beats, with the last row for 100 and above. Columns are the good
    /// ranks counted up from Normal.
    /// </summary>
    private int[,] mBaseMark = new int[,]
    {
        {  300,     400,    500},//10 
        {  330,     440,    550},//20 
        {  360,     480,    600},//30 
        {  390,     520,    650},//40 
        {  420,     560,    700},//50 
        {  450,     600,    750},//60 
        {  480,     640,    800},//70 
        {  510,     680,    850},//80 
        {  540,     720,    900},//90 
        {  570,     760,    950},//100
        {  600,     800,    1000},//100+ 
    };
    private int m_BadBaseMark = 250;
    
    public WrappedInt AllComboCombo
    {
    	get{ return mAllComboCombo; }
    	set{ mAllComboCombo = value; }
    }
    
	public WrappedInt LatestRoundOperatorCount
	{
		get{ return mLatestRoundOperatorCount; }
		set{ mLatestRoundOperatorCount = value; }
	}
    public WrappedInt ComboCount
    {
        get { return mComboCount; }
        set { mComboCount = value; }
    }

    public WrappedInt LatestRoundComboCount
    {
        get { return mLatestRoundComboCount; }
        set { mLatestRoundComboCount = value; }
    }

    public WrappedInt LatestBeatMark
    {
        get { return mLatestBeatMark; }
        set { mLatestBeatMark = value; }
    }

    public WrappedInt LatestBeatRank
    {
        get { return mLatestBeatRank; }
        set { mLatestBeatRank = value; }
    }

    public WrappedInt LatestRoundMark
    {
        get { return mLatestRoundMark; }
        set { mLatestRoundMark = value; }
    }

    public List<WrappedInt> LatestRoundRank
    {
        get { return mLatestRoundRank; }
        set { mLatestRoundRank = value; }
    }
    
    public void InitOsuResult()
    {
        mComboCount.Value = 0;
        mAdditionList  = FashionValueData.GetAdditionData();
    }

    /// <summary>
    /// Ranks up to Bad break the combo and score m_BadBaseMark times the rank's distance from Not.
    /// Better ranks extend the combo and look up the table; for example, a combo of 25 uses row 2
    /// (360, 480, 600), and a combo of 150 is capped at row 10.
    /// </summary>
    public void AddRank(BeatResultRank eRank)
    {
        if ((byte)eRank <= (byte)BeatResultRank.Bad)
        {
            mComboCount.Value = 0;
            mLatestBeatMark.Value = m_BadBaseMark * ((byte)eRank - (int)BeatResultRank.Not);
        }
        else
        {
            int comboCount = mComboCount.Value + 1;
            mLatestRoundComboCount.Value += 1;
            int i = comboCount / 10;
            if (i > 10)
                i = 10;
            int j = (byte)eRank - (int)BeatResultRank.Normal;
            mLatestBeatMark.Value = mBaseMark[i,j];
            mComboCount.Value = comboCount;
        }
        // The fashion bonus is added to both kinds of mark before the mark goes into the round
        // total.
        mLatestBeatMark.Value += FashionValueData.GetAdditionFashionValue(eRank, mAdditionList);
        mLatestRoundMark.Value += mLatestBeatMark.Value;
        mLatestBeatRank.Value = (byte)eRank;
        // A clone of the rank goes into the list rather than the field that is reused on every
        // beat.
        mLatestRoundRank.Add(mLatestBeatRank.Clone());
        mLatestRoundOperatorCount.Value += 1;
    }

    public void StartNewRound()
    {
        mLatestRoundMark.Value = 0;
        mLatestRoundComboCount.Value = 0;
        mLatestRoundOperatorCount.Value = 0;
        mLatestRoundRank.Clear();
    }
}
