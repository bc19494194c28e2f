/*
 * Shows mall goods in a paged, overlapped grid and rebuilds it whenever a new goods selection is
 * made. Each query method, by category, type array, name or attribute, fetches a list from
 * MallGoodsData once it reports goods loaded. It copies that list into a base list and a view
 * list, then clears the mall control's data and builds or re-initialises the grid. Sorting later
 * works from the base list into the view list, so every sort starts from the query's own order.
 * UpdatePageLabel, RefreshList and ResetGrid are small public helpers for the page label, the
 * grid's cells and its press state.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MallGoodsGrid : MonoBehaviour 
{
    [SerializeField]
    private UIMallControl m_UIMallCtrl;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private UILabel m_PageLabel;//页码控件

    /// <summary>
    /// Goods currently shown. Sorting replaces its contents, and TotalGoodsCount and GoodsList
    /// return this same list object.
    /// </summary>
    private List<MallGood> m_viewGoodsList = new List<MallGood>();

    //for sort fitler
    private List<MallGood> m_baseGoodsList = new List<MallGood>();

    /// <summary>
    /// Set by the first Refresh_ByGoodsList, so the grid is built with InitList once and
    /// re-initialised on every later refresh.
    /// </summary>
    private bool mHasInited = false;

    /// <summary>
    /// Write-only switch that shows or hides the loading animation and the collider block together.
    /// A missing reference only logs a warning, and the other object is still set.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }

    public UIMallControl MallControl
    {
        get { return m_UIMallCtrl; }
    }

    public int TotalGoodsCount
    {
        get { return m_viewGoodsList.Count; }
    }

    public List<MallGood> GoodsList
    {
        get { return m_viewGoodsList; }
    }

    /// <summary>
    /// Both loading objects start hidden.
    /// </summary>
    private void Awake()
    {
        m_LoadingAni.gameObject.SetActive(false);
        m_LoadingBlock.gameObject.SetActive(false);
    }

    public void RefreshGoodsByCategory(GoodsCategory category, GoodsCoinCategory coinType)
    {
        RefreshGoods_ByTypeArray(category.GoodsTypes, coinType);
    }

    public void RefreshGoodsByType(GoodsType type, GoodsCoinCategory coinType)
    {
        RefreshGoods_ByTypeArray(new GoodsType[] { type }, coinType);
    }

    /// <summary>
    /// Does nothing while MallGoodsData reports goods not loaded, so the previous lists and grid
    /// stay as they were. The same query result goes to both lists, and each setter copies the
    /// elements, so sorting the view later never reorders the base list.
    /// </summary>
    public void RefreshGoods_ByTypeArray(GoodsType[] types, GoodsCoinCategory coinType)
    {
        if (MallGoodsData.IsGoodsLoaded)
        {
            List<MallGood> goodsList = MallGoodsData.GetGoodsListByTypeArray(types, coinType);

            SetBaseGoodsList(goodsList);

            SetViewGoodsList(goodsList);

            Refresh_ByGoodsList(goodsList);
        }
    }

    /// <summary>
    /// Same flow as RefreshGoods_ByTypeArray but searches by name. An empty result still rebuilds
    /// the grid, now empty, and then shows an OK tip box with the search-empty text.
    /// </summary>
    public void RefreshGoods_ByGoodsName(string strName)
    {
        if (MallGoodsData.IsGoodsLoaded)
        {
            List<MallGood> goodsList = MallGoodsData.GetGoodsListByGoodsName(strName);

            SetBaseGoodsList(goodsList);

            SetViewGoodsList(goodsList);

            Refresh_ByGoodsList(goodsList);

            if (goodsList.Count == 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
            }
        }
    }

    /// <summary>
    /// Same flow as the name search, querying by goods type and attribute byte, with the same tip
    /// box when nothing matches.
    /// </summary>
    public void RefreshGoods_ByAttribute(GoodsType type, byte nAttr)
    {
        if (MallGoodsData.IsGoodsLoaded)
        {
            List<MallGood> goodsList = MallGoodsData.GetGoodsListByAttribute(type, nAttr);

            SetBaseGoodsList(goodsList);

            SetViewGoodsList(goodsList);

            Refresh_ByGoodsList(goodsList);

            if (goodsList.Count == 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
            }
        }
    }

    /// <summary>
    /// The first call builds the grid through InitList(2); every later call re-initialises it
    /// instead. Both paths clear the mall control's data first.
    /// </summary>
    public void Refresh_ByGoodsList(List<MallGood> goodsList)
    {
        if (!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    void SetBaseGoodsList(List<MallGood> goodsList)
    {
        m_baseGoodsList.Clear();
        m_baseGoodsList.AddRange(goodsList);
    }

    void SetViewGoodsList(List<MallGood> goodsList)
    {
        m_viewGoodsList.Clear();
        m_viewGoodsList.AddRange(goodsList);
    }

    /// <summary>
    /// Always sorts a fresh copy of m_baseGoodsList, so switching sort modes never stacks on an
    /// earlier sort. It then pushes the result to the view list and rebuilds the grid.
    /// </summary>
    public void RefreshGoods_BySortState()
    {
        List<MallGood> AfterSortGoodsList = new List<MallGood>(m_baseGoodsList);

        switch (SortStateFitler.SortState)
        {
            case SortType.SortType_Price_Down:
                AfterSortGoodsList.Sort(CompareGoodsPriceDown);
                break;

            case SortType.SortType_Price_UP:
                AfterSortGoodsList.Sort(CompareGoodsPriceUP);
                break;

            case SortType.SortType_Fashion_Down:
                AfterSortGoodsList.Sort(CompareGoodsFashionDown);
                break;

            case SortType.SortType_Fashion_UP:
                AfterSortGoodsList.Sort(CompareGoodsFashionUP);
                break;

            // add for filter
            case SortType.SortType_Begin:
                // Leaves the copy in the query's order.
                break;

            // An unknown state logs an error but still shows the unsorted copy.
            default:
                Debug.LogError("MallGoodsGrid RefreshGoods_BySortState, Error SortState: " + SortStateFitler.SortState);
                break;
        }

        SetViewGoodsList(AfterSortGoodsList);

        Refresh_ByGoodsList(AfterSortGoodsList);
    }

    /// <summary>
    /// Goods with handbook info sort before goods without it. Among goods without info, or with
    /// equal fashion values, the higher type id comes first. Otherwise the higher fashion value
    /// comes first: fashion 50 against 30 gives -(50.CompareTo(30)) = -1, so the 50 leads.
    /// </summary>
    static int CompareGoodsFashionDown(MallGood x, MallGood y)
    {
        PrideLor.Client.Data.Handbook.CHandbookInfo xInfo = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_nType);
        PrideLor.Client.Data.Handbook.CHandbookInfo yInfo = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_nType);
        if (xInfo == null || yInfo == null)
        {
            if (xInfo != null)
            {
                return -1;
            }
            else if (yInfo != null)
            {
                return 1;
            }
            return -x.m_nType.CompareTo(y.m_nType);
        }
        if (xInfo.m_nFashionValue == yInfo.m_nFashionValue)
        {
            return -x.m_nType.CompareTo(y.m_nType);
        }
        return -xInfo.m_nFashionValue.CompareTo(yInfo.m_nFashionValue);
    }

    /// <summary>
    /// Mirror of CompareGoodsFashionDown. Goods without handbook info come first, in ascending type
    /// id; goods with info follow in ascending fashion value, with ties in ascending type id.
    /// </summary>
    static int CompareGoodsFashionUP(MallGood x, MallGood y)
    {
        PrideLor.Client.Data.Handbook.CHandbookInfo xInfo = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_nType);
        PrideLor.Client.Data.Handbook.CHandbookInfo yInfo = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_nType);
        if (xInfo == null || yInfo == null)
        {
            if (xInfo != null)
            {
                return 1;
            }
            else if (yInfo != null)
            {
                return -1;
            }
            return x.m_nType.CompareTo(y.m_nType);
        }
        if (xInfo.m_nFashionValue == yInfo.m_nFashionValue)
        {
            return x.m_nType.CompareTo(y.m_nType);
        }
        return xInfo.m_nFashionValue.CompareTo(yInfo.m_nFashionValue);
    }
    
    /// <summary>
    /// Sorts by ShowPrice, highest first, and equal prices by type id, highest first. Two precious
    /// goods compare as equal, as do goods with the same price and type id.
    /// </summary>
    static int CompareGoodsPriceDown(MallGood x, MallGood y)
    {
        int comp = 0;
        if (x.IsPrecious && y.IsPrecious)
        {
            return comp;
        }

        if (x.ShowPrice < y.ShowPrice)
        {
            return 1;
        }
        else if (x.ShowPrice > y.ShowPrice)
        {
            return -1;
        }
        else
        {
            if (x.m_nType > y.m_nType)
            {
                return -1;
            }
            return x.m_nType < y.m_nType ? 1 : 0;
        }
    }

    /// <summary>
    /// Sorts by ShowPrice, lowest first, but equal prices still go by type id, highest first. It
    /// shares CompareGoodsPriceDown's handling of precious goods and of equal goods.
    /// </summary>
    static int CompareGoodsPriceUP(MallGood x, MallGood y)
    {
        int comp = 0;
        if (x.IsPrecious && y.IsPrecious)
        {
            return comp;
        }

        if (x.ShowPrice > y.ShowPrice)
        {
            return 1;
        }
        else if (x.ShowPrice < y.ShowPrice)
        {
            return -1;
        }
        else
        {
            if (x.m_nType > y.m_nType)
            {
                return -1;
            }

            return x.m_nType < y.m_nType ? 1 : 0;
        }
    }

    /// <summary>
    /// Clears the mall control's data, then builds the grid with the given page argument.
    /// </summary>
    public void InitList(int nPage)
    {
        m_UIMallCtrl.ClearData();
        m_OverlappedGrid.InitGrid(nPage);
    }

    public void ReInitList()
    {
        m_UIMallCtrl.ClearData();
        m_OverlappedGrid.ReInitGrid();
    }

    public void RefreshList()
    {
        StartCoroutine(RefreshCellCoroutine());
    }

    /// <summary>
    /// Resumes only at the end of the frame, after rendering, so the cell refresh runs after this
    /// frame's other updates.
    /// </summary>
    IEnumerator RefreshCellCoroutine()
    {
        yield return new WaitForEndOfFrame();

        m_OverlappedGrid.RefreshCell();
    }

    /// <summary>
    /// curPage is zero-based, so curPage 0 with totalPage 3 shows 1/3. A totalPage of 0 or less
    /// shows 1/1 rather than a zero total.
    /// </summary>
    public void UpdatePageLabel(int curPage, int totalPage)
    {
        if (totalPage > 0)
        {
            m_PageLabel.text = (curPage + 1) + "/" + totalPage;
        }
        else
        {
            m_PageLabel.text = "1/1";
        }
    }

    /// <summary>
    /// Releases the grid's press state, and only when it is currently pressed.
    /// </summary>
    public void ResetGrid()
    {
        if(m_OverlappedGrid.Pressed)
        {
            m_OverlappedGrid.Press(false);
        }
    }
}
