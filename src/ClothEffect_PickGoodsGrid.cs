/*
 * Shows a paged grid of cloth or seal items for a chosen filter. RefreshGoodsByType builds a fixed
 * pool of m_GoodsCount item instances from the given prefab and places them in the page grid
 * slots. It then gathers the items from the seed, stores them (during the guide, the guide item
 * goes first) and starts InitUnitGoods for page 0. InitUnitGoods binds the current page's slice of
 * m_goodsList to the pooled items and updates the page buttons. OnClickPre and OnClickNext change
 * m_CurPage and run it again, and the mShowCount it sets bounds the later loops over the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network.Item;

/// <summary>
/// 道具装备列表
/// </summary>
public class ClothEffect_PickGoodsGrid : MonoBehaviour
{

    /// <summary>
    /// Number of pooled item instances and of items per page; it sizes mGoodsItemArr and drives the
    /// page arithmetic in InitUnitGoods.
    /// </summary>
    [SerializeField] private int m_GoodsCount = 8;

    #region UI控件
    [SerializeField]
    ClothEffect_PickCtrl m_UICtrl;

    [SerializeField]
    ClothEffect_PickPageGrid m_PageGrid;

    [SerializeField]
    UISprite m_LoadingAni;

    [SerializeField]
    BoxCollider m_LoadingBlock;

    [SerializeField]
    GameObject m_BtnPre;
    [SerializeField]
    GameObject m_BtnNext;
    #endregion

    /// <summary>
    /// Cleared when the prefab changes so that the next refresh rebuilds the pool.
    /// </summary>
    bool mHasInited = false;

    /// <summary>
    /// Number of pool slots bound on the current page; the last page can be shorter than
    /// m_GoodsCount, and an empty list gives 0.
    /// </summary>
    int mShowCount = 0;

    // 物品控制脚本存储
    private ClothEffect_PickItem[] mGoodsItemArr;

    // 物品集合
    private List<CItemBase> m_goodsList = new List<CItemBase>();

    /// <summary>
    /// Filled in Awake; a filter missing from this map, other than Seal, yields no items in
    /// GetGoodsList.
    /// </summary>
    Dictionary<ClothEffectFilter, ItemCloth_Type> m_DicCloth = new Dictionary<ClothEffectFilter, ItemCloth_Type>();

    // 当前页数
    private int m_CurPage = 0;

    // 总页数
    private int m_Totalpage = 0;

    /// <summary>
    /// Guide flag from the last RefreshGoodsByType, passed on to every item that gets bound or
    /// refreshed.
    /// </summary>
    private bool m_InGuide = false;

    // 加载的道具预制 注意：每次加载也有id，该脚本管理实体列表，不能共享，只能引用
    private GameObject m_ItemPrefab;

    // Item加载锁
    public bool Loading
    {
        // Shows or hides the loading animation and the blocking collider object together; a
        // missing reference only logs a warning. InitUnitGoods sets it true while binding a page
        // and false when done.
        set
        {
            // 有数据时隐藏动画
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            // 有数据时隐藏锁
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


	public void RefreshGoodsByType( ClothEffectFilter type , IClothEffectSeed seed, bool inGuide, uint guideItemType , GameObject pickItemPrefab )
    {
        // pickItemPrefab must not be null, since Equals is called on it. A different prefab tears
        // down the old pool so that instances of the old prefab are not reused.
        if ( !pickItemPrefab.Equals( m_ItemPrefab ) )
        {
            m_ItemPrefab = pickItemPrefab;

            mHasInited = false;

            DestroyGoods();
        }

        if (!mHasInited)
        {
            CreateGoods();
            mHasInited = true;
        }

        // Every refresh by type restarts at the first page.
        m_CurPage = 0;
        m_InGuide = inGuide;
        RefreshGoods_ByTypeArray(new ClothEffectFilter[] {type} , seed, guideItemType);
    }

    void DestroyGoods()
    {
        ClothEffect_PickItem item = null;
        for (int i = 0; i < mShowCount; ++i )
        {
            item = mGoodsItemArr[i];
            if ( item != null )
            {
                item.DestroyGoodItem();
                UnityEngine.Object.Destroy( item.gameObject );
            }

            mGoodsItemArr[i] = null;
        }

        // Clearing the array lets CreateGoods build a new pool, since it only runs while
        // mGoodsItemArr is null.
        mGoodsItemArr = null;
    }

    public void RefreshList()
    {
        RefreshState();
    }

    /// <summary>
    /// Releases the data bound to the shown items but keeps the instances in the grid.
    /// </summary>
    public void DestroyGrid()
    {
        for (int i = 0; i < mShowCount; ++i )
        {
            mGoodsItemArr[i].DestroyGoodItem();
        }
    }

    // 通过类型获取刷新物品列表
	private void RefreshGoods_ByTypeArray(ClothEffectFilter[] types, IClothEffectSeed seed, uint guideItemType)
    {
        List<CItemBase> goodsList = GetGoodsList(types , seed);
        StoreNewGoodsList(goodsList, guideItemType);
        _RefreshList();
    }

    /// <summary>
    /// Refreshes only the tick of the shown items; their data and icons stay bound.
    /// </summary>
    void RefreshState()
    {
        for (int i = 0; i < mShowCount; ++i)
        {
            mGoodsItemArr[i].RefreshItem(m_InGuide);
        }
    }

    void Awake()
    {
        // Hides the loading indicators until the first page load.
        Loading = false;

        m_DicCloth.Add(ClothEffectFilter.Hair, ItemCloth_Type.ItemCloth_Type_Hair);
        m_DicCloth.Add(ClothEffectFilter.Duanshang, ItemCloth_Type.ItemCloth_Type_Body);
        m_DicCloth.Add(ClothEffectFilter.Skirt, ItemCloth_Type.ItemCloth_Type_Leg);
        m_DicCloth.Add(ClothEffectFilter.Socks, ItemCloth_Type.ItemCloth_Type_Feet);
        m_DicCloth.Add(ClothEffectFilter.Dress, ItemCloth_Type.ItemCloth_Type_Suit);
    }

    void _RefreshList()
    {
        StartCoroutine(InitUnitGoods(m_CurPage));
    }

    List<CItemBase> GetGoodsList(ClothEffectFilter[] types , IClothEffectSeed seed)
    {
        List<CItemBase> goodsList = new List<CItemBase>();
        for (int i = 0; i < types.Length; ++i)
        {
            // The Seal filter takes the seed's seal list directly instead of mapping to a cloth
            // type.
            if ( types[i] == ClothEffectFilter.Seal )
            {
                goodsList.AddRange( seed.GetSealList() );
            }
            else
            {
                if ( m_DicCloth.ContainsKey( types[i] ) )
                    goodsList.AddRange( seed.GetClothListByType( m_DicCloth[types[i]] ) );

            }
        }

        return goodsList;
    }


    /// <summary>
    /// During the guide, the first item whose type equals guideItemType moves to index 0 so that it
    /// lands in the first slot of page 0, and the other items keep their order. The passed list is
    /// changed by Remove.
    /// </summary>
    void StoreNewGoodsList(List<CItemBase> goodsList, uint guideItemType)
    {
        m_goodsList.Clear();

        if (m_InGuide) // 新手引导中装备/道具的位置是固定的
        {
            CItemBase temp = null;
            for (int i = 0; i < goodsList.Count; ++i)
            {
                if (goodsList[i].ItemInfo.m_nType == guideItemType)
                {
                    temp = goodsList[i];
                    break;
                }
            }

            if (temp != null)
            {
                goodsList.Remove(temp);
                m_goodsList.Add(temp);
            }
        }

        m_goodsList.AddRange(goodsList);
    }
    
    void CreateGoods()
    {
        // Builds a pool only when none exists. A clone without ClothEffect_PickItem is destroyed
        // and its slot stays null.
        if (m_ItemPrefab != null && mGoodsItemArr == null)
        {
            mGoodsItemArr = new ClothEffect_PickItem[m_GoodsCount];

            for (int i = 0; i < m_GoodsCount; ++i)
            {
                GameObject go = (GameObject)UnityEngine.Object.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
                if (go != null)
                {
                    ClothEffect_PickItem item = go.GetComponent<ClothEffect_PickItem>();
                    if (item != null)
                    {
                        // Index i picks the grid slot transform; an index past the grid's slot
                        // array leaves the clone unparented.
                        m_PageGrid.AddItemToGrid(go, i);
                        item.SetControl(m_UICtrl);
                        mGoodsItemArr[i] = item;
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(go);
                    }
                }
            }
        }
    }

    IEnumerator InitUnitGoods(int curPage)
    {

        Loading = true;

        // Example with m_GoodsCount 8 and 17 items: page 2 gives startIndex 16 and endIndex 23,
        // clamped to 16, so mShowCount is 1. An empty list gives endIndex -1 and mShowCount 0.
        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;

        if (endIndex >= m_goodsList.Count)
        {
            endIndex = m_goodsList.Count - 1;
        }

        mShowCount = endIndex - startIndex + 1;

        // 隐藏实例
        for (int i = 0; i < mGoodsItemArr.Length; ++i)
        {
            ClothEffect_PickItem item = mGoodsItemArr[i];
            if (item != null)
            {
                item.DestroyGoodItem();
                item.gameObject.SetActive(false);
            }
        }

        // Every pool item is already released and hidden here, and the new page is bound only
        // after this frame ends.
        yield return new WaitForEndOfFrame();

        int nIndex = 0;
        while (nIndex < mShowCount )
        {
            mGoodsItemArr[nIndex].gameObject.SetActive(true);
            ClothEffect_PickItem curGoodsItem = mGoodsItemArr[nIndex];
            if (curGoodsItem != null)
            {
                int tmpIndex = startIndex + nIndex;
                // 初始化道具信息
                curGoodsItem.InitGoodItem(m_goodsList[tmpIndex] , m_InGuide);
            }
            nIndex++;
        }


        // Integer division truncates toward zero, so 17 items give 16/8+1 = 3 pages and 0 items
        // give -1/8+1 = 1. An empty list still reports one page, and UpdatePage then hides both
        // buttons.
        int totalPage = (m_goodsList.Count - 1) / m_GoodsCount + 1;
        // 更新页数
        UpdatePage( curPage + 1, totalPage);

        Loading = false;

    }

    /// <summary>
    /// curPage is one-based here while m_CurPage is zero-based. With a single page both buttons end
    /// up hidden; the else branch applies only when totalPage is 0 or less.
    /// </summary>
    void UpdatePage(int curPage, int totalPage)
    {
        // 储存总页数
        m_Totalpage = totalPage;
        // 开启翻页按钮
        m_BtnPre.SetActive(true);
        m_BtnNext.SetActive(true);
        // 如果有数据
        if ( totalPage > 0)
        {
            if (curPage == 1)
            {
                m_BtnPre.SetActive(false);
            }

            if (curPage == totalPage)
            {
                m_BtnNext.SetActive(false);
            }
        }
        else
        {
            // 没有数据时禁用翻页按钮
            m_BtnPre.SetActive(false);
            m_BtnNext.SetActive(false);
        }
    }


    void OnClickPre()
    {
        // m_CurPage is zero-based, so Previous does nothing on the first page.
        if (m_CurPage > 0)
        {
            m_CurPage--;
            _RefreshList();
        }
    }

    void OnClickNext()
    {
        // m_Totalpage comes from the last UpdatePage; with 3 pages, Next only advances from page
        // index 0 or 1.
        if (m_CurPage + 1 < m_Totalpage)
        {
            m_CurPage++;
            _RefreshList();
        }
    }

}
