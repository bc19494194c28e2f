/*
 * Shows the group's record log for one of three days. GetRecord rebuilds the day tabs and asks the
 * main control to request records; InitRecord then fills the record list from the day that
 * m_nShowIndex selects. Clicking a tab sets the caption, the index and the list together, then
 * fires the FSM's OnClick event.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;

public class MyDanceGroupUI_Record : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_control;
    [SerializeField]
    private MyDanceGroupUI_RecordList m_recrodList;
    [SerializeField]
    private MyDanceGroupUI_RecordPageItemList m_pageItemList;
    [SerializeField]
    private UILabel m_changeBtnName;
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    /// <summary>
    /// Selected day: 1 is today, 2 yesterday, 3 the day before. It starts at 1, so the first fill
    /// shows today, and any other value leaves the list untouched in InitRecord.
    /// </summary>
    private ushort m_nShowIndex = 1;

    public void GetRecord()
    {
        m_pageItemList.InitList();
        m_control.RequestDanceGroupGetRecords();
    }

    /// <summary>
    /// Rebuilds the whole list for the current day; for example, with m_nShowIndex at 2 it reloads
    /// m_secondDayRecords.
    /// </summary>
    public void InitRecord(bool bAdd, DanceGroupRecordInfo info)
    {
        switch (m_nShowIndex)
        {
            case 1:
                m_recrodList.InitRecordList(MyDanceGroupData.m_firstDayRecords);
                break;
            case 2:
                m_recrodList.InitRecordList(MyDanceGroupData.m_secondDayRecords);
                break;
            case 3:
                m_recrodList.InitRecordList(MyDanceGroupData.m_thirdDayRecords);
                break;
        }
    }

    private void OnClickDayRecord()
    {

    }

    /// <summary>
    /// obj is the clicked tab. The FSM OnClick event fires even when obj has no page item component
    /// or no caption label is assigned.
    /// </summary>
    private void OnClickPageItem(GameObject obj)
    {
        MyDanceGroupUI_RecordPageItem itemInfo = obj.GetComponent<MyDanceGroupUI_RecordPageItem>();
        if (itemInfo != null && m_changeBtnName != null)
        {
            switch (itemInfo.GetPageType())
            {
                case RecordPageType.RecordPageType_Tod:
                    m_changeBtnName.text = SystemTips.GetTipsContent("DanceGroup_Record_Today");
                    m_nShowIndex = 1;
                    m_recrodList.InitRecordList(MyDanceGroupData.m_firstDayRecords);
                    break;
                case RecordPageType.RecordPageType_Yes:
                    m_changeBtnName.text = SystemTips.GetTipsContent("DanceGroup_Record_Yestoday");
                    m_nShowIndex = 2;
                    m_recrodList.InitRecordList(MyDanceGroupData.m_secondDayRecords);
                    break;
                case RecordPageType.RecordPageType_BefYe:
                    m_changeBtnName.text = SystemTips.GetTipsContent("DacneGroup_Recrod_BeforeYestoday");
                    m_nShowIndex = 3;
                    m_recrodList.InitRecordList(MyDanceGroupData.m_thirdDayRecords);
                    break;
            }
        }
        m_FSM.Fsm.Event("OnClick");
    }

    /// <summary>
    /// Scrolls the record panel back to its start, and is skipped when no panel is assigned.
    /// </summary>
    void RefreshPanel()
    {
        if (m_DragPanel != null)
        {
            m_DragPanel.ResetPosition();
        }
    }
}
