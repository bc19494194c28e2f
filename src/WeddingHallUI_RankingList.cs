/*
 * Wraps the ranking grid: ReinitList marks the list initialised and builds the grid for a page
 * count, ShowList and RefreshCurrent pass through to the grid, and Loading toggles the spinner and
 * blocking collider together.
 */
using UnityEngine;

public class WeddingHallUI_RankingList : MonoBehaviour {
    [SerializeField]
    private UIOverlappedGrid      m_RankGrid;
    [SerializeField]
    private UISprite              m_LoadingAni;
    [SerializeField]
    private BoxCollider           m_LoadingBlock;
    [SerializeField]
    private WeddingHallUI_RankingOptionList  m_OptionList;
    private bool                            m_bHasInit;
    private bool                            m_bLoading;

    public bool HasInit {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    public bool Loading {
        set {
            m_bLoading = value;
            // Both objects follow the same flag, so the spinner and the blocker are always shown
            // or hidden together.
            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    public void ReinitList(int nPage) {
        m_bHasInit = true;
        m_RankGrid.InitGrid(nPage);
    }

    public void ShowList() {
        m_RankGrid.ShowGrid();
    }

    public void RefreshCurrent() {
        m_RankGrid.ReInitGrid();
    }

    public WeddingHallUI_RankingOptionList GetOptionList() {
        return m_OptionList;
    }
}
