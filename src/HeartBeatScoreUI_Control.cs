/*
 * Fills the heart-beat match result screen: it sends a win or lose event to a PlayMaker FSM for a
 * local dancer, groups placed dancers by team and sorts them by place, then writes each team's
 * score and heart value into the winner or loser labels and shows one rank entry per player.
 * InitHeartBeatResult does this in one pass over room data, and ExistTeamInfo only checks whether
 * the mark list already holds a given team.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;

using UnityEngine;
using System;

public class HeartBeatScoreUI_Control:MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_ResultFsm;
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_WinTeamRank;
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_LoseTeamRank;
    [SerializeField]
    private UILabel m_WinScore;
    [SerializeField]
    private UILabel m_LoseScore;
    [SerializeField]
    private UILabel m_WinHeartValue;
    [SerializeField]
    private UILabel m_LoseHeartValue;

    public void InitHeartBeatResult()
    {
        // Only a dancer gets the win or lose FSM event, but the score panels below are filled for
        // every role.
        if (RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            if (RoomData.IsHeartBeatWinner(RoomData.Me.HBTeam))
            {
                m_ResultFsm.SendEvent("win");
            }
            else
            {
                m_ResultFsm.SendEvent("lose");
            }
        }

        /*********************************纪录相同队伍的角色列表***********************************/
        List<RoomPlayer>[] teamArr = new List<RoomPlayer>[3];
        // Teams are indexed by their HBTeam value, so only slots 1 and 2 get lists and slot 0
        // stays null.
        for (int i = 1; i < 3; i++)
        {
            teamArr[i] = new List<RoomPlayer>();
        }
        // Scans dancer positions 0 to 3, and players whose Place is 0 or less are left out of the
        // ranking.
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (roomPlayer != null && roomPlayer.MarkInfo.Place>0)
            {
                teamArr[(int)roomPlayer.HBTeam].Add(roomPlayer);
            }

        }
        /*********************同队角色根据名次排序***************************/
        for (int i = 1; i < 3; i++)
        {
            if (teamArr[i]==null)
            {
                continue;
            }
            // Ascending by place, so the player with place 1 ends up in rankUI[0].
            teamArr[i].Sort((a, b) =>
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }
        /******************************队伍信息*********************************/
        List<HeartBeatMarkInfo> list = RoomData.GetHeartBeatMarkList();
        HeartBeatTeam team = HeartBeatTeam.NONE;

        // If the list lacks a team, a zero-valued entry is appended for it, so both panels are
        // still written and reset; for example, a list holding only team 2 gains a team 1 entry
        // with marks 0.
        if (list.Count < 2)//当采样时间很短时得到的队伍数据是不完整的
        {
            for (int i = 1; i < 3; i++)
            {
                //如果队伍数据里面不存在，则给予一个默认空的数据
                if (!ExistTeamInfo(list, (HeartBeatTeam)i))
                {
                    HeartBeatMarkInfo info = new HeartBeatMarkInfo();
                    info.m_HeartBeatTeam = (byte)i;
                    info.m_HeartBeatMark = 0;
                    info.m_HeartBeatTeamMark = 0;
                    list.Add(info);
                }
            }
        }
        int count = 0;
        for (int j = 0; j < list.Count; j++)
        {
            team = (HeartBeatTeam)list[j].m_HeartBeatTeam;
            TeamMatchResultUI_Rank[] rankUI = null;
            // The winner check for each team picks which label pair and which rank array receive
            // that team's data.
            if (RoomData.IsHeartBeatWinner(team))//为胜利方
            {
                m_WinScore.text = list[j].m_HeartBeatTeamMark.ToString();
                m_WinHeartValue.text = list[j].m_HeartBeatMark.ToString();
                rankUI = m_WinTeamRank;
            }
            else
            {
                m_LoseScore.text = list[j].m_HeartBeatTeamMark.ToString();
                m_LoseHeartValue.text = list[j].m_HeartBeatMark.ToString();
                rankUI = m_LoseTeamRank;
            }
            count = 0;
            for (int i = 0; i < teamArr[(int)team].Count; i++)
            {
                rankUI[i].gameObject.SetActive(true);
                rankUI[i].RefreshResult(teamArr[(int)team][i]);
                count++;
            }
            // count carries on from the number of players shown, so with two players the slots
            // from index 2 onward are hidden.
            for (; count < rankUI.Length; count++)//还原无人的位置
            {
                rankUI[count].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search over the list; null entries are logged and skipped rather than ending the
    /// search.
    /// </summary>
    private bool ExistTeamInfo(List<HeartBeatMarkInfo> teamInfo, HeartBeatTeam team)
    {
        for (int i = teamInfo.Count, j = 0; j < i; j++)
        {
            HeartBeatMarkInfo singleInfo = teamInfo[j];
            if (singleInfo != null)
            {
                if (singleInfo.m_HeartBeatTeam == (byte)team)
                {
                    return true;
                }
            }
            else
            {
                Debug.LogError("HeartBeatScoreUI_Control ExistTeamInfo failed.Var can not be null.");
                continue;
            }
        }
        return false;
    }
}
