/*
 * Runs the client side of a rhythm-mode dance match: it builds the match timeline, reports the
 * local player's marks to the server and applies dancers' marks from server messages.
 * SetMatchEvent turns the stage info into timed events (countdown, dance start, one event per ball
 * for a dancer, show-time windows) and sorts them; OnUpdate then drives the animation and
 * lead-dance display while the match runs. HandleBeatMark and HandleRoundMark send report
 * messages, while OnSyncRoundMark and OnEffectState refresh the mark board and lead. Show-time
 * flags shared by these paths hold back rank animations, and challenge-stage endings lead back to
 * the world scene.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class CRhythmMatch : CMatchBase
{
	#region public

	CRhythmStageInfo mStageInfo = new CRhythmStageInfo();
	CMatchLeadDance mLeadDance = new CMatchLeadDance();
	public override CMatchStageInfo StageInfo { get { return mStageInfo; } }
	public CRhythmStageInfo StageDatail{get{return mStageInfo;}}

	[SerializeField] RhythmAnimation m_Animation = null;
	[SerializeField] Camera m_OperatorCam = null;

	[SerializeField] GameObject m_btnQuitRoom = null;
	[SerializeField] GameObject m_RankEffect = null;
	[SerializeField] GameObject m_EffectNormal = null;

	#endregion public
	#region base

	public override void OnAwake()
	{
		base.OnAwake();
		RegistRhythmMsg();
	}

	public override void OnUpdate()
	{
		if (IsStart)
		{
			m_Animation.OnUpdate();
			mLeadDance.OnUpdate(DeltaTime);
		}

		base.OnUpdate();
	}

	#endregion base
	#region network

	private void RegistRhythmMsg()
	{
		// Three different end messages all route to OnRoomEnd.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
	}

	void OnSyncRoundMark(GameMsgBase msgbase)
	{
		GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
		if(msg != null)
		{
			RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos,
				msg.m_nRound, msg.m_nMark );
			m_MarkBoard.RefreshMark(msg.m_nDancerPos);
			// Only a dancer whose mark is top takes the lead; otherwise the current lead stays.
			bool bIsMulTop = m_MarkBoard.IsTopMark(msg.m_nDancerPos);
			if ( bIsMulTop)
			{
				mLeadDance.UpdateLead(msg.m_nDancerPos);
			}
			PlayerBase player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
			if (player != null)
			{
				ContinuousBeatBonus eComboBonusRank = CalcComboBonus_RhythmMode(msg.m_nSpecial);
				// Rank animations are held back from the stop-miss point until show time ends, but
				// combo bonus effects still play.
				if ( m_bIsShowTime == false && m_bStopMissForShowTime == false )
				{
					player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
				}
				player.gameObject.SendMessage("OnBonusEffect", eComboBonusRank, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnGetChallengeStageEnd(GameMsgBase msg)
	{
		if (DanceGroupChallengeData.m_ScoreInfo != null)
		{
			// Result type 0 ends the room normally; 1, 2 and 3 pick a tip, with 1 also routing
			// back to the dance group window, and any other value shows an empty tip. Pressing OK
			// calls ChallengeToWorld with backData.
			if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
			{
				OnRoomEnd(msg);
			}
			else
			{
				string strTip = string.Empty;
				BackToWorldData backData = new BackToWorldData();
				if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
				{
					strTip = SystemTips.GetTipsContent("Challenge_StageEndClose");
					ChallengeSwitchInfo info = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
					backData.m_SecondFlagToWorld = info;
				}
				else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
				{
					strTip = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
				}
				else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
				{
					strTip = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
				}
				TipsBoxMgr.ShowOKTipsBox(strTip, ChallengeToWorld, backData);
			}
		}
		else
		{
			// Without score info the player returns to the world at once, with no tip.
			BackToWorldData backData = new BackToWorldData();
			ChallengeToWorld(backData);
		}
	}

	void ChallengeToWorld(object ob)
	{
		BackToWorldData backData = (BackToWorldData)ob;
		RoomData.DestroyRoom();
		DanceGroupChallengeData.ClearChallengeScoreInfo();
		SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backData));
	}

	#endregion network
	#region overrides

	void OnMatchPrepare( bool isDancer )
	{
		m_bIsDancer = isDancer;
		m_MarkBoard.InitBoard();
		// The operator camera and hit effects are for dancers only; the quit button is shown only
		// to non-dancers.
		m_OperatorCam.gameObject.SetActive(isDancer);
		m_RankEffect.SetActive(isDancer);
		m_EffectNormal.SetActive(isDancer);
		m_btnQuitRoom.SetActive(!m_bIsDancer);
		// m_bIsDancer must be set before SetMatchEvent, which only schedules balls for dancers.
		SetMatchEvent();
	}

	int m_nPlayernCount = 0;
	int m_nAudienceCount = 0;
	void OnMatchBegin()
	{
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
		mMatchOpen = true;
		mLeadDance.InitLead();
	}

	#endregion overrides
	#region time line

	void SetMatchEvent()
	{
		float fRoundTime = mStageInfo.RoundTime;
		float fOffset = mStageInfo.mOffset;

		//Count Down
		AddCountDown(fOffset - fRoundTime ,MatchCountDown.Ready);
		AddAdjustTime(fOffset - fRoundTime);
		AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
		float fCountDown = fRoundTime * 4f;
		// Prepare dance starts four rounds early when the offset is long enough, otherwise one
		// round early; with a 2 s round, offset 10 gives 2 and offset 5 gives 3.
		if (fOffset >= fCountDown)
		{
			AddPrepareDance(fOffset - fCountDown);
		}
		else
		{
			AddPrepareDance(fOffset - fRoundTime);
		}
		//Start Dancing
		AddStartDance(mStageInfo.mDanceTime);
		AddMatchEnd(mStageInfo.mMatchTime);

		OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM/PlayerStageStyle.DefaultBpm);

		//Do My Dancing
		if (m_bIsDancer)
		{
			float fBallWidth = m_Animation.TrackLength;

			// A ball spawns RealBallTime before its beat and moves at TrackLength / RealBallTime,
			// so it covers the whole track in that time; a 2 s round and speed 2 give 1 s of
			// travel.
			float RealBallTime = fRoundTime / mStageInfo.mKSpeed;
			float fBallSpeed = fBallWidth / RealBallTime;
			m_Animation.BallSpeed = fBallSpeed;

			float fBallTime = fOffset - RealBallTime;

			float fCheckOffset = 0.5f;
			int nEmptyRounds = 0;
			bool bInBall = false;
			float tempStartTime = fBallTime;
			RhythmBallType tempBallType = RhythmBallType.Begin;
			bool tempIsLast = false;
			int tempTail = 0;
			float tempWidth = 0f;
			// fBallTime advances one round per all-empty round and one slot per ball entry; a
			// pending ball is only added once the next valid ball, an End or the end of the list
			// closes it.
			foreach(CRhythmRoundInfo roundInfo in mStageInfo.RoundInfoList)
			{
				if (roundInfo.m_bAllEmpty)
				{
					fBallTime += fRoundTime;
					nEmptyRounds++;
				}
				else
				{
					// After at least RhythmMode_AdjustRound empty rounds in a row, a time
					// adjustment is scheduled 0.5 s before the next round's spawn time.
					if (nEmptyRounds >= PlayerSetting.RhythmMode_AdjustRound)
					{
						AddAdjustTime(fBallTime - fCheckOffset);
					}
					nEmptyRounds = 0;
					if (roundInfo != null && roundInfo.BallList.Count > 0)
					{
						// totalNum counts valid balls so the last one in the round can be passed
						// on as the key ball via tempIsLast.
						int totalNum = 0;
						foreach(RhythmBallType eBallType in roundInfo.BallList)
						{
							if (eBallType.IsValid())
							{
								totalNum++;
							}
						}
						int index = 0;
						// Each entry takes an equal share of the round: 8 entries in a 2 s round
						// are 0.25 s apart.
						tempWidth = fRoundTime / roundInfo.BallList.Count;
						foreach(RhythmBallType eBallType in roundInfo.BallList)
						{
							if (eBallType.IsValid())
							{
								tempTail =  0;
								// A ball still pending when a new one starts is added as a tap,
								// with zero width and zero tail.
								if (bInBall)
								{
									bInBall = false;
									AddRoundBall(tempStartTime, tempBallType, 0f, tempIsLast, 0);
								}
								index++;
								bInBall = true;
								tempStartTime = fBallTime;
								tempBallType = eBallType;
								tempIsLast = (index == totalNum);
							}
							else if (eBallType == RhythmBallType.Null)
							{
								// Null entries add one slot to the tail of the held ball.
								tempTail = tempTail + 1;
							}
							else if (eBallType == RhythmBallType.End)
							{
								// End counts its own slot too: valid, Null, End with 0.25 s slots
								// gives tail 2 and width 2 × 0.25 × TrackLength = 0.5 ×
								// TrackLength; the tail resets even if no ball was pending.
								tempTail = tempTail + 1;
								if (bInBall)
								{
									bInBall = false;
									AddRoundBall(tempStartTime, tempBallType, tempTail * tempWidth * fBallWidth, tempIsLast, tempTail);
								}
								tempTail = 0;
							}
							fBallTime += tempWidth;
						}
					}
				}
			}
			//last ball
			if (bInBall)
			{
				bInBall = false;
				AddRoundBall(tempStartTime, tempBallType, tempTail * tempWidth * fBallWidth, tempIsLast, tempTail);
			}
			// Round over comes after the last slot's spawn time plus the travel time and a 0.5 s
			// margin.
			float fRoundOverTime = fBallTime + RealBallTime + 0.5f;
			AddRoundOver( fRoundOverTime );
		}

		//create showtime event
		foreach(CRhythmShowTime showtime in mStageInfo.ShowTimeList)
		{
			// Rank animations stop two rounds before show time begins, clamped to the offset; with
			// offset 4, round 2, BeginTime 5 and EndTime 9, stop-miss is at 10, begin at 12 and
			// end at 20.
			int tempBeginTime = showtime.BeginTime - 2;
			if (tempBeginTime < 0) tempBeginTime = 0;
			AddStopMissForShowTime(fOffset + fRoundTime * tempBeginTime);
			AddShowTimeBegin(fOffset + fRoundTime * ( showtime.BeginTime - 1 ));
			AddShowTimeEnd(fOffset + fRoundTime * ( showtime.EndTime - 1 ));
		}

      	//normalize timeLine
		SortEvent();
	}

	private void AddRoundBall(float ftime, RhythmBallType ballType, float fBallWidth, bool bkeyBall, int ballCount)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnAddRoundBall";
		// Params are pushed as ball type, width, key flag and tail slot count.
		tle.m_Time = ftime;
		tle.pushParam(ballType);
		tle.pushParam(fBallWidth);
		tle.pushParam(bkeyBall);
		tle.pushParam(ballCount);
		AddEvent(tle);
	}

	bool m_bStopMissForShowTime = false;
	private void AddStopMissForShowTime( float ftime )
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnStopMissForShowTime";
		tle.m_Time = ftime;
		AddEvent(tle);
	}

	void OnStopMissForShowTime(TimeLineElement tle )
	{
		m_bStopMissForShowTime = true;
	}

	void OnRoundOver()
	{
		m_OperatorCam.gameObject.SetActive(false);
		m_RankEffect.SetActive(false);
		m_EffectNormal.SetActive(false);
	}

	bool m_bIsShowTime = false;
	void OnShowTimeBegin(TimeLineElement tle)
	{
		m_bIsShowTime = true;
		// Positions 0 to 3 are polled; each player is told whether it holds the top mark.
		for (int i = 0; i < 4; ++i)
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
		for (int i = 0; i < 4; ++i)
		{
			PlayerBase player = RoomData.GetRoomPlayerByPos(i);
			if (player != null)
			{
				// RequireReceiver makes Unity log an error for any player object without an
				// OnEndShowTime handler.
				player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
			}
		}

		m_bIsShowTime = false;
		// Both flags reset together, which lets rank animations play again.
		m_bStopMissForShowTime = false;
	}
	#endregion time line

	#region invoked

	ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;
	public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
	{
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
			m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
		}

		ContinuousBeatBonus eComboBonusRank = CalcComboBonus_RhythmMode(comboCount.Value);

		// Reports and bonus effects only fire when the combo level changes, not on every beat.
		if (m_OldBeatBonus != eComboBonusRank)
		{
			m_OldBeatBonus = eComboBonusRank;

			// Reports are skipped in a room with a single dancer and no audience; both counts are
			// cached in OnMatchBegin.
			if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
			{
				NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(
                  RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey)
                  {m_nRoomType = (byte)RoomData.RoomType});
			}

			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null)
			{
				player.gameObject.SendMessage("OnBonusEffect", eComboBonusRank, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.LogError("CRhythmMatch HandleBeatMark, PlayerBase can not be null.");
			}
		}
	}

	public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
	{
		if (RoomData.Me != null)
		{
			bool IsMulTop = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
			if (IsMulTop)
			{
				mLeadDance.UpdateLead(RoomData.Me.RolePos);
			}
		}
		GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
		msg.m_nRound = (byte)round;
		msg.m_nKeyRank = (byte)keyRank.Value;
		msg.m_nMark = (uint)roundMark.Value;
		msg.m_nRoomType = (byte)RoomData.RoomType;
		foreach (var rank in roundRank)
		{
			msg.m_lstRoundRank.Add((byte)rank.Value);
		}
		msg.m_strMD5Code = RoomData.CheckKey;
		NetworkMgr.SendMsg(msg);
		// The report goes out every round; only the rank animation is held back during show time.
		if (m_bIsShowTime == false && m_bStopMissForShowTime == false)
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null)
			{
				player.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)keyRank.Value, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.LogError("CRhythmMatch HandleRoundMark, PlayerBase can not be null.");
			}
		}
	}

	public static ContinuousBeatBonus CalcComboBonus_RhythmMode(int comboCount)
	{
		ContinuousBeatBonus eComboBonusRank = ContinuousBeatBonus.None;
		// Thresholds are checked from highest to lowest: 35 gives Lv3, 80 or more gives Lv5, and
		// below 5 gives None.
		if (comboCount >= 80)
		{
			eComboBonusRank = ContinuousBeatBonus.Lv5;
		}
		else if (comboCount >= 50)
		{
			eComboBonusRank = ContinuousBeatBonus.Lv4;
		}
		else if (comboCount >= 30)
		{
			eComboBonusRank = ContinuousBeatBonus.Lv3;
		}
		else if (comboCount >= 10)
		{
			eComboBonusRank = ContinuousBeatBonus.Lv2;
		}
		else if (comboCount >= 5)
		{
			eComboBonusRank = ContinuousBeatBonus.Lv1;
		}
		return eComboBonusRank;
	}
	
	void OnEffectState(GameMsgBase msgbase)
	{
		GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;
		if (msg != null)
		{
			RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos,
				msg.m_nRound, msg.m_nMark);
			m_MarkBoard.RefreshMark(msg.m_nDancerPos);
			// Same board and lead update as OnSyncRoundMark, but only the combo bonus effect
			// plays, never a rank animation.
			bool bIsMulTop = m_MarkBoard.IsTopMark(msg.m_nDancerPos);
			if (bIsMulTop)
			{
				mLeadDance.UpdateLead(msg.m_nDancerPos);
			}
			PlayerBase player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
			if (player != null)
			{
				ContinuousBeatBonus eComboBonusRank = CalcComboBonus_RhythmMode(msg.m_nSpecial);
				player.gameObject.SendMessage("OnBonusEffect", eComboBonusRank, SendMessageOptions.DontRequireReceiver);
				
			}
		}
	}
	
	void OnClick_QuitRoom()
	{
		OnQuitRoom();
	}

	#endregion invoked

	#region Smart guide

	public override bool ShowGuide()
	{
		return false;
	}

	#endregion Smart guide
	#region Return value Begin...
	public override UIFlag WndID
	{
		get { return UIFlag.ui_rhythm; }
	}
	#endregion Return value...End
}
