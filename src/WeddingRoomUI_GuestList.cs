/*
 * Fills the wedding room guest grid from MyWeddingRoomData.m_GuestList. Awake attaches the room
 * control and then the drag panel; each new row receives this data, so the order matters.
 * InitGuestList empties the grid, scrolls the panel back, adds every non-null guest and redraws
 * the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// The guest grid of the wedding room: one WeddingRoomUI_GuestItem row per guest in
/// MyWeddingRoomData.m_GuestList; row clicks go to the room window.
/// </summary>
public class WeddingRoomUI_GuestList : MonoBehaviour
{
    [SerializeField]
    private WeddingRoomUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_GuestGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        m_GuestGrid.SetCacheLine(20);

        List<WeddingRoomPlayer> guestList = MyWeddingRoomData.m_GuestList;
        for (int i = 0; i < guestList.Count; ++i)
        {
            // Null entries in the guest list are left out of the grid.
            if (guestList[i] != null)
            {
                m_GuestGrid.AddData(guestList[i]);
            }
        }
        m_GuestGrid.RefreshGrid();
    }
}
