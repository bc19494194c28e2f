/*
 * Runs one round-based tap-rhythm match: it turns stage data into a sorted timeline of countdown,
 * dance, round and operator events, scores the local dancer and reports to the server, and applies
 * mark and effect updates the server sends about other dancers. OnMatchPrepare must run before
 * play, because SetMatchEvent both queues the events and sets the shared static play area that
 * operators read when they place their objects. Beat marks feed a combo bonus level that is only
 * sent over the network when it changes. Any dancer who reaches the top mark becomes the lead
 * dancer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// The match screen for this mode; the message handlers are registered once in OnAwake, and the
/// timeline handlers are found by the function names the Add* helpers store.
/// </summary>
public class CSuperOsuMatch : CMatchBase
{
    /// <summary>
    /// Operator positions arrive in a 512 by 384 coordinate space and are scaled into sAvaiableRect
    /// by CSuperOsuOperator.InitGameObject.
    /// </summary>
    public const float sXMax = 512f;
    public const float sYMax = 384f;
    /// <summary>
    /// Each row is a song level (ChoosedSongLevel minus 1), and its five columns are the minimum
    /// combo counts for bonus levels Lv1 to Lv5.
    /// </summary>
    public static int[,] s_bComboBonus = new int[,]
        { {5, 10, 25, 30, 40},
          {5, 10, 30, 40, 50},
          {5, 10, 30, 40, 50},
        };
    
    [SerializeField]
    private CSuperOsuAnimation m_Ani;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private Transform m_AvaiableRectTL;
    [SerializeField]
    private Transform m_AvaiableRectRB;
    [SerializeField]
    private GameObject m_btnQuitRoom;
    /// <summary>
    /// Set in SetMatchEvent from the two corner transforms and read by every operator's
    /// InitGameObject, so no operator can be placed correctly before the match is prepared.
    /// </summary>
    public static Rect sAvaiableRect = new Rect(0f, 0f, 0f, 0f);
    /// <summary>
    /// Last bonus level applied, so the effect and its report only fire when the level changes.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus;
    private int m_nPlayernCount;
    private int m_nAudienceCount;
    private CSuperOsuStageInfo mStageInfo = new CSuperOsuStageInfo();
    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();

    public CSuperOsuStageInfo OsuStageInfo
    {
        get { return mStageInfo; }
    }  
	
    public override void OnAwake()
    {
    	base.OnAwake();
    	RegistOsuMsg();
    }
    
    /// <summary>
    /// The lead dance is updated only after the match starts, and before the base update runs.
    /// </summary>
    public override void OnUpdate()
    {
    	if(IsStart)
    	{
    		mLeadDance.OnUpdate(DeltaTime);
    	}
    	
    	base.OnUpdate();
    }

	/// <summary>
	/// Records the local player's beat mark and refreshes their board row; when the combo moves
	/// into a different bonus level it also reports the change and plays the bonus effect on the
	/// main player.
	/// </summary>
	public void HandleBeatMark(int round, int nbeatMark, int comboCount)
	{
    	if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)nbeatMark);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        ContinuousBeatBonus cbb = CalcuOsuComboBonus(comboCount);
        if (m_OldBeatBonus != cbb)
        {
		    m_OldBeatBonus = cbb;
            // The report is skipped in a solo room with no audience, because nobody else needs to
            // see the effect.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange
                (   RoomData.Me.MarkInfo.Mark,  comboCount, (byte)round, RoomData.CheckKey)
                { m_nRoomType = (byte)RoomData.RoomType });
            }
            PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.gameObject.SendMessage("OnBonusEffect", cbb, SendMessageOptions.DontRequireReceiver);
            }
            else
                Debug.LogError("CSuperOsuMatch HandleBeatMark, PlayerBase can not be null.");
        }
	}
	
    /// <summary>
    /// Moves the lead to the local player if they now hold the top mark, then sends the round score
    /// with each beat rank cast to a byte.
    /// </summary>
    public void HandleRoundMark(int round, int roundMark, int keyRank, List<WrappedInt> roundRank)
    {
		if (RoomData.Me != null)
        {
            bool isTopMark = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
            if (isTopMark)
            {
                mLeadDance.UpdateLead(RoomData.Me.RolePos);
            }
        }
			
        GameMsg_C2S_ReportRoundMark mk = new GameMsg_C2S_ReportRoundMark();
        mk.m_nRound = (byte)round;
        mk.m_nKeyRank = (byte)keyRank;
        mk.m_nMark = (uint)roundMark;
        mk.m_nRoomType = (byte) RoomData.RoomType;
        foreach (WrappedInt rank in roundRank)
        {
            mk.m_lstRoundRank.Add((byte)rank.Value);
        }
        mk.m_strMD5Code = RoomData.CheckKey;
		
        NetworkMgr.SendMsg(mk);
	}
	
    /// <summary>
    /// Walks the song level's thresholds from highest to lowest and returns the first level the
    /// combo reaches. For example, at song level 2 the row is 5,10,30,40,50, so a combo of 35 gives
    /// Lv3 and a combo of 4 gives None.
    /// </summary>
    private ContinuousBeatBonus CalcuOsuComboBonus(int comboCount)
    {
        int level = (byte)RoomData.ChoosedSongLevel - 1;
        ContinuousBeatBonus cbb = ContinuousBeatBonus.None;
        if (comboCount >= s_bComboBonus[level, 4])
            cbb = ContinuousBeatBonus.Lv5;
        else if (comboCount >= s_bComboBonus[level, 3])
            cbb = ContinuousBeatBonus.Lv4;
        else if (comboCount >= s_bComboBonus[level, 2])
            cbb = ContinuousBeatBonus.Lv3;
        else if (comboCount >= s_bComboBonus[level, 1])
            cbb = ContinuousBeatBonus.Lv2;
        else if (comboCount >= s_bComboBonus[level, 0])
            cbb = ContinuousBeatBonus.Lv1;
        return cbb;
    }
    
    private void OnMatchBegin()
    {
        // Caches the room counts that HandleBeatMark uses to decide whether effect changes need to
        // be reported.
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
		mMatchOpen = true;
        mLeadDance.InitLead();
    }
	
    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
		
        m_MarkBoard.InitBoard();
        // Only non-dancers get the quit button while the match runs.
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

	/// <summary>
	/// Builds the whole timeline from the stage info. AdjustTime is the song offset minus the ring
	/// time. For example, with offset 10, ring 1 and RoundTime 2, AdjustTime is 9: Ready fires at
	/// 7, Go at 8.7, and because 9 is at least 8 the prepare dance starts at 10 minus 8, which is
	/// 2.
	/// </summary>
	private void SetMatchEvent()
	{
		float RoundTime = mStageInfo.RoundTime;
		float AdjustTime = mStageInfo.mOffset - CSuperOsuOpBaseMono.GetRingTime();
		AddCountDown(AdjustTime - RoundTime, MatchCountDown.Ready);
		AddAdjustTime(AdjustTime - RoundTime);
		// Go is queued 0.3 seconds before the first ring appears.
		AddCountDown(AdjustTime - 0.3f, MatchCountDown.Go);
		
		float fAdjustTime4Round = RoundTime * 4;
		// The prepare dance begins four rounds before the offset when there is room for it, and
		// otherwise one round before.
		if (AdjustTime >= fAdjustTime4Round)
		{
			AddPrepareDance(mStageInfo.mOffset - fAdjustTime4Round);
		}
		else
		{
			AddPrepareDance(mStageInfo.mOffset - RoundTime);
		}

		AddStartDance(mStageInfo.mOffset);
		AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mOffset, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);
		
		// The top-left corner is the origin, and the height uses TL.y minus RB.y because operator
		// y values grow downward.
		sAvaiableRect.Set(m_AvaiableRectTL.position.x, m_AvaiableRectTL.position.y,
		Mathf.Abs(m_AvaiableRectRB.position.x-m_AvaiableRectTL.position.x),
		Mathf.Abs(m_AvaiableRectTL.position.y-m_AvaiableRectRB.position.y));
		
		float nShowTimeDuration = 4.5f;
        int nIndex = 0;
		// 每一个操作
        foreach (CSuperOsuOperator coo  in mStageInfo.OperatorList)
        {
            nIndex++;
            if (coo.OpType != ESUPEROSU_OPERATOR_TYPE.ROUNDTAG)
            {
                // Only dancers get operator events; spectators see round tags and show time but no
                // operators.
                if (m_bIsDancer)
                {
                    if (coo.OpType == ESUPEROSU_OPERATOR_TYPE.BROKENSLIDE)
                    {
                        // Each operator is queued ring time early so its ring closes on BeginTime,
                        // and a broken slide is queued the spread time earlier still.
                        AddOperator(coo.BeginTime - CSuperOsuOpBaseMono.GetRingTime() - OsuStageInfo.GetBrokenSpreadTime(), coo);
                    }
                    else
                    {
                        AddOperator(coo.BeginTime - CSuperOsuOpBaseMono.GetRingTime(), coo);
                    }
                }
            }
            else
            {
                CSuperOsuOperatorRoundTag cooRound = (CSuperOsuOperatorRoundTag)coo;
                // The last entry in the list gets no countdown for a following round; the
                // countdown starts 4.5 seconds before the tagged round's end, and the next round
                // begins at that end.
                if (m_bIsDancer && nIndex < mStageInfo.OperatorList.Count)
                {
                    AddOsuRoundCount(cooRound.BeginTime + cooRound.m_Duration,  nShowTimeDuration, cooRound.Round);
                    AddAdjustTime(cooRound.BeginTime + cooRound.m_Duration - nShowTimeDuration);
                    AddOsuRoundBegin(cooRound.BeginTime + cooRound.m_Duration);
                }
                
                if (cooRound.m_bShowTime)
                {
                    AddShowTimeBegin(cooRound.BeginTime);
                    AddShowTimeEnd(cooRound.BeginTime + cooRound.m_Duration - nShowTimeDuration);
                }
            }
        }
        // Events are added out of time order (operators, round tags, fixed events), so they must
        // be sorted before the timeline runs.
        SortEvent();
	}
	
	private void AddOperator(float fbegin, CSuperOsuOperator coo)
	{
		TimeLineElement tmp = new TimeLineElement();
		tmp.m_functionName = "OnOperator";
		tmp.m_Time = fbegin;
		tmp.pushParam(coo);
		AddEvent(tmp);
	}
	
	private void AddOsuRoundBegin(float fbegin)
	{
		TimeLineElement tmp = new TimeLineElement();
		tmp.m_functionName = "OnOsuRoundBegin";
		tmp.m_Time = fbegin;
		AddEvent(tmp);
	}

	/// <summary>
	/// The event fires fDruation seconds before fbegin and carries the duration and round number,
	/// in that order, as its parameters.
	/// </summary>
	private void AddOsuRoundCount(float fbegin, float fDruation, int round)
	{
		TimeLineElement tmp = new TimeLineElement();
		tmp.m_functionName = "OnOsuRoundBeginCount";
		tmp.m_Time = fbegin - fDruation;
		tmp.pushParam(fDruation);
		tmp.pushParam(round);
		AddEvent(tmp);
	}
	
    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Three different stage-end messages share the same OnRoomEnd handler; a challenge stage end
    /// is routed through OnGetChallengeStageEnd first.
    /// </summary>
    private void RegistOsuMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark,   OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, 		OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
    }


    /// <summary>
    /// A result type of 0 ends the room normally. Types 1 to 3 show a tip and return to the world
    /// when it is confirmed, and type 1 also opens the dance group screen there. Any other type
    /// shows an empty tip, and a missing score info returns to the world at once.
    /// </summary>
    private void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        if (DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                String tips = String.Empty;
                BackToWorldData backData = new BackToWorldData();
                if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo sceneData = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
                    backData.m_SecondFlagToWorld = sceneData;
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }
                TipsBoxMgr.ShowOKTipsBox(tips, ChallengeToWorld, backData);
            }
        }
        else
        {
            BackToWorldData backData = new BackToWorldData();
            ChallengeToWorld(backData);
        }
    }
    /// <summary>
    /// The room and the challenge score are cleared before the scene switch, so that nothing from
    /// this match carries into the world scene.
    /// </summary>
    private void ChallengeToWorld(object ob)
    {
        BackToWorldData data = (BackToWorldData)ob;
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();

        SceneSwitchBase sceneData = new WorldSceneSwitch(UIFlag.ui_world, data);
        SceneSwitchMgr.TrySwitch(sceneData);
    }
    

    /// <summary>
    /// Stores another dancer's round mark and refreshes their board row, gives them the lead if
    /// they now top the board, and plays the all-combo animation when the reported rank is above 1.
    /// </summary>
    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);

            m_MarkBoard.RefreshMark(msg.m_nDancerPos);

            bool isTopMark = m_MarkBoard.IsTopMark(msg.m_nDancerPos);
            if (isTopMark)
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
    /// Keeps marks and the lead up to date like OnSyncRoundMark, then uses m_nSpecial as a combo
    /// count to pick that dancer's bonus effect level.
    /// </summary>
    private void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);

            m_MarkBoard.RefreshMark(msg.m_nDancerPos);
			
			if(m_MarkBoard.IsTopMark(msg.m_nDancerPos))
			{
				mLeadDance.UpdateLead(msg.m_nDancerPos);
			}
            
            PlayerBase player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (player != null)
            {
                ContinuousBeatBonus cbb = CalcuOsuComboBonus(msg.m_nSpecial);
                player.gameObject.SendMessage("OnBonusEffect", cbb,
                    SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        // Goes through room positions 0 to 3 and tells each player whether they hold the top mark
        // when show time starts.
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i),
                    SendMessageOptions.DontRequireReceiver);
            }
        }
    }

	private void OnShowTimeEnd(TimeLineElement tle)
	{
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                // Unlike the other SendMessage calls here, this one requires a receiver, so Unity
                // logs an error if a player object has no OnEndShowTime handler.
                player.gameObject.SendMessage("OnEndShowTime",
                    SendMessageOptions.RequireReceiver);
            }
        }
	}

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
    
    public override UIFlag WndID
    {
        get { return UIFlag.ui_superosu; }
    }
}
