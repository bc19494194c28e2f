/*
 * Shows the praise records one player received in one ceremony log, one page at a time.
 * InitPraiseDetail stores the log id and player info and re-initialises the paged list. Each page
 * cell calls RequestSearch, which makes that cell the current one and sends a request for its page
 * and page size. OnSearchResponse, registered in Start, accepts only replies for the stored log
 * and player while a cell is waiting. It then waits for the list to be ready, fills the cell and
 * updates the page label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Tips;

public class DanceGroup_CeremonyPraiseDetail : NetMonoBehaviour
{
    [SerializeField]
    private DanceGroup_CeremonyPraiseList m_PraiseList = null;

    [SerializeField]
    private UILabel m_LabelPage = null;

    private CeremonyPraiseGainedInfo m_GainedInfo = null;

    private uint m_nLogID = 0;

    private bool m_bListInit = false;

    private DanceGroup_CeremonyPraiseUnit m_PraiseUnit = null;

    private int m_nPageCount = 2;

    public void InitPraiseDetail(uint logID, CeremonyPraiseGainedInfo info)
    {
        m_nLogID = logID;
        m_GainedInfo = info;

        m_nPageCount = 2;
        m_PraiseList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }

    public void ClearPraiseDetail()
    {
        if (m_PraiseUnit != null)
        {
            m_PraiseUnit.OnCellHide();
        }
    }

    /// <summary>
    /// Clears the stored cell only when it is the one being removed, so a cell that is already
    /// detached cannot drop a newer one.
    /// </summary>
    public void DestorySearch(DanceGroup_CeremonyPraiseUnit praiseUnit)
    {
        if (m_PraiseUnit == praiseUnit)
        {
            m_PraiseUnit = null;
        }
    }

    public void RequestSearch(DanceGroup_CeremonyPraiseUnit praiseUnit)
    {
        m_PraiseUnit = praiseUnit;
        RequestServerPraiseInfo(praiseUnit.PraisePage, praiseUnit.PraiseCount);
    }

    public void RequestServerPraiseInfo(int page, int count)
    {
        // Nothing is sent before InitPraiseDetail has supplied player info.
        if (m_GainedInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestCeremonyPraise()
            {
                m_nLogID = this.m_nLogID,
                m_nRoleID = m_GainedInfo.m_nRoleID,
                m_nPage = page,
                m_nCount = count,
            });
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCeremonyPraiseRes, OnSearchResponse);
    }

    private void OnSearchResponse(GameMsgBase msg)
    {
        if (m_PraiseUnit != null)
        {
            GameMsg_S2C_RequestCeremonyPraiseRes getRes = msg as GameMsg_S2C_RequestCeremonyPraiseRes;
            if (getRes != null && m_GainedInfo != null)
            {
                // Replies for another log or another player are ignored.
                if (getRes.m_nLogID == m_nLogID && getRes.m_nRoleID == m_GainedInfo.m_nRoleID)
                {
                    StartCoroutine(InitList(getRes.m_nCurPage, getRes.m_nTotleCount, getRes.m_ListPraiseInfo));
                }
            }
        }
    }

    private IEnumerator InitList(int page, int totle, List<CeremonyPraiseSendInfo> infoList)
    {
        // Waits one frame at a time until InitPraiseDetail has run.
        while (!m_bListInit)
        {
            yield return null;
        }
        m_PraiseUnit.InitInfoList(page, totle, infoList, m_GainedInfo);
        int tempTotalCount = totle;
        int tempPageCount = m_PraiseUnit.PraiseCount;
        // Rounds up, for example 17 records at 8 per page gives 3 pages; 0 records gives 0, which
        // is raised to 1 below.
        int tempTotalPage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        if (tempTotalPage == 0)
        {
            tempTotalPage++;
        }
        // The page is shown counting from 1, out of at least 1 page.
        m_LabelPage.text = SystemTips.GetTipsContent("Ceremony_RecordPage", string.Empty, (page + 1).ToString(), tempTotalPage.ToString());
    }

    private void OnClickCloseBtn()
    {
        // Hides the current cell first, which also detaches it through DestorySearch.
        ClearPraiseDetail();
        gameObject.SetActive(false);
    }
}
