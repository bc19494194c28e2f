/*
 * One page cell of the ranking type list, with a pool of PageSize RankingTypeItem rows built once
 * from m_TypePrefab and placed in its UISimpleGrid with m_GridOffset. Selecting the cell asks the
 * ranking control to turn to that page, and the page's data comes in through InitItems. InitItems
 * fills as many rows as the data and page size allow, hides the others, and syncs the parent
 * overlapped grid to the current and total page. Showing or hiding the cell deactivates every row.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Ranking;

[RequireComponent(typeof(UISimpleGrid))]
public class RankingTypeItemUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid = null;
    
    [SerializeField]
    GameObject m_TypePrefab = null;
    RankingTypeGrid m_TypeGrid = null;

    RankingTypeItem[] m_RankingTypeItemArr;

    /// <summary>
    /// Offset passed with each row to AddItemToGrid; by default it moves the row 75 units down
    /// along y.
    /// </summary>
    [SerializeField]
    Vector3 m_GridOffset = new Vector3(0, -75, 0);

    #region overlapped cell

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mCellIndex = 0;

        mParentGrid = parent;

        // Must be found before CreateItems, which reads PageSize from it.
        m_TypeGrid = parent.GetComponent<RankingTypeGrid>();

        CreateItems();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if(m_TypeGrid.RankingControl != null)
            {
                // Selection only triggers the control; the rows change when InitItems is called
                // with that page's data.
                m_TypeGrid.RankingControl.TurnPage(nCellIndex);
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

    public void CreateItems()
    {
        if (m_TypePrefab != null)
        {
            if (m_RankingTypeItemArr == null)
            {
                if (m_SimpleGrid != null)
                {
                    // The pool is created once. Rows are not deactivated here; HideAllItems on
                    // show or fill does that.
                    m_RankingTypeItemArr = new RankingTypeItem[m_TypeGrid.PageSize];

                    GameObject itemInst = null;
                    RankingTypeItem rankingTypeItem = null;

                    for (byte i = 0; i < m_TypeGrid.PageSize; i++)
                    {
                        itemInst = Instantiate(m_TypePrefab, m_TypePrefab.transform.position, m_TypePrefab.transform.rotation) as GameObject;
                        // The font is applied to each instance before it is checked and added to
                        // the grid.
                        GlobalFunc.SetFont(itemInst);
                        rankingTypeItem = itemInst.GetComponent<RankingTypeItem>();
                        if (rankingTypeItem != null)
                        {
                            if (m_SimpleGrid != null)
                            {
                                m_SimpleGrid.AddItemToGrid(itemInst, m_GridOffset);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }

                            m_RankingTypeItemArr[i] = rankingTypeItem;
                        }
                        else
                        {
                            Debug.LogError("Can't find RankingTypeItem component in the instantiate of m_ItemPrefab.");
                            if (itemInst != null)
                            {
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
            Debug.LogWarning("ItemPrefab is null, you may lose the reference in RankingTypeItemList.");
        }
    }

    public void InitItems(List<CRankingTypeInfo> items, ushort totalPage, ushort curPage)
    {
        // The cell index is updated first, even when items is null, so SyncCell below always
        // reports curPage.
        mCellIndex = curPage;
        if (items != null)
        {
            if (m_RankingTypeItemArr != null)
            {
                HideAllItems();

                int nItemCount = items.Count;
                int nGridCapacity = m_TypeGrid.PageSize;

                // For example, 9 types with PageSize 7 fill rows 0-6, while 3 types fill rows 0-2
                // and leave rows 3-6 hidden.
                int nActiveItemCount = nItemCount < nGridCapacity ? nItemCount : nGridCapacity;

                for (int i = 0; i < nActiveItemCount; i++)
                {
                    // Each row gets the shared DetailControl so that a click on it can open the
                    // detail view.
                    m_RankingTypeItemArr[i].InitItem(items[i], m_TypeGrid.DetailControl);
                    m_RankingTypeItemArr[i].gameObject.SetActive(true);
                }
            }
            else
            {
                Debug.LogError("m_RankingTpeItemArr is null, you may not create items.");
            }
        }
        else
        {
            Debug.LogError("Function InitItems's parameter is null.");
        }

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalPage);
        }
    }

    /// <summary>
    /// Deactivating a row that was active runs its OnDisable, which also hides its data labels.
    /// </summary>
    void HideAllItems()
    {
        if (m_RankingTypeItemArr != null)
        {
            for (int i = 0; i < m_RankingTypeItemArr.Length; i++)
            {
                m_RankingTypeItemArr[i].gameObject.SetActive(false);
            }
        }
    }
}
