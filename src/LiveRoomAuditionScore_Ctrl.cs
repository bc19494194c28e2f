/*
 * Drives a paged audition-score window and also shows the viewer's own place and score. A list
 * unit registers through RequestSearch, and a page request goes to the server. The reply is handed
 * back to that unit, and the arrows, page label and empty tip are updated. Only one unit is
 * registered at a time, and list replies are dropped while none is. Each show also asks for the
 * viewer's place, which OnGetMyScore writes into the ranking labels.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Room;

public class LiveRoomAuditionScore_Ctrl : UIWnd
{
    [SerializeField]
    private LiveRoomAuditionScoreList mAuditionScoreList;

    [SerializeField]
    private GameObject m_LeftBtn;
    [SerializeField]
    private GameObject m_RightBtn;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private UILabel m_TipsNoPage;

    [SerializeField]
    private UILabel m_LabelMyScore;
    [SerializeField]
    private UILabel m_LabelRanking;

    /// <summary>
    /// Zero-based index of the final page, taken from the latest list reply for the last-page
    /// button; it is 0 until a reply arrives.
    /// </summary>
    private int m_LastPage = 0;

    /// <summary>
    /// Unit whose page request is outstanding; OnSearchResponse does nothing while this is null.
    /// </summary>
    private LiveRoomAuditionScoreUnit mAuditionScoreUnit = null;

    /// <summary>
    /// Passed to the list's ReinitList whenever the grid has to be rebuilt.
    /// </summary>
    private int m_PageCount = 2;

    // Use this for initialization
    void Start()
    {
        // Handlers are added once at start, so replies to every later request reach
        // OnSearchResponse and OnGetMyScore.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLiveRoomAuditionScoreListRes, OnSearchResponse);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyAuditionScore, OnGetMyScore);
    }
    
    public override void OnShowWnd(WndData wndData)
    {
        // A built grid is only reshown; on first show, or after OnClickCloseBtn cleared HasInit,
        // it is rebuilt and marked initialised.
        if (mAuditionScoreList)
        {
            if (mAuditionScoreList.HasInit)
            {
                mAuditionScoreList.ShowList();
            }
            else
            {
                mAuditionScoreList.ReinitList(m_PageCount);
            }
        }

        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LiveRoom_NoAuditionScore");

        // Sent on every show; the reply fills the ranking and score labels in OnGetMyScore.
        GameMsg_C2S_GetMyAuditionScore msg = new GameMsg_C2S_GetMyAuditionScore();
        NetworkMgr.SendMsg(msg);

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void RequestSearch(LiveRoomAuditionScoreUnit unit)
    {
        mAuditionScoreUnit = unit;
        RequestAuditionScoreList(unit.ScorePage);
    }

    void OnGetMyScore(GameMsgBase msg)
    {
        GameMsg_S2C_GetMyAuditionScore _msg = msg as GameMsg_S2C_GetMyAuditionScore;

        string str = _msg.m_Place.ToString();
        // Place 0 means no ranking, so a tip text replaces the number; place 5 shows as "5".
        if (_msg.m_Place == 0)
        {
            str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LiveRoom_AuditionNoRanking");
        }
        m_LabelRanking.text = str;

        // The score label is read from RoomData rather than from this reply.
        m_LabelMyScore.text = RoomData.MyAuditionScore.ToString();
    }

    private void OnSearchResponse(GameMsgBase msg)
    {
        if (mAuditionScoreUnit != null)
        {
            GameMsg_S2C_GetLiveRoomAuditionScoreListRes _msg = msg as GameMsg_S2C_GetLiveRoomAuditionScoreListRes;

            // The total is used as a page count and raised from 0 to 1, so an empty result reads
            // as page 1 of 1 and m_LastPage becomes 0 rather than -1.
            int nTotalPage = _msg.m_nTotalCount;
            if (nTotalPage == 0)
            {
                nTotalPage = 1;
            }

            // Init score room
            mAuditionScoreUnit.InitScore(_msg.m_nCurPage, nTotalPage, _msg.mLiveRoomHotList);

            // The reply's page is zero-based, but the label and arrow checks use one-based
            // numbers; m_nCurPage 2 becomes page 3.
            int nCurPage = _msg.m_nCurPage + 1;

            m_LastPage = nTotalPage - 1;

            bool bLeft = true;
            bool bRight = true;

            // With 3 pages, page 1 hides the left arrow, page 3 hides the right and page 2 shows
            // both; a single page hides both.
            if (nTotalPage == 1)
            {
                bLeft = false;
                bRight = false;
            }
            else if (nCurPage == 1)
            {
                bLeft = false;
            }
            else if (nCurPage == nTotalPage)
            {
                bRight = false;
            }

            m_LeftBtn.SetActive(bLeft);
            m_RightBtn.SetActive(bRight);

            m_TipsNoPage.gameObject.SetActive(false);

            // The empty tip appears only when the first page has no entries.
            if (nCurPage == 1 && _msg.mLiveRoomHotList.Count == 0)
            {
                m_TipsNoPage.gameObject.SetActive(true);
            }

            mLabelPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Lobby_Page", new string[]{"", nCurPage.ToString(), nTotalPage.ToString()});
        }
    }

    private void RequestAuditionScoreList(int nPage)
    {
        GameMsg_C2S_GetLiveRoomAuditionScoreList msg = new GameMsg_C2S_GetLiveRoomAuditionScoreList();
        // The page index must fit in a ushort (0–65535).
        msg.m_nPage  = (ushort)nPage;
        
        NetworkMgr.SendMsg(msg);
    }

    public void DestorySearch(LiveRoomAuditionScoreUnit unit)
    {
        // Only the registered unit can clear the registration, so an older unit cannot drop a
        // newer one's request.
        if (mAuditionScoreUnit == unit)
        {
            mAuditionScoreUnit = null;
        }
    }

    private void OnClickCloseBtn()
    {
        // Clearing HasInit makes the next OnShowWnd rebuild the grid instead of reshowing it.
        ResetScoreList();
        UIMgr.HideUI(UIID);
    }

    private void ResetScoreList()
    {
        if (mAuditionScoreList)
        {
            mAuditionScoreList.HasInit = false;
        }
    }

    private void OnClickBtnFirst()
    {
        // First and last do nothing until a unit is registered, since the reply needs a unit to
        // fill.
        if (mAuditionScoreUnit != null)
        {
            RequestAuditionScoreList(0);
        }
    }

    private void OnClickBtnLast()
    {
        if (mAuditionScoreUnit != null)
        {
            RequestAuditionScoreList(m_LastPage);
        }
    }
}
