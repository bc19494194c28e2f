/*
 * Scores each hit from a combo-tiered table, then keeps per-hit, per-round and combo totals as
 * WrappedInt values. InitOsuResult must run first, since it resets the combo and loads the
 * addition list that AddRank uses on every hit. StartNewRound clears only the per-round totals, so
 * the running combo carries across rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// ۸
/// </summary>
public class COsuResult {

    /// <summary>
    /// ǵһΪ300ΪĵһB`300ΪڶCΪΪ300,4Ϊ400,Ϊ500,ΪһΪͬA
    /// </summary>
    int[,] mBaseMark = new int[,]
    {
        {300,400,500},//Ϊ
        {330,440,550},
        {360,480,600},
        {390,520,650},
        {420,560,700},
        {450,600,750},
        {480,640,800},
        {510,680,850},
        {540,720,900},
        {570,760,950},
        {600,800,1000},//Ϊ10
    };
    /// <summary>
    /// Used as 250 * (rank - 1) for ranks at or below Bad.
    /// </summary>
    int m_BadBaseMark = 250;

    //۸追
    List<uint> mAdditionList;

    /// <summary>
    /// СΧוĹCOMBO
    /// </summary>
    WrappedInt mComboCount = new WrappedInt();

    /// <summary>
    /// һνסĵ
    /// </summary>
    WrappedInt mLatestBeatMark = new WrappedInt();
    //һν׵
    WrappedInt mLatestBeatRank = new WrappedInt();
    //նǰȫ̷ֱʱ޸
    WrappedInt mLatestRoundMark = new WrappedInt();
    //νֵ
    List<WrappedInt> mLatestRoundRank = new List<WrappedInt>();
    //νCOMBO
    WrappedInt mLatestRoundComboCount = new WrappedInt();
    //νƶС
    WrappedInt mLatestRoundOperatorCount = new WrappedInt();
    //ȫ꣬COMBO
    WrappedInt mAllComboCombo = new WrappedInt();

    public WrappedInt AllComboCombo
    {
        get { return mAllComboCombo; }
        set { mAllComboCombo = value; }
    }

    public WrappedInt LatestRoundOperatorCount
    {
        get { return mLatestRoundOperatorCount; }
        set { mLatestRoundOperatorCount = value; }
    }

    //һϼеتΧ,ֻõ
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
        // AddRank passes this list to GetAdditionFashionValue on every hit.
        mAdditionList = PrideLor.Client.Logic.FashionValue.FashionValueData.GetAdditionData();
    }
    /// <summary>
    /// A rank at or below Bad resets the combo. Any higher rank increases both the combo and the
    /// round combo count, and only StartNewRound resets the round count.
    /// </summary>
    public void AddRank(BeatResultRank eRank)
    {
        //СBOMBO =0
        if (eRank <= BeatResultRank.Bad)
        {
            //ۻΪ0
            mComboCount.Value = 0;
            //תΪ0Ϊ0Ҫ˼Ϊ4
            mLatestBeatMark.Value = m_BadBaseMark * ((int)eRank - 1);
        }
        else
        {
            //ۻCombo
            int nComboCount = mComboCount.Value + 1;
            //Ϊ10Ϊ10벿
            mLatestRoundComboCount.Value = mLatestRoundComboCount.Value + 1;
            // The table row is the new combo divided by 10, so combos 1–9 use row 0, 25 uses row 2
            // and 100 uses row 10.
            int nAddIndex = nComboCount / 10;
            if (nAddIndex > 10)
            {
                // At combo 110 and above the row would pass the table's last index, so it is held
                // at 10.
                nAddIndex = 10;
            }
            //ȡеļ֣ͼΪбΪ
            int nRank = (int)eRank - 3;
            //һϵ;ֵ
            mLatestBeatMark.Value = mBaseMark[nAddIndex, nRank];
            // The column is the rank value minus 3. For example, a rank with value 4 at combo 25
            // scores mBaseMark[2,1] = 480 before the addition is added.
            mComboCount.Value = nComboCount;
        }

        //ԼļֻõǰбϢ۸ӷ
        mLatestBeatMark.Value += PrideLor.Client.Logic.FashionValue.FashionValueData.GetAdditionFashionValue(eRank,mAdditionList);

        //նӺʱε
        mLatestRoundMark.Value = mLatestRoundMark.Value + mLatestBeatMark.Value;

        // A clone of the rank goes into the round list rather than the shared mLatestBeatRank
        // object, which is overwritten on every call.
        mLatestBeatRank.Value = (int)eRank;
        //һӵԼ˻Ѿ(DirtyServerSyncCode)
        mLatestRoundRank.Add(mLatestBeatRank.Clone());
        mLatestRoundOperatorCount.Value = mLatestRoundOperatorCount.Value + 1;
    }

    /// <summary>
    /// ¿ʼ
    /// </summary>
    public void StartNewRound()
    {
        //νͼ
        mLatestRoundMark.Value = 0;
        //COMBO
        mLatestRoundComboCount.Value = 0;
        //νͼС
        mLatestRoundOperatorCount.Value = 0;
        //νĴê
        mLatestRoundRank.Clear();
    }
}
