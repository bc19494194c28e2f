/*
 * One page cell of the rewards list, with a pool of RankingRewardItem rows built once from
 * m_ItemPrefab and sized to the parent RankingRulesGrid's ElementCount. Selection is handled
 * inside the cell: OnCellSelect reads the page's records from RankingData, tells the rules control
 * which page is shown, and fills the rows through InitItems. InitItems also syncs the parent grid
 * to the page and the total page count. Showing or hiding the cell releases each row's icons and
 * deactivates the row.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Network.Ranking;
using System.Collections.Generic;

[RequireComponent(typeof(UISimpleGrid))]
public class RankingRulesItemUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_ItemPrefab;

    /// <summary>
    /// The parent's RankingRulesGrid, read in OnCellCreate; it supplies the pool size, the loading
    /// indicator and the page count.
    /// </summary>
    RankingRulesGrid m_RuleGrid;
    
    RankingRewardItem[] m_RankingRewardItemArr;

    #region overlapped cell
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mCellIndex = 0;

        mParentGrid = parent;

        m_RuleGrid = parent.GetComponent<RankingRulesGrid>();

        // Must come after the lookup above, because the pool size is read from
        // m_RuleGrid.ElementCount.
        CreateItems();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_RuleGrid.RankingRulesControl != null)
            {
                // The same ElementCount sets the slice size requested from RankingData and the
                // number of rows InitItems may fill.
                List<CRankingRewardsInfo> pageData = RankingData.GetCurrentPageData(nCellIndex, m_RuleGrid.ElementCount);
                m_RuleGrid.RankingRulesControl.RefreshRewardPage((ushort)(nCellIndex));

                InitItems(pageData, m_RuleGrid.ElementCount, nCellIndex, m_RuleGrid.GetTotalPage());
            }
            else
            {
                Debug.LogError("m_TypeGrid.RankingControl is null in RankingTypeItemList.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        HideAllItems();
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItems();
    }
    #endregion

    /// <summary>
    /// Builds the pool once; later calls keep the existing array. Rows are not deactivated here;
    /// HideAllItems on show or fill does that.
    /// </summary>
    void CreateItems()
    {
        if (m_ItemPrefab != null)
        {
            if (m_RankingRewardItemArr == null)
            {
                if (m_SimpleGrid != null)
                {
                    m_RankingRewardItemArr = new RankingRewardItem[m_RuleGrid.ElementCount];

                    GameObject itemInst = null;
                    RankingRewardItem rankingRewardItem = null;

                    for (int i = 0; i < m_RuleGrid.ElementCount; i++)
                    {
                        itemInst = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
                        rankingRewardItem = itemInst.GetComponent<RankingRewardItem>();
                        if (rankingRewardItem != null)
                        {
                            m_SimpleGrid.AddItemToGrid(itemInst);
                            m_RankingRewardItemArr[i] = rankingRewardItem;
                        }
                        else
                        {
                            Debug.LogError("Can't find RankingRewardItem component in the instantiate of m_ItemPrefab.");
                            if (itemInst != null)
                            {
                                // A prefab instance without RankingRewardItem is destroyed and its
                                // slot left null.
                                Destroy(itemInst);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Lost the reference of UISimpleGrid.");
                }
            }
        }
        else
        {
            Debug.LogWarning("ItemPrefab is null, you may lose the reference in RankingRulesItemList.");
        }
    }

    public void InitItems(List<CRankingRewardsInfo> items, int pageCount, int curPage, int totalpage)
    {
        if (m_RuleGrid != null)
        {
            // The loading indicator is switched on and off around the fill, within this one call.
            m_RuleGrid.RulesLoading = true;

            // curPage becomes the cell index before the fill so the SyncCell below targets the
            // page received.
            mCellIndex = curPage;

            if (items != null)
            {
                if (m_RankingRewardItemArr != null)
                {
                    HideAllItems();
                    int dataCount = items.Count;
                    // Capacity comes from pageCount, which callers pass as ElementCount, the pool
                    // size. For example, 3 records with pageCount 5 activate rows 0-2 and leave
                    // rows 3-4 hidden by HideAllItems.
                    int gridCapacity = pageCount;
                    int activeItemCount = dataCount < gridCapacity ? dataCount : gridCapacity;

                    for (int i = 0; i < activeItemCount; i++)
                    {
                        m_RankingRewardItemArr[i].gameObject.SetActive(true);
                        m_RankingRewardItemArr[i].InitItem(items[i]);
                    }
                }
                else
                {
                    Debug.LogError("m_RankingRewardItemArr is null, you may not create items.");
                }
            }
            else
            {
                Debug.LogError("RankingRulesItemList function InitItems's parameter is null.");
            }

            m_RuleGrid.RulesLoading = false;
        }

        // The sync runs even when m_RuleGrid is null or items was rejected.
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalpage);
        }
    }

    /// <summary>
    /// Icons are released before the rows are deactivated, so the last page's textures are returned
    /// whenever the page changes or the cell hides.
    /// </summary>
    public void HideAllItems()
    {
        if (m_RankingRewardItemArr != null)
        {
            for (int i = 0; i < m_RankingRewardItemArr.Length; i++)
            {
                m_RankingRewardItemArr[i].ReleaseItemIcon();
                m_RankingRewardItemArr[i].gameObject.SetActive(false);
            }
        }
    }
}
