/*
 * Runs the ranking rules window: InitRulesWnd resets paging, fills the rule and explanation texts
 * from RankingData, hides the explanation and initializes the grid, and RefreshRewardPage updates
 * the page label from the grid's page count.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Rank;

public class UIRankingRulesControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_RuleLabel;
    [SerializeField]
    private UILabel m_PageLabel;
    [SerializeField]
    private RankingRulesGrid m_RuleGrid;

    [SerializeField]
    private GameObject m_Explain;
    [SerializeField]
    private UILabel m_ExplainLabel;
    [SerializeField]
    private PlayMakerFSM m_ItemCountFSM;

    /// <summary>
    /// Zero-based page index; it is shown as one more in the label.
    /// </summary>
    private int m_nCurrentPage = 0;
    private int m_nPageCount = 0;

    public void InitRulesWnd()
    {
        ClearData();
        if (m_RuleGrid != null)
        {
            m_RuleLabel.text = RankingData.RewardRules;
            m_ExplainLabel.text = RankingData.IntegralRukes;

            m_Explain.gameObject.SetActive(false);

            m_RuleGrid.InitGrid();
        }
        else
        {
            Debug.LogError("m_RuleGrid is null, you may lost the reference in UIRankingRulesControl.");
        }
    }

    public void RefreshRewardPage(ushort currentPage)
    {
        if (m_RuleGrid != null)
        {
            m_nCurrentPage = currentPage;
            m_nPageCount = m_RuleGrid.GetTotalPage();
            // For page 0 of 3, the tip gets the arguments "", "1" and "3".
            m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (m_nCurrentPage + 1) + string.Empty, m_nPageCount + string.Empty });
        }
        else
        {
            Debug.LogWarning("m_RuleGrid is null, you may lost the reference in UIRankingRulesControl.");
        }
    }

    /// <summary>
    /// Hides the items of every rule entry. The detail panel calls this from ClearDatas.
    /// </summary>
    public void ReleaseIcon()
    {
        if (m_RuleGrid != null)
        {
            int count = m_RuleGrid.RulesList.Count;
            var tmp = m_RuleGrid.RulesList;
            for (int i = 0; i < count; ++i)
            {
                tmp[i].HideAllItems();
            }
        }
    }

    public void OnDragItem()
    {
        if (m_ItemCountFSM != null)
        {
            m_ItemCountFSM.SendEvent("ShowRulePage");
        }
    }

    #region Button Click Event

    void OnOpenExplain()
    {
        m_Explain.gameObject.SetActive(true);
    }

    void OnCloseExplain()
    {
        m_Explain.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the window first, then resets the paging counters.
    /// </summary>
    void OnClickClose()
    {
        gameObject.SetActive(false);
        ClearData();
    }

    #endregion

    /*** PUBLIC ***/
    public void ClearData()
    {
        m_nCurrentPage = 0;
        m_nPageCount = 0;
    }
}
