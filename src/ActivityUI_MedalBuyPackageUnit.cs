/*
 * Acts as one page cell of the overlapped grid for medal buy-package rewards, holding a pool of
 * ActivityUI_MedalBuyPackageItem objects under its own grid. The grid assigns the cell index in
 * OnCellShow. Select and refresh then tell ActivityUI_MedalBuyPackageList that this unit is
 * current. The list calls back CreateMedalRewardItems, which fills one item for the page and syncs
 * the parent grid with the page count. Hiding or disabling the cell resets its index to 0 and
 * hides every pooled item.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Activity;

public class ActivityUI_MedalBuyPackageUnit : UIOverlappedCell
{
    [SerializeField]
    ActivityUI_MedalBuyPackageItem m_preItem;

    [SerializeField]
    UISimpleGrid m_selfGrid;

    ActivityUI_MedalBuyPackage m_Control;
    ActivityUI_MedalBuyPackageList m_ItemList;
    int m_nUsePos;
    List<ActivityUI_MedalBuyPackageItem> m_ListItem = new List<ActivityUI_MedalBuyPackageItem>();

    /// <summary>
    /// The page is the cell index set by OnCellShow, and it is 0 while the cell is hidden.
    /// </summary>
    public int LibraryPage
    {
        get
        {
            return mCellIndex;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index stays 0 until OnCellShow assigns the real one.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<ActivityUI_MedalBuyPackage>(this.gameObject);
        m_ItemList = NGUITools.FindInParents<ActivityUI_MedalBuyPackageList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only a cell whose stored index matches the one passed becomes current; a mismatch is
        // logged and ignored.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // Refresh follows the same index check, so the list rebuilds this unit's page.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItems();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }

    /// <summary>
    /// Disabling the object hides it the same way a grid hide does.
    /// </summary>
    void OnDisable()
    {
        OnCellHide();
    }

    /// <summary>
    /// A page shows one item. Pool slot 0 gets the page data, slots from 1 up are freed and hidden,
    /// and the parent grid is synced with this page and the host's MaxPage.
    /// </summary>
    public void CreateMedalRewardItems(int nPage, BuyItemGotMedalRewardData mrd)
    {
        m_nUsePos = 0;

        ActivityUI_MedalBuyPackageItem item = GetEmptyItemNode();

        if (item != null)
        {
            item.InitMedalBuyPackageItem(mrd, nPage);
        }

        FreeEmptyItemNode(1);

        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    /// <summary>
    /// Returns the item at m_nUsePos and activates it. When the pool is that short, it instantiates
    /// a new item and adds it to the grid. m_nUsePos advances even when the result is null.
    /// </summary>
    ActivityUI_MedalBuyPackageItem GetEmptyItemNode()
    {
        ActivityUI_MedalBuyPackageItem ItemNode = null;

        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)Instantiate(m_preItem.gameObject);

            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;

                ItemNode = newObj.GetComponent<ActivityUI_MedalBuyPackageItem>();
                m_ListItem.Add(ItemNode);
                m_selfGrid.AddItemToGrid(newObj);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalBuyPackageUnit GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            ItemNode = m_ListItem[m_nUsePos];
        }
        if (ItemNode != null)
            ItemNode.gameObject.SetActive(true);
        else
            Debug.LogError("ActivityUI_MedalBuyPackageUnit GetEmptyItemNode, returnObj can not be null.");

        ++m_nUsePos;
        return ItemNode;
    }

    /// <summary>
    /// Frees and hides pooled items from nPos to the end. An nPos at or past the pool size only
    /// resets the counter.
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;

        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike FreeEmptyItemNode, this leaves m_nUsePos alone and always covers the whole pool.
    /// </summary>
    public void HideAllItems()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
