/*
 * Holds the suit list behind a paged overlapped grid and the loading indicator shared by its
 * pages. RefreshSuitGrid copies the controller's list, then initialises the grid on the first call
 * and reinitialises it on later calls. Page cells read InfoList and TotalGoodsCount, switch
 * Loading on and off around their work, and report page position back through UpdatePageLabel.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Cloth;

public class ClothEffect_LibraryGrid : MonoBehaviour
{
    [SerializeField]
    private ClothEffect_LibraryCtrl m_ClothEffectLibraryCtrl;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private GameObject m_ArrowTop;

    [SerializeField]
    private GameObject m_ArrowBottom;

    /// <summary>
    /// Set on the first RefreshSuitGrid and never cleared, so every later refresh goes through
    /// ReInitList.
    /// </summary>
    private bool mHasInited;

    private List<ClothEffectSuitData> m_InfoList = new List<ClothEffectSuitData>();

    public bool Loading
    {
        // Shows or hides the spinner and the blocking collider together. A missing reference only
        // logs a warning, and the other object is still set.
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);	
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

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

    public ClothEffect_LibraryCtrl ClothEffectLibraryCtrl
    {
        get { return m_ClothEffectLibraryCtrl; }
    }

    public int TotalGoodsCount
    {
        get { return m_InfoList.Count; }
    }

    public List<ClothEffectSuitData> InfoList
    {
        get { return m_InfoList; }
    }

    void Awake()
    {
        // Starts with the indicator off until a page begins loading.
        Loading = false;
    }

    public void RefreshSuitGrid(List<ClothEffectSuitData> infoList)
    {
        StoreNewGoodsList(infoList);

        if (!mHasInited)
        {
            mHasInited = true;
            // The first call passes 2 to InitGrid. Later calls reuse the grid's existing setup.
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    private void StoreNewGoodsList(List<ClothEffectSuitData> infoList)
    {
        // Copies the caller's list, so later changes to that list do not reach the pages.
        m_InfoList.Clear();
        m_InfoList.AddRange(infoList);
    }

    /// <summary> 优化注释:
	/// 初始化显示
	/// </summary>
	public void InitList(int nPage)
    {
        m_OverlappedGrid.InitGrid(nPage);
    }

    /// <summary> 优化注释:
	/// 刷新
	/// </summary>
	public void ReInitList()
    {
        m_OverlappedGrid.ReInitGrid();
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        // curPage is zero-based. With curPage 0 and totalPage 3 the label reads "1/3", the top
        // arrow hides and the bottom arrow shows. With curPage 2 it reads "3/3" and only the top
        // arrow shows.
        mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);
        bool showArrowTop = curPage > 0;
        bool showArrowBottom = curPage + 1 < totalPage;
        m_ArrowTop.SetActive(showArrowTop);
        m_ArrowBottom.SetActive(showArrowBottom);
    }
}
