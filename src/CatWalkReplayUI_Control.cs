using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;

/// <summary>
/// Match record window: pages recorded matches and shows "page/total".
/// </summary>
public class CatWalkReplayUI_Control : UIWnd
{
    [SerializeField]
    CatWalkReplayUI_List m_replayList;
    [SerializeField]
    int m_nItemCount;
    [SerializeField]
    UILabel m_txtPage;

    int m_nMaxPage;

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int MaxPage
    {
        get
        {
            return m_nMaxPage;
        }
    }

    public override void OnHideWnd()
    {
        m_replayList.ReleaseReplayList();
        // The list releases its items before the cached record data is cleared.
        CatWalkReplayData.ReleaseCatWalkReplayPKData();
        base.OnHideWnd();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRecordListRes, OnCatWalkReplayList);
        m_replayList.InitReplayList(0);
    }

    public void RefreshPage(int nPage)
    {
        // Pages are 0-based inside and shown 1-based. For example, page 0 of 3 shows "1/3".
        nPage++;
        m_txtPage.text = nPage.ToString() + "/" + m_nMaxPage.ToString();
    }

    void OnCatWalkReplayList(GameMsgBase msg)
    {
        // Rounds up. For example, 11 records with 5 per page give (11+4)/5 = 3 pages. An item
        // count of 0 would divide by zero. It is set first, as drawing the list reads MaxPage.
        m_nMaxPage = ((int)CatWalkReplayData.TotalCount + m_nItemCount - 1) / m_nItemCount;
        m_replayList.RefreshList();
        RefreshPage(m_replayList.CurPage);
    }

    void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
