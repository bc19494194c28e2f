/*
 * Wraps a UIOverlappedGrid with paging controls and a loading indicator. It also holds the data
 * and the item controller that the grid cells read through InfoList and ItemCtrl. RefreshGrid
 * copies the given list, then initialises the grid on the first call and re-initialises it on
 * later calls. UpdatePageLabel updates the page text and arrows and notifies the handler. An arrow
 * click slides the current cell aside before the grid pages. Because of this, SetCurUnit must have
 * supplied a cell before either arrow is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

public class OverlappedGrid : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;
    [SerializeField]
    private UISprite          m_LoadingAni;
    [SerializeField]
    private BoxCollider       m_LoadingBlock;
    [SerializeField]
    private UILabel           mLabelPage;
    [SerializeField]
    private GameObject        m_ArrowPre;
    [SerializeField]
    private GameObject        m_ArrowNext;
    [SerializeField]
    private BoxCollider m_ArrowPreBoxCollider;
    [SerializeField]
    private BoxCollider m_ArrowNextBoxCollider;

    /// <summary>
    /// The same list instance is cleared and refilled on each refresh, so anyone holding InfoList
    /// sees the new data.
    /// </summary>
    private List<object> m_InfoList = new List<object>();
    public List<object> InfoList
    {
        get { return m_InfoList; }
    }

    private object m_ItemCtrl;
    public object ItemCtrl
    {
        get
        {
            return m_ItemCtrl;
        }
    }
    public UIOverlappedGrid Grid
    {
        get
        {
            return m_OverlappedGrid;
        }
    }

    private IUpdatePageHandler m_UpdatePageHandler;

	private bool mHasInited = false;

    private TweenPosition m_TweenPos;
    private UIOverlappedCellImp m_Unit;

    private void Awake()
    {
        // Hides the spinner and its input-blocking collider at start.
        Loading = false;
    }

    /// <summary>
    /// Write-only property: true shows the loading sprite and its blocking collider; false hides
    /// both.
    /// </summary>
    public bool  Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// 刷新Grid
    /// </summary>
	public void RefreshGrid<T>(List<T> infoList, IUpdatePageHandler updatePageHandler)
    {
        // The page handler also serves as the item controller.
        RefreshGrid(infoList, updatePageHandler, updatePageHandler);
    }

    public void RefreshGrid<T>(List<T> infoList, object itemCtrl, IUpdatePageHandler updatePageHandler)
    {
        m_ItemCtrl = itemCtrl;
        m_UpdatePageHandler = updatePageHandler;
        StoreNewGoodsList<T>(infoList);
        // The first call initialises the grid with 2; every later call re-initialises the existing
        // grid instead.
        if (!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    public void RefreshState()
    {
        if(m_Unit != null)
            m_Unit.RefreshState();
    }

    /// <summary>
    /// curPage is zero-based, while the label is one-based. With curPage 0 and totalPage 3, the
    /// label is "1/3", the previous arrow is hidden and the next arrow shown. With curPage 2 it
    /// reads "3/3" and the next arrow is hidden.
    /// </summary>
    public void UpdatePageLabel(int curPage, int totalPage)
    {
        if (m_UpdatePageHandler != null)
        {
            m_UpdatePageHandler.OnUpdatePage(curPage, totalPage);
        }
        if (mLabelPage != null)
		    mLabelPage.text = string.Format ("{0}/{1}", curPage + 1, totalPage);
        if (m_ArrowPre != null)
        {
            bool isShow = curPage > 0;
            m_ArrowPre.SetActive(isShow);
        }
        if (m_ArrowNext != null)
        {
            bool isShow = (curPage + 1) < totalPage;
            m_ArrowNext.SetActive(isShow);
        }
	}

    private void InitList(int nPage)
    {
        m_OverlappedGrid.InitGrid(nPage);
    }

    private void ReInitList()
    {
        m_OverlappedGrid.ReInitGrid();
    }

    private void StoreNewGoodsList<T>(List<T> infoList)
    {
        m_InfoList.Clear();

        // Each element is copied into an object list so one grid can hold data of any type T.
        List<object> m_temp = new List<object>();
        for(int i = 0 ; i < infoList.Count ; i ++)
        {
            m_temp.Add(infoList[i]);
        }
        m_InfoList.AddRange(m_temp);
    }

    public void SetCurUnit(UIOverlappedCellImp cell)
    {
        m_Unit = cell;
    }

    public void ShowPre()
    {
        if(m_OverlappedGrid!=null)
            m_OverlappedGrid.ShowPreviouse();
    }
    public void ShowNext()
    {
        if(m_OverlappedGrid!=null)
            m_OverlappedGrid.ShowNext();
    }
    public void ShowPage(int page)
    {
        if(m_OverlappedGrid!=null)
            m_OverlappedGrid.ShowPage(page);
    }

    void OnClickNext()
    {
        // The current cell slides 170 units left over 0.2 seconds, and the grid pages forward once
        // the tween finishes.
        m_TweenPos = TweenPosition.Begin(m_Unit.gameObject, 0.2f, new Vector3(-170, 0, 0));
        m_TweenPos.onFinished = ShowNextPage;

        // The arrow colliders stay off until the tween ends, which blocks repeat clicks mid-slide.
        EnableArrowBoxCollider(false);
    }
    void OnClickPre()
    {
        // The mirror of OnClickNext: the cell slides 170 units right, then the grid pages back.
        m_TweenPos = TweenPosition.Begin(m_Unit.gameObject, 0.2f, new Vector3(170, 0, 0));
        m_TweenPos.onFinished = ShowPrePage;
        EnableArrowBoxCollider(false);
    }

    void ShowNextPage(UITweener tween)
    {
        m_OverlappedGrid.DragNext();
        // Press(false) runs after the drag, and the arrows are re-enabled only after both.
        m_OverlappedGrid.Press(false);
        EnableArrowBoxCollider(true);
    }

    void ShowPrePage(UITweener tween)
    {
        m_OverlappedGrid.DragPrevious();
        m_OverlappedGrid.Press(false);
        EnableArrowBoxCollider(true);
    }

    void EnableArrowBoxCollider(bool isEnable)
    {
        if (m_ArrowPreBoxCollider != null)
        {
            m_ArrowPreBoxCollider.enabled = isEnable;
        }
        if (m_ArrowNextBoxCollider != null)
        {
            m_ArrowNextBoxCollider.enabled = isEnable;
        }
    }

}
