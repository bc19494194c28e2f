/*
 * Hosts the ranking detail lists as child objects and refreshes whichever child is active.
 * InitGrid destroys all children and rebuilds the overlapped grid the first time, or after
 * DetailItemPrefab has changed. Later calls only re-initialise the existing grid.
 * RefreshDetailRankingInfos works out the page count from the total and m_PageSize, then hands the
 * page of entries to the active list.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingDetailGrid : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private UIRankingDetailControl m_DetailControl;
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;
    [SerializeField]
    private byte m_PageSize = 5;
    [SerializeField]
    private int m_DefualtModelIndex = 0;
    [SerializeField]
    private UILabel m_PageLabel;

    private bool m_bHasInited = false;
    private GameObject m_DetailItemPrefab;
    private bool m_bNeedReinit = false;

    #endregion

    #region Properties

    public byte PageSize
    {
        get { return m_PageSize; }
    }

    /// <summary>
    /// Assigning a prefab for the first time, or a different one, marks the grid for a rebuild on
    /// the next InitGrid. Assigning the same prefab clears that mark.
    /// </summary>
    public GameObject DetailItemPrefab
    {
        get { return m_DetailItemPrefab; }
        set
        {
            if (m_DetailItemPrefab == null)
            {
                m_DetailItemPrefab = value;
                m_bNeedReinit = true;
            }
            else if (value == m_DetailItemPrefab)
            {
                m_bNeedReinit = false;
            }
            else
            {
                m_DetailItemPrefab = value;
                m_bNeedReinit = true;
            }
        }
    }

    public UIRankingDetailControl DetailControl
    {
        get { return m_DetailControl; }
    }

    #endregion
    #region Public Methods

    public void InitGrid()
    {
        if (!m_bHasInited || m_bNeedReinit)
        {
            Transform curchild = null;
            // Always takes child 0 and moves it to the root first. Destroy only takes effect later
            // in the frame, so moving the child out is what drops childCount and brings the next
            // child to index 0.
            for (int i = transform.childCount; i > 0; i--)
            {
                curchild = transform.GetChild(0);
                curchild.parent = curchild.root;
                if (curchild != null)
                {
                    Object.Destroy(curchild.gameObject);
                }
            }
            m_OverlappedGrid.InitGrid(2);
            m_bHasInited = true;
            m_bNeedReinit = false;
        }
        else
        {
            m_OverlappedGrid.ReInitGrid();
        }
    }

    public void RefreshDetailRankingInfos(List<CRankingDataInfo> infos, ushort total, ushort curPage, bool needModel)
    {
        RankingDetailItemUnit list = CurrentActiveDetailList();
        if (list != null)
        {
            // Ceiling division. With a total of 12 and a page size of 5, that is 12 / 5 = 2 plus 1
            // for the remainder, giving 3 pages. A total of 0 gives 0 pages.
            int plus = (total % m_PageSize == 0) ? 0 : 1;
            int totalPage = plus + total / m_PageSize;

            // Only when a model is wanted is m_DefualtModelIndex passed to the list.
            if (needModel)
            {
                list.UpdateItems(infos, (ushort)totalPage, curPage, m_DefualtModelIndex);
            }
            else
            {
                list.UpdateItems(infos, (ushort)totalPage, curPage);
            }
        }
        else
        {
            Debug.LogError("There is no valid RankingDetailItemList object.");
        }
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        if (m_PageLabel != null)
        {
            // curPage is zero-based and shown one-based. With no pages the label reads 1 of 1. The
            // first format argument is left empty.
            if (totalPage > 0)
            {
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (1 + curPage).ToString(), totalPage.ToString() });
            }
            else
            {
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, "1", "1" });
            }
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Returns the RankingDetailItemUnit of the first child that is active in the hierarchy. The
    /// result is null when no child is active, or when that child lacks the component.
    /// </summary>
    private RankingDetailItemUnit CurrentActiveDetailList()
    {
        int childCount = transform.childCount;
        Transform curTransform = null;
        for (int i = 0; i < childCount; i++)
        {
            curTransform = transform.GetChild(i);

            if (curTransform.gameObject.activeInHierarchy)
            {
                return curTransform.GetComponent<RankingDetailItemUnit>();
            }
        }

        return null;
    }

    #endregion
}
