/*
 * Fills one row of the board with a friend's rank, name and best zone-stage, and ticks the row's
 * checkbox when that friend is the main player.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternBoardItem : DragpanelItem
{
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    [SerializeField]
    private UILabel m_LabelFriendRank;
    [SerializeField]
    private UILabel m_LabelFriendName;
    [SerializeField]
    private UILabel m_LabelFriendPos;

    private uint m_nFriendID;

    public void UpdateRank(LanternFriendRank rankInfo)
    {
        // A null entry leaves whatever the row showed before.
        if (rankInfo != null)
        {
            m_LabelFriendRank.text = rankInfo.m_FriendRank.ToString();
            m_LabelFriendName.text = rankInfo.m_FriendName;
            m_LabelFriendPos.text = rankInfo.m_FriendBestZone + "-" + rankInfo.m_FriendBestStage;

            m_nFriendID = rankInfo.m_FriendID;
            // 判断是否是主角自己
            if (CommonLogicData.IsMainPlayer(m_nFriendID))
            {
                // Only UpdateRank ticks the box, and only ClearRank unticks it.
                m_CheckBox.CheckedInstantly = true;
            }
        }
    }

    public void ClearRank()
    {
        m_LabelFriendRank.text = string.Empty;
        m_LabelFriendName.text = string.Empty;
        m_LabelFriendPos.text = string.Empty;
        m_nFriendID = 0;

        // Unticks only when ticked, so an already clear row skips the checkbox change.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }
    }

    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

}
