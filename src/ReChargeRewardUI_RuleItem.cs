/*
 * Renders one recharge reward rule as two labels: a numbered charge range and one reward line per
 * VIP tier. InitRewardRuleItem builds the range text and fills the reward text through
 * BuildVipInfoString and ParseRewardString. SetPosition then measures the wrapped reward text and
 * reports the height to the owning list, which places the next rule below.
 */
using UnityEngine;
using System.Text;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Charge;

public class ReChargeRewardUI_RuleItem : DragpanelItem {
    [SerializeField]
    UILabel m_RangeDesLabel;
    [SerializeField]
    UILabel m_RewardDesLabel;

    private ReChargeRewardUI_RuleItemList m_ItemList = null;

    public void InitRewardRuleItem(int index, PrideLor.Client.Logic.Charge.ChargeRuleInfo info, ReChargeRewardUI_RuleItemList control) {
        m_ItemList = control;
        var content = new StringBuilder();
        // Rules are numbered from 1. For index 0 with bounds 100 and 500, the label is 1, the
        // All_DunHao tip, the Recharge_Reward_Range tip, then 100-500 and the Goods_Mcoin tip.
        string str = (index + 1).ToString() + SystemTips.GetTipsContent("All_DunHao");
        content.Append(str);
        content.Append(SystemTips.GetTipsContent("Recharge_Reward_Range"));
        // An upper bound of -1 means no upper limit, so only the lower bound is shown, through the
        // Recharge_RewardRuleRange tip.
        if (info.m_nChargeRangeUpper == -1) {
            str = SystemTips.GetTipsContent("Recharge_RewardRuleRange", string.Empty, info.m_nChargeRangeLower.ToString() + SystemTips.GetTipsContent("Goods_Mcoin"));
        }
        else {
            str = info.m_nChargeRangeLower + "-" + info.m_nChargeRangeUpper + SystemTips.GetTipsContent("Goods_Mcoin");
        }
        content.Append(str);
        this.m_RangeDesLabel.text = content.ToString();
        this.m_RewardDesLabel.text = BuildVipInfoString(info);

        SetPosition();
    }

    /// <summary>
    /// Counts rows for each reward line as its scaled printed width over lineWidth, rounded up. A
    /// width of 250 at scale 1 with lineWidth 100 gives 3 rows, and exactly 200 gives 2. Rows times
    /// the label's y scale, plus 35, go to SetItemPos.
    /// </summary>
    private void SetPosition() {
        if (m_ItemList != null) {
            int row = 0;
            string content = m_RewardDesLabel.text;
            string[] strContent = content.Split('\n');
            for (int k = 0, length = strContent.Length; k < length; k++) {
                string result = strContent[k];
                Vector2 newVect2 = Vector2.zero;
                // An empty line is measured as width 1, so it still counts as a row.
                if (string.IsNullOrEmpty(result))
                    newVect2 = Vector2.one;
                else
                    newVect2 = m_RewardDesLabel.font.CalculatePrintedSize(result,
                        m_RewardDesLabel.supportEncoding, m_RewardDesLabel.symbolStyle);
                int nRowOfAchievementLen = ((newVect2.x * m_RewardDesLabel.cachedTransform.localScale.x) % m_RewardDesLabel.lineWidth == 0) ?
                    (int)(newVect2.x * m_RewardDesLabel.cachedTransform.localScale.x / m_RewardDesLabel.lineWidth) :
                    (int)(newVect2.x * m_RewardDesLabel.cachedTransform.localScale.x / m_RewardDesLabel.lineWidth + 1);
                row += nRowOfAchievementLen;
            }
            Vector3 offset = new Vector3(0, row * m_RewardDesLabel.cachedTransform.localScale.y, 0);
            offset.y += 35;
            m_ItemList.SetItemPos(offset);
        }
    }

    /// <summary>
    /// Each VIP tier adds its level range, or Recharge_Reward_NoneVip when its upper level is 0.
    /// Then come the bind-coin part and, after three spaces, the gold part. Tiers are separated by
    /// newlines, which SetPosition splits on.
    /// </summary>
    private string BuildVipInfoString(ChargeRuleInfo info) {
        var sb = new StringBuilder();
        string str1 = null;
        string str2 = null;
        string str3 = null;
        for (int i = 0; i < info.m_ListVipInfo.Count; i++) {
            var vipInfo = info.m_ListVipInfo[i];
            if (vipInfo != null) {
                if (vipInfo.m_nVipLevUpper == 0) {
                    sb.Append(SystemTips.GetTipsContent("Recharge_Reward_NoneVip"));
                }
                else {
                    str1 = SystemTips.GetTipsContent("Recharge_Reward_VipLev", string.Empty, vipInfo.m_nVipLevLower.ToString(), vipInfo.m_nVipLevUpper.ToString());
                    sb.Append(str1);
                }
                str2 = ParseRewardString(vipInfo.m_nBMcoinRatio, vipInfo.m_nBMcoinQuota, SystemTips.GetTipsContent("Goods_MbindCoin"));
                str3 = ParseRewardString(vipInfo.m_nMoneyRatio, vipInfo.m_nMoneyQuota, SystemTips.GetTipsContent("Goods_Gold"));
                if (!string.IsNullOrEmpty(str2)) {
                    sb.Append(str2);
                }
                if (!string.IsNullOrEmpty(str3)) {
                    sb.Append("   "); // blank
                    sb.Append(str3);
                }
                if (i != info.m_ListVipInfo.Count - 1) {
                    sb.AppendLine();
                }
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Ratio 10 and quota 50 give 10, the All_PercentSign tip, then " + 50". Quota alone gives just
    /// the number. The result is wrapped with the Recharge_Reward_EWFH prefix and the currency
    /// name, and both zero yields an empty string.
    /// </summary>
    private string ParseRewardString(int ratio, int quota, string type) {
        string content = string.Empty;
        if (ratio > 0) {
            content = content + ratio + SystemTips.GetTipsContent("All_PercentSign");
            if (quota > 0) {
                content = content + " + " + quota.ToString();
            }
        }
        else if (quota > 0) {
            content += quota.ToString();
        }
        if (!string.IsNullOrEmpty(content)) {
            content = SystemTips.GetTipsContent("Recharge_Reward_EWFH") + content + type;
        }
        return content;
    }
}
