/*
 * Shows one guest as a row of a draggable list, with the name coloured by VIP level, and forwards
 * clicks on the row to the live room controller. OnCellCreate expects its attached data in the
 * order controller, then draggable panel. OnCellShow takes a RoomPlayer and rebuilds the row only
 * when the player changes.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Lantern;

public class LiveRoomUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Guest;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private LiveRoomUI_Ctrl m_Control;
    public RoomPlayer m_GuestInfo;
    private uint m_GuestId;

    private void SetGuestItem(RoomPlayer info)
    {
        if (info == null)
        {
            Debug.Log("Set Guest Item Error: info is null");
            return;
        }

        m_GuestInfo = info;

        SetVIPColor( info.IsVIP, info.VIPLevel );

        m_Guest.text = info.RoleName;
        m_GuestId = info.RoleID;
    }

    /// <summary>
    /// Index 0 must be the LiveRoomUI_Ctrl and index 1 the UIDraggablePanel, the order
    /// LiveRoomUI_GuestList attaches them in. The button's target is set to this object so its
    /// message is sent here.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        m_Control = (LiveRoomUI_Ctrl)attachData[0];
        m_Button.target = gameObject;

        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(System.Object refreshData)
    {
        RoomPlayer info = (RoomPlayer)refreshData;
        if (info != null)
        {
            // Skips the rebuild when the same player object with the same role ID is already
            // shown.
            if (m_GuestInfo == null || m_GuestInfo != info || m_GuestId != info.RoleID)
            {
                SetGuestItem(info);
            }
        }
    }

    private void OnClickGuestItem()
    {
        if (m_Control != null)
        {
            m_Control.OnClickGuestItem(this);
        }
    }

    /// <summary>
    /// Level 0 is used for non-VIPs and for VIPs whose level is 0; opaque black is passed as the
    /// second argument to GetVIPNameColor.
    /// </summary>
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort nUseVIPLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            nUseVIPLevel = nVIPLevel;
        }
        m_Guest.color = VIPData.GetVIPNameColor(nUseVIPLevel, new Color(0f, 0f, 0f, 1f));
    }
}
