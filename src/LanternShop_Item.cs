/*
 * Shows one lantern shop cell. InitExchaneItem fills it from a LanternShopItemInfo: the goods
 * icon, a lock taken from the item's zone, the owned mark or can-exchange tag, and the intro tips.
 * Input goes to the owning LanternShop_Control. Clicking previews the item when its zone is
 * active, checking shows the exchange button, and the exchange button opens the detail once the
 * guide allows it. OnHideItem resets the flags and panels so the cell can be reused for another
 * item.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;

public class LanternShop_Item:DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_ExchangeItem;
    [SerializeField]
    private UISprite m_SpriteTag;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private GameObject m_GoItemInfo;
    [SerializeField]
    private GameObject m_GoBtnExchange;
    [SerializeField]
    private GameObject m_GoAlreadyGet;
    [SerializeField]
    private GameObject m_GoCountInfo;
    [SerializeField]
    private GameObject m_IsLocked;
    [SerializeField]
    private UILabel m_LockLabel;

    [SerializeField]
    private ItemTips_ViewCtrl m_TipsViewCtrl;

    [SerializeField]
    private Transform m_TransBtnExchange;
    [SerializeField]
    private Transform m_GuideDock;

    [SerializeField]
    private DragablePanelItemShow m_ItemShow;
    [SerializeField]
    private DragablePanelItemShow m_ItemShowExchange;

    /// <summary>
    /// Set by InitExchaneItem and null before that; the click handlers check it.
    /// </summary>
    private LanternShop_Control m_Control;
    private LanternShopItemInfo m_ExchangeInfo;
    private bool m_bAlreadyGet;
    /// <summary>
    /// True only when the item's zone is activated. It gates preview and check handling and is
    /// cleared on hide.
    /// </summary>
    public bool m_bIsActive;

    public Transform TransBtnExchange
    {
        get
        {
            return m_TransBtnExchange;
        }
    }
    public Transform TransItem
    {
        get
        {
            return m_GuideDock;
        }
    }

    public override void OnHideItem()
    {
        ClearExchangeItem();
    }

    #region InitExchaneItem
    /// <summary>
    /// Inits the exchane item.
    /// when already have exchanging item,display already get state, 
    ///                 don't have, and have enough exchange item, display 推荐 icon, display no get icon at top left
    ///                              don't have and don't have enough exchange item, hide already get, display no get info at top left
    ///                 exchange item is server provided, if error, dont's display
    ///                 apply icon and name from itemID
    /// </summary>
    /// <param name="itemInfo">Item info.</param>
    public void InitExchaneItem(LanternShopItemInfo itemInfo, LanternShop_Control control,bool showRightTips)
    {
        if (itemInfo != null)
        {
            m_Control = control;
            m_ExchangeInfo = itemInfo;
            m_bAlreadyGet = itemInfo.m_nAlreadyHave;
            // Puts the checkbox under the control's transform as its radio root.
            m_CheckBox.radioButtonRoot = control.transform;

            m_GoBtnExchange.SetActive(false);
            m_GoItemInfo.SetActive(true);

            // When no zone data is found, m_bIsActive and the lock object keep their earlier
            // state; after OnHideItem that state is inactive.
            var zoneData = LanternData.GetZoneBriefInfoByIndex(itemInfo.m_LockZone);
            if (zoneData != null)
            {
                if (zoneData.m_HasActivated)
                {
                    m_bIsActive = true;
                    m_IsLocked.SetActive(false);
                }
                else
                {
                    m_bIsActive = false;

                    m_IsLocked.SetActive(true);

                    // The lock text is filled with the zone index.
                    string showText = SystemTips.GetTipsContent("Mall_LanternItemLock", string.Empty, itemInfo.m_LockZone.ToString());
                    m_LockLabel.text = showText;
                }
            }


            // An item id of 0 counts as no goods, and the icon then stays as it was, which is
            // hidden after OnHideItem.
            if (itemInfo.m_ExchangeItem != null && itemInfo.m_ExchangeItem.m_nItemID != 0)
            {
                m_ExchangeItem.gameObject.SetActive(true);
                m_ExchangeItem.InitGlobItem(itemInfo.m_ExchangeItem.m_nItemID, itemInfo.m_ExchangeItem.m_nCount, itemInfo.m_ExchangeItem.m_nMatune);
            }
            if (itemInfo.m_nAlreadyHave)
            {
                // Owned items never show the lock, even in a locked zone; m_bIsActive keeps the
                // value the zone gave it.
                m_IsLocked.SetActive(false);
                m_GoAlreadyGet.SetActive(true);
                m_GoCountInfo.SetActive(false);
                m_SpriteTag.gameObject.SetActive(false);
            }
            else
            {
                m_GoAlreadyGet.SetActive(false);
                m_GoCountInfo.SetActive(true);

                // The tag is shown only when CheckCanExchange passes for this item.
                bool isEnough = LanternShopData.CheckCanExchange(itemInfo);
                
                m_SpriteTag.gameObject.SetActive(isEnough);
            }

            RefrshItemTips(itemInfo, showRightTips);
        }
    }

    public void InitDragPanel(Transform dockTL, Transform dockBR)
    {
        // Either show component may be absent; each is initialised only when present.
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(dockTL, dockBR);
        }
        if (m_ItemShowExchange != null)
        {
            m_ItemShowExchange.InitItem(dockTL, dockBR);
        }
    }
    #endregion

    #region clear equip item
    void ClearExchangeItem()
    {
        // Puts the cell back to its empty look: info shown at full scale, no button, owned mark or
        // tag, and the checkbox unchecked at once and detached from its root.
        m_bAlreadyGet = false;
        m_bIsActive = false;
        m_ExchangeInfo = null;
        m_ExchangeItem.gameObject.SetActive(false);
        m_CheckBox.radioButtonRoot = null;
        m_CheckBox.CheckedInstantly = false;

        m_GoItemInfo.SetActive(true);
        m_GoItemInfo.transform.localScale = Vector3.one;
        m_GoBtnExchange.SetActive(false);
        m_GoAlreadyGet.SetActive(false);
        m_GoCountInfo.SetActive(true);
        m_SpriteTag.gameObject.SetActive(false);
    }
    #endregion

    ///<summary>
    ///Raises the click exchange button event.
    /// goto exchange detail wnd to make exchange
    /// </summary>
    void OnClickExchangeBtn()
    {
        // With no guide, TryFinishGuide returns true and the exchange always goes ahead; with a
        // guide, its answer decides.
        if (TryFinishGuide(LanternMallGuideStep.Exchage, m_TransBtnExchange))
        {
            if (m_Control != null)
            {
                m_Control.RequestExchangeItem(m_ExchangeInfo);
            }
        }
    }

    /// <summary>
    /// Raises the item event.
    /// </summary>
    void OnClickItem()
    {
        if (m_Control != null && m_ExchangeInfo != null)
        {
            if (m_ExchangeInfo.m_ExchangeItem != null)
            {
                // Items in a locked zone cannot be previewed.
                if (m_bIsActive)
                {
                    m_Control.RequestPreviewEquip(m_ExchangeInfo.m_ExchangeItem.m_nItemID);
                }
            }
        }
    }

    /// <summary>
    /// Raises the check item event.
    /// when uncheck, display item info one top left
    ///                &&&
    /// only when check current item, display exchange button
    /// </summary>
    /// <param name="isCheck">Whether check this item.</param>
    void OnCheckItem(bool isCheck)
    {
        // Locked cells ignore checking. Checking shrinks the info block to 0.001 scale instead of
        // deactivating it and shows the exchange button, and an owned item's mark is hidden while
        // the cell is checked.
        if (m_bIsActive)
        {
            if (isCheck)
            {
                // The guide's result is ignored here; the check goes ahead either way.
                TryFinishGuide(LanternMallGuideStep.FirstItem, m_GuideDock);

                m_GoItemInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1);
            }
            else
            {
                m_GoItemInfo.transform.localScale = Vector3.one;
                
            }
            if (m_bAlreadyGet)
            {
                m_GoAlreadyGet.SetActive(!isCheck);
            }

            m_GoBtnExchange.SetActive(isCheck);
        }
    }

    void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }

    void RefrshItemTips(LanternShopItemInfo mallGood,bool showRightTips)
    {
        // The intro stays null when the goods or its item data is missing, and that null is still
        // handed to the tips.
        string itemIntro = null;
        if (mallGood != null && mallGood.m_ExchangeItem != null)
        {
            uint itemId = mallGood.m_ExchangeItem.m_nItemID;
            CItemInfo item = ItemDataMgr.GetByID(itemId);
            if (item != null)
            {
                itemIntro = item.m_strIntro;
            }
        }

       
        if(showRightTips)
        {
            m_TipsViewCtrl.SetRightTips(itemIntro);
        }
        else
        {
            m_TipsViewCtrl.SetLeftTips(itemIntro);
        }
    }

    bool TryFinishGuide(LanternMallGuideStep step,Transform trans)
    {
        // Forwards the step to the control's guide when there is one.
        if (m_Control != null && m_Control.CurLanternMallGuide != null)
        {
            return m_Control.CurLanternMallGuide.TryFinishGuide(step, trans);
        }
        return true;
    }
}
