/*
 * Shows one wedding guest as a grid row. OnCellCreate takes the room control and the draggable
 * panel from the data the grid attached, and wires the button's message target and the drag
 * contents to them. OnCellShow passes the row its WeddingRoomPlayer to SetGuestItem, which sets
 * the name and its VIP colour and keeps the player in m_GuestInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// One row of the wedding room guest grid, filled by the grid through the OnCell messages.
/// </summary>
public class WeddingRoomUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Guest;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    public WeddingRoomPlayer m_GuestInfo;

    public void SetGuestItem(WeddingRoomPlayer info)
    {
        if (info == null)
        {
            Debug.Log("WeddingRoomUI_GuestItem SetGuestItem: info is null");
            return;
        }
        m_GuestInfo = info;
        m_Guest.text = info.m_RoleName;
        // A guest not flagged VIP, or flagged VIP with level 0, passes level 0; black is passed as
        // the second argument.
        ushort level = (info.m_bIsVIP && info.m_nVIPLevel > 0) ? info.m_nVIPLevel : (ushort)0;
        m_Guest.color = VIPData.GetVIPNameColor(level, new Color(0, 0, 0));
    }

    private void OnCellCreate(List<object> attachData)
    {
        // Index order matches the AttachData calls in WeddingRoomUI_GuestList.
        WeddingRoomUI_Control control = (WeddingRoomUI_Control)attachData[0];
        if (m_Button != null)
        {
            m_Button.target = control.gameObject;
        }
        if (m_DragContent != null)
        {
            m_DragContent.draggablePanel = (UIDraggablePanel)attachData[1];
        }
    }

    /// <summary>
    /// A null refreshData only logs in SetGuestItem, so the row keeps showing its previous guest.
    /// </summary>
    private void OnCellShow(object refreshData)
    {
        SetGuestItem((WeddingRoomPlayer)refreshData);
    }
}
