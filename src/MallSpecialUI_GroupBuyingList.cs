/*
 * Shows the group-buy page of the special mall as pages of item rows. A
 * MallSpecialUI_GroupBuyingUnit is one page cell in an overlapped grid. When it is selected or
 * refreshed, it shows the loading state and hands itself to the MallSpecialUI_GroupBuying control
 * through RequestSearch. InitGroupBuyings then fills up to its page size of
 * MallSpecialUI_GroupBuyingItem rows from a cache, and each row sends its buy clicks back to that
 * control. MallSpecialUI_GroupBuyingList owns the grid, the loading spinner and blocker, and a
 * 30-second auto-refresh that is armed only while MallSpecialData.m_GroupBuyingState is ShowTime.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;

/**
 * 限时抢购列表子项
 */
public class MallSpecialUI_GroupBuyingItem : DragpanelItem
{
    /// <summary>
    /// X scales for both pay backgrounds: OLD_SIZEX is used when the surplus row and buy-all button
    /// are shown (expandable items), and TARGET_SIZEX when they are hidden.
    /// </summary>
    private const float OLD_SIZEX = 130f;
    private const float TARGET_SIZEX = 216f;
    /// <summary>
    /// Vertical gap by which the sale pay group is placed below the original pay group in
    /// SetSpritePos(Vector3).
    /// </summary>
    private const float DIFFERENCE_IN_HEIGHT = 42;

    [SerializeField] private GlobUI_GoodsItem m_Item;
    [SerializeField] private UISprite m_OrgPayType;
    [SerializeField] private UISprite m_SalePayType;
    [SerializeField] private UILabel m_OrgPrice;
    [SerializeField] private UILabel m_SalePrice;
    [SerializeField] private UILabel m_CustomCount;
    [SerializeField] private UIImageButton m_BtnBuy;
    [SerializeField] private UILabel m_BtnWord;
    [SerializeField] private UIImageButton m_BtnMaxBuy;
    [SerializeField] private UILabel m_LSurplusNum;
    [SerializeField] private UISprite m_SpOrgPayBg;
    [SerializeField] private UISprite m_SpSalePayBg;
    [SerializeField] private GameObject m_GSurplusBg;
    [SerializeField] private GameObject m_GOrgPay;
    [SerializeField] private GameObject m_GSalePay;

    /// <summary>
    /// Set only by UpdateItem with non-null info and cleared by ClearItem; the buy click handlers
    /// do nothing while either is null.
    /// </summary>
    private GroupBuyingItem m_ItemInfo;
    private MallSpecialUI_GroupBuying m_Control;

    /// <summary>
    /// Pay group positions: cachePosition goes with the narrow layout of expandable items, and
    /// targetPosition with the wide layout.
    /// </summary>
    private Vector3 cachePosition = new Vector3(37, 52, 0);
    private Vector3 targetPosition = new Vector3(94, 52, 0);

