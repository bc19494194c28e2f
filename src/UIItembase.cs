/*
 * Wraps one bag item to produce its display text for the item list: the name, a count or time-left
 * string, and whether a renewal option applies.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;

public class UIItembase
{
    CItemBase                     m_ItemBase;

    public UIItembase(CItemBase itembase)
    {
        m_ItemBase = itembase;
    }

    public string GetValidTime()
    {
        // Stays "--" for a null item, for items that are neither expandable nor equipment, and for
        // equipment whose m_nMatune is 0 or a negative value other than -1.
        string item_validTime = "--";
        if (m_ItemBase != null)
        {
            if (m_ItemBase.IsExpandable())
            {
                // Expandable items show their count followed by the unit text.
                item_validTime = m_ItemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
            }
            else if (m_ItemBase.IsEquip())
            {
                if (m_ItemBase.m_nMatune == -1)  //永久
                {
                    item_validTime = SystemTips.GetTipsContent("ItemBag_Forever");
                }
                else if (m_ItemBase.m_nMatune > 0)
                {
                    GameTime time = new GameTime(m_ItemBase.m_nMatune);
                    if (time.Day > 0)
                    {
                        // With at least a day left, shows days and hours. For example, Day 2 and
                        // Hour 5 gives "2", the day text, "5" and the hour text.
                        item_validTime = time.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                    }
                    else  //只有时分
                    {
                        // Under a day, minutes are raised to at least 1, so a few seconds left
                        // shows 0 hours 1 minute rather than 0 minutes.
                        if (time.Minute < 1)
                        {
                            time.Minute = 1;
                        }
                        item_validTime = time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + time.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                    }
                }
            }
        }
        return item_validTime;
   }

    public string GetItemName()
    {
        if (m_ItemBase != null)
        {
            return m_ItemBase.ItemInfo.m_strName;
        }
        return null;
    }

    /// <summary>
    /// Renewal is offered only for items that are sold in the mall. Equipment with a negative
    /// m_nMatune, which covers the permanent -1, is excluded.
    /// </summary>
    public bool ShowRenewal()
    {
        bool showRenewal = false;

        if (m_ItemBase != null)
        {
            MallGood mallGood = MallGoodsData.GetMallGoods(m_ItemBase.ItemInfo.m_nType);
            if (mallGood != null)
            {
                showRenewal = true;
                if (m_ItemBase.ItemInfo.IsEquip() && m_ItemBase.m_nMatune < 0)
                {
                    showRenewal = false;
                }
            }
        }
        return showRenewal;
    }
}
