/*
 * Drives a wardrobe picker panel. It builds a preview player at a reserved position, tries on a
 * default outfit, and lists the owned clothing in an overlapped grid that can be filtered by
 * category, by name or by attribute. InitPickGrid has to finish first: it fills m_AllItem from the
 * cloth capsule and storage columns, limited to the requested cloth slots, and the filter buttons
 * it shows decide what the ALL filter collects. Clicking a grid item puts it on or takes it off
 * the preview through MallFitting and then refreshes the grid. Save passes the current fitting to
 * the caller's callback, and HideGrid releases the reserved position and destroys the preview
 * player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class UIItemBagPickGrid_ItemCtrl: MonoBehaviour, IUISearchHandler, IUpdatePageHandler, IItemBagFilterHandler
{
    /// <summary>
    /// Filter buttons. Awake registers this controller with each one, InitFilterItem shows or hides
    /// them, and GetFilterItemList reads their IsShow flag to build the ALL list.
    /// </summary>
    [SerializeField]
    UI_ItemBagPickFilterItem[]    m_FilterItem;

    /// <summary>
    /// Receives every item list built here, with this controller passed along so each cell can call
    /// back into it.
    /// </summary>
    [SerializeField]
    OverlappedGrid                m_OverlappedGrid;

    [SerializeField]
    UILabel                       m_ItemPage;

    /// <summary>
    /// Repositioned after the filter buttons are shown or hidden, so the visible buttons close up.
    /// </summary>
    [SerializeField]
    UIGrid                        m_Grid;

    [SerializeField]
    UIPlayerShow                  m_PlayerShow;

    /// <summary>
    /// Creates the SearchUI prefab on the first search click only.
    /// </summary>
    [SerializeField]
    CreatePrefab                  m_UISearch;

    //场景里的玩家
    private PlayerBase            m_Player                  = null;

    private SearchUI              m_SearchUI                = null;    //搜索界面

    //本页面的独有排序方法
    ItemBagSort                   mSort                     = new ItemBagSort();

    //所有物品表
    private List<CItemBase>       m_AllItem;

    //穿装
    private MallFitting           m_Fitting                 = new MallFitting();

    /// <summary>
    /// Taken from the init parameter and invoked by OnClickSave with the slots and ids currently
    /// being fitted.
    /// </summary>
    private Callback<Dictionary<ItemCloth_Type, uint>> m_SaveCallBack;

    /// <summary>
    /// Position reserved by CreatePlayer. HideGrid must hand it back to ObjectPositionData.
    /// </summary>
    Vector3  m_RegistPos = Vector3.zero;
    
    public MallFitting Fitting
    {
        get
        {
            return m_Fitting;
        }
    }

    /// <summary>
    /// curPage is zero-based and is shown one-based after an empty first argument. For example,
    /// curPage 0 with totalPage 3 passes "1" and "3".
    /// </summary>
    public void OnUpdatePage(int curPage, int totalPage)
    {
        m_ItemPage.text = SystemTips.GetTipsContent("ItemBag_Page", new string[] { string.Empty, (curPage + 1).ToString(), totalPage.ToString() });
    }

    /// <summary>
    /// Rebuilds the grid from only the chosen filter. The second argument is not read by
    /// ResetFilter.
    /// </summary>
    public void OnClickFilter(ItemBagFilter filter)
    {
        ResetFilter(filter, false);
    }

    /// <summary>
    /// 物品按照名字搜索
    /// </summary>
    /// <param name="itemName"></param>
    public void OnSearchName(string itemName)
    {
        // A null or empty name gives an empty list, which clears the grid.
        m_OverlappedGrid.RefreshGrid<CItemBase>(GetSearchNameList(itemName), this);
    }

    /// <summary>
    /// 物品按照属性搜索
    /// </summary>
    /// <param name="filter"></param>
    /// <param name="nAttr"></param>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        // Search filters that have no mapping fall back to ALL inside GetItemBagFitler.
        ItemBagFilter itemFilter  = GetItemBagFitler(filter);
        m_OverlappedGrid.RefreshGrid<CItemBase>(GetSearchAttributeList(itemFilter, nAttr), this);
    }

    /// <summary>
    /// 完全的列表
    /// </summary>
    /// <returns></returns>
    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter>(){EItemSearchFilter.HAIR,EItemSearchFilter.JACKET,EItemSearchFilter.PANT,EItemSearchFilter.SHOES,EItemSearchFilter.BADGE,
            EItemSearchFilter.OTHER,EItemSearchFilter.HANDWING, EItemSearchFilter.WEDDINGRING, EItemSearchFilter.PROPS, EItemSearchFilter.TATTOO};
    }

    /// <summary>
    /// 按照属性搜索衣橱中的物品
    /// </summary>
    private List<CItemBase> GetSearchAttributeList(ItemBagFilter filterType, byte nAttr)
    {
        // First takes the items in the category, then lets ClothAttributeData narrow them down to
        // those with the attribute.
        List<CItemBase> itemLst       = GetFilterItemList(filterType);
        List<CItemBase> attributeList = ClothAttributeData.GetItemBagListByAttr(itemLst, nAttr);
        return attributeList;
    }

    /// <summary>
    /// 所有过滤出来的列表
    /// </summary>
    /// <param name="searchName"></param>
    private List<CItemBase> GetSearchNameList(string searchName)
    {
        List<CItemBase> resultItemList = new List<CItemBase>();
        if (!string.IsNullOrEmpty(searchName))
        {
            // Only searches the categories whose filter buttons are visible, because ALL is
            // assembled from those buttons.
            List<CItemBase> allList = GetFilterItemList(ItemBagFilter.ALL);
            CItemBase itemBase = null;
            for (int i = 0; i < allList.Count; i++)
            {
                itemBase = allList[i];
                if (itemBase != null && itemBase.ItemInfo != null)
                {
                    // string.Contains is ordinal and case-sensitive, so "coat" matches "Red coat"
                    // but not "Coat".
                    if (itemBase.ItemInfo.m_strName.Contains(searchName))
                    {
                        resultItemList.Add(itemBase);
                    }
                }
            }
        }

        return resultItemList;
    }

    /// <summary>
    /// Maps each search filter onto the bag filter of the same name. Any other value logs a message
    /// and searches everything.
    /// </summary>
    ItemBagFilter GetItemBagFitler(EItemSearchFilter filter)
    {
        ItemBagFilter itemFilter = ItemBagFilter.OTHER;
        switch (filter)
        {
            case EItemSearchFilter.HAIR:
                itemFilter = ItemBagFilter.HAIR;
                break;
            case EItemSearchFilter.JACKET:
                itemFilter = ItemBagFilter.JACKET;
                break;
            case EItemSearchFilter.PANT:
                itemFilter = ItemBagFilter.PANT;
                break;
            case EItemSearchFilter.SHOES:
                itemFilter = ItemBagFilter.SHOES;
                break;
            case EItemSearchFilter.PROPS:
                itemFilter = ItemBagFilter.PROPS;
                break;
            case EItemSearchFilter.BADGE:
                itemFilter = ItemBagFilter.BADGE;
                break;
            case EItemSearchFilter.HANDWING:
                itemFilter = ItemBagFilter.HANDWING;
                break;
            case EItemSearchFilter.WEDDINGRING:
                itemFilter = ItemBagFilter.WEDDINGRING;
                break;
            case EItemSearchFilter.TATTOO:
                itemFilter = ItemBagFilter.TATTOO;
                break;
            case EItemSearchFilter.OTHER:
                itemFilter = ItemBagFilter.OTHER;
                break;
            default:
                itemFilter = ItemBagFilter.ALL;
                //这里默认全部
                Debug.Log("On Choose Item Filter Error!");
                break;
        }
        return itemFilter;
    }

    /// <summary>
    /// Coroutine that sets up the panel. A null param does nothing at all. The steps must stay in
    /// this order: the preview player needs its physics before fitting begins, the filter buttons
    /// must be shown before the ALL list is built from them, and m_AllItem must exist before any
    /// list is derived from it.
    /// </summary>
    public IEnumerator InitPickGrid(ItemBagPickParam param)
    {
        if (param != null)
        {
            // Copies the requested slots. A null array leaves this list empty, so only the ALL
            // button shows and CheckFilter rejects every item.
            List<ItemCloth_Type> fileterList = new List<ItemCloth_Type>();
            if (param.m_ClothTypeArr != null)
            {
                fileterList.AddRange(param.m_ClothTypeArr);
            }
            m_SaveCallBack = param.m_SaveCallBack;
            //设置搜索
            if (m_SearchUI != null)
            {
                // Hides a search panel left open from an earlier use of the picker.
                m_SearchUI.gameObject.SetActive(false);
            }

            //创建玩家
            m_Player = CreatePlayer();

            //添加物理
            IEnumerator itor = CreatePlayerPhysics();
            // Drives the nested iterator by hand, waiting one frame per step. Any value the inner
            // iterator yields is discarded and replaced by a plain one-frame wait.
            while (itor.MoveNext())
            {
                yield return null;
            }

            //Init Filter
            InitFilterItem(ParseFileter(fileterList));
            //Init All Item
            m_AllItem = BuildAllItem(new Item_Column[] { Item_Column.ItemBagColumn_ClothCapsule, Item_Column.ItemBagColumn_Storage }, fileterList);

            //开始换装
            m_Fitting.BeginFitting(m_Player);
            Dictionary<ItemCloth_Type, uint> clothDic = param.m_DefaultShow;
            CItemInfo itemInfo = null;
            if (clothDic != null)
            {
                foreach (var type in clothDic.Keys)
                {
                    // Default outfit entries for slots outside the requested list are skipped, and
                    // so are ids that ItemDataMgr does not know. Each remaining piece is fully
                    // tried on before the next one starts.
                    if (fileterList.Contains(type))
                    {
                        itemInfo = ItemDataMgr.GetByID(clothDic[type]);
                        if (itemInfo != null)
                        {
                            itor = m_Fitting.TryOnCloth(itemInfo);
                            while(itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }

            // Fills the grid with every visible category once the default outfit is on.
            ResetFilter(ItemBagFilter.ALL, true);
        }
    }

    /// <summary>
    /// Concatenates the given columns in order, then keeps the non-null, valid clothing items whose
    /// slot is in fileterList. If the main player has no item data, the result is an empty list.
    /// </summary>
    List<CItemBase> BuildAllItem(Item_Column[] columns, List<ItemCloth_Type> fileterList)
    {
        List<CItemBase> result = new List<CItemBase>();

        PlayerItem playerItem     = CommonLogicData.MainPlayer.RoleItem;

        if (playerItem != null)
        {
            List<CItemBase> rawList = new List<CItemBase>();
            for (int column_Index = 0; column_Index < columns.Length; column_Index++)
            {
                rawList.AddRange(playerItem.GetItemList(columns[column_Index]));
            }

            int rawSize = rawList.Count;
            CItemBase ciTemBase = null;
            for (int i = 0; i < rawSize; i++)
            {
                ciTemBase = rawList[i];
                if (ciTemBase != null && ciTemBase.IsValid() && CheckFilter(fileterList, ciTemBase))
                {
                    result.Add(ciTemBase);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Items that are not clothing are always rejected. For clothing, the item's slot is cast to
    /// ItemCloth_Type and looked up in the list.
    /// </summary>
    bool CheckFilter(List<ItemCloth_Type> typeList, CItemBase itemBase)
    {
        if (itemBase != null)
        {
            CItemInfo itemInfo = itemBase.m_ItemInfo;
            if (itemInfo != null)
            {
                if (itemInfo.IsCloth())
                {
                    return typeList.Contains((ItemCloth_Type)itemInfo.GetClothPos());
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null for a null list. Otherwise ALL comes first, followed by each distinct category.
    /// For example, [Hair, Body, Suit, Wing] gives [ALL, HAIR, JACKET, HANDWING], because Body and
    /// Suit both map to JACKET.
    /// </summary>
    List<ItemBagFilter> ParseFileter(List<ItemCloth_Type> fileterList)
    {
        List<ItemBagFilter> result  = null;
        if (fileterList != null)
        {
            result = new List<ItemBagFilter>();
            result.Add(ItemBagFilter.ALL);
            ItemBagFilter theFilter = ItemBagFilter.Max;
            for(int i = 0; i < fileterList.Count; i++)
            {
                theFilter = GetFilterByClothType(fileterList[i]);
                if (!result.Contains(theFilter))
                {
                    result.Add(theFilter);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Groups cloth slots into filter categories, and any slot not listed gives Max. No slot here
    /// maps to PROPS, BADGE or WEDDINGRING, so buttons for those filters stay hidden in this
    /// picker.
    /// </summary>
    ItemBagFilter GetFilterByClothType(ItemCloth_Type itemCloth_Type)
    {
        switch (itemCloth_Type)
        {
            case ItemCloth_Type.ItemCloth_Type_Hair:
                {
                    return ItemBagFilter.HAIR;
                }
            case ItemCloth_Type.ItemCloth_Type_Body:
            case ItemCloth_Type.ItemCloth_Type_Suit:
                {
                    return ItemBagFilter.JACKET;
                }
            case ItemCloth_Type.ItemCloth_Type_Leg:
                {
                    return ItemBagFilter.PANT;
                }
            case ItemCloth_Type.ItemCloth_Type_Feet:
                {
                    return ItemBagFilter.SHOES;
                }
            case ItemCloth_Type.ItemCloth_Type_Wing:
            case ItemCloth_Type.ItemCloth_Type_LeftHand:
            case ItemCloth_Type.ItemCloth_Type_RightHand:
                {
                    return ItemBagFilter.HANDWING;
                }           
            case ItemCloth_Type.ItemCloth_Type_Face:
            case ItemCloth_Type.ItemCloth_Type_Gloves:
            case ItemCloth_Type.ItemCloth_Type_Cap:
            case ItemCloth_Type.ItemCloth_Type_Facial_Content:
            case ItemCloth_Type.ItemCloth_Type_Shoulders:
            case ItemCloth_Type.ItemCloth_Type_Wrist:
            case ItemCloth_Type.ItemCloth_Type_Hip:
            case ItemCloth_Type.ItemCloth_Type_Socks:
            case ItemCloth_Type.ItemCloth_Type_Skin:
                {
                    return ItemBagFilter.OTHER;
                }
            case ItemCloth_Type.ItemCloth_Type_TattooArm:
            case ItemCloth_Type.ItemCloth_Type_TattooLeg:
            case ItemCloth_Type.ItemCloth_Type_TattooBody:
                {
                    return ItemBagFilter.TATTOO;
                }
            default:
                return ItemBagFilter.Max;
        }
    }

    /// <summary>
    /// Releases the reserved position before destroying the player. Because m_Player is then
    /// cleared, a second call does nothing.
    /// </summary>
    public void HideGrid()
    {
        if (m_Player != null)
        {
            ObjectPositionData.UnRegistModelPosition(m_RegistPos);
            m_Player.DestroyPlayerImmediate();
        }
        m_Player = null;
    }

    /// <summary>
    /// Toggles the item: if its slot and type are already on the preview it is taken off, otherwise
    /// it is put on. The coroutine runs on MainCoroutine's behaviour, not on this one.
    /// </summary>
    public void OnClickItem(CItemInfo itemInfo)
    {
        if (InDress(itemInfo))
        {
            MainCoroutine.mainCoroutine.StartCoroutine(UnDressCloth(itemInfo));

        }
        else
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DressCloth(itemInfo));
        }
    }

    protected void Awake ()
    {
	    if (m_FilterItem != null)
	    {
	        for (int i = 0; i < m_FilterItem.Length; i++)
	        {
	            m_FilterItem[i].InitHandler(this);
	        }
	    }
	}

    /// <summary>
    /// Updates the state of the existing cells instead of rebuilding the list, so the selection
    /// marks follow the fitting.
    /// </summary>
    private void RefreshGrid()
    {
        m_OverlappedGrid.RefreshState();
    }

    /// <summary>
    /// The search panel is created once and reused afterwards. This controller is set as its
    /// handler every time it opens.
    /// </summary>
    private void OnClickSearch()
    {
         if (m_SearchUI == null)
         {
             m_SearchUI = m_UISearch.CreateItemPrefab<SearchUI>();
         }

         if (m_SearchUI != null)
         {
             m_SearchUI.gameObject.SetActive(true);
             m_SearchUI.SetHandler(this);
         }
    }

    /// <summary>
    /// The ALL button is always shown. Every other button is shown only if its filter is in
    /// fileterList.
    /// </summary>
    void InitFilterItem(List<ItemBagFilter> fileterList)
    {
        bool isShow   = false;
        UI_ItemBagPickFilterItem pickItem = null;
        for (int i = 0; i < m_FilterItem.Length; i++)
        {
            pickItem = m_FilterItem[i];
            if (pickItem != null)
            {
                if (pickItem.Filter == ItemBagFilter.ALL)
                {
                    isShow = true;
                }
                else
                {
                    isShow = fileterList.Contains(pickItem.Filter);
                }
            }
            m_FilterItem[i].Show(isShow);
        }
        m_Grid.Reposition();
    }

    /// <summary>
    /// Once the physics iterator finishes, moves the player onto the secondary UI layer and hands
    /// it to m_PlayerShow with the UIPlayer camera level.
    /// </summary>
    IEnumerator CreatePlayerPhysics()
    {
        IEnumerator itor = m_Player.CreatePhysics(false, PhysicsType.FromRef);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_Player.ChangeCurrentLayer(GameLayer.Player_UI_Secnod, GameLayer.NONE);
        m_PlayerShow.CreateUIPlayer(m_Player, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI_Secnod);
        m_Player.CurrentStyle = PlayerStyleType.World;
    }

    /// <summary>
    /// Builds an unnamed preview player with the main player's gender and places it at a freshly
    /// reserved position, which is stored for HideGrid.
    /// </summary>
    PlayerBase CreatePlayer()
    {
        BriefAttr tmpAttr = new BriefAttr();
        tmpAttr.m_strRoleName = string.Empty;
        tmpAttr.m_bIsBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        PlayerBase p = PlayerManager.CreateLogic(tmpAttr, true, null, null, false);
        //把玩家放到一个专属的地方
        m_RegistPos = ObjectPositionData.RegistModelPosition();
        p.transform.position = m_RegistPos;
        return p;
    }

    /// <summary>
    /// Counts as dressed only when the fitting holds this exact type id in the item's slot.
    /// </summary>
    bool InDress(CItemInfo itemInfo)
    {
        if (m_Fitting.CurrentPlayerHasCurrentEquip((ItemCloth_Type)(itemInfo.GetClothPos()), itemInfo.m_nType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Non-clothing items are ignored. The grid is refreshed only after the try-on finishes, so the
    /// selection marks match the result.
    /// </summary>
    IEnumerator DressCloth(CItemInfo itemInfo)
    {
        if (itemInfo != null && itemInfo.IsCloth() && itemInfo != null)
        {
            IEnumerator itor = m_Fitting.TryOnCloth(itemInfo);
            while(itor.MoveNext())
            {
                yield return null;
            }
            RefreshGrid();
        }
    }

    /// <summary>
    /// Refreshes the grid once the item is off, so its selection mark clears.
    /// </summary>
    IEnumerator UnDressCloth(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            IEnumerator itor = m_Fitting.TryOffCloth(itemInfo);
            while(itor.MoveNext())
            {
                yield return null;
            }
            RefreshGrid();
        }
    }

    /// <summary>
    /// On a Package_Type.New build, an item not flagged as new triggers a yes/no box that offers
    /// the package download, quoting its size.
    /// </summary>
    void CheckEquipDown(CEquipItem item)
    {
        if (CommonValue.s_PackageType == Package_Type.New && !item.ItemInfo.m_bIsNew)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk, null);
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Replaces the grid contents with the list for filterType. bViolent is not read.
    /// </summary>
    private void ResetFilter(ItemBagFilter filterType, bool bViolent)
    {
        List<CItemBase> tmpList = GetFilterItemList(filterType);
        m_OverlappedGrid.RefreshGrid<CItemBase>(tmpList, this);
    }

    /// <summary>
    /// For ALL, joins the lists of each visible, non-ALL button in button order, so each category
    /// is sorted on its own and not across the whole result.
    /// </summary>
    List<CItemBase> GetFilterItemList(ItemBagFilter filterType)
    {
        List<CItemBase> result = new List<CItemBase>();

        if (filterType == ItemBagFilter.ALL)
        {
            ////需要根据按钮过滤数据
            UI_ItemBagPickFilterItem pickItem = null;
            for (int i = 0; i < m_FilterItem.Length; i++)
            {
                pickItem = m_FilterItem[i];
                if (pickItem.Filter != ItemBagFilter.ALL && pickItem.IsShow)
                {
                    result.AddRange(GetItemList(pickItem.Filter));
                }
            }
        }
        else
        {
            result.AddRange(GetItemList(filterType));
        }

        return result;
    }

    /// <summary>
    /// Picks from m_AllItem the valid items that pass CItemBagFilter for this category, then sorts
    /// them with this page's ItemBagSort.
    /// </summary>
    List<CItemBase> GetItemList(ItemBagFilter filterType)
    {
        List<CItemBase> result = new List<CItemBase>();
        CItemBagFilter bagFilter = new CItemBagFilter();

        List<CItemBase> rawList = m_AllItem;
        int rawSize = rawList.Count;
        int rawIndex = 0;
        CItemBase ciTempBase = null;
        for (; rawIndex < rawSize; rawIndex++)
        {
            ciTempBase = rawList[rawIndex];
            if (ciTempBase != null && ciTempBase.IsValid())
            {
                if (bagFilter.CheckFilter(filterType, ciTempBase))
                {
                    result.Add(ciTempBase);
                }
            }
        }

        //排序 : 默认全部是时间排序.
        mSort.Sort(result);
        return result;
    }

    /// <summary>
    /// Does nothing until InitPickGrid has stored a callback.
    /// </summary>
    void OnClickSave()
    {
        if (m_Fitting != null && m_SaveCallBack != null)
        {
            m_SaveCallBack(m_Fitting.CurrentFittingCloths);
        }
    }
}