    /// <summary>
    /// Clears the row when it is hidden, so a reused row does not keep the previous item's text or
    /// buy target.
    /// </summary>
    public override void OnHideItem()
    {
        ClearItem();
    }

    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// A null itemInfo changes nothing, so the row keeps whatever it showed and referenced before.
    /// </summary>
    public void UpdateItem(GroupBuyingItem itemInfo, MallSpecialUI_GroupBuying control)
    {
        if (itemInfo != null)
        {
            m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);
            m_OrgPrice.text = itemInfo.m_OrgPrice.ToString();
            m_SalePrice.text = itemInfo.m_SalePrice.ToString();
            m_CustomCount.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingCustomCount", new string[] { string.Empty, itemInfo.m_CustomCount.ToString() });

            // Only the pay types Money, MoneyBind and Vip map to a sprite; any other value keeps
            // whatever sprite the row showed before.
            if (itemInfo.m_OrgPayType == (int)ItemPriceType.Money)
            {
                m_OrgPayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_OrgPayType == (int)ItemPriceType.MoneyBind)
            {
                m_OrgPayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_OrgPayType == (int)ItemPriceType.Vip)
            {
                m_OrgPayType.spriteName = "shangcheng_quan";
            }
            if (itemInfo.m_SalePayType == (int)ItemPriceType.Money)
            {
                m_SalePayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_SalePayType == (int)ItemPriceType.MoneyBind)
            {
                m_SalePayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_SalePayType == (int)ItemPriceType.Vip)
            {
                m_SalePayType.spriteName = "shangcheng_quan";
            }
            // Runs after the price texts are set, because the sprite position is computed from the
            // printed width of that text.
            SetSpritePos(m_OrgPayType, m_OrgPrice);
            SetSpritePos(m_SalePayType, m_SalePrice);
            // Already bought: both buttons are disabled and the label reads as bought.
            if (itemInfo.m_AlreadyBuy)
            {
                m_BtnBuy.isEnabled = false;
                m_BtnMaxBuy.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
            }
            else
            {
                // The buy button is enabled only in the group-buy state ShowTime; the buy-all
                // button keeps its current state here.
                m_BtnBuy.isEnabled = MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.ShowTime ? true : false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
            }

            // This check runs after the bought/state check and can override it: for an expandable
            // item, the button states depend only on m_SurplusCount. For example, 3 left
            // re-enables both buttons even if m_AlreadyBuy is set, and 0 left disables them.
            CItemInfo itemInfoTemp = ItemDataMgr.GetByID(itemInfo.m_Item.m_nItemID);

            if (itemInfoTemp.IsExpandable())
            {
                if (itemInfo.m_SurplusCount != 0)
                {
                    m_BtnBuy.isEnabled = true;
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
                    m_BtnMaxBuy.isEnabled = true;
                }
                else
                {
                    m_BtnBuy.isEnabled = false;
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
                    m_BtnMaxBuy.isEnabled = false;
                }

                // Expandable layout: buy-all button and surplus row shown, narrow backgrounds, pay
                // groups at cachePosition.
                SetObjectState(true);
                SetObjectScale(OLD_SIZEX);
                SetSpritePos(cachePosition);
            }
            else
            {
                // Non-expandable layout: those parts are hidden, the backgrounds widen to 216 and
                // the pay groups move to targetPosition.
                SetObjectState(false);
                SetObjectScale(TARGET_SIZEX);
                SetSpritePos(targetPosition);
            }

            // The surplus text is set even when its label is hidden.
            m_LSurplusNum.text = SystemTips.GetTipsContent("MallSpecila_GroupBuy_Txt", new string[] { string.Empty, itemInfo.m_SurplusCount.ToString() });

            m_ItemInfo = itemInfo;
            m_Control = control;
        }
    }

    /// <summary>
    /// Resets texts and re-enables both buttons. Sprites, layout, the surplus text and the item
    /// icon are left as they are until the next UpdateItem.
    /// </summary>
    public void ClearItem()
    {
        m_OrgPrice.text = string.Empty;
        m_SalePrice.text = string.Empty;
        m_CustomCount.text = string.Empty;
        m_BtnWord.text = string.Empty;
        m_BtnBuy.isEnabled = true;
        m_BtnMaxBuy.isEnabled = true;

        m_ItemInfo = null;
        m_Control = null;
    }

    /// <summary>
    /// Buys a single unit of this row's item through the control.
    /// </summary>
    private void OnClickBuyBtn()
    {
        if (m_Control != null && m_ItemInfo != null)
        {
            m_Control.RequestBuyItem(m_ItemInfo, 1u);
        }
    }

    /// <summary>
    /// Buys the whole remaining amount in one request, using m_SurplusCount as the count.
    /// </summary>
    private void OnClickBuyMaxBtn()
    {
        if (m_Control != null && m_ItemInfo != null)
        {
            m_Control.RequestBuyItem(m_ItemInfo, m_ItemInfo.m_SurplusCount);
        }
    }

    /// <summary>
    /// Places the currency sprite just to the right of the price label's printed text: x = label x
    /// + 1 + printed width × label x scale / 2. For example, label at x 10 with width 40 and scale
    /// 0.5 gives 10 + 1 + 10 = 21. Y and z are kept.
    /// </summary>
    private void SetSpritePos(UISprite sp, UILabel lab)
    {
        Vector3 spPos = sp.cachedTransform.localPosition;
        float labWidth = GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;
        spPos.x = lab.cachedTransform.localPosition.x + 1f + labWidth * lab.cachedTransform.localScale.x / 2f;
        sp.cachedTransform.localPosition = spPos;
    }

    /// <summary>
    /// Moves both pay groups together; with cachePosition (37, 52, 0), the sale group lands at (37,
    /// 10, 0).
    /// </summary>
    private void SetSpritePos(Vector3 pos)
    {
        m_GOrgPay.transform.localPosition = pos;
        m_GSalePay.transform.localPosition = pos + new Vector3(0f, -DIFFERENCE_IN_HEIGHT, 0f);
    }

    // Set the visible object(s) state.
    private void SetObjectState(bool state)
    {
        m_BtnMaxBuy.gameObject.SetActive(state);
        m_GSurplusBg.SetActive(state);
        m_LSurplusNum.gameObject.SetActive(state);
    }

    // Shift the bg's size element.
    private void SetObjectScale(float size_x)
    {
        // Only the x scale changes; y and z are copied from each background's current scale.
        m_SpOrgPayBg.cachedTransform.localScale = new Vector3(size_x, m_SpOrgPayBg.cachedTransform.localScale.y, m_SpOrgPayBg.cachedTransform.localScale.z);
        m_SpSalePayBg.cachedTransform.localScale = new Vector3(size_x, m_SpSalePayBg.cachedTransform.localScale.y, m_SpSalePayBg.cachedTransform.localScale.z);
    }
}

