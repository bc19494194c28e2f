/*
 * Shows one team player's role name and mark in a row of the team result board.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;

public class TeamMatchResultUI_Rank : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName = null;
    [SerializeField]
    private UILabel m_LabelScore = null;

    public void RefreshResult(RoomPlayer playerInfo)
    {
        m_LabelName.text = playerInfo.RoleName;
        m_LabelScore.text = playerInfo.MarkInfo.Mark.ToString();
    }
}
