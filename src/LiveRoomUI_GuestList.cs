/*
 * Fills the guest grid with the room's audience: Awake configures the grid once, and InitGuestList
 * rebuilds its contents from RoomData.AudienceList.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;

public class LiveRoomUI_GuestList : MonoBehaviour 
{
    [SerializeField]
    private LiveRoomUI_Ctrl m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_GuestGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_GuestGrid.InitOffset(m_Shifting);
        // Attach order matters, because each guest row reads the controller at index 0 and the
        // panel at index 1.
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        // Clearing and refreshing first empties the old rows, and the scroll position is reset
        // before new data goes in. Audience entries without a RoomPlayer are skipped.
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();

        m_DragPanel.ResetPosition();

        List<RoomPlayerData> guestList = RoomData.AudienceList;
        for (int i = 0; i < guestList.Count; ++i)
        {
            RoomPlayerData guestData = guestList[i];
            if (guestData.mRoomPlayer != null)
            {
                m_GuestGrid.AddData(guestData.mRoomPlayer);
            }
        }
        
        m_GuestGrid.RefreshGrid();
    }
}
