/*
 * Builds the timeline for a cat-walk rhythm match from the stage data in mStageInfo. OnAwake tags
 * the stage as a CatWalkOsu match and caches the scene's CatWalkScene. When OnMatchPrepare runs
 * with the local player's dancer flag, SetMatchEvent adds timed events to the base match:
 * countdowns, time adjustments, the dance start and end, round counters, show-time spans and one
 * event per input operator. HandleRoundMark later hands control back to the cached scene.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class CCatWalkMatch : CMatchBase
{
    public const float sXMax = 512.0f;//游戏区域宽度半长
    public const float sYMax = 384.0f;//游戏区域高度半长

    [SerializeField]
    private COsuAnimation m_Ani;
    [SerializeField]
    private Transform m_AvaiableRectTL;
    [SerializeField]
    private Transform m_AvaiableRectRB;
    /// <summary>
    /// Static, so every instance shares it; each SetMatchEvent call overwrites it. It takes its
    /// corner from the top-left marker and its size from the absolute distances to the bottom-right
    /// marker.
    /// </summary>
    public static Rect sAvaiableRect;

    private bool mIsDancer;
    private COsuStageInfo mStageInfo = new COsuStageInfo();

    private CatWalkScene m_CatWalkScene;

    public override CMatchStageInfo StageInfo
    {
        get
        {
            return mStageInfo;
        }
    }
    public COsuStageInfo OsuStageInfo
    {
        get
        {
            return mStageInfo;
        }
    }
    public COsuAnimation OsuAnimation
    {
        get
        {
            return m_Ani;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        mStageInfo.MatchType = OsuMatchType.CatWalkOsu;
        // If the scene or its CatWalkScene component is missing, only an error is logged and
        // m_CatWalkScene stays null.
        if (CSceneBehaviour.Current != null)
        {
            CatWalkScene gtCatWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if (gtCatWalkScene != null)
            {
                m_CatWalkScene = gtCatWalkScene;
            }
            else
            {
                Debug.LogError("CatWalkPKUI_FacialExControl Start,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkPKUI_FacialExControl Start,CSceneBehaviour.Current can not be null.");
        }
    }

    private void OnMatchPrepare(bool isDancer)
    {
        mIsDancer = isDancer;
        SetMatchEvent();
    }
    private void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        // fInputTime is the stage offset moved earlier by one ring time. "Ready" fires one round
        // before it, and "Go" fires 0.3 before it.
        float fInputTime = mStageInfo.mOffset - COsuOpBaseMono.GetRingTime();
        AddCountDown(fInputTime - roundTime, MatchCountDown.Ready);
        AddAdjustTime(fInputTime - roundTime);
        AddCountDown(fInputTime - 0.3f, MatchCountDown.Go);
        // With roundTime 0.5, fWalkBegin is 2.0. If fInputTime is 3.0, preparation starts at
        // offset − 2.0; if fInputTime is only 1.0, it starts one round before the offset (offset −
        // 0.5).
        float fWalkBegin = roundTime * 4.0f;//预备时间为节拍的四倍
        if (fInputTime >= fWalkBegin)
        {
            AddPrepareDance(mStageInfo.mOffset - fWalkBegin);
        }
        else
        {
            AddPrepareDance(mStageInfo.mOffset - roundTime);
        }
        AddStartDance(mStageInfo.mOffset);
        AddMatchEnd(mStageInfo.mMatchTime);
        sAvaiableRect = new Rect(m_AvaiableRectTL.position.x, m_AvaiableRectTL.position.y,
            Mathf.Abs(m_AvaiableRectRB.position.x-m_AvaiableRectTL.position.x),
            Mathf.Abs(m_AvaiableRectTL.position.y-m_AvaiableRectRB.position.y));
        // Length of the countdown shown before each round. The same value also ends the show-time
        // span this long before the tag ends.
        float tagShowTime = 4.5f;
        int operateIndex = 0;
        foreach (COsuOperator op in mStageInfo.OperatorList)
        {
            // The index is counted from 1, so the check below is false for the last operator in
            // the list. A round tag in last place gets no round count or round begin events.
            operateIndex++;
            if (op.OpType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG)
            {
                COsuOperatorRoundTag rtag = (COsuOperatorRoundTag)op;
                if (mIsDancer && operateIndex < mStageInfo.OperatorList.Count)
                {
                    // With BeginTime 10, m_Duration 8 and tagShowTime 4.5, the count starts at
                    // 13.5, the time adjustment happens at 13.5, and the round begins at 18.
                    AddOsuRoundCount(rtag.BeginTime + rtag.m_Duration, tagShowTime, rtag.Round);
                    AddAdjustTime(rtag.BeginTime + rtag.m_Duration - tagShowTime);
                    AddOsuRoundBegin(rtag.BeginTime + rtag.m_Duration);
                }
                // Show-time events are added for dancers and non-dancers alike.
                if (rtag.m_bShowTime)
                {
                    AddShowTimeBegin(rtag.BeginTime);
                    AddShowTimeEnd(rtag.BeginTime + rtag.m_Duration - tagShowTime);
                }
            }
            else
            {
                if (mIsDancer)
                {
                    // Each operator is scheduled one ring time before its BeginTime. Only the
                    // dancer gets operator events.
                    AddOperator((op.BeginTime - COsuOpBaseMono.GetRingTime()), op);
                }
            }
        }
    }

    /// <summary>
    /// Every helper here builds a TimeLineElement that is named by a string and timed, and hands it
    /// to the base class's AddEvent.
    /// </summary>
    private void AddOperator(float fbegin, COsuOperator coo)
    {
        TimeLineElement e = new TimeLineElement();
        e.m_functionName = "OnOperator";
        e.m_Time = fbegin;
        e.pushParam(coo);
        AddEvent(e);
    }
    private void AddOsuRoundCount(float fbegin, float fDruation, int round)
    {
        TimeLineElement e = new TimeLineElement();
        e.m_functionName = "OnOsuRoundBeginCount";
        // The event starts fDruation before fbegin. Duration is pushed before round, so the
        // parameter order is duration, then round.
        e.m_Time = fbegin - fDruation;
        e.pushParam(fDruation);
        e.pushParam(round);
        AddEvent(e);
    }
    private void AddOsuRoundBegin(float fbegin)
    {
        TimeLineElement e = new TimeLineElement();
        e.m_functionName = "OnOsuRoundBegin";
        e.m_Time = fbegin;
        AddEvent(e);
    }

    public void HandleBeatMark(int round, int nbeatMark, int comboCount)
    {
    }

    /// <summary>
    /// All arguments are ignored; the only effect is telling the cached scene to finish.
    /// </summary>
    public void HandleRoundMark(int round, int roundMark, int keyRank, List<WrappedInt> roundRank)
    {
        m_CatWalkScene.CallFinishOSU();
    }
}
