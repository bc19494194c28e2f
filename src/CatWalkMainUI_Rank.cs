/*
 * Controls the rank tab. It derives the page count from the total number of ranks and the items
 * shown per page, and shows the player's own rank. It hands the listing to CatWalkMainUI_RankList,
 * starting at page 0. When a rank-list reply arrives, it recomputes the page count and own rank,
 * then asks the list to refresh.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// 猫步排行-界面功能控制
/// </summary>
public class CatWalkMainUI_Rank : NetMonoBehaviour
{
    #region Member

    // 排行列表
    [SerializeField]
    private CatWalkMainUI_RankList m_RankList;

    // 每页条目
    [SerializeField]
    private int m_nItemCount;

    // 我的排名
    [SerializeField]
    private TweenPosition m_tweenMyRank;

    [SerializeField]
    private UILabel m_txtMyRank;

    // 显示
    private int m_nMaxPage;
    /// <summary>
    /// Tracks whether the own-rank panel is shown; each click flips it and plays the tween in that
    /// direction.
    /// </summary>
    private bool m_isEnableMyRank = false;

    #endregion

    #region Property

    /// <summary>
    /// 每页条目
    /// </summary>
    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    /// <summary>
    /// 最大页数
    /// </summary>
    public int MaxPage
    {
        get
        {
            return m_nMaxPage;
        }
    }
    
    #endregion

    #region Event

    void Start()
    {
        // The rank-list reply is what completes a page request made by
        // CatWalkMainUI_RankList.RefreshList.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRankListRes, OnCatWalkGetRankInfos);
    }

    #endregion

    #region Action

    /// <summary>
    /// 初始化界面数据
    /// </summary>
    public void InitRank()
    {
        // 计算页数
        RefreshPage();

        // Always opens on the first page, which has index 0.
        m_RankList.InitRankList(0);
    }

    /// <summary>
    /// 销毁界面数据
    /// </summary>
    public void Release()
    {
        m_RankList.ReleaseRankList();
    }

    #endregion

    #region Private

    /// <summary>
    /// 关闭按钮回调
    /// </summary>
    private void OnClickClose()
    {
        Release();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 我的排名按钮回调
    /// </summary>
    private void OnClickMyRank()
    {
        m_isEnableMyRank = !m_isEnableMyRank;
        m_tweenMyRank.Play(m_isEnableMyRank);
    }

    /// <summary>
    /// 消息回调-获取排名信息
    /// </summary>
    /// <param name="msg">消息内容</param>
    private void OnCatWalkGetRankInfos(GameMsgBase msg)
    {
        // 尝试添加数据（可能已经请求到了）
        RefreshPage();

        m_RankList.RefreshList();
    }

    /// <summary>
    /// 刷新页数
    /// </summary>
    private void RefreshPage()
    {
        // This is a ceiling division, and m_nItemCount must be nonzero. For example, 23 ranks at
        // 10 per page gives (23 + 9) / 10 = 3 pages.
        m_nMaxPage = (int)((CatWalkRankData.MaxRankCount + m_nItemCount - 1) / m_nItemCount);

        // 设置排名
        if (CatWalkRankData.SelfGroupRank == 0)
        {
            m_txtMyRank.text = SystemTips.GetTipsContent("CatWalkMain_NoRank");
        }
        else
        {
            m_txtMyRank.text = "No." + CatWalkRankData.SelfGroupRank;
        }
    }

    #endregion
}
