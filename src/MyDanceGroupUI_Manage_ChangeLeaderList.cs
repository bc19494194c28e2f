/*
 * Fills the leadership candidate list from the group's normal member list. It keeps only members
 * with enough contribution who are neither the local player nor robots. Rows come from a cache
 * that is created once and reset on every fill, and each row is wired to the parent panel.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using static PrideLor.Client.Logic.CommonLogic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.SystemSetting;

public class MyDanceGroupUI_Manage_ChangeLeaderList : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Manage_ChangeLeader m_Control;

    [SerializeField]
    UIDraggablePanel m_DragPanel;

    [SerializeField]
    UISimpleGrid m_LeaderGrid;

    [SerializeField]
    GameObject m_Preb;

    DragpanelItemCache<MyDanceGroupUI_Manage_ChangeLeaderItem> m_ItemCache;


    public void InitMemList()
    {
        // The cache is built on first use and kept, so later calls only reset and refill it.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MyDanceGroupUI_Manage_ChangeLeaderItem>(m_Preb, m_LeaderGrid, m_DragPanel);
        }

        // Reset before filling so rows from the previous call are not left over.
        m_ItemCache.ResetCache();
        var listMemberNormal = MyDanceGroupData.GetMemberList(MemberListType.Normal);
        if (listMemberNormal != null)
        {
            for (int i = 0; i < listMemberNormal.Count; ++i)
            {
                // The lookup result is used without a null check, so each id in the list needs a
                // member entry.
                DanceGroupMember member = MyDanceGroupData.GetMemberInfoByID(listMemberNormal[i]);
                // For example, with a minimum contribution of 100, a member at 99 is skipped and a
                // member at 100 is listed.
                if (member.m_nContribution >= SystemManager.SysMgr.m_DanceGroupMinContri 
                    && !CommonLogicData.IsMainPlayer(member.m_nRoleId) 
                    && member.m_nMemProperty != (byte)DanceGroupMemberProperty.Robot)
                {
                    var item = m_ItemCache.OccupyItem();
                    // A null row from the cache is skipped without a message.
                    if (item != null)
                    {
                        item.SetMemInfo(member);
                        item.SetButtonMessage(m_Control);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_ChangeLeaderList InitMemList, listMemberNormal can not be null.");
        }
        // The scroll position is reset even when the member list is missing.
        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// Turns the scroll panel's UIPanel on or off according to the event's show flag.
    /// </summary>
    void OnEventFinish(bool isShow)
    {
        var panel = m_DragPanel.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.enabled = isShow;
        }
    }
}
