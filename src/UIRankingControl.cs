/*
 * Shows a paged list of ranking types fetched from the server. Showing the window resets paging
 * and sends the first page request. It also starts a coroutine that loads the background texture
 * before revealing the main content. Each request turns on a loading indicator and waits for a
 * success message; that message's handler, registered in Awake, derives the page count, updates
 * the label and buttons, and fills the active type list. Navigation only sets the requested page
 * and resends, so the current page changes when a reply arrives or when ClearData runs.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups a byte type id with a column-title prefab and an item prefab.
/// </summary>
public class DetailPrefabGroup
{
    public byte TypeId { get; set; }
    public GameObject ColTitlePrefab { get; set; }
    public GameObject ItemPrefab { get; set; }
}

public class UIRankingControl : UIWnd
{
    [SerializeField]
    RankingTypeGrid m_TypeGrid;
    [SerializeField]
    GameObject m_PrevBtn;
    [SerializeField]
    GameObject m_NextBtn;
    [SerializeField]
    UILabel m_TipsLabel;
    [SerializeField]
    GameObject m_RankLoading;
    [SerializeField]
    UIRankingDetailControl m_RankingDetailCtrl;
    [SerializeField]
    GameObject m_RankingRules;
    [SerializeField]
    GameObject m_GORankDetail;
    [SerializeField]
    UITexture m_TexBackground;
    [SerializeField]
    GameObject m_Explain;
    [SerializeField]
    PlayMakerFSM m_OpenDetail;
    [SerializeField]
    UILabel m_pageLabel;

    /// <summary>
    /// m_nCurrentPage is the zero-based page confirmed by the last reply, m_nRequestPage is the
    /// page sent in the next request, and m_nPageCount is derived from the reply's total.
    /// </summary>
    ushort m_nCurrentPage = 0;
    ushort m_nRequestPage = 0;
    ushort m_nPageCount = 0;

    /// <summary>
    /// The same name is used to load the texture on show and to release it on hide.
    /// </summary>
    string m_strBackgroundName = "bj_13";

    public override UIFlag UIID
    {
        get { return UIFlag.ui_ranking; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingTypesSuc, OnGetRankingTypesSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        try
        {
            ClearData();
            m_TipsLabel.text = SystemTips.GetTipsContent("Ranking_Tip");
            m_TypeGrid.InitGrid();
            RequestRankingTypeInfo();
            StartCoroutine(InitDetailUI());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {

        }

    }

    public override void OnHideWnd()
    {
        m_TexBackground.mainTexture = null;
        ExtraLoader.ReleaseExtraTexture(m_strBackgroundName, null);
        ClearData();
        m_RankingDetailCtrl.ClearDatas();
        base.OnHideWnd();
    }

    public void ShowDetail(bool isActive)
    {
        m_GORankDetail.SetActive(isActive);
    }
    /// <summary>
    /// Does nothing while the loading indicator is active, so no second request is sent while one
    /// is outstanding.
    /// </summary>
    public void RerequestCurrentPage()
    {
        if (!m_RankLoading.activeInHierarchy)
        {
            m_nRequestPage = m_nCurrentPage;
            RequestRankingTypeInfo();
        }
    }

    /// <summary>
    /// Only the direction counts: the page moves by one whatever the distance, so current page 2
    /// with newPage 5 requests page 3.
    /// </summary>
    public void TurnPage(int newPage)
    {
        if (newPage < m_nCurrentPage)
        {
            OnClickPrevPage();
        }
        else if (newPage > m_nCurrentPage)
        {
            OnClickNextPage();
        }
    }

    /// <summary>
    /// Steps the loader's enumerator one step per frame, then sets the texture only if one was
    /// loaded; ReadyShow and the FSM event are set either way.
    /// </summary>
    System.Collections.IEnumerator InitDetailUI()
    {
        m_RankingDetailCtrl.gameObject.SetActive(false);
        m_Explain.gameObject.SetActive(false);
        m_RankingRules.SetActive(false);
        ShowDetail(false);
        System.Collections.IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_strBackgroundName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        Texture tempNewTex = ExtraLoader.GetExtraTexture(m_strBackgroundName);
        if (tempNewTex != null)
        {
            m_TexBackground.mainTexture = tempNewTex;
        }
        ReadyShow = true;
        m_OpenDetail.SendEvent("ShowMainContent");
    }

    void RequestRankingTypeInfo()
    {
        if (m_TypeGrid != null)
        {
            m_RankLoading.SetActive(true);
            // The grid's PageSize is also the divisor in the reply handler, so the two stay
            // consistent.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetRankingTypes() { CurrentPage = m_nRequestPage, PageSize = m_TypeGrid.PageSize });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRankingTypesSuc);
        }
        else
        {
            Debug.LogWarning("m_TypeGrid is null, you may lost the reference in UIRankingControl.");
        }
    }

    private void OnGetRankingTypesSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetRankingTypesSuc getTypeSucMsg = msg as GameMsg_S2C_GetRankingTypesSuc;
        if (getTypeSucMsg != null)
        {
            // Ceiling division: Total 25 with PageSize 10 gives 2 + 1 = 3 pages, while Total 20
            // gives exactly 2.
            int ext = getTypeSucMsg.Total % m_TypeGrid.PageSize == 0 ? 0 : 1;
            m_nPageCount = (ushort)(getTypeSucMsg.Total / m_TypeGrid.PageSize + ext);
            m_nCurrentPage = getTypeSucMsg.CurrentPage;
            // The label is one-based, so page 0 of 3 reads "1/3".
            int thisPage = m_nCurrentPage + 1;
            m_pageLabel.text = thisPage.ToString() + "/" + m_nPageCount.ToString();
            ChangeBtnState();
            m_TypeGrid.CurrentActiveTypeList.InitItems(getTypeSucMsg.RankingTypeInfos, m_nPageCount, m_nCurrentPage);
            m_RankLoading.SetActive(false);
        }
        else
        {
            Debug.LogError("UIRankingControl.OnGetRankingTypesSuc's parameter is null.");
        }
    }

    private void ChangeBtnState()
    {
        if (m_PrevBtn != null)
        {
            if (m_nCurrentPage <= 0)
            {
                m_PrevBtn.SetActive(false);
            }
            else
            {
                m_PrevBtn.SetActive(true);
            }
        }
        if (m_NextBtn != null)
        {
            // The ushort is promoted to int, so with zero pages the bound is -1 and the next
            // button is hidden.
            if (m_nCurrentPage >= m_nPageCount - 1)
            {
                m_NextBtn.SetActive(false);
            }
            else
            {
                m_NextBtn.SetActive(true);
            }
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickPrevPage()
    {
        if (m_nCurrentPage > 0)
        {
            --m_nRequestPage;
            RequestRankingTypeInfo();
        }
        else
        {
            Debug.LogWarning("m_nCurrentPage cannot be less than 0.");
        }
    }

    private void OnClickNextPage()
    {
        if (m_nCurrentPage < m_nPageCount - 1)
        {
            // Derived from the confirmed page, so repeated clicks before a reply request the same
            // page.
            m_nRequestPage = (ushort)(m_nCurrentPage + 1);
            RequestRankingTypeInfo();
        }
        else
        {
            Debug.LogWarning("m_nCurrentPage cannot be greater than  the total number of pages(" + m_nPageCount.ToString() + ").");
        }
    }

    /// <summary>
    /// Called on both show and hide, so the window always reopens at the first page.
    /// </summary>
    private void ClearData()
    {
        m_nRequestPage = 0;
        m_nCurrentPage = 0;
        m_nPageCount = 0;
    }
}
