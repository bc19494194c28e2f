/*
 * Holds the references the ranking type pages share: the ranking and detail controls, the
 * overlapped grid, and the number of type rows per page (7 unless set). On its first call,
 * InitGrid sets up the overlapped grid and gathers the child RankingTypeItemUnit cells; later
 * calls only reinitialise the grid. CurrentActiveTypeList returns the first gathered cell that is
 * active in the hierarchy, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingTypeGrid : MonoBehaviour
{
    [SerializeField]
    private UIRankingControl m_RankingControl = null;
    [SerializeField]
    private UIRankingDetailControl m_DetailControl = null;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid = null;

    bool m_bHasInited = false;

    /// <summary>
    /// Rows per page; each RankingTypeItemUnit sizes its pool and limits its fill to this value.
    /// </summary>
    [SerializeField]
    private byte m_PageSize = 7;

    /// <summary>
    /// Filled only on the first InitGrid, so repeated calls do not add duplicates.
    /// </summary>
    List<RankingTypeItemUnit> m_TypeLists = new List<RankingTypeItemUnit>();

    public UIRankingControl RankingControl
    {
        get { return m_RankingControl; }
    }

    public UIRankingDetailControl DetailControl
    {
        get { return m_DetailControl; }
    }

    public byte PageSize
    {
        get { return m_PageSize; }
    }

    public RankingTypeItemUnit CurrentActiveTypeList
    {
        get
        {
            int totalCount = m_TypeLists.Count;
            for (int i = 0; i < totalCount; i++)
            {
                if (m_TypeLists[i].gameObject.activeInHierarchy)
                {
                    return m_TypeLists[i];
                }
            }
            return null;
        }
    }

    public void InitGrid()
    {
        if (!m_bHasInited)
        {
            m_OverlappedGrid.InitGrid(2);

            Transform tranChild = null;
            RankingTypeItemUnit typeItem = null;

            int nChildCount = transform.childCount;
            for (int childIndex = 0; childIndex < nChildCount; childIndex++) // 可展开列表子项
            {
                tranChild = transform.GetChild(childIndex);
                typeItem = tranChild.GetComponent<RankingTypeItemUnit>();

                if (typeItem != null)
                {
                    m_TypeLists.Add(typeItem);
                }
                else
                {
                    Debug.LogError("Can't find script component RankingTypeItemList.");
                }
            }
            m_bHasInited = true;
        }
        else
        {
            m_OverlappedGrid.ReInitGrid();
        }
    }
}
