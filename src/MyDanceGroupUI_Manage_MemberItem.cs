/*
 * Draws one row of the member management list together with its delete-mode checkbox. It lives as
 * a cell in a draggable grid. OnCellCreate receives the controlling MemberControl and the scroll
 * panel. OnCellShow receives a role ID, looks the member up in MyDanceGroupData and redraws when
 * cached values differ, and OnGetMessage receives the delete-mode flag. In delete mode the row
 * asks the control whether its ID is marked and adds or removes it on checkbox clicks, so the
 * control's list and the row's sprite stay in step.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic;

public class MyDanceGroupUI_Manage_MemberItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_GirlIcon;
    [SerializeField]
    private UISprite m_BoyIcon;
    [SerializeField]
    private UILabel m_MemberName;
    [SerializeField]
    private UILabel m_MemberLevel;
    [SerializeField]
    private UILabel m_Position;
    [SerializeField]
    private UILabel m_LastOlTime;
    [SerializeField]
    private UILabel m_Contribution;
    [SerializeField]
    private UILabel m_LabelMemProperty;

    [SerializeField]
    private string m_OnlineSprite;
    [SerializeField]
    private string m_OffLineSprite;
    [SerializeField]
    private string m_SelectSprite;
    [SerializeField]
    private Color32 m_OnLineColor = Color.white;
    [SerializeField]
    private Color32 m_OffLineColor = Color.white;
    [SerializeField]
    private Color32 m_SelectColor = Color.white;

    [SerializeField]
    private UIButtonMessage m_MemberButton;
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    [SerializeField]
    private UIImageButton m_Button;
    [SerializeField]
    private BoxCollider m_BoxCollider;
    [SerializeField]
    private UIButtonColor m_Color;
    [SerializeField]
    private UISprite m_picHook;
    [SerializeField]
    private UISprite m_picHookBG;

    private MyDanceGroupUI_Manage_MemberControl m_MemberControl;

    public DanceGroupMember m_MemberInfo;

    /// <summary>
    /// Cached copies of the last drawn values, compared in OnCellShow to decide whether to redraw.
    /// </summary>
    private byte m_PosLev;
    private ushort m_Lev;
    private byte m_State;
    private uint m_Contri;
    private bool m_bIsVIP;
    private ushort m_nVIPLevel;
    /// <summary>
    /// True only while delete mode is on and this row may be selected; OnClickCheckBox does nothing
    /// otherwise.
    /// </summary>
    private bool m_isEditorMode;
    private string m_RoleName = string.Empty;
    private string m_PosTitle = string.Empty;

    /// <summary>
    /// Light is the online or selectable look, Disable the offline or unselectable look, and Select
    /// the marked look with the hook shown.
    /// </summary>
    private enum BtnState
    {
        Light,
        Disable,
        Select,
    }

    public uint RoleID
    {
        get
        {
            return m_MemberInfo.m_nRoleId;
        }
    }

    private void OnCellCreate(List<object> attachData)
    {
        // The casts follow the order in which MyDanceGroupUI_Manage_MemberList.Awake attaches its
        // data: the control first, the drag panel second.
        m_MemberControl = (MyDanceGroupUI_Manage_MemberControl)attachData[0];
        // Points the row's button messages at the control's object.
        m_MemberButton.target = m_MemberControl.gameObject;
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dragPanel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnGetMessage(object msgData)
    {
        // The flag arrives as a boxed bool.
        bool isEnable = (bool)msgData;
        EnableDeleteMode(isEnable);
    }

    private void OnCellShow(object refreshData)
    {
        uint nKeyID = 0;
        // refreshData is the role ID the member list added to the grid.
        nKeyID = (uint)refreshData;
        m_MemberInfo = MyDanceGroupData.GetMemberInfoByID(nKeyID);
        if (m_MemberInfo != null)
        {
            // Any difference between the cached values and the current data triggers a full
            // redraw.
            if (!m_RoleName.Equals(m_MemberInfo.m_strRoleName)
                || m_PosLev != m_MemberInfo.m_nPosition
                || m_Lev != m_MemberInfo.m_nLevel
                || m_State != m_MemberInfo.m_nState
                || m_bIsVIP != m_MemberInfo.m_bIsVIP
                || m_nVIPLevel != m_MemberInfo.m_nVIPLevel
                || !m_PosTitle.Equals(MyDanceGroupData.GetPositionTitle(m_MemberInfo.m_nPosition))
                || m_Contri != m_MemberInfo.m_nContribution)
            {
                SetMemberInfo(m_MemberInfo);
            }

            // Runs on every show, so the sprite and tick match this member's mark and the current
            // mode even when no redraw was needed.
            EnableDeleteMode(m_MemberControl.IsDeleteMode);
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_MemberItem InitMemberItem, memberInfo can not be null.");
        }
    }

    private void SetMemberInfo(DanceGroupMember info)
    {
        // Reads m_MemberInfo, not the parameter; OnCellShow passes the same object.
        bool isMale = m_MemberInfo.m_nSex == (byte)Sex_Type.Male ? true : false;
        m_GirlIcon.gameObject.SetActive(!isMale);
        m_BoyIcon.gameObject.SetActive(isMale);
        m_MemberName.text = m_MemberInfo.m_strRoleName;
        // The name colour uses VIP level 0 unless the member is VIP with a level above 0.
        ushort viplevel = 0;
        if (m_MemberInfo.m_bIsVIP && m_MemberInfo.m_nVIPLevel > 0)
        {
            viplevel = m_MemberInfo.m_nVIPLevel;
        }
        m_MemberName.color = VIPData.GetVIPNameColor(viplevel);
        m_MemberLevel.text = "Lv " + m_MemberInfo.m_nLevel.ToString();
        m_Position.text = MyDanceGroupData.GetPositionTitle(m_MemberInfo.m_nPosition);
        m_Contribution.text = m_MemberInfo.m_nTotalContibution.ToString();
        // The tip key is built from the property number; for example, property 2 gives
        // DanceGroup_MemberProperty_2.
        m_LabelMemProperty.text = SystemTips.GetTipsContent("DanceGroup_MemberProperty_" + m_MemberInfo.m_nMemProperty.ToString());

        // Refreshes the cache that OnCellShow compares against.
        m_RoleName = m_MemberInfo.m_strRoleName;
        m_PosLev   = m_MemberInfo.m_nPosition;
        m_Lev      = m_MemberInfo.m_nLevel;
        m_State    = m_MemberInfo.m_nState;
        m_PosTitle = MyDanceGroupData.GetPositionTitle(m_MemberInfo.m_nPosition);
        m_bIsVIP   = m_MemberInfo.m_bIsVIP;
        m_nVIPLevel = m_MemberInfo.m_nVIPLevel;

        // The OnLine state is tested both here and in the button state below.
        if (m_MemberInfo.m_nState == (byte)DanceGroupMemberState.OnLine)
        {
            m_LastOlTime.text = "--";
        }
        else
        {
            // Offline rows show m_nLastOffLineTime in its largest non-zero unit.
            m_LastOlTime.text = CountTime((int)m_MemberInfo.m_nLastOffLineTime);
        }
    }

    private void RefreshButtonState(BtnState btnState)
    {
        // Each state points all four button sprites at one name, so hover and press keep the same
        // look. It also sets the press colour and shows the hook only for Select.
        switch (btnState)
        {
            case BtnState.Light:
                {
                    m_Button.target.spriteName = m_OnlineSprite;
                    m_Button.normalSprite = m_OnlineSprite;
                    m_Button.hoverSprite = m_OnlineSprite;
                    m_Button.pressedSprite = m_OnlineSprite;
                    m_Color.pressed = m_OnLineColor;
                    m_picHook.alpha = 0;
                }
                break;
            case BtnState.Disable:
                {
                    m_Button.target.spriteName = m_OffLineSprite;
                    m_Button.normalSprite = m_OffLineSprite;
                    m_Button.hoverSprite = m_OffLineSprite;
                    m_Button.pressedSprite = m_OffLineSprite;
                    m_Color.pressed = m_OffLineColor;
                    m_picHook.alpha = 0;
                }
                break;
            case BtnState.Select:
                {
                    m_Button.target.spriteName = m_SelectSprite;
                    m_Button.normalSprite = m_SelectSprite;
                    m_Button.hoverSprite = m_SelectSprite;
                    m_Button.pressedSprite = m_SelectSprite;
                    m_Color.pressed = m_SelectColor; 
                    m_picHook.alpha = 1;
                }
                break;
        }
    }

    /// <summary>
    /// Returns only the largest non-zero unit among year, month, day, hour and minute; anything
    /// under a minute shows as 1 minute. Example: Year 0, Mounth 0, Day 3, Hour 5 gives 3 plus the
    /// day text, and the hours are dropped.
    /// </summary>
    private string CountTime(int times)
    {
        string retTime = string.Empty;
        GameTime gt = new GameTime(times);
        if (gt.Year > 0)
        {
            retTime = gt.Year.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Year");
        }
        else if (gt.Mounth > 0)
        {
            retTime = gt.Mounth.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Mounth");
        }
        else if (gt.Day > 0)
        {
            retTime = gt.Day.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Day");
        }
        else if (gt.Hour > 0)
        {
            retTime = gt.Hour.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Hour");
        }
        else if (gt.Minute > 0)
        {
            retTime = gt.Minute.ToString() + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        else
        {
            retTime = "1" + PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        return retTime;
    }

    public void EnableDeleteMode(bool isEnable)
    {
        if (isEnable)
        {
            // A row is selectable only when it is not the main player and
            // MyDanceGroupData.m_MyPosition is numerically greater than the member's position.
            // This branch needs m_MemberInfo to be set.
            bool isEditor = !CommonLogicData.IsMainPlayer(m_MemberInfo.m_nRoleId) && MyDanceGroupData.m_MyPosition > m_MemberInfo.m_nPosition;
            m_isEditorMode = isEditor;
            m_picHookBG.alpha = isEditor ? 1 : 0;
            // Unselectable rows lose their collider, so they cannot be clicked.
            EnableItem(isEditor);
            if (isEditor)
            {
                // Restores the mark from the control's list, so a row shown again keeps its tick.
                if (m_MemberControl.CheckMemberIsSelectInDeleteMode(m_MemberInfo.m_nRoleId))
                {
                    RefreshButtonState(BtnState.Select);
                }
                else
                {
                    RefreshButtonState(BtnState.Light);
                }
            }
            else
            {
                RefreshButtonState(BtnState.Disable);
            }
        }
        else
        {
            // Outside delete mode every row is clickable and its look follows the online state; a
            // row with no member yet falls back to Disable.
            m_isEditorMode = false;
            m_picHook.alpha = 0;
            m_picHookBG.alpha = 0;
            EnableItem(true);
            if (m_MemberInfo != null)
            {
                if (m_MemberInfo.m_nState == (byte)DanceGroupMemberState.OnLine)
                {
                    RefreshButtonState(BtnState.Light);
                }
                else
                {
                    RefreshButtonState(BtnState.Disable);
                }
            }
            else
            {
                RefreshButtonState(BtnState.Disable);
            }
        }
    }

    private void EnableItem(bool isEnable)
    {
        m_BoxCollider.enabled = isEnable;
    }

    private void OnClickCheckBox()
    {
        if (m_isEditorMode)
        {
            // Toggles the mark, updating the sprite and the control's list together so
            // CheckMemberIsSelectInDeleteMode matches what is shown.
            if (!m_MemberControl.CheckMemberIsSelectInDeleteMode(m_MemberInfo.m_nRoleId))
            {
                RefreshButtonState(BtnState.Select);
                m_MemberControl.AddDeleteMemberID(m_MemberInfo.m_nRoleId);
            }
            else
            {
                RefreshButtonState(BtnState.Light);
                m_MemberControl.RemoveDeleteMemberID(m_MemberInfo.m_nRoleId);
            }
        }
    }
}
