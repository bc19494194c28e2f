/*
 * One page cell of an overlapped ranking detail list. On creation it finds the RankingDetailGrid
 * on its parent and builds a pool of PageSize detail rows from that grid's prefab, all inactive.
 * Selecting the cell asks the grid's detail control for that page's data, and page data comes back
 * in through UpdateItems. UpdateItems fills as many rows as fit, clears the rest, and syncs the
 * parent grid and page label to the page number and page count. Showing or hiding the cell clears
 * every row, so the previous page's records are never left on screen.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Ranking;

[RequireComponent(typeof(UISimpleGrid))]
public class RankingDetailItemUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Row pool built once in CreateItems and sized to the grid's PageSize. It stays null if the
    /// parent has no RankingDetailGrid, and a slot stays null when an instance lacked a
    /// RankingDetailItem.
    /// </summary>
    RankingDetailItem[] m_DetailItemArr;
    /// <summary>
    /// Total page count from the last UpdateItems; reset to 0 when the cell is created or hidden.
    /// </summary>
    ushort m_nDetailPageCount = 0;

    RankingDetailGrid m_DetailGrid;

    #region overlapped cell
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        // mCellIndex is the page this cell represents; it starts at 0 and is set by OnCellShow or
        // UpdateItems.
        mCellIndex = 0;
        m_nDetailPageCount = 0;

        mParentGrid = parent;

        m_DetailGrid = parent.GetComponent<RankingDetailGrid>();

        if (m_DetailGrid != null)
        {
            // Rows are created only here, so a parent without RankingDetailGrid leaves the pool
            // null and later updates fill nothing.
            CreateItems(m_DetailGrid.DetailItemPrefab);
        }
        else
        {
            Debug.LogError("RankingDetailItemList's parent don't have component RankingDetailGrid");
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A selection is acted on only when it matches the page the cell was last shown as; the
        // index is narrowed to ushort for the request, so cell 3 requests page 3.
        if (mCellIndex == nCellIndex)
        {
            if (m_DetailGrid.DetailControl != null)
            {
                m_DetailGrid.DetailControl.RequestRankingDetailDatas((ushort)(nCellIndex));
            }
            else
            {
                Debug.LogError("UIRankingDetailControl.DetailControl is null.");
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
        // Rows are cleared on show so the previous page's data is gone while the new page is
        // requested.
        HideAll();
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nDetailPageCount = 0;
        HideAll();
    }
    #endregion

    /// <summary>
    /// UpdateItems without showing model
    /// </summary>
    public void UpdateItems(System.Collections.Generic.List<CRankingDataInfo> infos, ushort totalPage, ushort curPage)
    {
        HideAll();

        // curPage becomes the cell index so the SyncCell and page label below refer to the page
        // just received.
        m_nDetailPageCount = totalPage;
        mCellIndex = curPage;

        // Update icons
        if (infos != null)
        {
            if (m_DetailItemArr != null)
            {
                int nItemCount = infos.Count;
                int nGridCapacity = m_DetailItemArr.Length;

                // Only min(record count, pool size) rows are filled. For example, 10 records on a
                // 7-slot pool fill slots 0-6 and drop the extra 3, while 4 records leave slots 4-6
                // cleared by the HideAll above.
                int nActiveItemCount = nItemCount < nGridCapacity ? nItemCount : nGridCapacity;

                RankingDetailItem detailItem = null;

                for (int i = 0; i < nActiveItemCount; i++)
                {
                    detailItem = m_DetailItemArr[i];
                    detailItem.InitDatas(infos[i], m_DetailGrid.DetailControl);
                    detailItem.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            Debug.LogError("Function InitItems's parameter is null.");
        }

        // The sync runs even when infos is null, so the grid and page label still move to curPage.
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalPage);
        }

        if (m_DetailGrid != null)
        {
            m_DetailGrid.UpdatePageLabel(mCellIndex, m_nDetailPageCount);
        }
    }

    /// <summary>
    /// update items and initModel
    /// </summary>
    public void UpdateItems(System.Collections.Generic.List<CRankingDataInfo> infos, ushort totalPage, ushort curPage, int showIndex)
    {
        // The plain overload does all the filling; this one then opens the row at showIndex as if
        // it were clicked.
        UpdateItems(infos, totalPage, curPage);

        // init model
        if (infos.Count > 0)
        {
            // A negative showIndex or one past the pool gives null, so the check below takes the
            // error branch instead of throwing.
            RankingDetailItem detailItem = (showIndex >= 0 && showIndex < m_DetailItemArr.Length) ? m_DetailItemArr[showIndex] : null;
            // The chosen row must have received data (CurDataInfo set); otherwise only an error is
            // logged and no row is opened.
            if (showIndex < m_DetailItemArr.Length && detailItem != null && detailItem.CurDataInfo != null)
            {
                detailItem.OnClickRankingDetail();
            }
            else
            {
                Debug.LogError("Init player model falied. m_DetailItemArr.Length=" + m_DetailItemArr.Length + ", showIndex=" + showIndex);
            }
        }
    }
    /// <summary>
    /// Deactivates and clears every pooled row; it runs before each fill so rows past the new
    /// record count stay empty.
    /// </summary>
    void HideAll()
    {
        if (m_DetailItemArr != null)
        {
            RankingDetailItem detailItem = null;

            for (byte i = 0; i < m_DetailItemArr.Length; i++)
            {
                detailItem = m_DetailItemArr[i];
                if (detailItem != null)
                {
                    detailItem.gameObject.SetActive(false);
                    detailItem.ClearItemDatas();
                }
                else
                {
                    Debug.LogError("item " + i + " in m_DetailItemArr is null.");
                }
            }
        }
    }
    /// <summary>
    /// Builds the row pool once; later calls do nothing because the array is already set. Each
    /// instance is added to the UISimpleGrid for layout and starts inactive until UpdateItems fills
    /// it.
    /// </summary>
    void CreateItems(GameObject itemPrefab)
    {
        if (itemPrefab != null)
        {
            if (m_DetailItemArr == null)
            {
                if (m_DetailGrid != null)
                {
                    m_DetailItemArr = new RankingDetailItem[m_DetailGrid.PageSize];

                    GameObject itemInst = null;
                    RankingDetailItem detailItem = null;

                    for (byte i = 0; i < m_DetailItemArr.Length; i++)
                    {
                        itemInst = GameObject.Instantiate(itemPrefab, itemPrefab.transform.position, itemPrefab.transform.rotation) as GameObject;
                        detailItem = itemInst.GetComponent<RankingDetailItem>();

                        if (detailItem != null)
                        {
                            if (m_SimpleGrid != null)
                            {
                                m_SimpleGrid.AddItemToGrid(itemInst);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }

                            m_DetailItemArr[i] = detailItem;
                            detailItem.gameObject.SetActive(false);
                        }
                        else
                        {
                            Debug.LogWarning("Can't find RankingDetailItem component in the instance of prefab.");
                            if (itemInst != null)
                            {
                                // An instance without RankingDetailItem is destroyed and its slot
                                // left null, which HideAll later reports.
                                Destroy(itemInst);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("m_DetailGrid is null in RankingDetailItemList.");
                }
            }
        }
        else
        {
            Debug.LogWarning("itemPrefab is null, you may lose the reference in RankingDetailItemList.");
        }
    }
}
