/*
 * One cell in the item bag picker's overlapped grid. The grid hands it a CItemBase and the
 * controlling UIItemBagPickGrid_ItemCtrl. The cell then shows the item's icon, name and time left,
 * a selected mark when the item is part of the current fitting, and a tip placed on one side. A
 * click goes back to the controller to put the item on or take it off. Renewal asks for
 * confirmation first and then sends the item's type to the item bag cart.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class UI_ItemBagPickItem : OverlappedItemBase
{
    [SerializeField]
    GlobUI_GoodsItem m_Item;

    [SerializeField]
    UILabel m_LabelItemName;

    [SerializeField]
    UILabel m_LabelValidTime;

    [SerializeField]
    GameObject m_Select;

    [SerializeField]
    ItemTips_ViewCtrl             m_TipsViewCtrl;

    private UIItemBagPickGrid_ItemCtrl m_ItemCtrl;
    private CItemBase             m_Itembase;

    public CItemBase ItemBase
    {
        get
        {
            return m_Itembase;
        }
    }

    /// <summary>
    /// Data that is not a CItemBase becomes null, and the private InitItem then skips both the icon
    /// and the labels.
    /// </summary>
    public override void InitItem(object data)
    {
        m_Itembase = data as CItemBase;
        InitItem(m_Itembase);
    }

    /// <summary>
    /// Refreshing repeats the full initialisation, so the icon, the labels, the selection mark and
    /// the tip are all rebuilt.
    /// </summary>
    public override void RefreshItem()
    {
        RefreshItemState(m_Itembase);
    }

    public override void DestroyItem()
    {
    }

    /// <summary>
    /// IsOn reads the fitting through m_ItemCtrl, so the controller must be set before the cell's
    /// data is shown.
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_ItemCtrl = ctrl as UIItemBagPickGrid_ItemCtrl;
    }

    private void InitItem(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);
        }
        RefreshItemData(itemBase);
    }

    private bool IsOn(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            // Marked as selected when the controller's fitting currently has this item on.
            if (m_ItemCtrl.Fitting.IsCurrentFittingEquip(itemInfo))
            {
                return true;
            }
        }
        return false;
    }

    protected void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void RefreshItemData(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            UIItembase uiItem = new UIItembase(itemBase);
            m_LabelItemName.text = uiItem.GetItemName();
            m_LabelValidTime.text = uiItem.GetValidTime();
            // The selection mark is optional in the prefab, so it is skipped when it has not been
            // assigned.
            if(m_Select != null)
                m_Select.SetActive(IsOn(itemBase.ItemInfo));
                        
            RefrshItemTips();
        }
    }

    private void RefreshItemState(CItemBase itemBase)
    {
         InitItem(itemBase);
    }

    /// <summary>
    /// Sends the item's info to the controller, which decides whether to dress or undress it.
    /// </summary>
    private void OnClickItem()
    {
        if (m_ItemCtrl != null && m_Itembase != null)
        {
            m_ItemCtrl.OnClickItem(m_Itembase.ItemInfo);
        }
    }

    /// <summary>
    /// It's for mobile
    /// </summary>
    private void OnClickDetail()
    {
        if (m_TipsViewCtrl != null)
        {
            m_TipsViewCtrl.ShowTips();
        }
    }

    /// <summary>
    /// It's for ios
    /// </summary>
    private void OnClickHideTips()
    {
        if (m_TipsViewCtrl != null)
        {
            m_TipsViewCtrl.HideTips();
        }
    }

    private void OnClickRenewal()
    {
        if (m_Itembase != null)
        {
            // Shows the item's intro together with the All_Renewal tip text. Confirming adds the
            // item to the cart.
            TipsBoxMgr.ShowYesNoTipsBox(m_Itembase.ItemInfo.m_strIntro, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Renewal"), AddMeToCart, null);
        }
    }

    void AddMeToCart()
    {
        // Renewal sends only this item's type id to the item bag's cart.
        CartControl.CallMallCart(CartControl.CartType.ItemBag, new List<uint>() { m_Itembase.ItemInfo.m_nType });
    }

    private void RefrshItemTips()
    {
        string tips = null;
        if (m_Itembase != null && m_Itembase.ItemInfo != null)
        {
            tips = m_Itembase.ItemInfo.m_strIntro;
        }

        if (m_TipsViewCtrl != null)
        {
            float localX = this.transform.localPosition.x;
            // Cells at local x of -133 or less put the tip on the right, and all others put it on
            // the left. For example, x = -200 goes right and x = 0 goes left.
            if (localX <= -133)
            {
                m_TipsViewCtrl.SetRightTips(tips);
            }
            else
            {
                m_TipsViewCtrl.SetLeftTips(tips);
            }
            // The tip text is prepared but kept hidden until OnClickDetail shows it.
            m_TipsViewCtrl.HideTips();
        }
        else
        {
            Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
        }
    }
}
