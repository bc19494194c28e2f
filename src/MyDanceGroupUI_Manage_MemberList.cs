/*
 * Fills the member management grid with role IDs for a chosen sort order and forwards the
 * delete-mode flag to its cells. Awake attaches the control and the drag panel in the order each
 * cell's OnCellCreate reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;

public class MyDanceGroupUI_Manage_MemberList : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Manage_MemberControl  m_Control;
    [SerializeField]
    private UIDraggablePanel    m_DragPanel;
    [SerializeField]
    private UIDraggableGrid     m_MemberGrid;
    [SerializeField]
    private Vector3             m_Shifting = Vector3.zero;

    void Awake()
    {
        m_MemberGrid.InitOffset(m_Shifting);
        m_MemberGrid.AttachData(m_Control);
        m_MemberGrid.AttachData(m_DragPanel);
    }

    public void InitMemberList(MemberListType memberListType)
    {
        // Clears and redraws the empty grid and rewinds the scroll before adding the IDs, then
        // redraws again with the new data.
        m_MemberGrid.ClearData();
        m_MemberGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<uint> groupMemberList = MyDanceGroupData.GetMemberList(memberListType);
        int count = groupMemberList.Count;
        for (int i = 0; i < count; i++)
        {
            m_MemberGrid.AddData(groupMemberList[i]);
        }
        m_MemberGrid.RefreshGrid();
    }

    public void EnableDeleteMode(bool isEnable)
    {
        m_MemberGrid.SendMessageToGameObjects(isEnable);
    }
}
