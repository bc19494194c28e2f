/*
 * Shows the team result board, or hides it in single mode. It groups the dancers at positions 0 to
 * 3 by team colour and sorts each group by place. It sorts RoomData.TeamMarkInfo by mark, highest
 * first, and pads it with zero-mark entries for missing colours. It then fills each team's score
 * label and player rows and moves a marker to the leading team. Colour values index the player
 * lists directly, and colour minus one indexes the label and position arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.FashionValue;

public class TeamMatchResultUI_Control : MonoBehaviour
{
    [SerializeField]
    private TeamMatchResultUI_Rank[] mRedTeamRank = null;
    [SerializeField]
    private TeamMatchResultUI_Rank[] mBlueTeamRank = null;

    [SerializeField]
    private Vector3[] mOwnPos = null;
    [SerializeField]
    private GameObject mOwnGo = null;

    [SerializeField]
    private UILabel[] mLabelTeamScore = null;

    void Start()
    {
        
    }

    public void ShowTeamInfo()
    {
        if (PrideLor.Client.Logic.Room.RoomData.DanceMode == PrideLor.Client.Common.RoomDanceMode.SINGLE)
        {
            gameObject.SetActive(false);
        }
        else
        {
            PrepareTeamInfo();
        }
    }

    void PrepareTeamInfo()
    {
        // One list per colour value from 0 up to BLUE, so a colour value can index the array
        // directly.
        List<RoomPlayer>[] teamPlayers = new List<RoomPlayer>[((int)PrideLor.Client.Common.RoomTeamColor.BLUE + 1)];
        for (int i = 0; i < ((int)PrideLor.Client.Common.RoomTeamColor.BLUE + 1); i++)
        {
            teamPlayers[i] = new List<RoomPlayer>();
        }
        //组装数据
        
        uint[] selfPlayerTotalScore = new uint[(int)PrideLor.Client.Common.RoomTeamColor.BLUE + 1];
        for (int i = 0;i<4;i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(PrideLor.Client.Common.RoleRoomType.Dancer, i);
            // Players with place 0 are left off the board.
            if (player != null && player.MarkInfo.Place > 0)
            {
                teamPlayers[(int)player.TeamColor].Add(player);
                selfPlayerTotalScore[(int)player.TeamColor] += player.MarkInfo.Mark;
            }
        }
        for (int i = (int)PrideLor.Client.Common.RoomTeamColor.RED; i < (int)PrideLor.Client.Common.RoomTeamColor.BLUE + 1; i++)
        {
            if (teamPlayers[i] != null)
            {
                // Ascending place, so first place fills row 0.
                teamPlayers[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
                {
                    return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
                });
            }
        }
        List<PrideLor.Client.Network.Room.RoleTeamMarkInfo> sortTeamMark = RoomData.TeamMarkInfo;

        if (sortTeamMark != null)
        {
            // Descending by team mark, so entry 0 is the leading team and gets the marker below.
            sortTeamMark.Sort(delegate(PrideLor.Client.Network.Room.RoleTeamMarkInfo a, PrideLor.Client.Network.Room.RoleTeamMarkInfo b)
                {
                    return b.m_TeamMark.CompareTo(a.m_TeamMark);
                });
        }
        
        PrideLor.Client.Common.RoomTeamColor teamShow = PrideLor.Client.Common.RoomTeamColor.NONE;
        //同步团队得分
        if (sortTeamMark.Count < 2)
        {
            for (int i = 1; i < (int)PrideLor.Client.Common.RoomTeamColor.BLUE + 1; i++)
            {
                bool exist =ExistTeamInfo(sortTeamMark, (PrideLor.Client.Common.RoomTeamColor)i);
                if (!exist)
                {
                    PrideLor.Client.Network.Room.RoleTeamMarkInfo teamMarkInfo = new PrideLor.Client.Network.Room.RoleTeamMarkInfo();
                    teamMarkInfo.m_eRoomTeamColor = (byte)i;
                    teamMarkInfo.m_TeamMark = 0;
                    sortTeamMark.Add(teamMarkInfo);
                }
            }
        }
       
        // Colours start at 1 after NONE, so subtract 1 to index mOwnPos. The list is padded
        // above, so it has at least one entry.
        mOwnGo.transform.localPosition = mOwnPos[sortTeamMark[0].m_eRoomTeamColor - 1];//需要减去一个team none
        int index = 0;
        for (int i = 0; i < sortTeamMark.Count; i++)
        {
            teamShow = (PrideLor.Client.Common.RoomTeamColor)sortTeamMark[i].m_eRoomTeamColor;
            int teamBase0 = (int)teamShow - 1;
            mLabelTeamScore[teamBase0].text = sortTeamMark[i].m_TeamMark.ToString();

            TeamMatchResultUI_Rank[] teamRank = null;
            // Only RED and BLUE have row arrays; teamRank stays null for any other colour.
            if (teamShow == PrideLor.Client.Common.RoomTeamColor.RED)
            {
                teamRank = mRedTeamRank;
            }
            else if (teamShow == PrideLor.Client.Common.RoomTeamColor.BLUE)
            {
                teamRank = mBlueTeamRank;
            }

            // Rows are filled in sorted player order, and rows beyond the team's player count are
            // hidden.
            index = 0;
            for (int p = 0; p < teamPlayers[(int)teamShow].Count; p++)
            {
                teamRank[p].gameObject.SetActive(true);
                teamRank[p].RefreshResult(teamPlayers[(int)teamShow][p]);
                index++;
            }
            for (; index < teamRank.Length; index++)
            {
                teamRank[index].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search by colour byte; null entries are logged and never count as a match.
    /// </summary>
    bool ExistTeamInfo(List<PrideLor.Client.Network.Room.RoleTeamMarkInfo> teamInfo, PrideLor.Client.Common.RoomTeamColor teamColor)
    {
        int length = teamInfo.Count;
        for(int i=0;i<length;i++)
        {
            var item = teamInfo[i];
            if (item != null)
            {
                if (item.m_eRoomTeamColor == (byte)teamColor)
                {
                    return true;
                }
            }
            else
            {
                UnityEngine.Debug.LogError("TeamMatchResultUI_Control ExistTeamInfo failed.Var can not be null.");
            }
        }
        return false;
    }
}
