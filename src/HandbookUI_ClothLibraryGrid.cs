/*
 * Holds the cloth-library list shown by a UIOverlappedGrid and drives that grid. RefreshGrid
 * copies the incoming list, then initialises the grid on the first call or reinitialises it on
 * later calls. Page cells read TotalGoodsCount and InfoList back from this component, and report
 * page changes through UpdatePageLabel. The Loading setter toggles a spinner and a blocking
 * collider while a page fills, and SetHandler stores the handler that page cells read when they
 * create their items.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic.Handbook;

//服装库的网格
public class HandbookUI_ClothLibraryGrid : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid		mOverlappedGrid;
    [SerializeField]
    private UISprite                mLoadingAni;
    [SerializeField]
    private BoxCollider             mLoadingBlock;
    [SerializeField]
    private UILabel                 mLabelPage;

    /// <summary>
    /// Set on the first RefreshGrid so InitGrid runs once; every later refresh goes through
    /// ReInitList instead.
    /// </summary>
    private bool                    mHasInited = false;
    private List<CHandbookInfo> mInfoList = new List<CHandbookInfo>();

    public bool Loading
    {
        set
        {
            if (mLoadingAni != null)
            {
                mLoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            if (mLoadingBlock != null)
            {
                mLoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }

    /// <summary>
    /// Read by each page cell in CreateGoods, where it is only given to items whose HasInit() is
    /// false.
    /// </summary>
    public IHandbookUI_LibraryHandler Handbook_ClothLibraryHandler
    {
        get;
        private set;
    }

    public int TotalGoodsCount
    {
        get
        {
            return mInfoList.Count;
        }
    }

    /// <summary>
    /// 当前列表显示的服装信息列表
    /// </summary>
    public List<CHandbookInfo> InfoList
    {
        get
        {
            return mInfoList;
        }
    }

    void Awake()
    {
        // Hides the spinner and blocker at startup; a missing reference only logs a warning.
        Loading = false;
    }

    public void RefreshGrid(List<CHandbookInfo> infoList)
    {
        StoreNewGoodsList(infoList);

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

    public void SetHandler(IHandbookUI_LibraryHandler handler)
    {
        Handbook_ClothLibraryHandler = handler;
    }

    private void StoreNewGoodsList(List<CHandbookInfo> infoList)
    {
        // Copies into the owned list rather than keeping the caller's reference, so later changes
        // to the passed list don't alter what cells read; a null argument throws in AddRange.
        mInfoList.Clear();
        mInfoList.AddRange(infoList);
    }

    private void InitList(int nPage)
    {
        mOverlappedGrid.InitGrid(nPage);
    }

    public void ReInitList()
    {
        mOverlappedGrid.ReInitGrid();
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        // curPage is zero-based, so page 0 of 3 shows as "1/3".
        mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);
    }
}
