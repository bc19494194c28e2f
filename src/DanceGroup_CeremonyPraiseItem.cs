/*
 * Renders one line of a praise detail list: the sender's and receiver's names, each wrapped in a
 * VIP colour tag, with the sender's praise count, all formatted through the Ceremony_PraiseContent
 * tip. When the item is hidden its text is cleared and its colour set back to the inspector value.
 * Null sender or receiver info is logged and leaves the label as it is.
 */
using UnityEngine;
using System.Text;

using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;

public class DanceGroup_CeremonyPraiseItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelContent = null;

    [SerializeField]
    private Color m_ColorOrgLabel = Color.white;

    public override void OnHideItem()
    {
        ClearPraiseItem();
    }

    public void InitPraiseItem(CeremonyPraiseSendInfo sendInfo, CeremonyPraiseGainedInfo gainedInfo)
    {
        if (sendInfo == null)
        {
            Debug.Log("Init Ceremony Praise Item Error: sendInfo is null");
            return;
        }
        if (gainedInfo == null)
        {
            Debug.Log("Init Ceremony Praise Item Error: gainedInfo is null");
            return;
        }

        string sendColor = GetVIPColorString(sendInfo.m_bIsVIP, sendInfo.m_nVIPLevel);
        string sendName = sendColor + sendInfo.m_strRoleName + "[-]";

        string gainedColor = GetVIPColorString(gainedInfo.m_bIsVIP, gainedInfo.m_nVIPLevel);
        string gainedName = gainedColor + gainedInfo.m_strRoleName + "[-]";

        m_LabelContent.text = SystemTips.GetTipsContent("Ceremony_PraiseContent",
            string.Empty, sendName, gainedName, sendInfo.m_nPraiseCount.ToString());
    }

    public void ClearPraiseItem()
    {
        m_LabelContent.text = string.Empty;
        // Restores the colour set in the inspector for the next use of this item.
        m_LabelContent.color = m_ColorOrgLabel;
    }

    private string GetVIPColorString(bool isVIP, ushort vipLevel)
    {
        StringBuilder strbColor = new StringBuilder();
        string strLevelColor = string.Empty;
        ushort nLevel = 0;
        if (isVIP && vipLevel > 0)
        {
            nLevel = vipLevel;
        }
        // A non-VIP or level 0 falls back to the label's inspector colour rather than white, as it
        // does in the praise dialog.
        Color32 cLevel = VIPData.GetVIPNameColor(nLevel, m_ColorOrgLabel);
        strbColor.Append("[");
        // Each channel becomes two lowercase hex digits, padded, so the tag is always "[rrggbb]".
        strLevelColor = System.Convert.ToString(cLevel.r, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strLevelColor = System.Convert.ToString(cLevel.g, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strLevelColor = System.Convert.ToString(cLevel.b, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strbColor.Append("]");
        return strbColor.ToString();
    }
}
