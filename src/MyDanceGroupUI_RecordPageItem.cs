/*
 * A day tab in the record page strip. SetName stores the page type and shows its caption, and
 * GetPageType returns that type to MyDanceGroupUI_Record.OnClickPageItem. SetButtonMessage routes
 * the button's message to that record control.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class MyDanceGroupUI_RecordPageItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_PageName;

    [SerializeField]
    private UIButtonMessage m_Button;

    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private RecordPageType m_pageType;

    /// <summary>
    /// Overrides the base DragpanelItem property with the serialized drag contents.
    /// </summary>
    public override UIDragPanelContents DragPanelContents
    {
        get { return m_DragContent; }
    }

    public void SetName(RecordPageType pageType)
    {
        m_pageType = pageType;
        // Types without a case, such as RecordPageType_End, still get stored but leave the caption
        // unchanged.
        switch (pageType)
        {
            case RecordPageType.RecordPageType_Tod:
                m_PageName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Record_Today");
                break;
            case RecordPageType.RecordPageType_Yes:
                m_PageName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Record_Yestoday");
                break;
            case RecordPageType.RecordPageType_BefYe:
                m_PageName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DacneGroup_Recrod_BeforeYestoday");
                break;
        }
    }

    public RecordPageType GetPageType()
    {
        return m_pageType;
    }

    public void SetButtonMessage(MyDanceGroupUI_Record control)
    {
        m_Button.target = control.gameObject;
    }
}