/**
 * 限时特惠列表
 */
public class MallSpecialUI_GroupBuyingList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_GroupBuyingGrid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    /// <summary>
    /// m_HasInit picks between InitGrid on the first ReinitList and ReInitGrid afterwards; it can
    /// also be set from outside.
    /// </summary>
    private bool m_HasInit;
    private bool m_Loading;

    /// <summary>
    /// Seconds until the next automatic refresh; any value at or below 0 means none is pending. It
    /// starts at 30, so a refresh fires 30 seconds after enabling even before Loading is ever set.
    /// </summary>
    private float m_RefreshTime = 30f;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    /// <summary>
    /// Write-only. Setting false during ShowTime arms a 30-second refresh; setting true, or any
    /// state other than ShowTime, cancels it. The spinner and the input-blocking collider follow
    /// the loading flag.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_Loading = value;
            if (!m_Loading && MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.ShowTime)
            {
                m_RefreshTime = 30f;
            }
            else
            {
                m_RefreshTime = 0f;
            }
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    /// <summary>
    /// Counts down once per arming. After RefreshCurrent fires, the timer stays at or below 0 until
    /// Loading is set again.
    /// </summary>
    void Update()
    {
        if (m_RefreshTime > 0f)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0f)
            {
                RefreshCurrent();
            }
        }
    }

    /// <summary>
    /// nPage is used only on the first call; later calls rebuild the existing grid with ReInitGrid.
    /// </summary>
    public void ReinitList(int nPage)
    {
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_GroupBuyingGrid.InitGrid(nPage);
        }
        else
        {
            m_GroupBuyingGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GroupBuyingGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GroupBuyingGrid.RefreshCell();
    }
}

