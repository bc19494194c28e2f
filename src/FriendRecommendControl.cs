/*
 * Window that asks the server for a batch of recommended players (all, male or female) and lists
 * them under a refresh cooldown. Opening or refreshing disables the three refresh buttons, shows
 * loading and sends a request with the current row count. The result handler shows any error tip,
 * updates the cooldown, hides loading and fills the list from FriendRecommendData. While the
 * cooldown is positive, Update redraws the countdown each frame and the buttons stay disabled. A
 * new-player guide arrow moves between the add-friend dock and the close dock by guide step and
 * quest state.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common.Messengers;

public class FriendRecommendControl : UIMenuWnd
{
    [SerializeField]
    private FriendRecommendList m_FriendRecommendList;
    [SerializeField]
    private FriendRecommendOption m_FriendRecommendOption;
    [SerializeField]
    private UIImageButton m_BtnRefreshAll;
    [SerializeField]
    private UIImageButton m_BtnRefreshBoy;
    [SerializeField]
    private UIImageButton m_BtnRefreshGirl;
    [SerializeField]
    private UILabel m_LabelCDTime;
    [SerializeField]
    private UILabel m_LabelCDTips;
    [SerializeField]
    private GameObject m_GoLoading;
    [SerializeField]
    private Transform m_NewGuideAddFriendDock;
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    /// <summary>
    /// Values are sent as m_nRefreshType in the request.
    /// </summary>
    private enum RefreshType : byte
    {
        All = 0, Boy = 1, Girl = 2,
    }
    /// <summary>
    /// True only while FriendRecommendData reports a positive cooldown; Update redraws the
    /// countdown only then.
    /// </summary>
    private bool m_bNeedCount = false;
    /// <summary>
    /// Reused each frame to split the cooldown into minutes and seconds.
    /// </summary>
    private GameTime mGT = new GameTime();

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_friendrecommend;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Clears rows and the guide arrow. It then removes the listener _InitWnd added, so it does
        // not fire after closing, and broadcasts NewGuide_ShowGuideArrow.
        m_FriendRecommendList.ClearAllItem();
        //引导相关
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnCloseInfoCard", ShowNewGuideArrow);
        Messenger.Broadcast("NewGuide_ShowGuideArrow");
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // _InitWnd adds it again.
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnCloseInfoCard", ShowNewGuideArrow);
        this._InitWnd();
        base.OnRefreshWnd();
    }

    //界面初始化刷新显示方法
    private void _InitWnd()
    {
        m_GoLoading.SetActive(false);
        m_BtnRefreshAll.isEnabled = false;
        m_BtnRefreshBoy.isEnabled = false;
        m_BtnRefreshGirl.isEnabled = false;
        m_FriendRecommendOption.HideObject();
        // Each open or refresh requests the mixed batch; the buttons stay disabled until SetCDInfo
        // runs in the result handler.
        RequestRefreshFriendRecommend((byte)RefreshType.All);
        //引导相关
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnCloseInfoCard", ShowNewGuideArrow);
        ShowGuideArrowClose();
    }

    //收取用户信息请求，打开功能菜单
    public void RequestPlayerOption(Transform playerTrans, PlayerInfo playerInfo)
    {
        if (playerInfo != null)
        {
            m_FriendRecommendOption.ShowOptionList(playerTrans, playerInfo);
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecommendFriendsResult, OnGetFriendRecommendRes);
    }

    //刷新机会的剩余时间倒计时
    void Update()
    {
        if (m_bNeedCount == true)
        {
            SetCDInfo();
        }
    }

    //获取好友推荐结果
    private void OnGetFriendRecommendRes(GameMsgBase msg)
    {
        var gmsg = msg as GameMsg_S2C_GetRecommendFriendsResult;
        if (gmsg != null)
        {
            if (gmsg.m_nErrorType != (byte)RecommendFriendsError.RecommendFriendsError_Success)
            {
                // The error tip key is the prefix plus the numeric error, e.g. error 3 looks up
                // "FriendRecommend_Error_3".
                string str = SystemTips.GetTipsContent("FriendRecommend_Error_" + gmsg.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(str);
            }
        }
        // Runs even after an error or a message of another type, so buttons come back when the
        // cooldown is zero and the list is filled from the shared data.
        SetCDInfo();
        m_GoLoading.SetActive(false);
        m_FriendRecommendList.InitFriendItems(FriendRecommendData.m_ListPlayerInfos);
        if (FriendRecommendData.m_ListPlayerInfos.Count > 0)
            ShowNewGuideArrow();
    }

    //向服务器请求刷新
    private void RequestRefreshFriendRecommend(byte refreshType)
    {
        m_GoLoading.SetActive(true);
        NetworkMgr.SendMsg(new GameMsg_C2S_GetRecommendFriends
        {
            m_nRefreshType = refreshType,
            m_nRefreshCount = m_FriendRecommendList.FriendRecommendCount,
        });
    }

    //设置倒计时
    private void SetCDInfo()
    {
        if (FriendRecommendData.m_nRefreshCDTime > 0)
        {
            m_bNeedCount = true;
            string cdTimeStr = string.Empty;
            // One second is added to the remaining cooldown before it is split for display.
            float time = FriendRecommendData.m_nRefreshCDTime + 1;
            mGT.UpdateTime(time);
            if (mGT.Minute > 0)
            {
                cdTimeStr = SystemTips.GetTipsContent("FriendRecommend_CDTime_Min", string.Empty, mGT.Minute.ToString(), mGT.Second.ToString());
            }
            else if (mGT.Second >= 0)
            {
                cdTimeStr = SystemTips.GetTipsContent("FriendRecommend_CDTime_Sec", string.Empty, mGT.Second.ToString());
            }
            
            // With refresh chances left, the countdown goes in the time label; with none, it is
            // embedded in the tips text. The buttons are disabled in both cases.
            if (FriendRecommendData.m_nRefreshChance > 0)
            {
                m_LabelCDTime.text = cdTimeStr;
                m_LabelCDTips.text = string.Empty;
            }
            else
            {
                m_LabelCDTime.text = string.Empty;
                m_LabelCDTips.text = SystemTips.GetTipsContent("FriendRecommend_CDTips", string.Empty, cdTimeStr);
            }
            m_BtnRefreshAll.isEnabled = false;
            m_BtnRefreshBoy.isEnabled = false;
            m_BtnRefreshGirl.isEnabled = false;
        }
        else
        {
            m_bNeedCount = false;
            m_LabelCDTime.text = string.Empty;
            m_LabelCDTips.text = string.Empty;
            m_BtnRefreshAll.isEnabled = true;
            m_BtnRefreshBoy.isEnabled = true;
            m_BtnRefreshGirl.isEnabled = true;
        }
    }

    //随机一批推荐好友请求
    private void OnClickRefreshAllBtn()
    {
        RequestRefreshFriendRecommend((byte)RefreshType.All);
    }

    //请求男性好友推荐请求
    private void OnClickRefreshBoyBtn()
    {
        RequestRefreshFriendRecommend((byte)RefreshType.Boy);
    }

    //请求女性好友推荐请求
    private void OnClickRefreshGirlBtn()
    {
        RequestRefreshFriendRecommend((byte)RefreshType.Girl);
    }
    //引导箭头相关

    private void ShowNewGuideArrow()
    {
        // Only during the add-friend guide step does a quest state below 4 point the arrow at the
        // add-friend dock; 4 or more hands off to ShowGuideArrowClose.
        if (NewGuideData.m_GuideQuestState < 4)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideAddFriendDock, GuideArrowDir.Left);
            }
        }
        else if (NewGuideData.m_GuideQuestState >= 4)
        {
            ShowGuideArrowClose();
        }
    }

    private void HideNewGuideArrow()
    {
        // On hide, a state below 4 detaches the arrow and 4 or more points it at the close dock.
        if (NeedShowGuide())
        {
            if (NewGuideData.m_GuideQuestState < 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
            if (NewGuideData.m_GuideQuestState >= 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Left);
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend;
    }

    private void ShowGuideArrowClose()
    {
        if (NeedShowGuide())
        {
            if (NewGuideData.m_GuideQuestState >= 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Left);
            }
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
}
