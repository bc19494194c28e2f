/*
 * Manages the pages of the ranking rewards list: it holds the overlapped grid, the page size, the
 * loading indicator and the page cells found among its children. On its first call, InitGrid sets
 * up the overlapped grid and collects the child RankingRulesItemUnit cells; later calls only
 * reinitialise the grid. GetTotalPage derives the page count from RankingData.TotalCount, and a
 * drag is passed on to the rules control.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Rank;

public class RankingRulesGrid : MonoBehaviour
{
    [SerializeField]
    UIRankingRulesControl m_RulesContral;
    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid;
    /// <summary>
    /// Number of reward rows per page. It sizes each cell's item pool and is the divisor in
    /// GetTotalPage.
    /// </summary>
    [SerializeField]
    private byte m_ElementCount;
    [SerializeField]
    GameObject m_RankRuleLoading;

    bool m_bHasInited = false;
    /// <summary>
    /// Filled only on the first InitGrid, so repeated calls do not add cells twice.
    /// </summary>
    List<RankingRulesItemUnit> m_RulesList = new List<RankingRulesItemUnit>();

    public List<RankingRulesItemUnit> RulesList
    {
        get { return m_RulesList; }
    }

    public UIRankingRulesControl RankingRulesControl
    {
        get { return m_RulesContral; }
    }

    public byte ElementCount
    {
        get { return m_ElementCount; }
    }

    public bool RulesLoading
    {
        set
        {
            if (m_RankRuleLoading != null)
            {
                m_RankRuleLoading.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find ranking rules loading animation");
            }
        }
    }

    public int GetTotalPage()
    {
        int count = RankingData.TotalCount;
        int eachcount = m_ElementCount;
        int totalpage = 0;

        // Rounds up: 15 records at 7 per page is 2 remainder 1, so 3 pages, while 14 records give
        // exactly 2.
        totalpage = count % eachcount == 0 ? count / eachcount : count / eachcount + 1;

        // An empty ranking reports 1 page instead of 0.
        if (totalpage == 0)
        {
            totalpage++;
        }

        return totalpage;
    }

    public void InitGrid()
    {
        if (!m_bHasInited)
        {
            m_OverlappedGrid.InitGrid(2);

            Transform tranChild = null;
            RankingRulesItemUnit rulesItem = null;

            int nChildCount = transform.childCount;
            for (int childIndex = 0; childIndex < nChildCount; childIndex++) // 可展开列表子项
            {
                tranChild = transform.GetChild(childIndex);
                rulesItem = tranChild.GetComponent<RankingRulesItemUnit>();

                if (rulesItem != null)
                {
                    m_RulesList.Add(rulesItem);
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

    /// <summary>
    /// Returns the first collected cell that is active in the hierarchy, or null when none is
    /// visible.
    /// </summary>
    public RankingRulesItemUnit CurrentActiveRulesList
    {
        get
        {
            int rankRewardCount = m_RulesList.Count;
            for (int i = 0; i < rankRewardCount; i++)
            {
                if (m_RulesList[i].gameObject.activeInHierarchy)
                {
                    return m_RulesList[i];
                }
            }
            return null;
        }
    }

    void OnDrag()
    {
        if (m_RulesContral != null)
        {
            m_RulesContral.OnDragItem();
        }
    }
}
