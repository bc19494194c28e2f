/*
 * Fills the red envelope detail panel from a server detail reply: sender name, the amount with its
 * currency icon placed beside the text, and one row per player taken from a reusable item cache.
 * The player with the largest amount is moved to the first row and marked as leader. Init and the
 * return button hide the panel, and ShowDetail shows it again.
 */
using UnityEngine;
using PrideLor.Client.Network.RedEnvelope;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class RedEnvelope_DetailCtrl : MonoBehaviour
{

    [SerializeField]
    private UILabel m_LabelFrom;
    [SerializeField]
    private UILabel m_LabelMoneyCount;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UISprite m_SprMoneyIcon;

    private DragpanelItemCache<RedEnvelope_DetailItem> m_ItemCache;


    /// <summary>
    /// The cache is created on first access from the prefab and the grid.
    /// </summary>
    private DragpanelItemCache<RedEnvelope_DetailItem> ItemCache
    {
        get
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<RedEnvelope_DetailItem>(m_Preb, m_SimpleGrid);
            }

            return m_ItemCache;
        }
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示具体红包结果
    /// </summary>
    /// <param name="msg"></param>
    public void ShowDetail(GameMsg_S2C_GetRedEnvelopeDetailResult msg)
    {
        gameObject.SetActive(true);
        // The icon name is worked out once and shared by the header and every row.
        string moneyIcon = GetMoney((Money_Type)msg.m_MoneyType);

        m_LabelFrom.text = CheckSenderName(msg.m_strSenderName);
        // The trailing spaces become part of the measured text, which SetMoneyIcon uses to place
        // the icon.
        m_LabelMoneyCount.text = SystemTips.GetTipsContent("RedEnvelope_MoneyAmount", new string[]{string.Empty, msg.m_MontyAmount.ToString() + "     " });
        SetMoneyIcon(moneyIcon);
        this.ItemCache.ResetCache();
        List<RedEnvelope_PlayerDetailInfo> sortList = GetSortList(msg.m_ListPlayerDetailInfo);

        for (int i = 0; i < sortList.Count; i++)
        {
            RedEnvelope_DetailItem item = this.ItemCache.OccupyItem();
            if (item != null)
            {
                // After GetSortList, row 0 holds the largest amount, so it alone is flagged as
                // leader.
                item.InitItem(sortList[i], i == 0, moneyIcon);
            }
        }
    }

    /// <summary>
    /// Must run after the amount label's text is set, because the icon's x offset is half of the
    /// printed width times the label scale, minus the icon scale. Example: text 100 units wide at
    /// scale 1 with a 30-unit icon puts the icon 35 units to the right of the label and 1 unit up.
    /// </summary>
    public void SetMoneyIcon(string spriteName)
    {
        m_SprMoneyIcon.spriteName = spriteName;
        m_SprMoneyIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SprMoneyIcon.atlas, spriteName);
        float iconWidth = m_LabelMoneyCount.font.CalculatePrintedSize(m_LabelMoneyCount.text, m_LabelMoneyCount.supportEncoding, m_LabelMoneyCount.symbolStyle).x * m_LabelMoneyCount.cachedTransform.localScale.x;
        float tempWidth = (iconWidth - m_SprMoneyIcon.cachedTransform.localScale.x) * 0.5f;
        m_SprMoneyIcon.cachedTransform.localPosition = m_LabelMoneyCount.cachedTransform.localPosition + tempWidth * Vector3.right + Vector3.up;
    }

    /// <summary>
    /// Finds the first entry with the strictly largest amount, so ties keep the earliest one. That
    /// entry is removed from the passed list, which is the message's own list, and placed in front
    /// of the remaining entries in their original order. An empty list gives an empty result.
    /// </summary>
    private List<RedEnvelope_PlayerDetailInfo> GetSortList(List<RedEnvelope_PlayerDetailInfo> list)
    {
        List<RedEnvelope_PlayerDetailInfo> sortList = new List<RedEnvelope_PlayerDetailInfo>();
        RedEnvelope_PlayerDetailInfo maxInfo = null;
        if (list.Count > 0)
        {
            maxInfo = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                if (maxInfo.m_MoneyAmount < list[i].m_MoneyAmount)
                {
                    maxInfo = list[i];
                }
            }
        }

        if (maxInfo != null)
        {
            list.Remove(maxInfo);
            sortList.Add(maxInfo);
        }
        
        sortList.AddRange(list);
        return sortList;
    }

    private void OnClickReturn()
    {
        Init();
    }

    /// <summary>
    /// GoldCoin and MB each map to their own sprite; every other type uses the last one.
    /// </summary>
    private string GetMoney(Money_Type moneyType)
    {
        if (moneyType == Money_Type.GoldCoin)
        {
            return "shangcheng_quan";
        }
        if (moneyType == Money_Type.MB)
        {
            return "shangcheng_M";
        }

        return "shangcheng_M_bd";
    }

    private string CheckSenderName(string senderName)
    {
        if (string.IsNullOrEmpty(senderName))
        {
            return SystemTips.GetTipsContent("RedEnvelope_NoName");
        }
        return senderName;
    }
}
