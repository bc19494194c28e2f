/*
 * Drives a paged list of dance group applications. It owns one DividePagUseCases that the grid's
 * cells read and change, sizes its pages from m_ItemCount, and passes page setup and refreshes to
 * the UIOverlappedGrid. Cells call Loading to flash a loading sprite and an input-blocking
 * collider for m_FlashTime seconds. The first ShowGrid call builds the grid; later calls clamp the
 * current page to the page count and resync the cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DanceApplyGrid : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid;
    [SerializeField]
    MyDanceGroupUI_Manage_Application m_DanceApplication;
    [SerializeField]
    int m_ItemCount;
    [SerializeField]
    UISprite m_LoadingAni;
    [SerializeField]
    BoxCollider m_LoadingBlock;

    [SerializeField]
    float m_FlashTime = 0.2f;

    bool hasInitGrid = false;
    bool m_Loading;
    DividePagUseCases m_DanceUseCases = new DividePagUseCases();

    public int ItemCount
    {
        get
        {
            return m_ItemCount;
        }
    }

    public MyDanceGroupUI_Manage_Application DanceApplication
    {
        get
        {
            return m_DanceApplication;
        }
    }

    public DividePagUseCases DanceUseCases
    {
        get
        {
            return m_DanceUseCases;
        }
    }

    void Awake()
    {
        // Clamped to at least 1 because the pager divides by this value when it counts pages, so 0
        // would fail there.
        if (m_ItemCount < 1)
        {
            m_ItemCount = 1;
        }
        m_DanceUseCases.SetPageItemsMaxNum(m_ItemCount);
    }

    //内部加载 加载进度条
    public IEnumerator Loading()
    {
        // The m_Loading flag drops a call made while a flash is running, so overlapping calls
        // don't stack extra hide timers.
        if (!m_Loading)
        {
            m_Loading = true;
            //开始显示加载进度条
            m_LoadingAni.gameObject.SetActive(true);
            m_LoadingBlock.gameObject.SetActive(true);

            yield return StartCoroutine(HideLoadingAfterFlash());
        }
    }

    private IEnumerator HideLoadingAfterFlash()
    {
        yield return new WaitForSeconds(m_FlashTime);
        HideLoadingCover();
    }

    private void HideLoadingCover()
    {
        //停止显示加载进度条
        m_LoadingAni.gameObject.SetActive(false);
        m_LoadingBlock.gameObject.SetActive(false);
        m_Loading = false;
    }

    void OnDisable()
    {
        // If the object is turned off mid-flash, the pending wait can stop before it hides the
        // cover; hiding here also clears m_Loading so the next Loading call is not ignored.
        if (m_Loading)
        {
            HideLoadingCover();
        }
    }

	public void ShowGrid(int page)
	{
		// Only the first call uses page; afterwards the argument is ignored and the pager's
		// current page decides what is shown.
		if(!hasInitGrid)
		{
			hasInitGrid = true;
			m_OverlappedGrid.InitGrid(page);
		}
		else
		{
			RefreshCurrentGrid();
		}
	}

    public int CurPageCount()
    {
        int pageCount = m_DanceUseCases.CurPageNumber;
        return pageCount;
    }

    public int PageCount()
    {
        int pageCount = m_DanceUseCases.PageCount;
        return pageCount;
    }

	void RefreshCurrentGrid()
	{
		int curPage;
		int pageCount = m_DanceUseCases.GetPageCount();
		int curNum = m_DanceUseCases.CurPageNumber;
		// Clamp to the page count in case the data has shrunk, e.g. current page 4 with 3 pages
		// gives 3. Zero pages gives 0, which is raised to 1 below so the cell index curPage-1 is
		// never negative.
		if(pageCount < curNum)
		{
			curPage = pageCount;
        }
        else
        {
            curPage = curNum;
        }

        if (curPage == 0)
        {
            curPage += 1;
        }

        m_OverlappedGrid.SyncCell(curPage-1,pageCount);
		m_OverlappedGrid.RefreshCell();
	}
}
