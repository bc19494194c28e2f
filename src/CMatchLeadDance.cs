/*
 * Moves up to four dancers, indexed by room position 0 to 3, between stage stand slots so that the
 * current lead stands at slot 0, the centre spot. InitLead must run first: it reads the stage,
 * decides whether the feature is active and records each dancer's starting slot. UpdateLead then
 * sets a target slot and a constant velocity for each dancer that has to move, and OnUpdate,
 * called every frame, steps those dancers along their velocity until they arrive. mStandPos and
 * mSwitchSpeed are the state shared between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

public class CMatchLeadDance
{
	/// <summary>
	/// Set by InitLead; while false, the normal branch of UpdateLead and all of OnUpdate do
	/// nothing.
	/// </summary>
	private bool mValid = false;

	private StageScene mStageScene = null;

	private RoomTeamColor m_LeaderTeam;
	private int m_DancerCount = 0;

	/// <summary>
	/// Room position currently at slot 0; stays -1 until InitLead finds a dancer whose stage slot
	/// is 0.
	/// </summary>
	private int mLeadRoomPos = -1;
	private float mSwitchTime = 0.4f; //跳间距去C位时间

	//以roompos为下标 存储该玩家当前的 位置Index   0为C位
	private int[] mStandPos = new int[4];
	//以roompos为下标 存储该玩家每次去C位时  当前的速度， 抵达C位时，速度为零
	private Vector3[] mSwitchSpeed = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
	private PlayerBase mTempDancer = null;
	public CMatchLeadDance()
	{
	}

	//开始首领位置赋值
	public void InitLead()
	{
		if (CSceneBehaviour.Current != null)
		{
			mStageScene = CSceneBehaviour.Current.GetComponent<StageScene>();
		}

		m_DancerCount = RoomData.DancerCount();

		// Normal mode only runs with more than two dancers on the stage; team mode turns the
		// feature on regardless through InitTeamLead.
		if (mStageScene != null && mStageScene.DancerCount > 2)
		{
			mValid = true;
		}

		if (RoomData.DanceMode == RoomDanceMode.TEAM)
		{
			InitTeamLead();
		}

		if (mValid)
		{
			for (int i = 0; i < 4; i++)
			{
				int standPos = mStageScene.GetStagePos(i);
				mStandPos[i] = standPos;
				mSwitchSpeed[i] = Vector3.zero;
				if (standPos == 0)
				{
					mLeadRoomPos = i;
				}
			}
		}
	}
	//第一个加入的红色队玩家为首领
	private void InitTeamLead()
	{
		mValid = true;
		m_LeaderTeam = RoomTeamColor.RED;
	}

	public void UpdateLead(int leadRoomPos)
	{
		switch (RoomData.DanceMode)
		{
			case RoomDanceMode.NORMAL:
				if (mValid)
				{
					PlayerBase teamLead = RoomData.GetRoomPlayerByPos(leadRoomPos);
					if (teamLead != null && mStageScene != null && mLeadRoomPos != leadRoomPos)
					{
						//贴近C位的人的 速度设定
						Vector3 standPos = mStageScene.GetStandPosition(0);
						// Velocity is the remaining offset divided by mSwitchTime, so the move
						// ends in about 0.4 s; an offset of (2,0,0) gives (5,0,0) per second.
						mSwitchSpeed[leadRoomPos] = (standPos - teamLead.cachedTransform.position) / mSwitchTime;

						teamLead = RoomData.GetRoomPlayerByPos(mLeadRoomPos);
						//原C位的人的速度设定  当玩家有网络问题 时 原C位可能为空
						if (teamLead != null)
						{
							// The old lead takes the new lead's former slot. This must read
							// mStandPos[leadRoomPos] before it is overwritten with 0 below.
							mStandPos[mLeadRoomPos] = mStandPos[leadRoomPos];
							standPos = mStageScene.GetStandPosition(mStandPos[leadRoomPos]);
							mSwitchSpeed[mLeadRoomPos] = (standPos - teamLead.cachedTransform.position) / mSwitchTime;
						}
						else
						{
							// Slot -1 marks an absent dancer, and its zero speed keeps OnUpdate
							// from touching it.
							mStandPos[mLeadRoomPos] = -1;
							mSwitchSpeed[mLeadRoomPos] = Vector3.zero;
						}
						mStandPos[leadRoomPos] = 0;
						mLeadRoomPos = leadRoomPos;
					}
				}

				break;
			default:
				RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, leadRoomPos);
				// Every mode other than NORMAL is handled by team colour.
				UpdateTeamLead(roomPlayer.TeamColor);
				break;
		}
	}

	private void UpdateTeamLead(RoomTeamColor teamColor)
	{
		// Slots are reassigned only when the leading team changes; repeated calls for the same
		// team do nothing.
		if (m_LeaderTeam != teamColor)
		{
			//流程： 1、得到所有玩家的名单，分到不同队伍里
			//		 2、对红蓝各队分别更新 站位信息
			List<RoomPlayer>[] roomPlayers = new List<RoomPlayer>[(int)RoomTeamColor.MAX];

			Dictionary<int, RoomPlayer> dancers = new Dictionary<int, RoomPlayer>();
			for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
			{
				if (roomPlayers[i] == null)
				{
					roomPlayers[i] = new List<RoomPlayer>();
				}
			}
			int index = 0;
			for (; index < 4; ++index)
			{
				RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, index);
				if (roomPlayer != null)
				{
					roomPlayers[(int)roomPlayer.TeamColor].Add(roomPlayer);
					dancers.Add(index, roomPlayer);
				}
			}

			bool selected = true;
			// Teams that do not lead are offset by 2 slots when there are more than two dancers,
			// else by 1. With four dancers and blue leading, blue's members take slots 0 and 1 in
			// join order, and red's take 0+2 and 1+2, i.e. 2 and 3.
			int interval = m_DancerCount;
			if (interval > 2)
			{
				interval = 2;
			}
			else
			{
				interval = 1;
			}
			for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
			{
				RoomPlayer rp = null;
				if (i == (byte)teamColor) selected = true;
				else selected = false;

				for (int j = 0; j < roomPlayers[i].Count; j++)
				{
					int roomPos = 0;
					rp = roomPlayers[i][j];
					foreach (KeyValuePair<int, RoomPlayer> pair in dancers)
					{
						if (pair.Value == rp)
						{
							roomPos = pair.Key;
						}
					}
					Vector3 standPos = Vector3.zero;
					if (selected)
					{
						standPos = mStageScene.GetStandPosition(j);
						mStandPos[roomPos] = j;
					}
					else
					{
						standPos = mStageScene.GetStandPosition(j + interval);
						mStandPos[roomPos] = j + interval;
					}
					PlayerBase player = RoomData.GetRoomPlayerByPos(roomPos);
					if (player != null)
					{
						mSwitchSpeed[roomPos] = (standPos - player.cachedTransform.position) / mSwitchTime;
					}
				}
			}
			m_LeaderTeam = teamColor;
		}
	}

	public void OnUpdate(float deltaTime)
	{
		if (mValid)
		{
			for (int i = 0; i < 4; i++)
			{
				// A zero speed means the dancer has arrived or is absent, so it is skipped.
				if (!Mathf.Approximately(mSwitchSpeed[i].magnitude, 0))
				{
					mTempDancer = RoomData.GetRoomPlayerByPos(i);
					if (mTempDancer != null && mTempDancer.RoleAttr != null)
					{
						Vector3 standPos = mStageScene.GetStandPosition(mStandPos[i]);
						Vector3 speedDis = standPos - mTempDancer.cachedTransform.position;

						Vector3 curSpeed = mSwitchSpeed[i] * deltaTime;
						// The step is compared with the remaining distance so the last frame snaps
						// exactly onto the slot instead of overshooting. Zeroing the speed then
						// ends the move.
						if (speedDis.magnitude > curSpeed.magnitude)
						{
							mTempDancer.cachedTransform.position += curSpeed;
						}
						else
						{
							mTempDancer.cachedTransform.position = standPos;
							mSwitchSpeed[i] = Vector3.zero;
						}
					}
				}
			}
		}
	}
}
