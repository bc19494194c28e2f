/*
 * One row of the record list. The grid hands it the drag panel at creation and sets its font when
 * the row is added. Whenever refreshData is a non-null DanceGroupRecordInfo, the row shows the
 * record's content text.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_RecordItem : MonoBehaviour
{
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    [SerializeField]
    private UILabel m_des;

    private void OnCellCreate(List<object> attachData)
    {
        // Index 1 is the drag panel because MyDanceGroupUI_RecordList attaches its control first
        // and the panel second.
        m_DragContent.draggablePanel = (UIDraggablePanel)attachData[1];
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        DanceGroupRecordInfo info = (DanceGroupRecordInfo)refreshData;
        if (info != null)
        {
            SetInfo(info);
        }
    }

    public void SetInfo(DanceGroupRecordInfo info)
    {
        m_des.text = info.m_strContent;
    }
}
