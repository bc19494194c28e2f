/*
 * Runs the audition match on top of CMatchBase. OnAwake registers server message handlers.
 * OnMatchPrepare records whether this client dances, then SetMatchEvent fills the timeline with
 * countdown, prepare, start, end, speed, round and show-time events and sorts them. Each timeline
 * element names a handler such as OnRoundBegin and carries its parameters. HandleRoundMark records
 * and reports this client's own marks, while OnSyncRoundMark applies marks the server sends for
 * any dancer. Two show-time flags mute rank actions from the stop-miss event until the show time
 * ends.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using UnityEngine;
using GameMsgBase = PrideLor.Client.Network.GameMsgBase;
using PrideLor.Client.Data.Tips;

public class AuditionMatch : CMatchBase
{   
    [SerializeField]
    private AuditionAnimation m_Animation;

    [SerializeField]
    private Camera m_OperatorCam;//it would be the dancer's operator camera.   
    
	[SerializeField]
	private Transform m_TimeLineBegin;//时间线起始

	[SerializeField]
	private Transform m_TimeLineEnd; //时间线结束

	[SerializeField]
	private Transform m_CheckLine; //判定线

	[SerializeField]
	private Transform m_CheckEdgeRight; //判定线最右侧

    [SerializeField]
    private GameObject m_btnQuitRoom;

    private AuditionStageInfo mStageInfo = new AuditionStageInfo();

    private CMatchLeadDance mLeadDance = new CMatchLeadDance();

    /// <summary>
    /// Set by the stop-miss event before a show time and cleared together with m_bIsShowTime in
    /// OnShowTimeEnd. While either flag is true, rank actions are not sent to players.
    /// </summary>
    private bool m_bStopMissForShowTime;
    private bool m_bIsShowTime;
    private int m_nValidRound;

    /// <summary>
    /// Both properties return the same AuditionStageInfo instance; this one is typed as the base
    /// stage info.
    /// </summary>
    public override CMatchStageInfo StageInfo { get { return mStageInfo; } }

    public AuditionStageInfo StageDatail { get { return mStageInfo; } }

    #region overwirte function from MonoBehaviour
    public override void OnAwake()
    {
        base.OnAwake();
        RegistAuditionMsg();
    }   

    private void RegistAuditionMsg()
    {
        // Room end, lantern stage end and multi lantern end all go to OnRoomEnd; challenge end
        // first checks the challenge result.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
    }

    private void OnSyncRoundMark(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRoundMark smsg = msg as GameMsg_S2C_SyncRoundMark;
        // Stores the dancer's round mark in room data, then refreshes that dancer's board entry
        // and, if the dancer now tops the board, moves the lead to them.
        RoomData.ChangeMark(RoleRoomType.Dancer, smsg.m_nDancerPos, smsg.m_nRound, smsg.m_nMark);
        m_MarkBoard.RefreshMark(smsg.m_nDancerPos);
		
		bool bLead = m_MarkBoard.IsTopMark(smsg.m_nDancerPos);
		if(bLead)
		{
			mLeadDance.UpdateLead(smsg.m_nDancerPos);
		}
        
        PlayerBase player = RoomData.GetRoomPlayerByPos(smsg.m_nDancerPos);
        if (player != null)
        {   
            // The bonus effect is sent even during show time; only the rank action is muted there.
            // Positions with no player are skipped.
            var bonus = CommonFunc.CalcuPerfectBonus(smsg.m_nSpecial);
            //当时不在时间线停止过程中的表现才是正常的
            if(!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)smsg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }

            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        // With no score info the client goes straight back to the world with default data. Result
        // type 0 ends the room normally. Types 1, 2 and 3 each pick a tip, and only type 1 also
        // sets the dance group window as the second stop after the world. Any other value shows an
        // empty tip. Pressing OK runs ChallengeToWorld with the prepared data.
        if (PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                string strTips = string.Empty;
                BackToWorldData data = new BackToWorldData();
                if (PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo challengeSwitchInfo = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
                    data.m_SecondFlagToWorld = challengeSwitchInfo;						
                }
                else if (PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }

                TipsBoxMgr.ShowOKTipsBox(strTips, ChallengeToWorld, data);
            }
        }
		else
		{
			BackToWorldData data = new BackToWorldData();
			ChallengeToWorld(data);
		}
    }

    private void ChallengeToWorld(object ob)
    {
        // Both callers shown pass a BackToWorldData. The room is destroyed and the challenge score
        // cleared before the world scene switch is requested.
        BackToWorldData data = (BackToWorldData)ob;

        RoomData.DestroyRoom();
        PrideLor.Client.Logic.DanceGroup.DanceGroupChallengeData.ClearChallengeScoreInfo();
        PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, data));
    }

    public override void OnUpdate()
    {
        // Animation and lead updates wait until the match has started; the base update runs every
        // frame regardless.
        if (IsStart)
        {
            m_Animation.OnUpdate();
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }
    #endregion


    /// <summary>
    /// 设置各个阶段的关键事件
    /// </summary>
    private void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        float fFirstBeatTime = mStageInfo.mOffset;
        // A speed factor other than 1 moves the timeline start so the length scales by the factor
        // while the end stays put. For example, begin 0, end 10 and factor 1.5 give begin -5.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1.0f))
        {
            Vector3 tlBegin = m_TimeLineBegin.position;
            tlBegin.x = m_TimeLineEnd.position.x - (m_TimeLineEnd.position.x - m_TimeLineBegin.position.x) * mStageInfo.mKSpeed;
            m_TimeLineBegin.position = tlBegin;
        }
        //时间线总长度
        float distanceTimeLine = m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
        //判定线与结束线的距离
        float distanceCheck = m_TimeLineEnd.position.x - m_CheckLine.position.x;
        //拿到首个鼓点的整拍数量
        int round = (int)(fFirstBeatTime/roundTime) - 1;
        //实际的舞台准备时间，大于3秒之余的提取出来
        float stagePrepareTime = fFirstBeatTime - roundTime * round;

        // Ready fires one round before the first beat, at 7 s in the example. With at least four
        // rounds of lead time, prepare dance starts four rounds before the beat (9 >= 8 gives 1
        // s); otherwise it starts at stagePrepareTime.
        AddCountDown(fFirstBeatTime - roundTime, MatchCountDown.Ready);
        float adjustSpeedPrepareTime = roundTime*4;
        if (fFirstBeatTime >= adjustSpeedPrepareTime)
		{
			//准备跑动画提前一点
			AddPrepareDance(fFirstBeatTime - adjustSpeedPrepareTime);
		}
		else
		{
			AddPrepareDance(stagePrepareTime);
		}

        // Adds the time a ball needs to go from the check line to the end at one timeline length
        // per round. With length 10 and the check line at 8, that is 2*2/10 = 0.4, so the first
        // beat moves to 9.4 s and Go fires at 9.1 s.
        fFirstBeatTime += distanceCheck * roundTime/distanceTimeLine;
        AddCountDown(fFirstBeatTime - 0.3f, MatchCountDown.Go);//比开始提前一点事件
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        //add timeline event for dancer client
        if (m_bIsDancer)
        {
            // The dancer's timeline first covers one full length over stagePrepareTime (10/3 per
            // second). At stagePrepareTime it switches to one length per round (10/2 = 5 per
            // second).
            float newSpeed = distanceTimeLine / stagePrepareTime;
            m_Animation.TimeLineSpeed = newSpeed;

            //add adjust speed event
            newSpeed = distanceTimeLine / roundTime;
            AddAdjustSpeed(stagePrepareTime, newSpeed);

            float roundBegin = 0;
            // Time to travel from the timeline start to the right check edge at round speed. An
            // edge at 9 gives 9*2/10 = 1.8 s, so round k runs from 9.4+2(k-1) s until 1.8 s later.
            float roundOverInstance = (m_CheckEdgeRight.position.x - m_TimeLineBegin.position.x) * roundTime / distanceTimeLine;
            foreach (var roundInfo in mStageInfo.RoundInfoMap)
            {
                roundBegin = fFirstBeatTime + roundTime * (roundInfo.Key - 1);
                //add round event
                AddRound(roundBegin, roundBegin + roundOverInstance, roundInfo.Key);
            }

            //add round over event
            float roundOverTime = roundBegin + roundOverInstance + 0.5f;
            // Uses roundBegin of the last entry enumerated, so round over fires 0.5 s after that
            // round ends. With no rounds it fires at roundOverInstance + 0.5.
            AddRoundOver(roundOverTime);
        }

        //add showtime event
        foreach(AuditionShowTime showTime in mStageInfo.ShowTimeList)
        {
            //stop miss animation time
            int stopMissTime = showTime.BeginTime - 2;//before two round
            // For example, BeginTime 5 and EndTime 8 put stop-miss at first beat + 3 rounds,
            // show-time begin at + 4 rounds and show-time end at + 7 rounds. A BeginTime below 2
            // clamps stop-miss to the first beat itself.
            if(stopMissTime < 0)
            {
                stopMissTime = 0;
            }
            AddStopMissForShowTime(fFirstBeatTime+roundTime*stopMissTime);

            //add show time begin event
            AddShowTimeBegin(fFirstBeatTime + roundTime*(showTime.BeginTime-1));

            //add show time end event
            AddShowTimeEnd(fFirstBeatTime + roundTime*(showTime.EndTime-1));
        }       

        // The events above are added out of time order, so sorting must come last.
        SortEvent();
    }


    //add stop miss animation event
    private void AddStopMissForShowTime(float ftime)
    {
        // Each helper builds an element that names the handler and the time to call it. Values
        // pushed with pushParam travel with the element in push order.
        TimeLineElement tlEle = new TimeLineElement();
        tlEle.m_functionName = "OnStopMissForShowTime";
        tlEle.m_Time = ftime;
        AddEvent(tlEle);
    }        

    private void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement tlEle = new TimeLineElement();
        tlEle.m_functionName = "OnAdjustSpeed";
        tlEle.m_Time = ftime;
        tlEle.pushParam(speed);
        AddEvent(tlEle);
    }

    private void AddRound(float fbegin, float fend, int index)
    {
        // The begin element carries the round index; the end element carries none.
        TimeLineElement roundBegin = new TimeLineElement();
        roundBegin.m_functionName = "OnRoundBegin";
        roundBegin.m_Time = fbegin;
        roundBegin.pushParam(index);
        AddEvent(roundBegin);

        TimeLineElement roundEnd = new TimeLineElement();
        roundEnd.m_functionName = "OnRoundEnd";
        roundEnd.m_Time = fend;
        AddEvent(roundEnd);
    }

    private void OnMatchPrepare(bool isDancer)
    {

        // m_bIsDancer must be set before SetMatchEvent, which adds the speed and round events only
        // for dancers. Dancers get the operator camera, and spectators get the quit button
        // instead.
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);

        m_btnQuitRoom.SetActive(!m_bIsDancer);
		
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        mMatchOpen = true;
		// Lead tracking is reset each time the match opens.
		mLeadDance.InitLead();

    }


    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }

    /// <summary>
    /// 表演阶段，在进入时间线之前2轮就调用这个，要求miss小熊比如停止
    /// </summary>
    private void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;
        // Checks positions 0 to 3 and tells each present player whether they hold the top mark.
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                bool bIsTopMark = m_MarkBoard.IsTopMark(i);
                player.gameObject.SendMessage("OnShowTimeBegin", bIsTopMark, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                // RequireReceiver makes Unity log an error when a player has no OnEndShowTime
                // handler, unlike the other messages sent here.
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        // Clearing both flags lets rank actions play again.
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }

    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        // Stores this client's mark locally and updates the board and lead before reporting. The
        // report casts the round and rank to bytes, sends the rank both alone and as a one-item
        // list, and adds the room check key and room type.
        m_nValidRound++;
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
		
		bool bLead = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
		if(bLead)
		{
			mLeadDance.UpdateLead(RoomData.Me.RolePos);
		}

        NetworkMgr.SendMsg(new GameMsg_C2S_ReportRoundMark
        {
            m_nRound = (byte)round,
            m_nKeyRank = (byte)rank.Value,
            m_nMark = (uint)roundMark.Value,
            m_lstRoundRank = { (byte)rank.Value },
            m_strMD5Code = RoomData.CheckKey,
            m_nRoomType = (byte)RoomData.RoomType
        });
        
        //当时不在时间线停止过程中的表现才是正常的
        if(!m_bIsShowTime && !m_bStopMissForShowTime)
        {   
            CommonLogicData.MainPlayer.gameObject.SendMessage("OnRankAction", (BeatResultRank) (byte) rank.Value, SendMessageOptions.DontRequireReceiver);
        }
        // The combo bonus effect is sent even during show time.
        var continuousBonus = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
        CommonLogicData.MainPlayer.gameObject.SendMessage("OnBonusEffect", continuousBonus, SendMessageOptions.DontRequireReceiver);
    }

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
    public override bool ShowGuide()
    {
        // The audition window never shows the guide.
        return false;
    }

    public override UIFlag WndID { get { return UIFlag.ui_audition; } }
}
