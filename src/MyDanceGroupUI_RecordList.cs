/*
 * Binds one day's record dictionary to a draggable grid. Awake attaches the record control and
 * then the drag panel, in the order each row's OnCellCreate expects. InitRecordList clears and
 * refills the grid, while AddNewRecord appends a single row and refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_RecordList : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Record m_control;
    [SerializeField]
    private UIDraggableGrid m_recordGrid;
    [SerializeField]
    private UIDraggablePanel m_dragPanel;
    [SerializeField]
    private UnityEngine.Vector3 m_Shifting = UnityEngine.Vector3.zero;


    private void Awake()
    {
        m_recordGrid.InitOffset(m_Shifting);
        m_recordGrid.AttachData(m_control);
        m_recordGrid.AttachData(m_dragPanel);
    }

    public void InitRecordList(Dictionary<uint, DanceGroupRecordInfo> itemList)
    {
        m_recordGrid.ClearData();
        m_recordGrid.RefreshGrid();
        m_dragPanel.ResetPosition();

        // Rows follow the dictionary's enumeration order, not key order, and null entries are
        // skipped.
        foreach (uint key in itemList.Keys)
        {
            DanceGroupRecordInfo item = itemList[key];
            if (item != null)
            {
                m_recordGrid.AddData(item);
            }
        }
        m_recordGrid.RefreshGrid();
    }

    public void AddNewRecord(DanceGroupRecordInfo recordInfo)
    {
        m_recordGrid.AddData(recordInfo);
        m_recordGrid.RefreshGrid();
    }
}
