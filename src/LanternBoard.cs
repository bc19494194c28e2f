/*
 * Drives a paged friend ranking board: InitLanternBoard fills the player's own rank labels and
 * builds the list, list cells call RequestSearch to send a page request, and the server's reply is
 * applied to the cell held in m_RankUnit. Only the most recent requesting cell is held.
 * DestorySearch drops it when that cell hides or is destroyed, and a reply that arrives with no
 * held cell skips the list. Start registers the handlers for both the list reply and the own-rank
 * refresh, and each of them refreshes the player's own labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器提供数据
/// </summary>
public class LanternBoard : NetMonoBehaviour
{
    // 分页逻辑
    [SerializeField]
    private LanternBoardList m_RankList;
    [SerializeField]
    private UILabel m_LabelPage;

    [SerializeField]
    private UILabel m_LabelMyPos;
    [SerializeField]
    private UILabel m_LabelMyRank;
    [SerializeField]
    private UILabel m_LabelMyStar;

    private bool m_bListInit;

    private LanternBoardUnit m_RankUnit;
    private int m_nPageCount = 2;

    public void InitLanternBoard()
    {
        InitMyRankInfo();

        //当前容器为2，如果这个值过小，请求会频繁出现，
        //如果值过大，会引起List加载数据卡帧。
        //所以选择请求一次6条，容器两次
        m_nPageCount = 2;
        // The first call creates the grid with this many cells; later calls only reinitialise it,
        // so the count cannot change afterwards.
        m_RankList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }

    #region 供Cell调用的方法
    // 步骤：
    // cell创建时候，initCell。
    // cell显示时候，donwload data
    // cell被select，download data
    // cell隐藏时候, destroy init，会调用destorySearch（）

    public void DestorySearch(LanternBoardUnit rankUnit)
    {
        // Only the cell that is still awaiting a reply releases the claim; another cell that asked
        // later keeps it.
        if (m_RankUnit == rankUnit)
        {
            m_RankUnit = null;
        }
    }

    public void RequestSearch(LanternBoardUnit rankUnit)
    {
        m_RankUnit = rankUnit;
        RequestServerRank(rankUnit.RankPage, rankUnit.RankCount);
    }

    #endregion

    #region unity
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RefreshMyLanternRank, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestLanternRankListRes, OnSearchResponse);
    }

    #endregion

    /// <summary>
    /// All values come from LanternData, so calling this again after the server updates that data
    /// refreshes the labels.
    /// </summary>
    private void InitMyRankInfo()
    {
        // 服务器可更新玩家自身的信息
        m_LabelMyPos.text = PrideLor.Client.Logic.Lantern.LanternData.m_MyBestZoneName.ToString() + "-" + PrideLor.Client.Logic.Lantern.LanternData.m_MyBestStageName.ToString();
        m_LabelMyRank.text = PrideLor.Client.Logic.Lantern.LanternData.m_MyRank.ToString();
        m_LabelMyStar.text = PrideLor.Client.Logic.Lantern.LanternData.m_StarCount.ToString();
    }

    private void RequestServerRank(int page, int count)
    {
        PrideLor.Client.Network.Lantern.GameMsg_C2S_RequestLanternRankList _msg = new PrideLor.Client.Network.Lantern.GameMsg_C2S_RequestLanternRankList();
        _msg.m_RequestPage = (UInt16)page;
        PrideLor.Client.Network.NetworkMgr.SendMsg(_msg);
    }

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    private void OnRefreshMyLanternRank(PrideLor.Client.Network.GameMsgBase msg)
    {
        InitMyRankInfo();
    }

    private void OnSearchResponse(PrideLor.Client.Network.GameMsgBase msg)
    {
        if (m_RankUnit != null)
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes _res = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes;
            if (_res != null)
            {
                StartCoroutine(InitList(_res.m_nCurPage, _res.m_nTotalCount, _res.m_FriendRankList));
            }
        }

        InitMyRankInfo();
    }

    private IEnumerator InitList(UInt16 page, UInt16 totle, List<PrideLor.Client.Network.Lantern.LanternFriendRank> rankList)
    {
        // Waits frame by frame until InitLanternBoard has built the list, so an early reply is not
        // applied to an unbuilt grid.
        while (!m_bListInit)
        {
            yield return null;
        }

        m_RankUnit.InitRanks(page, totle, rankList);
        // 分页数
        int tempTotalCount = totle;
        int tempPageCount = m_RankUnit.RankCount;
        // Ceiling division: 13 entries at 6 per page gives 13 / 6 + 1 = 3 pages, while 12 entries
        // give exactly 2.
        int tempTotalPage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        // 容错，防止totalpage为0的情况
        if (tempTotalPage == 0)
        {
            // Zero entries give 0 pages, which would otherwise show as page 1 of 0.
            tempTotalPage++;
        }
        // A page value of 0 is shown as 1; the first format argument is left empty.
        m_LabelPage.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), tempTotalPage.ToString() });

    }

}
