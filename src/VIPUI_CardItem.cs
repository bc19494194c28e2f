/*
 * Represents one dropdown row: SetItemInfo fills its label with the card's name and owned count
 * and remembers the card's list index and its owning panel, and a click hands that index back to
 * VIPUI_BuyCard.OnChangeItem.
 */
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

public class VIPUI_CardItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UILabel m_lblItemText;

    private int m_nIndex;
    private VIPUI_BuyCard m_UIVIPBuyCard;
    
    public void SetItemInfo(int nIndex, uint nItemID, VIPUI_BuyCard uiVIPBuyCard)
    {
        m_nIndex = nIndex;
        
        // Cleared first so a failed lookup leaves an empty label rather than the previous card's
        // text.
        m_lblItemText.text = string.Empty;
        PrideLor.Client.Data.Item.CItemInfo info = ItemDataMgr.GetByID(nItemID);
        if (info != null)
        {
            PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                uint nCount = player.RoleItem.GetAllItemTotalCount(nItemID);
                m_lblItemText.text = SystemTips.GetTipsContent("VIP_CardItemInfo", new string[] { string.Empty, info.m_strName, nCount.ToString() });
            }
            else
            {
                UnityEngine.Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Can not find item, itemId: " + nItemID);
        }

        m_UIVIPBuyCard = uiVIPBuyCard;
    }

    /// <summary>
    /// SetItemInfo must run first, because the owner is set only there.
    /// </summary>
    private void OnClickSelf()
    {
        m_UIVIPBuyCard.OnChangeItem(m_nIndex);
    }
}
