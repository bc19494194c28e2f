/*
 * Drives the paged dancer hot-list window. A list unit registers through RequestSearch, and the
 * request is sent with the page and the hot type stored at show. The reply is passed to that
 * unit's InitDancerHot, and the arrows, page label and empty tip are updated. Replies that arrive
 * while no unit is registered are dropped.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;

public class LiveRoomDancerHot_Ctrl : UIWnd
{
    [SerializeField]
    private LiveRoomDancerHotList mHotList;

    [SerializeField]
    private GameObject m_LeftBtn;
    [SerializeField]
    private GameObject m_RightBtn;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private UILabel m_TipsNoPage;

    /// <summary>
    /// Zero-based last page from the latest reply, used by the last-page button; it is 0 before any
    /// reply.
    /// </summary>
    private int m_LastPage = 0;

    private LiveRoomDancerHotUnit mHotUnit = null;

    /// <summary>
    /// Type of hot list requested; it is set on each show and sent with every page request until
    /// the next show.
    /// </summary>
    private HotType m_HotType;

    private int m_PageCount = 2;

    // Use this for initialization
    void Start()
    {
        // Registered once at start, so every later list reply reaches OnSearchResponse.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLiveRoomHotListRes, OnSearchResponse);
    }
    
    public override void OnShowWnd(WndData wndData)
    {
        // ExData is converted through byte to HotType.
        m_HotType = (HotType)(byte)wndData.ExData;

        if (mHotList)
        {
            // A built grid is reshown; after OnClickCloseBtn cleared HasInit, it is rebuilt with
            // m_PageCount.
            if (mHotList.HasInit)
            {
                mHotList.ShowList();
            }
            else
            {
                mHotList.ReinitList(m_PageCount);
            }
        }

        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LiveRoom_NoHotList");

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void RequestSearch(LiveRoomDancerHotUnit unit)
    {
        mHotUnit = unit;
        RequestHotList(unit.HotPage);
    }

    private void OnSearchResponse(GameMsgBase msg)
    {
        if (mHotUnit != null)
        {
            GameMsg_S2C_GetLiveRoomHotListRes _msg = msg as GameMsg_S2C_GetLiveRoomHotListRes;

            // Used as a page count; 0 becomes 1, so an empty list shows 1/1 and m_LastPage is 0.
            int nTotalPage = _msg.m_nTotalCount;
            if (nTotalPage == 0)
            {
                nTotalPage = 1;
            }

            // Init hot list
            mHotUnit.InitDancerHot(_msg.m_nCurPage, nTotalPage, _msg.mLiveRoomHotList);

            // For example, m_nCurPage 0 of 4 pages gives page 1, hides the left arrow, shows the
            // right and sets m_LastPage to 3.
            int nCurPage = _msg.m_nCurPage + 1;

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

            m_TipsNoPage.gameObject.SetActive(false);
            
            // The empty tip shows only when the first page comes back with no entries.
            if (nCurPage == 1 && _msg.mLiveRoomHotList.Count == 0)
            {
                m_TipsNoPage.gameObject.SetActive(true);
            }

            mLabelPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Lobby_Page", new string[]{"", nCurPage.ToString(), nTotalPage.ToString()});
        }
    }

    private void RequestHotList(int nPage)
    {
        GameMsg_C2S_GetLiveRoomHotList msg = new GameMsg_C2S_GetLiveRoomHotList();
        msg.m_HotType = m_HotType;
        // The page index must fit in a ushort (0–65535).
        msg.m_nPage  = (ushort)nPage;
        
        NetworkMgr.SendMsg(msg);
    }

    public void DestorySearch(LiveRoomDancerHotUnit unit)
    {
        // Only the registered unit can clear itself, so a newer registration survives an older
        // unit's call.
        if (mHotUnit == unit)
        {
            mHotUnit = null;
        }
    }

    private void OnClickCloseBtn()
    {
        // With HasInit cleared, the next show rebuilds the grid.
        ResetHostList();
        UIMgr.HideUI(UIID);
    }

    public void ResetHostList()
    {
        if (mHotList)
        {
            mHotList.HasInit = false;
        }
    }

    private void OnClickBtnFirst()
    {
        // Ignored until a unit is registered to receive the reply.
        if (mHotUnit != null)
        {
            RequestHotList(0);
        }
    }

    private void OnClickBtnLast()
    {
        if (mHotUnit != null)
        {
            RequestHotList(m_LastPage);
        }
    }
}
