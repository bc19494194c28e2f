/*
 * Drives the in-match score ranking board: CMatchMarkElem rows are placed at the positions of the
 * m_RankTitle transforms and reordered as marks change. In normal mode each dancer has its own
 * row, mDancerMark maps room position to row, and m_RankDancer is kept in rank order so a row's
 * slot index equals its Pos. In team and heart-beat modes, rows are grouped per team under a
 * CTeamMatchMarkBoard, and whole teams swap ranks by total mark. The matching Init*Board method
 * must run before any refresh, because it fills the maps and the cached title positions that the
 * refreshes read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Prefab;

public class CMatchMarkBoard : MonoBehaviour
{
	[SerializeField]
	private Transform[] m_RankTitle;
	[SerializeField]
	private CMatchMarkElem[] m_RankDancer;
	[SerializeField]
	private Transform m_BackgroundTran;

	/// <summary>
	/// Maps room position to that dancer's row. Only the normal branch of InitBoard fills it, so it
	/// stays empty in team and heart-beat modes.
	/// </summary>
	private Dictionary<int, CMatchMarkElem> mDancerMark = new Dictionary<int, CMatchMarkElem>();
	/// <summary>
	/// Indexed by team value, either RoomTeamColor or HeartBeatTeam cast to int. An entry stays
	/// null for a team with no dancers.
	/// </summary>
	private CTeamMatchMarkBoard[] mTeamDancerMark = new CTeamMatchMarkBoard[(int)RoomTeamColor.MAX];

	private CMatchTeamScore m_MatchTeamScore = null;
	private DanceGroup_BigMamaTargetScore m_BigMamaScore = null;

	private Transform m_TransFariyScoreDock = null;

	/// <summary>
	/// Background height for four rows, cached in Awake before SetBackground shrinks it.
	/// </summary>
	private float m_BgScaleY;

	/// <summary>
	/// Title positions are copied at team-board setup. Titles are moved later, so refreshes place
	/// them from this copy instead of from the live transforms.
	/// </summary>
	private Vector3[] m_RankTitlePos;
	public void InitTeamScore(CMatchTeamScore teamScore)
	{
		m_MatchTeamScore = teamScore;
	}

	public void InitBigMamaScore(DanceGroup_BigMamaTargetScore bigMamaScore)
	{
		m_BigMamaScore = bigMamaScore;
	}

	public void InitFariyScoreDock(Transform dock)
	{
		m_TransFariyScoreDock = dock;
	}

	private void Awake()
	{
		m_BgScaleY = m_BackgroundTran.localScale.y;
	}

	/// <summary>
	/// Coroutine that starts loading the fairy score prefab under the dock set by
	/// InitFariyScoreDock, then yields once per frame until loading finishes.
	/// </summary>
	public IEnumerator InitFairyScore()
	{
		DynamicPrefabMgr.Instance.FairyScore.InitPrefab(m_TransFariyScoreDock);
		while (DynamicPrefabMgr.Instance.FairyScore.IsLoading)
		{
			yield return null;
		}
	}

	public void SetAllComboMark(int allComboMark)
	{
		DynamicPrefabMgr.Instance.FairyScore.SetAllComboMark(allComboMark);
	}

	public void DestroyFairyScore()
	{
		DynamicPrefabMgr.Instance.FairyScore.OnDestroyUI();
	}

	public void InitBoard()
	{
		int dancerCount = 0;
		switch (RoomData.DanceMode)
		{
			case RoomDanceMode.NORMAL:
				CreateRoomType roomType = RoomData.RoomType;
				// dancerCount is the next free row, so rows are packed from the top even when room
				// positions have gaps or a boss is skipped.
				for (int i = 0; i < 4; i++)
				{
					RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
					if (roomPlayer != null)
					{
						//挑战房间，boss不计分
						if (roomType == CreateRoomType.Challenge && roomPlayer.IsBoss)
						{
							continue;
						}

						m_RankTitle[dancerCount].gameObject.SetActive(true);
						bool isMyInfo = (roomPlayer == RoomData.Me) ? true : false;
						m_RankDancer[dancerCount].InitElem(roomPlayer.RoleName, dancerCount, isMyInfo);
						m_RankDancer[dancerCount].transform.position = m_RankTitle[dancerCount].position;
						m_RankDancer[dancerCount].gameObject.SetActive(true);
						// Keyed by room position. Dictionary.Add throws on a repeated key, so this
						// branch must run only once per board.
						mDancerMark.Add(i, m_RankDancer[dancerCount]);

						if (roomType == CreateRoomType.BigMama && roomPlayer.IsBoss)
						{
							m_RankDancer[dancerCount].SetBigMamaNpcMark(roomPlayer.MarkInfo.Mark);
							// The boss's mark is set directly, and RefreshMark moves its row up at
							// once.
							RefreshMark(i);
						}

						++dancerCount;
					}
				}

				SetBackground(dancerCount);

				// Rows after the last filled one are hidden along with their titles.
				for (; dancerCount < m_RankDancer.Length; dancerCount++)
				{
					m_RankTitle[dancerCount].gameObject.SetActive(false);
					m_RankDancer[dancerCount].gameObject.SetActive(false);
				}

				break;
			case RoomDanceMode.TEAM:
				InitTeamBoard();
				break;
		}
	}

	private void SetBackground(int playerCount)
	{
		Vector3 scale = m_BackgroundTran.localScale;
		// Each dancer missing out of four removes 49 from the height; two dancers give the cached
		// height minus 98.
		scale.y = m_BgScaleY - (4 - playerCount) * 49;
		m_BackgroundTran.localScale = scale;
	}

	private void InitTeamBoard()
	{
		int dancerCount = 0;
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
				++dancerCount;
			}
		}
		m_RankTitlePos = new Vector3[m_RankTitle.Length];
		for(int i=0;i<m_RankTitle.Length;i++)
		{
			m_RankTitlePos[i] = m_RankTitle[i].position;
		}
		int dancerTitlePos = 0;
		bool teamTop = true;
		int totalLineCount = 0;
		// Teams are laid out in enum order. dancerTitlePos counts rows across all teams, and
		// totalLineCount counts the teams placed so far.
		for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
		{
			teamTop = true;
			RoomPlayer rp = null;
			if(roomPlayers[i].Count == 0)
			{
				continue;
			}

			for (int j = 0; j < roomPlayers[i].Count; j++)
			{
				if(j > 0) teamTop = false;
				rp = roomPlayers[i][j];
				if(rp == null)
				{
					continue;
				}

				bool isMyInfo = (rp == RoomData.Me) ? true : false;
				m_RankDancer[dancerTitlePos].InitElem(rp.RoleName, j, isMyInfo);
				m_RankDancer[dancerTitlePos].transform.position = m_RankTitlePos[dancerTitlePos];
				m_RankDancer[dancerTitlePos].SetColor((RoomTeamColor)(byte)i);
				m_RankDancer[dancerTitlePos].gameObject.SetActive(true);

				int roomPos = 0;
				// Looks up the room position by reference. Every rp came from dancers, so a match
				// is always found.
				foreach( KeyValuePair<int, RoomPlayer> pair in dancers)
				{
					if(pair.Value == rp)
					{
						roomPos = pair.Key;
					}
				}

				// A team's first member creates the team's group with its team rank, and title
				// totalLineCount moves to that member's row. With two red and two blue dancers,
				// red fills rows 0-1 under title 0, and blue fills rows 2-3 with title 1 moved to
				// row 2.
				if(teamTop)
				{
					mTeamDancerMark[i] = new CTeamMatchMarkBoard(totalLineCount);
					mTeamDancerMark[i].AddTitlePosArray(m_RankTitle);
					m_RankTitle[totalLineCount].gameObject.SetActive(true);
					m_RankTitle[totalLineCount].transform.position = m_RankTitle[dancerTitlePos].transform.position;
				}

				mTeamDancerMark[i].AddMatchMarkElem(roomPos, j, m_RankDancer[dancerTitlePos]);

				++dancerTitlePos;
			}
			++totalLineCount;
		}

		SetBackground(dancerCount);
		// Unused rows are hidden by dancer count, and unused titles by team count.
		for (; dancerCount < m_RankTitle.Length; dancerCount++)
		{
			m_RankDancer[dancerCount].gameObject.SetActive(false);
		}

		for (; totalLineCount < m_RankTitle.Length; totalLineCount++)
		{
			m_RankTitle[totalLineCount].gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Same layout as InitTeamBoard but grouped by HBTeam, with each row showing its current mark.
    /// A refresh of all four positions then sorts the teams.
    /// </summary>
    public void InitHeartBeatMarkBoard()
    { 
        int dancerCount = 0;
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
                if(roomPlayers[(int)roomPlayer.HBTeam] != null)
                {
                    roomPlayers[(int)roomPlayer.HBTeam].Add(roomPlayer);
                }
                
                dancers.Add(index, roomPlayer);
                ++dancerCount;
            }
        }
        m_RankTitlePos = new Vector3[m_RankTitle.Length];
        for (int i = 0; i < m_RankTitle.Length; i++)
        {
            m_RankTitlePos[i] = m_RankTitle[i].position;
        }
        int dancerTitlePos = 0;
        bool teamTop = true;
        int totalLineCount = 0;
        for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
        {
            teamTop = true;
            RoomPlayer rp = null;
            if (roomPlayers[i] == null || roomPlayers[i].Count == 0)
            {
                continue;
            }

            for (int j = 0; j < roomPlayers[i].Count; j++)
            {
                if (j > 0) teamTop = false;
                rp = roomPlayers[i][j];
                if (rp == null)
                {
                    continue;
                }

                bool isMyInfo = (rp == RoomData.Me) ? true : false;
                m_RankDancer[dancerTitlePos].InitElem(rp.RoleName, j, isMyInfo);
                m_RankDancer[dancerTitlePos].UpdateMark(rp.MarkInfo.Mark);
                m_RankDancer[dancerTitlePos].transform.position = m_RankTitlePos[dancerTitlePos];
                // Group index 1 is drawn blue and index 2 red; other indices keep their existing
                // colour.
                if(i == 1)
                {
                    m_RankDancer[dancerTitlePos].SetColor(RoomTeamColor.BLUE);
                }
                else if(i == 2)
                {
                    m_RankDancer[dancerTitlePos].SetColor(RoomTeamColor.RED);
                }
                m_RankDancer[dancerTitlePos].gameObject.SetActive(true);

                int roomPos = 0;
                foreach (KeyValuePair<int, RoomPlayer> pair in dancers)
                {
                    if (pair.Value == rp)
                    {
                        roomPos = pair.Key;
                    }
                }

                if (teamTop)
                {
                    mTeamDancerMark[i] = new CTeamMatchMarkBoard(totalLineCount);
                    mTeamDancerMark[i].AddTitlePosArray(m_RankTitle);
                    m_RankTitle[totalLineCount].gameObject.SetActive(true);
                    m_RankTitle[totalLineCount].transform.position = m_RankTitle[dancerTitlePos].transform.position;
                }

                mTeamDancerMark[i].AddMatchMarkElem(roomPos, j, m_RankDancer[dancerTitlePos]);

                ++dancerTitlePos;
            }
            ++totalLineCount;
        }

        SetBackground(dancerCount);
        for (; dancerCount < m_RankTitle.Length; dancerCount++)
        {
            m_RankDancer[dancerCount].gameObject.SetActive(false);
        }

        for (; totalLineCount < m_RankTitle.Length; totalLineCount++)
        {
            m_RankTitle[totalLineCount].gameObject.SetActive(false);
        }

        for (int i = 0; i < 4; i++)
        {
            RefreshHeartBeatMark(i);
        }
    }

    /// <summary>
    /// Heart-beat counterpart of RefreshTeamMark, without the team score output.
    /// </summary>
    public void RefreshHeartBeatMark(int playerPos)
    {
        RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
        if(roomPlayer != null)
        {
            HeartBeatTeam teamColor = roomPlayer.HBTeam;
            int topPos = 0;
            if(mTeamDancerMark[(int)teamColor] != null)
            {
                mTeamDancerMark[(int)teamColor].UpdatePlayerPos(playerPos);
                mTeamDancerMark[(int)teamColor].UpdateMark();
                topPos = mTeamDancerMark[(int)teamColor].Pos;
            }
            
            // Moves the updated team up. Each team ranked above the updated team's old rank
            // (topPos) with a lower total swaps places with it. selfPos is re-read on each pass
            // because an earlier swap may already have moved the team.
            for(int i=(int)RoomTeamColor.RED;i<(int)RoomTeamColor.MAX;i++)
            {
                if(mTeamDancerMark[i] != null && mTeamDancerMark[i].Pos < topPos && mTeamDancerMark[i].Mark < mTeamDancerMark[(int)teamColor].Mark)
                {
                    int selfPos = mTeamDancerMark[(int)teamColor].Pos;
                    int targetPos = mTeamDancerMark[i].Pos;
                    mTeamDancerMark[(int)teamColor].UpdatePos(targetPos);
                    mTeamDancerMark[i].UpdatePos(selfPos);
                }
            }

            int releasePos = 0;
            for(int i=(int)RoomTeamColor.RED;i<(int)RoomTeamColor.MAX;i++)
            {
                if(mTeamDancerMark[i] != null && mTeamDancerMark[i].TeamCount > 0)
                {
                    releasePos = GetTeamHeadPos((RoomTeamColor)(byte)i);
                    mTeamDancerMark[i].RefreshPos(releasePos);
                    if(mTeamDancerMark[i].Pos == 0)
                    {
                        // The team at rank 0 fills the first TeamCount rows, so the second title
                        // goes to the row right after it; a top team of two puts title 1 at the
                        // position of row 2.
                        m_RankTitle[1].transform.position = m_RankTitlePos[mTeamDancerMark[i].TeamCount];
                    }
                }
            }
        }
    }

	public void RefreshMark(int playerPos)
	{
		RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
		switch (RoomData.DanceMode)
		{
			case RoomDanceMode.NORMAL:
				if (roomPlayer != null)
				{
					if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
					{
						int selfPos = mDancerMark[playerPos].Pos;

						// m_RankDancer is ordered by rank, so the row at index Pos is this
						// player's row.
						m_RankDancer[selfPos].UpdateMark(roomPlayer.MarkInfo.Mark);

						// Scans from the top for the first row with a lower mark, shifts every row
						// from there down to the old slot down by one, and puts this row in the
						// freed slot. With marks 500, 300, 200 and the third rising to 400, the
						// scan stops at index 1 and the order becomes 500, 400, 300. Rows only
						// move up here; a falling mark does not move a row down.
						for (int i = 0; i < selfPos; i++)
						{
							if (m_RankDancer[i].Mark < m_RankDancer[selfPos].Mark)
							{
								for (int j = selfPos; j > i; j--)
								{
									int smallerPos = j - 1;
									m_RankDancer[j] = m_RankDancer[smallerPos];
									m_RankDancer[j].transform.position = m_RankTitle[j].position;
									m_RankDancer[j].UpdatePos(j);
								}
								m_RankDancer[i] = mDancerMark[playerPos];
								m_RankDancer[i].transform.position = m_RankTitle[i].position;
								m_RankDancer[i].UpdatePos(i);
								break;
							}
						}
					}

					// The big-mama target display follows only the player whose RoleID equals
					// CommonLogicData.MainPlayerID.
					if (roomPlayer.RoleID == CommonLogicData.MainPlayerID && m_BigMamaScore != null)
					{
						m_BigMamaScore.RefreshScore(roomPlayer.MarkInfo.Mark);
					}

					// Fairy dance shows the local player's mark against the sum of all rows; a
					// missing mark is logged and sent as 0.
					if (RoomData.IsFairyDance())
					{
						uint mark = 0;
						if (RoomData.Me != null && RoomData.Me.MarkInfo != null)
						{
							mark = RoomData.Me.MarkInfo.Mark;
						}
						else
						{
							Debug.LogError("CMatchMarkBoard.RefreshMark. RoomData.Me.MarkInfo can not be null");
						}
						
						DynamicPrefabMgr.Instance.FairyScore.RefreshScore(mark, GetAllMark());
					}
				}
				break;
			case RoomDanceMode.TEAM:
				RefreshTeamMark(playerPos);
				break;
		}
	}

	//只刷新小队所在的 积分名次板
	private void RefreshTeamMark(int playerPos)
	{
		RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
		if (roomPlayer != null)
		{
			RoomTeamColor teamColor = roomPlayer.TeamColor;


			mTeamDancerMark[(int)teamColor].UpdatePlayerPos(playerPos);
			mTeamDancerMark[(int)teamColor].UpdateMark();
			// The team's new total goes to RoomData before ranking and to m_MatchTeamScore after
			// it. m_MatchTeamScore must have been set by InitTeamScore first.
			RoomData.UpdateTeamScore(mTeamDancerMark[(int)teamColor].Mark, teamColor);
			int topPos = mTeamDancerMark[(int)teamColor].Pos;

			// Same upward swap as in RefreshHeartBeatMark, so that IsTopMark below already sees
			// the new ranking.
			for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
			{
				if (mTeamDancerMark[i] != null && mTeamDancerMark[i].Pos < topPos && mTeamDancerMark[i].Mark < mTeamDancerMark[(int)teamColor].Mark)
				{
					int selfPos = mTeamDancerMark[(int)teamColor].Pos;
					int targetPos = mTeamDancerMark[i].Pos;
					//跟目标进行位置交换
					mTeamDancerMark[(int)teamColor].UpdatePos(targetPos);
					mTeamDancerMark[i].UpdatePos(selfPos);
				}
			}

			m_MatchTeamScore.SetTeamScore(teamColor, (int)mTeamDancerMark[(int)teamColor].Mark, IsTopMark(playerPos));

			int releasePos = 0;
			for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
			{
				if (mTeamDancerMark[i] != null && mTeamDancerMark[i].TeamCount > 0)
				{
					//各队的头标 不受队伍人数的影响
					releasePos = GetTeamHeadPos((RoomTeamColor)(byte)i);

					mTeamDancerMark[i].RefreshPos(releasePos);
					if (mTeamDancerMark[i].Pos == 0)
					{
						m_RankTitle[1].transform.position = m_RankTitlePos[mTeamDancerMark[i].TeamCount];
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a team's first row index: the sum of TeamCount over the other non-empty teams ranked
	/// above it. If blue is at rank 0 with 2 dancers, red at rank 1 starts at row 2.
	/// </summary>
	private int GetTeamHeadPos(RoomTeamColor teamColor)
	{
		int headPos = 0;
		for (int i = (int)RoomTeamColor.RED; i < (int)RoomTeamColor.MAX; i++)
		{
			if (i != (byte)teamColor && mTeamDancerMark[i] != null && mTeamDancerMark[i].TeamCount > 0)
			{
				if (mTeamDancerMark[i].Pos < mTeamDancerMark[(int)teamColor].Pos)
				{
					headPos += mTeamDancerMark[i].TeamCount;
				}
			}
		}

		return headPos;
	}

	/// <summary>
	/// True when the dancer's own row (normal mode) or its team (other modes) is at rank 0.
	/// </summary>
	public bool IsTopMark(int playerPos)
	{
		switch (RoomData.DanceMode)
		{
			case RoomDanceMode.NORMAL:
				if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
				{
					int selfPos = mDancerMark[playerPos].Pos;
					if (selfPos == 0)
					{
						return true;
					}
				}
				break;
			default:
				RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
				if (roomPlayer != null)
				{
					int selfPos = mTeamDancerMark[(int)roomPlayer.TeamColor].Pos;
					if (selfPos == 0)
					{
						return true;
					}
				}
				break;
		}

		return false;
	}

    /// <summary>
    /// With afterSelect, uses the heart-beat team ranking; otherwise it uses the individual map,
    /// which only normal-mode InitBoard fills.
    /// </summary>
    public bool IsTopMark_HeartBeat(int playerPos, bool afterSelect)
    {
        if(afterSelect)
        {
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
            if (mTeamDancerMark[(int)roomPlayer.HBTeam] != null)
            {
                int selfPos = mTeamDancerMark[(int)roomPlayer.HBTeam].Pos;
                if (selfPos == 0)
                {
                    return true; 
                }
            }
        }
        else
        {
            if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
            {
                int selfPos = mDancerMark[playerPos].Pos;
                if (selfPos == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// A lone row at rank 0 never counts as last. In team modes the last rank is taken as
	/// RoomTeamColor.MAX - 1, the array length, whatever the number of teams present.
	/// </summary>
	public bool IsLastMark(int playerPos)
	{
		switch (RoomData.DanceMode)
		{
			case RoomDanceMode.NORMAL:
				if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
				{
					int selfPos = mDancerMark[playerPos].Pos;
					if (selfPos == mDancerMark.Count - 1 && selfPos != 0)
					{
						return true;
					}
				}
				break;
			default:
				RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
				if (roomPlayer != null)
				{
					int selfPos = mTeamDancerMark[(int)roomPlayer.TeamColor].Pos;
					if (selfPos == mTeamDancerMark.Length - 1 && selfPos != 0)
					{
						return true;
					}
				}
				break;
		}

		return false;
	}

    public bool IsLastMark_HeartBeat(int playerPos, bool afterSelect)
    {
        if (afterSelect)
        {
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);
            if (mTeamDancerMark[(int)roomPlayer.HBTeam] != null)
            {
                int selfPos = mTeamDancerMark[(int)roomPlayer.HBTeam].Pos;
                if (selfPos == mTeamDancerMark.Length - 1 && selfPos != 0)
                {
                    // Returns true when this team holds the last position.
                    return true;
                }
            }
        }
        else
        {
            if (mDancerMark.ContainsKey(playerPos) && mDancerMark[playerPos] != null)
            {
                int selfPos = mDancerMark[playerPos].Pos;
                if (selfPos == mDancerMark.Count - 1 && selfPos != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

	/// <summary>
	/// Room position of the row at rank 0, or -1 when mDancerMark is empty, as in team modes.
	/// </summary>
	public int TopMarkPos
	{
		get
		{
			int pos = -1;
			foreach (KeyValuePair<int, CMatchMarkElem> pair in mDancerMark)
			{
				if (pair.Value.Pos == 0)
				{
					pos = pair.Key;
				}
			}

			return pos;
		}
	}

	/// <summary>
	/// Sums the individual row marks as a uint; the map is empty in team modes, so it returns 0
	/// there.
	/// </summary>
	public uint GetAllMark()
	{
		uint allMark = 0;
		
		if (mDancerMark != null)
		{
			CMatchMarkElem markElem = null;
			foreach (int playerPos in mDancerMark.Keys)
			{
				markElem = mDancerMark[playerPos];
				if (markElem != null)
				{
					allMark += markElem.Mark;
				}
				else
				{
					Debug.LogError("CMatchMarkBoard.GetAllMark mDancerMark[" + playerPos + "] can not be null");
				}
			}
		}
		
		return allMark;
	}
}
