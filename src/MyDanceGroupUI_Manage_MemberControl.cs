/*
 * Runs the member management panel: the sortable member list, the per-member option list, and a
 * delete mode for removing several members at once. Clicking an item stores it in
 * m_SelectMemberInfo, which the view, change-position and kick handlers then use. In delete mode,
 * member items add and remove role IDs in m_tempDeleteMemberList through the public methods here.
 * Confirming sends those IDs to the server in one kick message. Leaving delete mode, by button,
 * after sending, or when the object is disabled, clears the marked IDs.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;

public class MyDanceGroupUI_Manage_MemberControl : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control          m_Control;
    [SerializeField]
    private MyDanceGroupUI_KickOut          m_KickOut;
    [SerializeField]
    private MyDanceGroupUI_ChangePos        m_ChangePos;
    [SerializeField]
    private MyDanceGroupUI_Manage_MemberList m_MemberList;
    [SerializeField]
    private DanceGroupHallUI_OptionList m_OptionList;

    [SerializeField]
    private GameObject m_BtnCancel;
    [SerializeField]
    private GameObject m_BtnDoDelete;
    [SerializeField]
    private GameObject m_BtnDeleteMode;

    [SerializeField]
    private UIImageButton m_BtnRefresh;
    [SerializeField]
    private UILabel m_txtCurSortMode;

    /// <summary>
    /// Current sort order; the refresh button cycles it, and it is passed to the member list when
    /// the list is rebuilt.
    /// </summary>
    private MemberListType m_curMemberListType;
    private DanceGroupMember m_SelectMemberInfo;

    private bool m_IsDeleteMode;
    /// <summary>
    /// Role IDs marked for removal in delete mode; AddDeleteMemberID keeps it free of duplicates.
    /// </summary>
    private List<uint> m_tempDeleteMemberList = new List<uint>();

    public bool IsDeleteMode
    {
        get { return m_IsDeleteMode; }
    }

    /// <summary>
    /// Resets to normal mode and Normal ordering before rebuilding the list, so a reopened panel
    /// starts with no sort change or selection carried over.
    /// </summary>
    public void InitMemberControl()
    {
        EnableDeleteMode(false);
        m_SelectMemberInfo = null;
        m_curMemberListType = MemberListType.Normal;
        RefreshSortModeTxt();
        m_MemberList.InitMemberList(m_curMemberListType);
        m_OptionList.HideObject();
    }

    private void RefreshSortModeTxt()
    {
        string strSortMode = null;
        // A value outside the three cases leaves strSortMode null.
        switch (m_curMemberListType)
        {
            case MemberListType.Normal:
                strSortMode = "MyDanceGroup_SortNormal";
                break;
            case MemberListType.OffLine:
                strSortMode = "MyDanceGroup_SortOffLine";
                break;
            case MemberListType.Score:
                strSortMode = "MyDanceGroup_SortScore";
                break;
            default:
                break;
        }

        if (m_txtCurSortMode != null)
        {
            m_txtCurSortMode.text = SystemTips.GetTipsContent(strSortMode);
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_MemberControl RefreshSortModeTxt,m_txtCurSortMode can not be null.");
        }
    }

    private void OnClickMemberItem(GameObject go)
    {
        // Item clicks are ignored in delete mode, and the main player's own row opens no options.
        if (go != null && !m_IsDeleteMode)
        {
            MyDanceGroupUI_Manage_MemberItem item = go.GetComponent<MyDanceGroupUI_Manage_MemberItem>();
            if (item != null && !CommonLogicData.IsMainPlayer(item.m_MemberInfo.m_nRoleId))
            {
                m_SelectMemberInfo = item.m_MemberInfo;
                m_OptionList.ShowOptionList(item.transform, OptionListType.ManageDanceGroupMember, item.m_MemberInfo);
            }
        }
    }

    private void OnClickViewBtn()
    {
        // Reads m_SelectMemberInfo without a null check, so an item must have been clicked first;
        // the change and kick handlers have the same requirement.
        m_Control.RequestViewInfocard(m_SelectMemberInfo.m_nRoleId);
    }

    private void OnClickChangeBtn()
    {
        m_ChangePos.gameObject.SetActive(true);
        m_ChangePos.InitChangePos(m_SelectMemberInfo);
    }

    private void OnClickKickBtn()
    {
        m_KickOut.gameObject.SetActive(true);
        m_KickOut.InitKickOut(m_SelectMemberInfo);
    }

    private void OnClickRefreshMemberListOrder()
    {
        // Steps to the next enum value and wraps to Normal at Max, so repeated clicks cycle
        // through every value before Max.
        m_curMemberListType++;
        if (m_curMemberListType == MemberListType.Max)
        {
            m_curMemberListType = MemberListType.Normal;
        }
        RefreshSortModeTxt();
        m_MemberList.InitMemberList(m_curMemberListType);
    }

    /// <summary>
    /// Swaps the cancel/confirm buttons with the delete-mode/refresh buttons and passes the flag to
    /// the member list. It also empties the marked IDs, so entering or leaving the mode starts with
    /// nothing selected.
    /// </summary>
    private void EnableDeleteMode(bool isEnable)
    {
        m_IsDeleteMode = isEnable;
        m_BtnCancel.SetActive(isEnable);
        m_BtnDoDelete.SetActive(isEnable);
        m_BtnDeleteMode.SetActive(!isEnable);
        m_BtnRefresh.gameObject.SetActive(!isEnable);
        m_MemberList.EnableDeleteMode(isEnable);
        ClearDeleteMemberIDs();
    }

    private void OnClickCloseDeleteMode()
    {
        EnableDeleteMode(false);
    }

    private void OnClickOpenDeleteMode()
    {
        EnableDeleteMode(true);
    }

    private void OnClickDoDelete()
    {
        // An empty selection only shows a notice; nothing is sent.
        if (m_tempDeleteMemberList.Count > 0)
        {
            TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("MyDanceGroup_SureDelete"), TipBoxCallBack_DeleteSelect);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("MyDanceGroup_DeleteEmpty"));
        }
    }

    private void TipBoxCallBack_DeleteSelect()
    {
        // The message gets a copy, so clearing the selection in EnableDeleteMode below cannot
        // empty the list the message refers to.
        List<uint> tempSubmitedList = new List<uint>(m_tempDeleteMemberList);
        NetworkMgr.SendMsg(new GameMsg_C2S_KickOutDanceGroupMember
        {
            m_nListRoleID = tempSubmitedList
        });
        EnableDeleteMode(false);
    }

    void OnDisable()
    {
        // Leaves delete mode whenever the panel is disabled.
        ReleaseMemberManage();
    }

    public void ReleaseMemberManage()
    {
        EnableDeleteMode(false);
    }

    public bool CheckMemberIsSelectInDeleteMode(uint nRoleID)
    {
        if (m_tempDeleteMemberList != null)
        {
            return m_tempDeleteMemberList.Contains(nRoleID);
        }
        return false;
    }

    public void AddDeleteMemberID(uint nMemberID)
    {
        // A repeated ID is logged and not added again.
        if (!m_tempDeleteMemberList.Contains(nMemberID))
        {
            m_tempDeleteMemberList.Add(nMemberID);
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_MemberControl AddDeleteMemberID, Same Key : " + nMemberID);
        }
    }

    public void RemoveDeleteMemberID(uint nMemberID)
    {
        // Removing an ID that is not marked only logs an error.
        if (m_tempDeleteMemberList.Contains(nMemberID))
        {
            m_tempDeleteMemberList.Remove(nMemberID);
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_MemberControl RemoveDeleteMemberID, No Key : " + nMemberID);
        }
    }

    public void ClearDeleteMemberIDs()
    {
        if (m_tempDeleteMemberList != null)
        {
            m_tempDeleteMemberList.Clear();
        }
    }
}
