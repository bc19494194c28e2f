/*
 * Holds one team's score rows, both by player position and in rank order. It sums their marks into
 * a team score, moves a row up when its player's mark rises, and places rows at stored title
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

public class CTeamMatchMarkBoard
{
    public uint mTeamMark = 0;
    public int m_Pos = -1;

    /// <summary>
    /// Looks up a row by the player's seat position.
    /// </summary>
    private Dictionary<int, CMatchMarkElem> mDancerMark = new Dictionary<int, CMatchMarkElem>();
    /// <summary>
    /// Rows in rank order. A row's Pos must equal its index here, because UpdatePlayerPos uses Pos
    /// to find it.
    /// </summary>
    private List<CMatchMarkElem> m_RankDancer = new List<CMatchMarkElem>();

    /// <summary>
    /// World positions copied when AddTitlePosArray runs. Later moves of the title transforms are
    /// not followed.
    /// </summary>
    private Vector3[] m_RankTitle;

    public CTeamMatchMarkBoard(int pos)
    {
        m_Pos = pos;
    }

    public uint Mark
    {
        get { return mTeamMark; }
    }

    public int TeamCount
    {
        get { return mDancerMark.Count; }
    }

    public int Pos
    {
        get { return m_Pos; }
    }


    public void UpdatePos(int pos)
    {
        m_Pos = pos;
    }

    public void AddMatchMarkElem(int playerPos, int rankPos, CMatchMarkElem markElem)
    {
        // Rows are appended in call order, so they must be added in rank order. Adding the same
        // playerPos twice throws from Dictionary.Add.
        mDancerMark.Add(playerPos, markElem);
        m_RankDancer.Add(markElem);
    }

    public void AddTitlePosArray(Transform[] rankTitle)
    {
        int titleLen = rankTitle.Length;
        m_RankTitle = new Vector3[titleLen];
        for(int i = 0; i < titleLen; i++)
        {
            m_RankTitle[i] = rankTitle[i].position;
        }
    }

    public void UpdateMark()
    {
        // Recomputed from scratch on each call, including rows whose labels are masked.
        mTeamMark = 0;
        for (int index = 0; index < m_RankDancer.Count; index++)
        {
            mTeamMark += m_RankDancer[index].Mark;
        }
    }

    public void UpdatePlayerPos(int playerPos)
    {
        RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, playerPos);

        // Only acts for players on this board.
        if (mDancerMark.ContainsKey(playerPos) == true && mDancerMark[playerPos] != null)
        {
            // The row's current rank index, kept in step by UpdatePos.
            int rankIndex = mDancerMark[playerPos].Pos;
            m_RankDancer[rankIndex].UpdateMark(info.MarkInfo.Mark);

            // Scans the rows above this one and stops at the first with a lower mark. A row can
            // only move up here, and equal marks keep the earlier row ahead.
            for (int i = 0; i < rankIndex; i++)
            {
                if (m_RankDancer[i].Mark < m_RankDancer[rankIndex].Mark)
                {
                    // Shifts the rows in between down one place and updates their stored indices.
                    // Example: marks [50,30,20]; the third row rises to 40, i is 1, and the result
                    // is [50,40,30].
                    for (int index = rankIndex; index > i; index--)
                    {
                        int preIndex = index - 1;
                        m_RankDancer[index] = m_RankDancer[preIndex];
                        m_RankDancer[index].UpdatePos(index);
                    }

                    m_RankDancer[i] = mDancerMark[playerPos];
                    m_RankDancer[i].UpdatePos(i);
                    break;
                }
            }
        }
    }

    public void RefreshPos(int headPos)
    {
        for (int i = 0; i < m_RankDancer.Count; i++)
        {
            // Row i goes to title slot i + headPos, so headPos 3 with three rows uses slots 3 to
            // 5.
            int titleIndex = i + headPos;
            m_RankDancer[i].transform.position = m_RankTitle[titleIndex];
        }
    }
}
