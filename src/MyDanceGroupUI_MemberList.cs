/*
 * Fills the dance-group member grid from the normal member list held by MyDanceGroupData. Awake
 * attaches the member control and then the drag panel to the grid, which is the index order each
 * MyDanceGroupUI_MemberItem reads in OnCellCreate. InitMemberList clears, refills and refreshes
 * the grid each time it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;

public class MyDanceGroupUI_MemberList : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Member m_Control;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UIDraggableGrid m_MemberGrid;

    [SerializeField]
    private UnityEngine.Vector3 m_Shifting = UnityEngine.Vector3.zero;

    private void Awake()
    {
        m_MemberGrid.InitOffset(m_Shifting);
        m_MemberGrid.AttachData(m_Control);
        m_MemberGrid.AttachData(m_DragPanel);
    }

    public void InitMemberList()
    {
        // Clearing and refreshing before filling empties the visible rows, and ResetPosition
        // scrolls the panel back to its start before the new data arrives.
        m_MemberGrid.ClearData();
        m_MemberGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<uint> infoList = MyDanceGroupData.GetMemberList(MemberListType.Normal);

        if (infoList != null)
        {
            for (int i = 0, icount = infoList.Count; i < icount; ++i)
            {
                // IDs with no member info are logged and skipped, so the grid can hold fewer rows
                // than the ID list.
                DanceGroupMember gtMemberInfo = MyDanceGroupData.GetMemberInfoByID(infoList[i]);
                if (gtMemberInfo != null)
                {
                    m_MemberGrid.AddData(gtMemberInfo);
                }
                else
                {
                    UnityEngine.Debug.LogError("MyDanceGroupUI_MemberList InitMemberList, gtMemberInfo can not be null. ID : " + infoList[i]);
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("MyDanceGroupUI_MemberList InitMemberList, infoList can not be null.");
        }

        m_MemberGrid.RefreshGrid();
    }
}
