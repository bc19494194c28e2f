/*
 * Runs the activity and announcement main window. On show or refresh, it subscribes to two
 * messenger events that redraw the red-dot sprites, redraws both dots at once and sends an
 * all-activities request. A success reply, or a failure reply of the expected type, rebuilds the
 * pictures and then sends the announcement request with the stored AnnounceVersion. Either
 * announcement reply rebuilds the scrolling brief list. Network handlers are registered once in
 * Start, while messenger listeners are added per show and removed on hide. Clicks on briefs,
 * pictures and spots open the announcement tab or the activity center, or move the picture
 * carousel in step with its spot indicator.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class ActivityControl : UIMenuWnd
{
    #region variable

	/// <summary>
	/// 公告棒
	/// </summary>
	[SerializeField] private AnnounTab annsTab = null;

    [SerializeField] private ActivityUI_BriefList m_BriefList = null;
    [SerializeField] private ActivityUI_PictureList m_PicList = null;
    [SerializeField] private ActivityUI_PictureSpotList m_SpotList = null;
    /// <summary>
    /// Red dot that shows while any activity is unread or a daily recharge/spend reward is
    /// available, as decided in RefreshActivityNotRead.
    /// </summary>
    [SerializeField] private UISprite m_PicActivityNotRead = null;
    [SerializeField] private UISprite m_PicAnnounNotRead = null;

    #endregion
    #region override

    /// <summary>
    /// 界面ID
    /// </summary>
    public override UIFlag UIID { get { return UIFlag.ui_activity; } }

    /// <summary>
    /// 显示主界面
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // Listeners, red dots and the activity request are set up before the base class shows the
        // window.
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 隐藏主界面
    /// </summary>
    public override void OnHideWnd()
    {
        // These removals pair with the AddListener calls in _InitWnd, so a hidden window no longer
        // redraws its red dots on these events.
        Messenger.RemoveListener("ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY", RefreshActivityNotRead);
        Messenger.RemoveListener("ACTIVITY_CONTROL_UI_REFRESH_ANNOUN", RefreshAnnounNotRead);

        // Every picture item under the picture list frees its texture when the window hides; the
        // pictures are rebuilt on the next show through the activity reply.
        ActivityUI_PictureItem[] itemList = m_PicList.GetComponentsInChildren<ActivityUI_PictureItem>();
        for (int i = 0, count = itemList.Length; i < count; i++ )
        {
            itemList[i].ReleaseTex();
        }
        base.OnHideWnd();
    }

    /// <summary>
    /// 刷新主界面
    /// </summary>
    public override void OnRefreshWnd()
    {
        // _InitWnd adds these again.
        Messenger.RemoveListener("ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY", RefreshActivityNotRead);
        Messenger.RemoveListener("ACTIVITY_CONTROL_UI_REFRESH_ANNOUN", RefreshAnnounNotRead);
        _InitWnd();
        base.OnRefreshWnd();
    }

    #endregion

    #region help function

    private void _InitWnd()
    {
        // Each call adds one subscription per event; OnHideWnd and OnRefreshWnd remove them first,
        // which keeps the count at one.
        Messenger.AddListener("ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY", RefreshActivityNotRead);
        Messenger.AddListener("ACTIVITY_CONTROL_UI_REFRESH_ANNOUN", RefreshAnnounNotRead);

        RefreshActivityNotRead();
        RefreshAnnounNotRead();
        // Starts the reply chain: the activity reply handlers below are what request
        // announcements.
        RequestActivity();
    }

    void Start()
    {
        // Start runs once per component, so these processors stay registered across hide and show
        // cycles.
        RegisterNetProcessor();
    }

    private void RegisterNetProcessor()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnGetNewAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnnoucementUpdated, OnGetOldAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnGetFirstReChargeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnGetActiveDataFail);

        // Both the state sync and the claim result only redraw the activity red dot.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState, OnDailyRechargeSpendRewardState); 
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, OnDailyRechargeSpendRewardState);
    }

    /// <summary>
    /// 刷新活动红点
    /// </summary>
    public void RefreshActivityNotRead()
    {
        // Example: NotReadCount 0 with HasRechargeSpendReward() true still shows the dot; only
        // both false hides it.
        m_PicActivityNotRead.gameObject.SetActive(AllActivityData.NotReadCount > 0 || AllActivityData.HasRechargeSpendReward());
    }

    /// <summary>
    /// 刷新公告红点
    /// </summary>
    public void RefreshAnnounNotRead()
    {
        m_PicAnnounNotRead.gameObject.SetActive(AnnouncementData.NotReadCount > 0);
    }

    /// <summary>
    /// 发送获取公告
    /// </summary>
    public void RequestAnnounce()
    {
        GameMsg_C2S_GetAnnouncement msg = new GameMsg_C2S_GetAnnouncement();
        // The locally stored version goes with the request; the two reply types passed to
        // MsgWaitMgr below both lead to SetAnnounce.
        msg.m_AnnounceVersion = AnnouncementData.AnnounceVersion;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_UpdateAnnouncement, GameMsgType.MSG_S2C_AnnoucementUpdated });
    }

    /// <summary>
    /// 发送获取活动
    /// </summary>
    public void RequestActivity()
    {
        GameMsg_C2S_GetAllActivitiesInfo msg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail });
    }

    private void OnGetNewAnnounce(GameMsgBase pMsgBase)
    {
        SetAnnounce();
    }

    private void OnGetOldAnnounce(GameMsgBase pMsgBase)
    {
        SetAnnounce();
    }

    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
		annsTab.FinishFirstRecharge();
    }

    private void OnGetActiveDataSuc(GameMsgBase msg)
    {
        SetActivePic();
        RequestAnnounce();  // 再请求公告数据
    }

    private void OnGetActiveDataFail(GameMsgBase msg)
    {
        // If the message does not cast to GameMsg_S2C_GetAllActivitiesInfoFail, neither the error
        // box nor the announcement request happens.
        GameMsg_S2C_GetAllActivitiesInfoFail recMsg = msg as GameMsg_S2C_GetAllActivitiesInfoFail;
        if (recMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(recMsg.m_strError);
            RequestAnnounce(); //再请求公告数据
        }
    }

    private void OnDailyRechargeSpendRewardState(GameMsgBase msg)
    {
        RefreshActivityNotRead();
    }

    #endregion

    #region UI callback

    /// <summary>
    /// 点击公告，开启公告面板
    /// </summary>
    private void OnActivateAnns()
    {
        // Opens the announcement tab at index 0, the first announcement.
        annsTab.gameObject.SetActive(true);
        annsTab.InitAnnounceList(0);
    }

    /// <summary>
    /// 点击活动，开启活动面板
    /// </summary>
    private void OnActivateGift()
    {
        // Opens the activity center on the first activity's type; with an empty list or a null
        // first entry the click does nothing.
        if (AllActivityData.m_AllActList.Count > 0 && AllActivityData.m_AllActList[0] != null)
        {
            ActCenWndParam param = new ActCenWndParam();
            param.m_ActType = AllActivityData.m_AllActList[0].m_ActivityType;
            UIMgr.ShowUISync(UIFlag.ui_activitycenter, param);
        }
    }

    private void OnClickReturn()
    {
        UIMgr.CloseUI(this);
        FashionValueData.ShowFirstFashionTips();
    }

    private void OnClickMall()
    {
        UIMgr.ShowUISync(UIFlag.ui_mall, null, this.UIID);
    }

    private void OnClickRecharge()
    {
        // Example: recharge switch on, charge open and first-recharge open; a player with
        // HasFirstReCharge goes straight to MainLogic.RequestRecharge, while a player without it,
        // or no main player, sees the first-recharge window. If either of the two outer checks
        // fails, only the "not open" tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && player.RoleAttr.HasFirstReCharge)
                {
                    MainLogic.RequestRecharge();
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.ui_firstrecharge, null);
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void SetActivePic()
    {
        // Called after the activity reply: redraws the dot, then rebuilds the picture carousel and
        // its spot row from the current activity data.
        RefreshActivityNotRead();
        m_PicList.InitPictureList();
        m_SpotList.InitPicSpotList();
    }

    private void SetAnnounce()
    {
        // Called for either announcement reply: redraws the announcement dot and rebuilds the
        // brief list from the hot announcements.
        RefreshAnnounNotRead();
        m_BriefList.InitBriefList();
    }

    private void OnClickBrief(GameObject go)
    {
        // Brief cells point their button at this control's GameObject (see
        // ActivityUI_BriefItem.OnCellCreate), so go is expected to be a brief cell. Clicking one
        // opens the tab at that announcement's m_nIndex and halts the brief list's automatic
        // rotation.
        if (go != null)
        {
            ActivityUI_BriefItem brief = go.GetComponent<ActivityUI_BriefItem>();
            if (brief != null)
            {
                annsTab.gameObject.SetActive(true);
                annsTab.InitAnnounceList(brief.m_Info.m_nIndex);
                m_BriefList.StopMoveBrief();
            }
        }
    }

    private void OnClickPicture(byte type)
    {
        // type is an activity type byte, handed to the activity center as m_ActType.
        ActCenWndParam param = new ActCenWndParam();
        param.m_ActType = type;
        UIMgr.ShowUISync(UIFlag.ui_activitycenter, param);
    }

    private void OnActPicMove(GameObject go)
    {
        // After a picture is dragged into view, the list index is set from that picture's activity
        // type and the spot row highlights the same index, keeping both in step.
        if (go != null)
        {
            ActivityUI_PictureItem picItem = go.GetComponent<ActivityUI_PictureItem>();
            if (picItem != null)
            {
                m_PicList.SetIndexByType(picItem.m_ActInfo.m_ActivityType);
                m_SpotList.CheckSpot(m_PicList.m_index);
            }
        }
    }

    private void OnClickPicSpot(GameObject go)
    {
        // Clicking a spot moves the carousel to that spot's index; OnActPicMove handles the
        // reverse direction.
        if (go != null)
        {
            ActivityUI_PictureSpotItem item = go.GetComponent<ActivityUI_PictureSpotItem>();
            if (item != null)
            {
                m_PicList.MovePicture(item.m_PicSpotIndex);
            }
        }
    }

    #endregion
}
