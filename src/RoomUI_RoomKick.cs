/*
 * Window shown for a room kick, registered as ui_roomkick. It reads a RoomKickInfo from the window
 * data, shows that player's name in a VIP colour and can open the player's info card; confirm and
 * cancel both just close the window.
 */
using UnityEngine;
using PrideLor.Client.Common;

using PrideLor.Client.Logic.VIP;

public class RoomUI_RoomKick : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_roomkick;
        }
    }

    [SerializeField]
    private UILabel m_LabelRoleName;

    private RoomKickInfo m_data;

    /// <summary>
    /// Without window data, m_data keeps whatever it held from the last showing.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_data = (RoomKickInfo)wndData.ExData;
            InitData();
        }

        base.OnShowWnd(wndData);
    }

    void OnConfirmClick()
    {
        HideMe();
    }

    void OnCancelClick()
    {
        HideMe();
    }

    void HideMe()
    {
        UIMgr.HideUI(UIID);
    }

    void InitData()
    {
        m_LabelRoleName.text = m_data.m_strRoleName;
        ushort tVIPLevel = 0;
        // Non-VIP players and VIP level 0 both use colour level 0.
        if (m_data.m_bIsVIP && m_data.m_nVIPLevel > 0)
        {
            tVIPLevel = m_data.m_nVIPLevel;
        }
        m_LabelRoleName.color = VIPData.GetVIPNameColor(tVIPLevel);
    }

    void ScanInfoClickEvent()
    {
        // Uses the role from the last showing of the window.
        MainLogic.RequestViewInfocard(m_data.m_nRoleID);
        HideMe();
    }
}
