/*
 * Shows one row of the dance group hall list and keeps it in step with the shared paging state in
 * DanceGroupHallData. OnCellCreate wires the row to the hall controller and the drag panel.
 * OnCellShow gets a DanceGroupInfo and refills the row only when the info object or its request
 * flag has changed. SetDanceGroupInfo writes the labels, the apply icon and the stored info. When
 * the row is ten short of the fetched count, it asks the controller for the next page: the find
 * list if m_IsFindState is set, otherwise the plain list.
 */
using System.Collections.Generic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using UnityEngine;

public class DanceGroupHallUI_DanceGroupItem : MonoBehaviour
{
    [SerializeField] private UILabel m_DanceGroupId;
    [SerializeField] private UILabel m_DanceGroupLev;
    [SerializeField] private UILabel m_DanceGroupName;
    [SerializeField] private UILabel m_LeaderName;
    [SerializeField] private UILabel m_MemberCount;
    [SerializeField] private UILabel m_Honour;
    [SerializeField] private UISprite m_ApplyingIcon;
    [SerializeField] private UIButtonMessage m_DanceGroupButton;
    [SerializeField] private UIDragPanelContents m_DragContent;

    private DanceGroupHallUI_Control m_Control;

    /// <summary>
    /// Last request flag given to SetApplyIcon; OnCellShow compares it with the incoming info, so a
    /// changed request state forces a redraw even for the same info object.
    /// </summary>
    private bool m_HasApply;

    public PrideLor.Client.Network.DanceGroup.DanceGroupInfo m_DanceGroupInfo;

    public void SetApplyIcon(bool hasApply)
    {
        m_HasApply = hasApply;
        // A player already in a group never sees the applying icon, whatever hasApply says;
        // m_HasApply is still recorded so the change check in OnCellShow stays accurate.
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_ApplyingIcon.gameObject.SetActive(false);
        }
        else
        {
            m_ApplyingIcon.gameObject.SetActive(hasApply);
        }
    }

    private void SetDanceGroupInfo(PrideLor.Client.Network.DanceGroup.DanceGroupInfo info)
    {
        if (info == null)
        {
            Debug.Log("Set Dance Group Info Error: info is null");
            return;
        }
        m_DanceGroupId.text = info.m_nGroupID.ToString();
        m_DanceGroupLev.text = "Lv" + info.m_nGroupLevel.ToString();
        m_DanceGroupName.text = info.m_strGroupName;
        m_LeaderName.text = info.m_strLeaderRoleName;
        ushort vipLev = 0;
        if (info.m_bLeaderIsVIP)
        {
            vipLev = info.m_nLeaderVIPLevel;
        }
        m_LeaderName.color = PrideLor.Client.Logic.VIP.VIPData.GetVIPNameColor(vipLev);
        m_MemberCount.text = info.m_nMemberCount.ToString() + "/" + info.m_nMaxMemberCount.ToString();
        m_Honour.text = info.m_nHonor.ToString();
        SetApplyIcon(info.m_bHaveRequest);
        m_DanceGroupInfo = info;

        //列表未拉满，且显示到已拉取队伍的倒数第10个时，自动拉取后续队伍列表
        if (info.m_index == (DanceGroupHallData.m_RequestIndex - 10)
            && DanceGroupHallData.m_RequestIndex != DanceGroupHallData.m_MaxCount)
        {
            // Example: with m_RequestIndex 50 and m_MaxCount 80, showing the row whose m_index is
            // 40 requests the page starting at 50; once m_RequestIndex equals m_MaxCount no
            // further page is requested.
            if (DanceGroupHallData.m_IsFindState)
            {
                m_Control.RequestGetFindList(DanceGroupHallData.m_RequestIndex);
            }
            else
            {
                m_Control.RequestGetGroupList(DanceGroupHallData.m_RequestIndex);
            }
        }
    }
    private void OnCellCreate(List<object> attachData)
    {
        // The attachData order matches the AttachData calls in the list's Awake: controller at
        // index 0, drag panel at index 1.
        m_Control = (DanceGroupHallUI_Control)attachData[0];
        m_DanceGroupButton.target = m_Control.gameObject;
        var panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        var info = (PrideLor.Client.Network.DanceGroup.DanceGroupInfo)refreshData;
        if (info != null)
        {
            if (m_DanceGroupInfo != info //新的消息，上次的信息
                || m_HasApply != info.m_bHaveRequest) //申请状态有更新          
            {
                SetDanceGroupInfo(info);
            }
        }
    }
}