/// <summary>
/// One page cell of the overlapped grid, holding up to m_GroupBuyingItemCount rows; mCellIndex is
/// its page index.
/// </summary>
public class MallSpecialUI_GroupBuyingUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GroupBuyingItemPrefab;
    /// <summary>
    /// Rows per page and divisor of the page count; Awake raises values below 1 to 1.
    /// </summary>
    [SerializeField]
    private int m_GroupBuyingItemCount = 4;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of rows shown on this page; reset on refresh and hide.
    /// </summary>
    private int m_ShowCount;

    private MallSpecialUI_GroupBuying m_Control;
    private MallSpecialUI_GroupBuyingList m_GroupBuyingList;

    private DragpanelItemCache<MallSpecialUI_GroupBuyingItem> m_ItemCache;

    /// <summary>
    /// Page index sent with the search request; it is the cell index, 0 until a show or init sets
    /// it.
    /// </summary>
    public int GroupBuyingPage
    {
        get { return mCellIndex; }
    }

    public int GroupBuyingItemCount
    {
        get { return m_GroupBuyingItemCount; }
    }

    /// <summary>
    /// The index starts at 0 whatever nCellIndex is. Either parent lookup may find nothing, and
    /// every later use is null-checked.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<MallSpecialUI_GroupBuying>(gameObject);
        m_GroupBuyingList = NGUITools.FindInParents<MallSpecialUI_GroupBuyingList>(gameObject);
    }

    /// <summary>
    /// Acts only when the selected index matches this cell's page: it shows loading and asks the
    /// control for the page data. A mismatch is only logged.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_GroupBuyingList != null)
            {
                m_GroupBuyingList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    /// <summary>
    /// Same as select, but the shown count is cleared first, even when the index does not match.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_GroupBuyingList != null)
            {
                m_GroupBuyingList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }

    }

    /// <summary>
    /// Records the shown page and ends the loading state.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_GroupBuyingList != null)
        {
            m_GroupBuyingList.Loading = false;
        }
    }

    /// <summary>
    /// Resets the page and count, drops this cell as the control's pending requester, and releases
    /// every row.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;

        if (m_Control != null)
        {
            m_Control.DestorySearch(this);
        }
        HideAllGBItem();
    }

    /// <summary>
    /// The row cache is created on first use. All rows are released before the new ones are
    /// occupied, so rows never pile up across calls. The count is the smaller of page size and list
    /// length; for example, page size 4 with 6 entries shows 4 rows. A null row from the cache is
    /// skipped.
    /// </summary>
    public void InitGroupBuyings(int nCurPage, int nTotalCount, List<GroupBuyingItem> gbList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_GroupBuyingItem>(
                m_GroupBuyingItemPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllGBItem();
        m_ShowCount = m_GroupBuyingItemCount > gbList.Count ? gbList.Count : m_GroupBuyingItemCount;
        for (int i = 0; i < m_ShowCount; ++i)
        {
            MallSpecialUI_GroupBuyingItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.UpdateItem(gbList[i], m_Control);
            }
        }

        // mCellIndex keeps the requested page even when only the value passed to SyncCell is
        // clamped. For example, 9 items at 4 per page gives 3 pages, so page 5 syncs as 2 while
        // mCellIndex stays 5.
        mCellIndex = nCurPage;
        // Rounded-up page count. For example, 9 items at 4 per page gives 3 pages. With 0 items
        // the page count is 0, and the current page is clamped to 0.
        int pageCount = nTotalCount % m_GroupBuyingItemCount == 0 ?
            nTotalCount / m_GroupBuyingItemCount : nTotalCount / m_GroupBuyingItemCount + 1;
        if (nCurPage >= pageCount)
        {
            nCurPage = Mathf.Max(pageCount - 1, 0);
        }
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, pageCount);
        }

        if (m_GroupBuyingList != null)
        {
            m_GroupBuyingList.Loading = false;
        }
    }

    /// <summary>
    /// Keeps the page size at least 1, since it divides nTotalCount in InitGroupBuyings.
    /// </summary>
    private void Awake()
    {
        if (m_GroupBuyingItemCount < 1)
        {
            m_GroupBuyingItemCount = 1;
        }
    }

    /// <summary>
    /// Disabling the cell runs the same cleanup as hiding it.
    /// </summary>
    private void OnDisable()
    {
        OnCellHide();
    }

    /// <summary>
    /// On destroy, the cell only unregisters from the control; rows are not released here.
    /// </summary>
    private void OnDestroy()
    {
        if (m_Control != null)
        {
            m_Control.DestorySearch(this);
        }
    }

    /// <summary>
    /// Does nothing when no MallSpecialUI_GroupBuying parent was found.
    /// </summary>
    private void RequestInit()
    {
        if (m_Control != null)
        {
            m_Control.RequestSearch(this);
        }
    }

    /// <summary>
    /// Releases the rows through the cache; nothing is done before the cache exists.
    /// </summary>
    private void HideAllGBItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
