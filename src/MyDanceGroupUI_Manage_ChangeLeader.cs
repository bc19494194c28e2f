/*
 * Handles passing group leadership to another member. InitChangeInfo-style setup in
 * InitChangeLeader resets the prompt label and the selection and rebuilds the candidate list.
 * Clicking a list item stores that member and raises the FSM OnClick event. The change button asks
 * for confirmation and then sends the member's role id to the controller.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Logic.CommonLogic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_Manage_ChangeLeader : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Control m_Control;

    [SerializeField]
    MyDanceGroupUI_Manage_ChangeLeaderList m_ChangeLeaderList;

    [SerializeField]
    UILabel m_Member;

    [SerializeField]
    PlayMakerFSM m_FSM;

    /// <summary>
    /// 滑动拖动panel
    /// </summary>
    [SerializeField]
    UIDraggablePanel m_ChangeLeaderPanel;

    /// <summary>
    /// 选中的成员信息
    /// </summary>
    DanceGroupMember m_SelectMember;

    public void InitChangeLeader()
    {
        m_Member.text = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderList");
        // Cleared so the change button does nothing until a member is clicked.
        m_SelectMember = null;
        m_ChangeLeaderList.InitMemList();
    }

    #region Event
    void OnClickChangeBtn()
    {
        // The click is ignored when no member is selected.
        if (m_SelectMember != null)
        {
            string content = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderConfirm",
                null, MyDanceGroupData.GetPositionTitle((byte)PositionLev.Leader), m_SelectMember.m_strRoleName);
            // The confirmation text takes the leader position's title and the member's name.
            TipsBoxMgr.ShowYesNoTipsBox(content, DoChange);
        }
    }

    void DoChange()
    {
        // Reads m_SelectMember when the confirmation is accepted, not when the box was opened.
        m_Control.RequestChangeLeader(m_SelectMember.m_nRoleId);
    }

    void OnClickMemberItem(GameObject go)
    {
        if (go != null)
        {
            var control = go.GetComponent<MyDanceGroupUI_Manage_ChangeLeaderItem>();
            if (control != null)
            {
                m_SelectMember = control.m_MemInfo;
                // Replaces the prompt label with the chosen member's name.
                m_Member.text = m_SelectMember.m_strRoleName;

                m_FSM.Fsm.Event("OnClick");
            }
        }
    }
    #endregion

    /// <summary>
    /// 刷新LeaderPanel，方便重新设置text显示
    /// </summary>
    void RefreshLeaderPanel()
    {
        // Does nothing when no panel is assigned.
        if(m_ChangeLeaderPanel != null)
        {
            m_ChangeLeaderPanel.ResetPosition();
        }
    }
}
