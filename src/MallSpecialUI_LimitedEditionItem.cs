/*
 * Shows one limited-edition mall entry and passes a buy click on to the owning
 * MallSpecialUI_LimitedEdition control. UpdateItem fills the goods icon, the original and sale
 * prices with their currency sprites, the remaining-stock text and the buy button from a
 * LimitedEditionItem. It also stores the item and the control, which OnClickBuyBtn later reads.
 * ClearItem runs when the drag panel hides the item: it blanks the labels and drops both
 * references, so a click on a hidden or reused item sends nothing.
 */
using UnityEngine;
using PrideLor.Client.Network.Mall;


public class MallSpecialUI_LimitedEditionItem : DragpanelItem {
	
	[SerializeField]
	private GlobUI_GoodsItem m_Item;
	[SerializeField]
	private UISprite m_OrgPayType;
	[SerializeField]
	private UISprite m_SalePayType;
	[SerializeField]
	private UILabel m_OrgPrice;
	[SerializeField]
	private UILabel m_SalePrice;
	[SerializeField]
	private UILabel m_Remainder;
	[SerializeField]
	private UIImageButton m_BtnBuy;
	[SerializeField]
	private UILabel m_BtnWord;

    /// <summary>
    /// Set by UpdateItem and cleared by ClearItem; OnClickBuyBtn sends no request while either this
    /// or m_Control is null.
    /// </summary>
    private PrideLor.Client.Network.Mall.LimitedEditionItem m_ItemInfo;
    private MallSpecialUI_LimitedEdition m_Control;


    public override void OnHideItem()
    {
        ClearItem();
    }

    public void UpdateItem(PrideLor.Client.Network.Mall.LimitedEditionItem itemInfo, MallSpecialUI_LimitedEdition control)
    {
        // A null itemInfo changes nothing, so the previous labels, button state and stored
        // references stay in place.
        if (itemInfo != null)
        {
            m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);
            m_OrgPrice.text = itemInfo.m_OrgPrice.ToString();
            m_SalePrice.text = itemInfo.m_SalePrice.ToString();
            m_Remainder.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionRemainder", string.Empty, itemInfo.m_Remainder.ToString());
            // Maps the pay type to a currency sprite; a pay type outside these three leaves
            // whatever sprite name the item had from earlier use.
            if (itemInfo.m_OrgPayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.Money)
                m_OrgPayType.spriteName = "shangcheng_M";
            else if (itemInfo.m_OrgPayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.MoneyBind)
                m_OrgPayType.spriteName = "shangcheng_M_bd";
            else if (itemInfo.m_OrgPayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.Vip)
                m_OrgPayType.spriteName = "shangcheng_quan";
            if (itemInfo.m_SalePayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.Money)
                m_SalePayType.spriteName = "shangcheng_M";
            else if (itemInfo.m_SalePayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.MoneyBind)
                m_SalePayType.spriteName = "shangcheng_M_bd";
            else if (itemInfo.m_SalePayType == (int)PrideLor.Client.Network.Mall.ItemPriceType.Vip)
                m_SalePayType.spriteName = "shangcheng_quan";
            // This must run after the price texts are set, because SetSpritePos measures the
            // label's current text to place the sprite.
            SetSpritePos(m_OrgPayType, m_OrgPrice);
            SetSpritePos(m_SalePayType, m_SalePrice);
            if (itemInfo.m_AlreadyBuy)
            {
                m_BtnBuy.isEnabled = false;
                m_BtnWord.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
            }
            else
            {
                // Buying is only enabled while stock remains and the limited-edition state is
                // ShowTime; an already-bought item stays disabled whatever the stock.
                if (itemInfo.m_Remainder > 0)
                    m_BtnBuy.isEnabled = PrideLor.Client.Logic.Mall.MallSpecialData.m_LimitedEditionState == (int)PrideLor.Client.Logic.Mall.MallSpecialOpenState.ShowTime ? true : false;
                else
                    m_BtnBuy.isEnabled = false;
                m_BtnWord.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
            }
            m_ItemInfo = itemInfo;
            m_Control = control;
        }
    }

    public void ClearItem()
    {
        m_OrgPrice.text = string.Empty;
        m_SalePrice.text = string.Empty;
        m_Remainder.text = string.Empty;
        m_BtnWord.text = string.Empty;
        // The button goes back to enabled here; UpdateItem sets it again from the bought flag,
        // stock and state.
        m_BtnBuy.isEnabled = true;
        m_ItemInfo = null;
        m_Control = null;
    }

    private void OnClickBuyBtn()
    {
        if (m_Control != null && m_ItemInfo != null)
        {
            // The request carries the sale price and sale pay type, not the original ones,
            // together with the entry index and the item's ID, count and m_nMatune.
            m_Control.RequestBuyItem(m_ItemInfo.m_Index, m_ItemInfo.m_Item.m_nItemID,
                m_ItemInfo.m_Item.m_nCount, m_ItemInfo.m_Item.m_nMatune, m_ItemInfo.m_SalePrice, m_ItemInfo.m_SalePayType);
        }
    }

    /// <summary>
    /// Moves the sprite so its x sits 1 unit plus half the label's scaled printed width past the
    /// label's x; only x changes. For example, a label at x 50 with printed width 40 and scale 1
    /// puts the sprite at 50 + 1 + 20 = 71.
    /// </summary>
    private void SetSpritePos(UISprite sp, UILabel lab)
    {
        Vector3 vPos = sp.cachedTransform.localPosition;
        float fText = GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;
        vPos.x = lab.cachedTransform.localPosition.x + 1 + fText * lab.cachedTransform.localScale.x / 2;
        sp.cachedTransform.localPosition = vPos;
    }

	#region MonoBehaviour

	void Start() {
        GlobalFunc.SetFont(gameObject);
	}

	#endregion
	
}
