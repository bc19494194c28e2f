/*
 * Drives the reward screen, which has two tabs (current-period rewards and season rewards), and
 * passes the chosen tab to the scrolling reward list. Clicking a tab records it in m_eCurTab, then
 * either refreshes from cached reward data or asks the server and waits. The responses for both
 * tabs arrive at one handler, which reads m_eCurTab rather than the message. That handler sets the
 * title, recomputes the page count, swaps the tab sprites and rebuilds the list from page 0. A
 * reward-claim response also rebuilds the list at page 0.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;

/// <summary>
/// CatWalk 活动 -> 变身奖励界面
/// </summary>
public class CatWalkMainUI_Reward : NetMonoBehaviour
{
    [SerializeField]
    private UISprite m_picTab1 = null;
    [SerializeField]
    private UISprite m_picTab2 = null;
    [SerializeField]
    private UILabel m_txtBtn1 = null;
    [SerializeField]
    private UILabel m_txtBtn2 = null;
    [SerializeField]
    private CatWalkMainUI_SeasonRewardList m_SeasonRewardList = null;
    [SerializeField]
    private UILabel m_txtSeasonTitle = null;
    /// <summary>
    /// Rows per page, set in the inspector; the list reads it through ItemCount for paging, and
    /// MathMaxPage uses it for the page count.
    /// </summary>
    [SerializeField]
    private int m_nItemCount = 0;

    private CatWalkRewardTabType m_eCurTab;//当前列表类型
    private int m_nMaxPage = 0;//当前数据的总页数

    public int ItemCount { get { return m_nItemCount; } }

    /// <summary>
    /// 总页数
    /// </summary>
    public int MaxPage { get { return m_nMaxPage; } }

    void Start()
    {
        // Both reward-list responses share one handler, so the tab it renders is whichever tab is
        // current when the response arrives.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes, OnRefreshCatWalkRewardList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes, OnRefreshCatWalkRewardList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRewardRes, OnCatWalkGetRewardRes);
    }

    public void InitReward()
    {
        m_txtBtn1.text = SystemTips.GetTipsContent("CatWalkReward_Tab1");
        m_txtBtn2.text = SystemTips.GetTipsContent("CatWalkReward_Tab2");
        // This runs before a tab is chosen, so the sprites first show the tab kept from the
        // previous opening, or the enum's default value on first use. They are set again once the
        // list is refreshed.
        ChangeTabButtonDepth();
        this.OnClickTab1();
    }

    public void Release()
    {
        
    }

    void OnClickTab1()
    {
        m_eCurTab = CatWalkRewardTabType.Current;

        // When the period rewards were already fetched, the handler is called directly with no
        // message, which it does not read.
        if (CatWalkRewardData.HasGetNormalReward)
        {
            this.OnRefreshCatWalkRewardList(null);
        }
        else
        {
            GameMsg_C2S_TShow_RequestPeriodReward msg = new GameMsg_C2S_TShow_RequestPeriodReward();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes);
        }
    }

    void OnClickTab2()
    {
        m_eCurTab = CatWalkRewardTabType.Season;

        if (CatWalkRewardData.HasGetSeasonReward)
        {
            this.OnRefreshCatWalkRewardList(null);
        }
        else
        {
            GameMsg_C2S_TShow_RequestSeasonReward msg = new GameMsg_C2S_TShow_RequestSeasonReward();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes);
        }
    }

    void OnRefreshCatWalkRewardList(GameMsgBase msg)
    {
        switch (m_eCurTab)
        {
            case CatWalkRewardTabType.Current:  //当前奖励
                // The current tab uses a second title once the time stage is the backstage photo
                // stage or the end.
                if (CatWalkData.TimeStage == CatWalkTimeStage.BackstagePhoto ||
                    CatWalkData.TimeStage == CatWalkTimeStage.End)
                {
                    m_txtSeasonTitle.text = SystemTips.GetTipsContent("CatWalkReward_CurTitle2");
                }
                else
                {
                    m_txtSeasonTitle.text = SystemTips.GetTipsContent("CatWalkReward_CurTitle1");
                }
                break;

            case CatWalkRewardTabType.Season:   //赛季奖励
                m_txtSeasonTitle.text = SystemTips.GetTipsContent("CatWalkReward_SeasonTitle");
                break;

            default:
                break;
        }

        this.MathMaxPage();
        ChangeTabButtonDepth();

        // Every refresh starts at page 0, so switching tabs returns to the first page.
        m_SeasonRewardList.InitRewardList(0, m_eCurTab);
    }

    void OnCatWalkGetRewardRes(GameMsgBase msg)
    {
        m_SeasonRewardList.InitRewardList(0, m_eCurTab);
    }

    /// <summary>
    /// 获取数据的最大页数
    /// </summary>
    void MathMaxPage()
    {
        int nDataCount = 0;
        switch (m_eCurTab)
        {
            case CatWalkRewardTabType.Current:   //当前奖励
                nDataCount = CatWalkRewardData.CurrRewardsCount;
                break;

            case CatWalkRewardTabType.Season:    //赛季奖励
                nDataCount = CatWalkRewardData.SeasonRewardsCount;
                break;

            default:
                Debug.LogError("CatWalkMainUI_Reward MathMaxPage, Error m_eCurTab : " + m_eCurTab);
                break;
        }

        // Ceiling division: 23 rewards at 10 per page gives (23 + 9) / 10 = 3 pages, and 0 rewards
        // gives 0 pages. m_nItemCount has to be above zero here.
        m_nMaxPage = (nDataCount + m_nItemCount - 1) / m_nItemCount;
    }

    /// <summary>
    /// 设置Button绘制优先级
    /// </summary>
    void ChangeTabButtonDepth()
    {
        if (m_picTab1 == null)
        {
            Debug.LogError("CatWalkMainUI_Reward ChangeTabButtonDepth,  m_picTab1 can not be null.");
            return;
        }

        if (m_picTab2 == null)
        {
            Debug.LogError("CatWalkMainUI_Reward ChangeTabButtonDepth,  m_picTab2 can not be null.");
            return;
        }

        // The selected tab gets the _1 sprite and the other tab the plain one; any other tab value
        // leaves both sprites unchanged.
        switch (m_eCurTab)
        {
            case CatWalkRewardTabType.Current:   //当前奖励
                m_picTab1.spriteName = "titai_button_1";
                m_picTab2.spriteName = "titai_button";
                break;
            case CatWalkRewardTabType.Season:    //赛季奖励
                m_picTab1.spriteName = "titai_button";
                m_picTab2.spriteName = "titai_button_1";
                break;
        }
    }

    void OnClickClose()
    {
        this.Release();
        this.gameObject.SetActive(false);
    }
}
