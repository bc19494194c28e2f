/*
 * Drives the paged live-room score window. A score unit registers through RequestSearch, and a
 * byte-sized page request goes to the server. The reply is handed to that unit's InitScores, and
 * the arrows, page label and empty tip are updated. Replies that arrive while no unit is
 * registered are dropped.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

public class LiveRoomScoreUI_Ctrl : UIWnd 
{
	[SerializeField]
	private LiveRoomUI_DScoreList mScoreList;

    [SerializeField]
	private GameObject m_LeftBtn;
    [SerializeField]
	private GameObject m_RightBtn;

    [SerializeField]
    private UILabel mLabelPage;
    [SerializeField]
    private UILabel m_TipsNoPage;

    /// <summary>
    /// Zero-based last page from the latest reply; the last-page button requests it, and it is 0
    /// before any reply.
    /// </summary>
    private int m_LastPage = 0;

    /// <summary>
    /// Unit awaiting a reply; it is set by RequestSearch and cleared by DestorySearch only when
    /// that same unit calls.
    /// </summary>
    private LiveRoomUI_DScoreUnit mScoreUnit= null;

    private int m_PageCount = 2;

    // Use this for initialization
    void Start()
    {
        // Added once at start, so every later score reply comes here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLiveRoomScoreListRes, OnSearchResponse);
    }
    
    public override void OnShowWnd(WndData wndData)
    {
        if (mScoreList)
        {
            // Reshows a built grid; on first show, or after a close through OnClickCloseBtn, it
            // rebuilds it with m_PageCount.
            if (mScoreList.HasInit)
            {
                mScoreList.ShowList();
            }
            else
            {
                mScoreList.ReinitList(m_PageCount);
            }
        }

        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LiveRoom_NoScore");

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void DestorySearch(LiveRoomUI_DScoreUnit unit)
    {
        if (mScoreUnit == unit)
        {
            mScoreUnit = null;
        }
    }

    public void RequestSearch(LiveRoomUI_DScoreUnit unit)
    {
        mScoreUnit = unit;
        RequestServerScore(unit.ScorePage);
    }

    private void RequestServerScore(int nPage)
    {
        GameMsg_C2S_GetLiveRoomScoreList msg = new GameMsg_C2S_GetLiveRoomScoreList();
        // The page index must fit in a byte (0–255).
        msg.m_nPage = (byte)nPage;
        NetworkMgr.SendMsg(msg);
    }

    void OnSearchResponse(GameMsgBase msg)
    {
        if (mScoreUnit != null)
        {
            GameMsg_S2C_GetLiveRoomScoreListRes _msg = (GameMsg_S2C_GetLiveRoomScoreListRes)(msg);

            // Treated as a page count and raised from 0 to 1, so an empty result shows page 1 of 1
            // and m_LastPage becomes 0.
            int nTotalPage = _msg.m_nTotalCount;
            if(nTotalPage == 0)
            {
                nTotalPage = 1;
            }

            // Init score room
            mScoreUnit.InitScores(_msg.m_nCurPage, nTotalPage, _msg.mLiveRoomScoreList);

            // The server page is zero-based; m_nCurPage 1 of 2 pages gives page 2, which hides
            // only the right arrow.
            int nCurPage =  _msg.m_nCurPage + 1;

            m_LastPage = nTotalPage - 1;

            bool bLeft = true;
            bool bRight = true;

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

            mLabelPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Lobby_Page", new string[] { "", nCurPage.ToString(), nTotalPage.ToString() });

            m_TipsNoPage.gameObject.SetActive(false);

            // The empty tip is shown only for an empty first page.
            if (nCurPage == 1 && _msg.mLiveRoomScoreList.Count == 0)
            {
                m_TipsNoPage.gameObject.SetActive(true);
            }
        }
    }

    private void OnClickCloseBtn()
    {
        ResetRoomList();
        UIMgr.HideUI(UIID);
    }

    public void ResetRoomList()
    {
		// Clearing HasInit makes the next OnShowWnd call ReinitList.
		if (mScoreList)
		{
			mScoreList.HasInit = false;
		}
    }

    private void OnClickBtnFirst()
    {
        // Does nothing until a unit is registered.
        if (mScoreUnit != null)
        {
            RequestServerScore(0);
        }
    }

    private void OnClickBtnLast()
    {
        if (mScoreUnit != null)
        {
            RequestServerScore(m_LastPage);
        }
    }
}
