/*
 * Shows one row of the ceremony record list: a player's name tinted by VIP level and their praise
 * count formatted through a tip. A click passes the stored log id and info to the record window to
 * open the praise detail, but only when the count is above zero. Hiding the row clears what it
 * stores.
 */
using UnityEngine;

using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;

public class DanceGroup_CeremonyRecordItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelRoleName = null;

    [SerializeField]
    private UILabel m_LabelPraiseCount = null;

    private DanceGroup_CeremonyRecordWnd m_RecordControl = null;

    private CeremonyPraiseGainedInfo m_PraiseInfo = null;

    private uint m_nLogID = 0;

    [SerializeField]
    private Color m_ColorOrgLabel = Color.white;

    public override void OnHideItem()
    {
        ClearRecordItem();
    }

    public void InitRecordItem(uint logID, CeremonyPraiseGainedInfo praiseInfo, DanceGroup_CeremonyRecordWnd recordControl)
    {
        if (praiseInfo == null)
        {
            Debug.Log("Init Ceremony Record Item Error: praiseInfo is null");
            return;
        }
        m_RecordControl = recordControl;
        m_PraiseInfo = praiseInfo;
        m_nLogID = logID;

        SetVIPColor(praiseInfo.m_bIsVIP, praiseInfo.m_nVIPLevel);

        m_LabelRoleName.text = praiseInfo.m_strRoleName;
        m_LabelPraiseCount.text = SystemTips.GetTipsContent("Ceremony_RecordPraise", string.Empty, praiseInfo.m_nPraiseCount.ToString());
    }

    public void ClearRecordItem()
    {
        m_nLogID = 0;
        // With the info cleared, a click on a hidden row does nothing.
        m_PraiseInfo = null;

        m_LabelRoleName.text = string.Empty;
        m_LabelPraiseCount.text = string.Empty;
    }

    private void SetVIPColor(bool isVIP, ushort vipLevel)
    {
        ushort nLevel = 0;
        if (isVIP && vipLevel > 0)
        {
            nLevel = vipLevel;
        }
        // The colour is set on the label itself; a non-VIP or level 0 falls back to the inspector
        // colour.
        m_LabelRoleName.color = VIPData.GetVIPNameColor(nLevel, m_ColorOrgLabel);
    }

    private void OnClickRecordItem()
    {
        if (m_RecordControl != null && m_PraiseInfo != null && m_PraiseInfo.m_nPraiseCount > 0)
        {
            m_RecordControl.CheckPlayerPraiseDetail(m_nLogID, m_PraiseInfo);
        }
    }
}
