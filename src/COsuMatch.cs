/*
 * Runs the client side of an osu-style rhythm match. When the match is prepared, it turns the
 * stage's operator list into a timeline of countdown, dance, operator, round and show-time events,
 * then sorts that timeline. Local hit results come in through HandleBeatMark and HandleRoundMark,
 * which update the mark board, lead dancer and combo effect and report to the server. Server
 * messages registered in OnAwake apply other dancers' marks in the same way. The static
 * sAvaiableRect is set in SetMatchEvent and read by COsuOperator when placing targets, so it must
 * be built before any operator is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.Tips;
#region COsuMatch
public class COsuMatch : CMatchBase
{
    /// <summary>
    /// Size of the chart coordinate space; COsuOperator.InitGameObject divides operator positions
    /// by these values to scale them into sAvaiableRect.
    /// </summary>
    public const float sXMax = 512.0f;
    public const float sYMax = 384.0f;
    [SerializeField]
    private COsuAnimation m_Ani;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private Transform m_AvaiableRectTL;
    [SerializeField]
    private Transform m_AvaiableRectRB;
    [SerializeField]
    private GameObject m_btnQuitRoom;
    /// <summary>
    /// Rebuilt in every SetMatchEvent from the two corner transforms. The origin is always the
    /// top-left transform, and the width and height are absolute distances between the corners.
    /// </summary>
    public static Rect sAvaiableRect;

    //存放各个级别的连击加分
    public static int[,] s_bComboBonus = new int[3, 5] { { 5, 10, 25, 30, 40 }, { 5, 10, 30, 40, 50 }, { 5, 10, 30, 40, 50 } }; 

    private COsuStageInfo mStageInfo = new COsuStageInfo();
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
    CMatchLeadDance mLeadDance = new CMatchLeadDance();
    /// <summary>
    /// Last bonus level acted on; HandleBeatMark reports and plays an effect only when the newly
    /// computed level differs from this one.
    /// </summary>
    ContinuousBeatBonus m_OldBeatBonus;

    /// <summary>
    /// Head counts captured at match begin; they decide whether combo-level changes are reported to
    /// the server.
    /// </summary>
    int m_nPlayernCount;
    int m_nAudienceCount;
    public override void OnAwake()
    {
        base.OnAwake();
        RegistOsuMsg();
    }

    public override void OnUpdate()
    {
        if (IsStart)
        {
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }

	void OnMatchBegin()
	{
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
		mMatchOpen = true;
		mLeadDance.InitLead();
	}

    /// <summary>
    /// Records whether the local player dances, resets the board and shows the quit button only to
    /// non-dancers, then builds the timeline.
    /// </summary>
    void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }
    /// <summary>
    /// Schedules events relative to mOffset. Operators are queued one ring time early so their ring
    /// closes on time. Example: mOffset 10, ring time 0.82 and RoundTime 2 give fOperatorTime 9.18,
    /// so Ready fires at 7.18 and Go at 8.88; since 9.18 &gt;= 8, the prepare dance starts at 2.
    /// </summary>
    void SetMatchEvent()
    {
        float fReadyTime = mStageInfo.RoundTime;
        float fOperatorTime = mStageInfo.mOffset - COsuOpBaseMono.GetRingTime();
        AddCountDown(fOperatorTime - fReadyTime, MatchCountDown.Ready);
        AddAdjustTime(fOperatorTime - fReadyTime);
        AddCountDown(fOperatorTime - 0.3f, MatchCountDown.Go);
        // A preparation of four RoundTimes is used only when that much time passes before the
        // first operator; otherwise preparation starts one RoundTime before the offset.
        float fPrepartTime = fReadyTime * 4;
        if (fOperatorTime >= fPrepartTime)
        {
            AddPrepareDance(mStageInfo.mOffset - fPrepartTime);
        }
        else
        {
            AddPrepareDance(mStageInfo.mOffset - fReadyTime);
        }
        AddStartDance(mStageInfo.mOffset);
        AddMatchEnd(mStageInfo.mMatchTime);

        OnQueueState(mStageInfo.mOffset, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        sAvaiableRect = new Rect(m_AvaiableRectTL.position.x, m_AvaiableRectTL.position.y, Mathf.Abs(m_AvaiableRectRB.position.x - m_AvaiableRectTL.position.x), Mathf.Abs(m_AvaiableRectTL.position.y - m_AvaiableRectRB.position.y));
        // The round countdown starts this long before each round begins, and show time ends this
        // long before the tag's span closes.
        float RoundTagTime = 4.5f;
        int index = 0;
        // index is incremented before the check, so index < Count fails only for the last entry:
        // the final round tag schedules no countdown or round begin.
        foreach (COsuOperator item in mStageInfo.OperatorList)
        {
            index++;
            if (item.OpType != EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG)
            {
                // Clients that are not dancing queue no operators or round events, but they still
                // receive the show-time events below.
                if (m_bIsDancer)
                    AddOperator(item.BeginTime - COsuOpBaseMono.GetRingTime(), item);
            }
            else
            {
                COsuOperatorRoundTag oot = (COsuOperatorRoundTag)item;
                if (m_bIsDancer && index < mStageInfo.OperatorList.Count)
                {
                    // The countdown and the round begin both end at BeginTime + m_Duration; the
                    // adjust point sits where the countdown starts.
                    AddOsuRoundCount(oot.BeginTime + oot.m_Duration, RoundTagTime, oot.Round);
                    AddAdjustTime(oot.BeginTime + oot.m_Duration - RoundTagTime);
                    AddOsuRoundBegin(oot.BeginTime + oot.m_Duration);
                }
                if (oot.m_bShowTime)
                {
                    AddShowTimeBegin(oot.BeginTime);
                    AddShowTimeEnd(oot.BeginTime + oot.m_Duration - RoundTagTime);
                }
            }
        }
        // Operator and round events were appended after the fixed ones, so the timeline is sorted
        // once after everything is queued.
        SortEvent();
    }

    private void AddOperator(float fbegin, COsuOperator coo)
    {
        TimeLineElement pOperator = new TimeLineElement();
        pOperator.m_functionName = "OnOperator";
        pOperator.m_Time = fbegin;
        pOperator.pushParam(coo);
        AddEvent(pOperator);
    }

    /// <summary>
    /// Fires fDruation before fbegin and passes the duration, then the round, so the countdown ends
    /// exactly at fbegin.
    /// </summary>
    private void AddOsuRoundCount(float fbegin, float fDruation, int round)
    {
        TimeLineElement pOsuRoundCount = new TimeLineElement();
        pOsuRoundCount.m_functionName = "OnOsuRoundBeginCount";
        pOsuRoundCount.m_Time = fbegin - fDruation;
        pOsuRoundCount.pushParam(fDruation);
        pOsuRoundCount.pushParam(round);
        AddEvent(pOsuRoundCount);
    }

    private void AddOsuRoundBegin(float fbegin)
    {
        TimeLineElement pOsuRoundBegin = new TimeLineElement();
        pOsuRoundBegin.m_functionName = "OnOsuRoundBegin";
        pOsuRoundBegin.m_Time = fbegin;
        AddEvent(pOsuRoundBegin);
    }

    /// <summary>
    /// Adds nbeatMark to the local player's mark for the round, refreshes the board, then maps
    /// comboCount to a bonus level. Only a change of level triggers anything, so a steady combo
    /// sends nothing. The server report is skipped when the local player is the only dancer and
    /// there is no audience.
    /// </summary>
    public void HandleBeatMark(int round, int nbeatMark, int comboCount)
    {
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)nbeatMark);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        ContinuousBeatBonus bonus = CalcuOsuComboBonus(comboCount);
        if (m_OldBeatBonus != bonus)
        {
            m_OldBeatBonus = bonus;
            // 通知服务器
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                GameMsg_C2S_ReportEffectChange msgr = new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount, (byte)round, RoomData.CheckKey);
                msgr.m_nRoomType = (byte)RoomData.RoomType;
                NetworkMgr.SendMsg(msgr);
            }

            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)
            {
                player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("COsuMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// If the local player now holds the top mark, the lead dance moves to them; the round result
    /// is then sent. Round, key rank and each entry of roundRank are narrowed to bytes, so they
    /// must stay within 0 to 255.
    /// </summary>
    public void HandleRoundMark(int round, int roundMark, int keyRank, List<WrappedInt> roundRank)
    {
        //更新舞台管理器
        if (RoomData.Me != null)
        {
            bool bFirst = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
            if (bFirst)
            {
                mLeadDance.UpdateLead(RoomData.Me.RolePos);
            }
        }

        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)keyRank;
        msg.m_nMark = (uint)roundMark;
        msg.m_nRoomType = (byte)RoomData.RoomType;
        foreach (WrappedInt rank in roundRank)
        {
            msg.m_lstRoundRank.Add((byte)rank.Value);
        }
        msg.m_strMD5Code = RoomData.CheckKey;
        NetworkMgr.SendMsg(msg);
    }

    void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }
    #region NetMSG
    void RegistOsuMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
    }

    /// <summary>
    /// Result type 0 ends normally. Types 1, 2 and 3 each show their own tip and go to the world on
    /// OK, and type 1 also attaches a ChallengeSwitchInfo for ui_mydancegroup. Any other nonzero
    /// type shows the box with empty text. With no score info, the player returns to the world at
    /// once.
    /// </summary>
    void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        if (DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                string strBoxContent = string.Empty;
                BackToWorldData backdata = new BackToWorldData();
                if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    strBoxContent = SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo info = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
                    backdata.m_SecondFlagToWorld = info;
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    strBoxContent = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    strBoxContent = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }
                TipsBoxMgr.ShowOKTipsBox(strBoxContent, ChallengeToWorld, backdata);
            }
        }
        else
        {
            BackToWorldData backdata = new BackToWorldData();
            ChallengeToWorld(backdata);
        }
    }

    /// <summary>
    /// Used both as the tip box OK callback and directly; it destroys the room and clears challenge
    /// scores before the scene switch.
    /// </summary>
    void ChallengeToWorld(object ob)
    {
        BackToWorldData backdata = (BackToWorldData)ob;
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backdata));
    }

    /// <summary>
    /// Applies another dancer's round mark with the same board and lead updates as local beats, and
    /// plays the all-combo animation when m_nRank is above 1.
    /// </summary>
    void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);
            bool bFirst = m_MarkBoard.IsTopMark(msg.m_nDancerPos);
            if (bFirst)
            {
                mLeadDance.UpdateLead(msg.m_nDancerPos);
            }
            if (msg.m_nRank > 1)
            {
                m_Ani.PlayAllCombo(msg.m_nDancerPos);
            }
        }
    }

    /// <summary>
    /// m_nSpecial is used as that dancer's combo count to pick the bonus effect sent to their
    /// avatar.
    /// </summary>
    void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);
            //更新舞台
            if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
            {
                mLeadDance.UpdateLead(msg.m_nDancerPos);
            }
            PlayerBase player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (player != null)
            {
                ContinuousBeatBonus bonus = CalcuOsuComboBonus(msg.m_nSpecial);

                player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #endregion
    /// <summary>
    /// Returns the highest level whose threshold is reached. level must resolve to 0 to 2, so
    /// ChoosedSongLevel must be 1 to 3. Example: at level 1, combo 27 misses 40 and 30 but meets
    /// 25, giving Lv3; combo 4 stays None.
    /// </summary>
    public ContinuousBeatBonus CalcuOsuComboBonus(int comboCount)
    {
        int level = (byte)RoomData.ChoosedSongLevel - 1;
        ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
        if (comboCount >= s_bComboBonus[level, 4])
        {
            bonus = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= s_bComboBonus[level, 3])
        {
            bonus = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= s_bComboBonus[level, 2])
        {
            bonus = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= s_bComboBonus[level, 1])
        {
            bonus = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= s_bComboBonus[level, 0])
        {
            bonus = ContinuousBeatBonus.Lv1;
        }
        return bonus;
    }

    /// <summary>
    /// Visits room positions 0 to 3 and tells each present player whether their position holds the
    /// top mark.
    /// </summary>
    void OnShowTimeBegin(TimeLineElement tle)
    {
        for(int i=0; i<4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
    }

    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }

    public override UIFlag WndID
    {
        get { return UIFlag.ui_osu; }
    }
}
#endregion
