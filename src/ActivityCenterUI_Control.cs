/*
 * Drives the activity center window. When it is shown with an ActCenWndParam, it asks the server
 * for all activity info. Once that info arrives, it hides every detail panel and builds the
 * activity list from the parameter's m_ActType. Clicking a list entry hides all panels and turns
 * on the one that matches the entry's activity type; an unread entry is also marked read, both
 * locally and on the server. Each Request method sends a message and calls MsgWaitMgr.StartWaiting
 * with that message's reply types. The handlers registered in Start then show a tip and refresh
 * the panel that is visible and the list. m_WndParam and m_NeedJump are shared by the show path,
 * the refresh path and the online-time panel.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class ActivityCenterUI_Control : UIWnd
{
    /// <summary>
    /// Activity entry list. InitGiftList rebuilds it, and it is refreshed after each successful
    /// reward claim and after each daily recharge state push.
    /// </summary>
    [SerializeField] ActivityItemListInit m_ActList;

    /// <summary>
    /// Detail panels. SetContentGroup puts all of them into m_ContentGroup so HideAllContent can
    /// turn them off together. ShowActDetail hides them all and then turns on at most one.
    /// </summary>
    [SerializeField] ActivityUI_ChargeRewardControl m_ChargeReward;
    [SerializeField] ActivityUI_ItemRewardControl m_ItemReward;
    [SerializeField] ActivityUI_HourlyOnlineControl m_HourlyOnline;
    [SerializeField] ActivityUI_PlainTextControl m_PlainText;
    [SerializeField] ActivityUI_OnLineTimeRewardControl m_OnLineTime;
    [SerializeField] ActivityUI_ProprietaryControl m_proprietary;
    [SerializeField] ActivityUI_SpendRewardControl m_SpendReward;
    [SerializeField] ActivityUI_MallShare m_MallShare;
    [SerializeField] ActivityUI_MedalUseMoney m_MedalUseMoney;
    [SerializeField] ActivityUI_MedalBuyPackage m_MedalBuyPackage;
    [SerializeField] ShareUI_StudioRewordControl m_StudioShare;
    [SerializeField] ActivityUI_RedEnvelopeControl m_RedEnvelope;
    [SerializeField] ActivityUI_ExpenseAndRechargeControl m_ExpenseAndRecharge;

    /// <summary>
    /// Taken from WndData.ExData. Its m_ActType is passed to the activity list on refresh and after
    /// the activity data arrives. It keeps its last value when a later show has no ExData.
    /// </summary>
    ActCenWndParam m_WndParam;
    /// <summary>
    /// Set when the window is shown with a parameter. ShowActDetail passes it only to the
    /// online-time panel. OnRefreshWnd and ShowActDetail both clear it, so only an online-time
    /// opening that comes before either of them receives true.
    /// </summary>
    bool m_NeedJump = false;

    /// <summary>
    /// SetContentGroup clears and refills this each time the list is initialised, so repeated calls
    /// never leave duplicate entries.
    /// </summary>
    List<GameObject> m_ContentGroup = new List<GameObject>();

    #region

    /// <summary>
    /// Identifies this window to the UI framework as the activity center.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_activitycenter;
        }
    }

    /// <summary>
    /// Only a non-null ExData starts the activity request and sets the jump flag. Because of the
    /// 'as' cast, m_WndParam becomes null if ExData is some other type. The base call runs in every
    /// case.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if(wndData != null && wndData.ExData != null)
        {
            m_WndParam = wndData.ExData as ActCenWndParam;
            m_NeedJump = true;

            RequestActivity();
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// m_NeedJump is cleared before the list is rebuilt, so a rebuild here does not carry the jump
    /// into the online-time panel. ReadyShow is set only after the list is built.
    /// </summary>
    public override void OnRefreshWnd()
    {
        m_NeedJump = false;
        InitGiftList(m_WndParam.m_ActType);

        ReadyShow = true;
    }

    #endregion

    #region

    /// <summary>
    /// The reply goes to OnGetActiveDataSuc or OnGetActiveDataFail. MsgWaitMgr waits for whichever
    /// of those two types comes first.
    /// </summary>
    public void RequestActivity()
    {
        GameMsg_C2S_GetAllActivitiesInfo msg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc,
            GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
    }

    /// <summary>
    /// index is sent as m_nLevel. A success reply shows a tip and refreshes the charge panel and
    /// the list; a failure reply shows the server's error string.
    /// </summary>
    public void RequestGetChargeReward(byte index)
    {
        GameMsg_C2S_GetCumulativeRechargeReward msg = new GameMsg_C2S_GetCumulativeRechargeReward();
        msg.m_nLevel = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc,
            GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail);
    }

    /// <summary>
    /// Same pattern as RequestGetChargeReward, but for the cumulative spend reward. Replies go to
    /// OnGetSpendRewardSuc and OnGetSpendRewardFail.
    /// </summary>
    public void RequestGetSpendReward(byte index)
    {
        GameMsg_C2S_GetCumulativeSpendReward msg = new GameMsg_C2S_GetCumulativeSpendReward();
        msg.m_nLevel = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc,
            GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail);
    }
    /// <summary>
    /// The index travels in m_nLevel here, while the medal package request below uses m_nIndex.
    /// </summary>
    public void RequestGetSpendForMedalReward(byte index)
    {
        GameMsg_C2S_GetCumulativeSpendForMedalReward msg = new GameMsg_C2S_GetCumulativeSpendForMedalReward();
        msg.m_nLevel = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc,
            GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail);
    }
    /// <summary>
    /// index is sent as m_nIndex and picks the medal package entry the panel asked for.
    /// </summary>
    public void RequestBuyItemGotMedalReward(byte index)
    {
        GameMsg_C2S_RequestBuyItemGotMedalReward msg = new GameMsg_C2S_RequestBuyItemGotMedalReward();
        msg.m_nIndex = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc,
            GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail);
    }
    /// <summary>
    /// The exchange request reuses the level field: index is sent as m_nLevel. Replies go to
    /// OnGetItemRewardSuc and OnGetItemRewardFail.
    /// </summary>
    public void RequestGetItemReward(byte index)
    {
        GameMsg_C2S_ExchangeItem msg = new GameMsg_C2S_ExchangeItem();
        msg.m_nLevel = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ExchangeItemSuc,
            GameMsgType.MSG_S2C_ExchangeItemFail);
    }

    /// <summary>
    /// No field is set on this message. Replies go to OnGetRewardSuc and OnGetRewardFail.
    /// </summary>
    public void RequestGetOnLineTimeReward()
    {
        GameMsg_C2S_GetOnlineReward msg = new GameMsg_C2S_GetOnlineReward();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetOnlineRewardSuc,
            GameMsgType.MSG_S2C_GetOnlineRewardFail);
    }

    /// <summary>
    /// Unlike the other requests, this one takes an int and waits on a single result type.
    /// OnGetRechargeSpendRewardSun checks that result's m_nError field for success.
    /// </summary>
    public void RequestGetDailyRechargeSpendReward(int index)
    {
        GameMsg_C2S_RequestGetDailyRechargeSpendReward msg = new GameMsg_C2S_RequestGetDailyRechargeSpendReward();
        msg.m_nIndex = index;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult);
    }

    public void RequestGetProprietaryReward()
    {
    }

    #endregion

    #region

    /// <summary>
    /// Order matters: SetContentGroup must fill the panel list before HideAllContent walks it.
    /// Otherwise the first call would find an empty list and leave every panel as it was.
    /// </summary>
    void InitGiftList(byte type)
    {
        SetContentGroup();
        HideAllContent();

        m_ActList.InitActivityItemList(type);
    }

    void RefreshActItemList()
    {
        m_ActList.RefreshActivityItemList();
    }

    /// <summary>
    /// Re-initialises with false only while the panel is active, so a reply for a hidden panel
    /// leaves it alone. The callers refresh the list separately.
    /// </summary>
    void RefreshChargeReward()
    {
        if(m_ChargeReward.gameObject.activeSelf)
        {
            m_ChargeReward.InitChargeReward(false);
        }
    }

    void RefreshSpendReward()
    {
        if(m_SpendReward.gameObject.activeSelf)
        {
            m_SpendReward.InitSpendReward(false);
        }
    }

    void RefreshItemReward()
    {
        if(m_ItemReward.gameObject.activeSelf)
        {
            m_ItemReward.InitItemReward(false);
        }
    }

    /// <summary>
    /// Both flags are false, so a refresh never passes the jump flag the way ShowActDetail can.
    /// </summary>
    void RefreshOnLineTimeReward()
    {
        if(m_OnLineTime.gameObject.activeSelf)
        {
            m_OnLineTime.InitOnLineReward(false, false);
        }
    }

    /// <summary>
    /// Same active-only rule as the other refreshes, for the daily expense and recharge panel.
    /// </summary>
    void RefreshRechargeReward()
    {
        if (m_ExpenseAndRecharge.gameObject.activeSelf)
        {
            m_ExpenseAndRecharge.Init(false);
        }
    }
    #endregion

    #region

    /// <summary>
    /// Registers every server reply this window reacts to. The Request methods and OnShowWnd expect
    /// these handlers to be in place before their replies arrive.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc,
            OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail,
            OnGetActiveDataFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc,
            OnGetChargeRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail,
            OnGetChargeRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum,
            OnChangeChargeGroundTotal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemSuc,
            OnGetItemRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemFail,
            OnGetItemRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc,
             OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardFail,
            OnGetRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetProprietaryRewardResult,
            OnProprietaryActivityRewardResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc,
            OnGetSpendRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail,
            OnGetSpendRewardFail); 

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult,
            OnGetRechargeSpendRewardSun); 

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState,
            OnSynRechargeSpendRewardState);
              
    }

    /// <summary>
    /// Any panel added to the serialized fields must also be added here. Otherwise HideAllContent
    /// cannot turn it off, and it stays visible when another activity is shown.
    /// </summary>
    void SetContentGroup()
    {
        m_ContentGroup.Clear();
        m_ContentGroup.Add(m_ChargeReward.gameObject);
        m_ContentGroup.Add(m_ItemReward.gameObject);
        m_ContentGroup.Add(m_HourlyOnline.gameObject);
        m_ContentGroup.Add(m_PlainText.gameObject);
        m_ContentGroup.Add(m_OnLineTime.gameObject);
        m_ContentGroup.Add(m_proprietary.gameObject);
        m_ContentGroup.Add(m_SpendReward.gameObject);
        m_ContentGroup.Add(m_MallShare.gameObject);
        m_ContentGroup.Add(m_StudioShare.gameObject);
        m_ContentGroup.Add(m_MedalUseMoney.gameObject);
        m_ContentGroup.Add(m_MedalBuyPackage.gameObject);
        m_ContentGroup.Add(m_RedEnvelope.gameObject);
        m_ContentGroup.Add(m_ExpenseAndRecharge.gameObject);
    }

    /// <summary>
    /// Turns off every panel collected by SetContentGroup. Before the first SetContentGroup call
    /// the list is empty and this does nothing.
    /// </summary>
    void HideAllContent()
    {
        int count = m_ContentGroup.Count;
        for(int index = 0; index < count; index++)
        {
            m_ContentGroup[index].SetActive(false);
        }
    }

    #endregion

    #region

    /// <summary>
    /// Shows the clicked entry's detail first. Then, for an unread entry, it marks the entry read,
    /// updates its unread icon, broadcasts ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY and sends the
    /// activity type to the server. Clicking the same entry again sends nothing, because m_hasRead
    /// is already true.
    /// </summary>
    void OnClickActItem(GameObject go)
    {
        if(go != null)
        {
            ActivityItem item = go.GetComponent<ActivityItem>();
            if(item != null)
            {
                ShowActDetail(item.m_ActInfo);
            }

            if(!item.m_ActInfo.m_hasRead)
            {
                item.m_ActInfo.m_hasRead = true;
                item.RefreshNotReadIcon();
                Messenger.Broadcast("ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY");

                GameMsg_C2S_ReadActivity msg = new GameMsg_C2S_ReadActivity();
                msg.m_nType = item.m_ActInfo.m_ActivityType;
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    void OnClickReturn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Recharge needs both the function switch and the system setting. With first-recharge enabled,
    /// a player whose HasFirstReCharge is set goes straight to recharge; anyone else, including a
    /// missing main player, gets the first-recharge window. If either check fails, the
    /// Recharge_RechargeNotOpen tip is shown.
    /// </summary>
    void OnClickRecharge()
    {
        if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) &&
            SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if ((player != null) && (player.RoleAttr.HasFirstReCharge))
                {
                    MainLogic.RequestRecharge();
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.ui_firstrecharge);
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    /// <summary>
    /// The mall is entered only from a world scene. The array passes the activity center and
    /// activity window flags to EnterBuilding together with the mall flag. With no current scene
    /// behaviour, nothing happens and nothing is logged.
    /// </summary>
    void OnClickShop()
    {
        if(CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.CurScene as WorldScene;

            if(scene != null)
            {
                scene.EnterBuilding(UIFlag.ui_mall, new UIFlag[] { UIFlag.ui_activitycenter, UIFlag.ui_activity });
            }
            else
            {
                Debug.LogError("ActivityCenterUI_Control.OnClickShop worldScene can not be null");
            }
        }
    }

    /// <summary>
    /// Every panel is hidden before the null check, so a null info leaves all panels hidden.
    /// Activity types that have no case in the switch also end with nothing shown.
    /// </summary>
    void ShowActDetail(AllActivityInfo info)
    {
        HideAllContent();

        if(info == null)
        {
            Debug.Log("Show Activity Detail Error: info is null");
            return;
        }

        switch(info.m_ActivityType)
        {
            case (byte)ActivityType.ChargeRewardActivity:
                m_ChargeReward.gameObject.SetActive(true);
                m_ChargeReward.InitChargeReward(true);
                break;
            case (byte)ActivityType.ItemReward:
                m_ItemReward.gameObject.SetActive(true);
                m_ItemReward.InitItemReward(true);
                break;
            case (byte)ActivityType.HourlyOnline:
                m_HourlyOnline.gameObject.SetActive(true);
                m_HourlyOnline.InitHourlyOnline(true);
                break;
            case (byte)ActivityType.PlainTextActivity:
                m_PlainText.gameObject.SetActive(true);
                m_PlainText.InitItemReward();
                break;
            case (byte)ActivityType.OnLineTimeReward:
                m_OnLineTime.gameObject.SetActive(true);
                // The online-time panel is the only one given m_NeedJump. Clearing it right after
                // means it applies at most once for each time the window is shown.
                m_OnLineTime.InitOnLineReward(true, m_NeedJump);
                m_NeedJump = false;
                break;
            case (byte)ActivityType.ProprietaryActivity:
                m_proprietary.gameObject.SetActive(true);
                m_proprietary.InitActivityInfo();
                break;
            case (byte)ActivityType.SpendRewardActivity:
                m_SpendReward.gameObject.SetActive(true);
                m_SpendReward.InitSpendReward(true);
                break;
            case (byte)ActivityType.GoldMallClothShare:
                m_MallShare.gameObject.SetActive(true);
                m_MallShare.InitChargeReward(true);
                break;
            case (byte)ActivityType.StudioShare:
                m_StudioShare.gameObject.SetActive(true);
                m_StudioShare.InitChargeReward(true);
                break;
            case (byte)ActivityType.CumulativeSpendForMedalActivity:
                m_MedalUseMoney.gameObject.SetActive(true);
                m_MedalUseMoney.InitMedalUseMoney();
                break;
            case (byte)ActivityType.BuyItemGotMedalActivity:
                m_MedalBuyPackage.gameObject.SetActive(true);
                m_MedalBuyPackage.InitMedalBuyPackage();
                break;
            case (byte)ActivityType.GroupRedEnvelopeActivity:
                m_RedEnvelope.gameObject.SetActive(true);
                m_RedEnvelope.InitRedEnvelope();
                break;
            case (byte)ActivityType.ExpenseAndRechargeDayActivity:
                m_ExpenseAndRecharge.gameObject.SetActive(true);
                m_ExpenseAndRecharge.Init(true);
                break;
        }
    }

    #endregion

    #region

    /// <summary>
    /// Rebuilds the list from the stored type once the activity data arrives, which also hides
    /// every panel again.
    /// </summary>
    void OnGetActiveDataSuc(GameMsgBase msg)
    {
        InitGiftList(m_WndParam.m_ActType);
    }

    void OnGetActiveDataFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetAllActivitiesInfoFail recvmsg = (msg as GameMsg_S2C_GetAllActivitiesInfoFail);

        if(recvmsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(recvmsg.m_strError, null);
        }
    }

    /// <summary>
    /// Shows the success tip, re-initialises the charge panel if it is visible, then refreshes the
    /// list so the claim states update.
    /// </summary>
    void OnGetChargeRewardSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("ChargeReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(content, null);

        RefreshChargeReward();
        RefreshActItemList();
    }

    void OnGetChargeRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeRechargeRewardFail receivemsg = (msg as GameMsg_S2C_GetCumulativeRechargeRewardFail);

        if(receivemsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(receivemsg.m_strError, null);
        }
    }

    void OnGetSpendRewardSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("SpendReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(content, null);

        RefreshSpendReward();
        RefreshActItemList();
    }

    void OnGetSpendRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendRewardFail receivemsg = (msg as GameMsg_S2C_GetCumulativeSpendRewardFail);

        if (receivemsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(receivemsg.m_strError, null);
        }
    }

    /// <summary>
    /// The recharge total changed, so only the charge panel is refreshed. The activity list is left
    /// as it is.
    /// </summary>
    void OnChangeChargeGroundTotal(GameMsgBase msg)
    {
        RefreshChargeReward();
    }

    void OnGetItemRewardSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("ItemReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(content, null);
        RefreshItemReward();
        RefreshActItemList();
    }

    void OnGetItemRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeItemFail receivemsg = (msg as GameMsg_S2C_ExchangeItemFail);

        if(receivemsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(receivemsg.m_strError, null);
        }
    }

    /// <summary>
    /// Unlike the other successful claims, no tip is shown here. Only the online-time panel and the
    /// list are refreshed.
    /// </summary>
    void OnGetRewardSuc(GameMsgBase msg)
    {
        RefreshOnLineTimeReward();
        RefreshActItemList();
    }

    /// <summary>
    /// m_strErr is passed to SystemTips.GetTipsContent, so it is treated as a key. The other
    /// failure handlers show their error string directly.
    /// </summary>
    void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetOnlineRewardFail receivemsg = (msg as GameMsg_S2C_GetOnlineRewardFail);

        if(receivemsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(receivemsg.m_strErr), null);
        }
    }

    /// <summary>
    /// Only the Sucess value of ErrType leads to the tip and the refreshes. Any other error code
    /// produces no feedback.
    /// </summary>
    void OnGetRechargeSpendRewardSun(GameMsgBase msg)
    {
        GameMsg_S2C_GetDailyRechargeSpendRewardResult receivemsg = (msg as GameMsg_S2C_GetDailyRechargeSpendRewardResult);
        if (receivemsg.m_nError == (int)GameMsg_S2C_GetDailyRechargeSpendRewardResult.ErrType.Sucess)
        {
            string content = SystemTips.GetTipsContent("DailyRechargeSpendReward_Txt");
            TipsBoxMgr.ShowOKTipsBox(content, null);
            RefreshRechargeReward();
            RefreshActItemList();
        }
    }

    /// <summary>
    /// A state push from the server. Only the list is refreshed here, whether or not the daily
    /// recharge panel is open.
    /// </summary>
    void OnSynRechargeSpendRewardState(GameMsgBase msg)
    {
        GameMsg_S2C_SynDailyRechargeSpendRewardState receivemsg = (msg as GameMsg_S2C_SynDailyRechargeSpendRewardState);
        if (receivemsg != null)
        {
            //刷新左标 图标
            RefreshActItemList();
        }
    }


    void OnProprietaryActivityRewardResult(GameMsgBase msg)
    {
    }

    #endregion
}
