/*
 * One candidate row in the leadership list. It shows a member's name, keeps that member record for
 * the parent to read, and gives the list access to its drag contents.
 */
using UnityEngine;
using static PrideLor.Client.Logic.CommonLogic;
using PrideLor.Client.Network.DanceGroup;


public class MyDanceGroupUI_Manage_ChangeLeaderItem : DragpanelItem
{
    [SerializeField]
    UILabel m_MemName;

    [SerializeField]
    UIButtonMessage m_Button;

    [SerializeField]
    UIDragPanelContents m_DragContent;

    public override UIDragPanelContents DragPanelContents
    {
        get { return m_DragContent; }
    }

    public DanceGroupMember m_MemInfo;

    public void SetMemInfo(DanceGroupMember info)
    {
        m_MemName.text = info.m_strRoleName;
        m_MemInfo = info;
    }

    public void SetButtonMessage(MyDanceGroupUI_Manage_ChangeLeader control)
    {
        // Button clicks go to the parent's object, where OnClickMemberItem reads m_MemInfo from
        // this row.
        m_Button.target = control.gameObject;
    }
}
