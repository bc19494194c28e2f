/*
 * Drives the daily sign-in window. Showing it sends a check-in info request, and the info reply
 * fills the month label and the day grid from SigninData through SigninUI_ItemList. A day click
 * comes back through RequestSign. For a signable day it sends a sign request, and for a future day
 * it shows the reward's intro. The success and failure replies then update that day's tags and
 * show a tip box. Network handlers are added in Start, while the guide-arrow listener is added on
 * each show and removed on each hide, so those two calls must stay paired.
 */
using System;
using UnityEngine;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.FashionValue;

public class SigninUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_lblMonth;
    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl;
    [SerializeField]
    private SigninUI_ItemList m_ItemList;

    /// <summary>
    /// Dock for the guide arrow on the close button. TL and BR are the corner transforms passed
    /// with the camera when the guide is blocking.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    [SerializeField]
    private Transform m_NewGuideCloseDockTL;
    [SerializeField]
    private Transform m_NewGuideCloseDockBR;
    /// <summary>
    /// The MainCamera property also exposes this camera, so day items can pass it to their own
    /// blocking guide arrows.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera;

    #region override

    public override UIFlag UIID
    {
        get { return UIFlag.ui_signin; }
    }

    public SigninUI_ItemList UIItemList
    {
        get
        {
            return m_ItemList;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return m_MainCamera;
        }
    }

    #endregion

    #region 界面消息处理

    void Start()
    {
        // These handlers are registered in Start rather than in OnShowWnd, so they are added once
        // per component and not again on every show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult, OnGetSigninInfoRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, OnGetSigninSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInFail, OnGetSigninFail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The reply, MSG_S2C_GetCheckInInfoResult, reaches OnGetSigninInfoRes, which builds the
        // grid. MsgWaitMgr waits on that message type until then.
        GameMsg_C2S_GetCheckInfo msg = new GameMsg_C2S_GetCheckInfo();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCheckInInfoResult });

        //加载界面注册‘签到’系统广播消息
        PrideLor.Client.Common.Messengers.Messenger.AddListener("NewGuide_ShowGuideArrow_SignedClose", ShowNewGuideArrow);
    }

    public override void OnHideWnd()
    {
        // Clearing the cells on hide means the next show has an empty grid until the info reply
        // rebuilds it.
        m_ItemList.DestroyAllItem();
        //取消注册
        PrideLor.Client.Common.Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow_SignedClose", ShowNewGuideArrow);

        // The base hide runs last, after the cells are cleared and the listener is removed.
        base.OnHideWnd();
    }

    /// <summary>
    /// Day cells call this with their index into SigninData.m_SigninParamList. For CanSign it sends
    /// a check-in for that day's id and waits on either reply. For NotYet it only shows the intro
    /// text of a cloth or prop reward, and money or bind-coin rewards show nothing. Any other
    /// state, such as already signed, does nothing.
    /// </summary>
    public void RequestSign(int itemId)
    {
        // Only the upper bound is checked here. The index comes from InitItemList's loop counter,
        // which starts at 0.
        if (itemId >= SigninData.m_SigninParamList.Count)
        {
            return;
        }
        SigninParam item = SigninData.m_SigninParamList[itemId];
        if (item != null)
        {
            SigninState signState = item.m_SigninState;
            SigninRewardType awardType = item.m_RewardType;
            if (signState == SigninState.CanSign)
            {
                //Reward : get record succ.
                GameMsg_C2S_Check signMsg = new GameMsg_C2S_Check();
                // item was already checked as non-null above, so dayId is taken from m_nDayId on
                // this path.
                uint dayId = 0;
                if (item != null)
                {
                    dayId = item.m_nDayId;
                }
                else
                {
                    Debug.LogError("Signin Param is null , please check");
                }
                signMsg.m_nDayId = dayId;
                NetworkMgr.SendMsg(signMsg);

                // Waits on both reply types. OnGetSigninSuc and OnGetSigninFail handle them.
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_CheckInSuc, GameMsgType.MSG_S2C_CheckInFail });
            }
            else if (signState == SigninState.NotYet)
            {
                //Reward : Tips.
                if (item != null)
                {
                    if (item.m_Item != null)
                    {
                        // A single lookup serves both the cloth and the prop branch. A missing
                        // entry is logged with both the grid index and the item id.
                        CItemInfo itemInfo = ItemDataMgr.GetByID(item.m_Item.m_nItemID);
                        if (awardType == SigninRewardType.Cloth)
                        {
                            if (itemInfo != null)
                            {
                                TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                            }
                            else
                            {
                                Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + item.m_Item.m_nItemID);
                            }
                        }
                        else if (awardType == SigninRewardType.Prop)
                        {
                            if (itemInfo != null)
                            {
                                TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                            }
                            else
                            {
                                Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + item.m_Item.m_nItemID);
                            }
                        }
                        else if (awardType != SigninRewardType.Money && awardType != SigninRewardType.BindCoin)
                        {
                            Debug.LogError(itemId + ":Signin Reward Type error, Type: " + awardType);
                        }
                    }
                }
                else
                {
                    Debug.LogError("Signin Param is null , please check Item Id: " + itemId);
                }
            }
        }
    }

    /// <summary>
    /// The list is built straight from SigninData. ReadyShow is set to true in both branches,
    /// including when the list is null.
    /// </summary>
    private void InitSigninItemList()
    {
        if (SigninData.m_SigninParamList != null)
        {
            m_ItemList.InitItemList(SigninData.m_SigninParamList);
        }
        else
        {
            Debug.LogError("DailyAwards or DailyStates in SigninData is empty, when InitSigninItemList, please check.");
        }
        ReadyShow = true;
    }
    #endregion

    #region 签到消息处理

    /// <summary>
    /// Maps the reply's day id back to a grid index with GetIdByDayIdInAwards. It refreshes that
    /// cell with the state currently held in SigninData, then shows a tip built from the reward
    /// fields of the reply itself. The reward type is recomputed from the reply's money, bind coin
    /// and item rather than read from the stored param.
    /// </summary>
    private void OnGetSigninSuc(GameMsgBase msg)
    {
        GameMsg_S2C_CheckInSuc signSuccMsg = msg as GameMsg_S2C_CheckInSuc;
        if (signSuccMsg != null)
        {
            uint dayId = signSuccMsg.m_nDayId;
            int id = SigninData.GetIdByDayIdInAwards(dayId);
            SigninState state = SigninState.None;
            // When id is out of range, state stays None. UpdateItemById checks the index again
            // against the grid and logs.
            if (id < SigninData.m_SigninParamList.Count)
            {
                SigninParam signAward = SigninData.m_SigninParamList[id];
                if (signAward != null)
                {
                    state = signAward.m_SigninState;
                }
            }
            else
            {
                Debug.LogError("Index of Signin States is out of range. Id:" + id + ", Count:" + SigninData.m_SigninParamList.Count);
            }
            m_ItemList.UpdateItemById(id, state);

            //Tips add succ
            RewardItemElem item = signSuccMsg.m_Item;
            uint money = signSuccMsg.m_nMoney;
            uint bindCoin = signSuccMsg.m_nBindCoin;
            string tipsText = null;
            CItemInfo itemInfo;
            // Each branch fills the tip with a leading empty string and then two values. For
            // example, a bind-coin reward of 50 gives "50" and the Goods_MbindCoin text.
            SigninRewardType type = SigninData.GetRewardType(signSuccMsg.m_nMoney, signSuccMsg.m_nBindCoin, signSuccMsg.m_Item);
            if (type == SigninRewardType.Cloth)
            {
                // Cloth tips use the duration text from GetValidStringByReward, where prop tips
                // use the item count.
                itemInfo = ItemDataMgr.GetByID(item.m_nItemID);

                tipsText = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc",
                    new string[] { string.Empty, itemInfo.m_strName, GetValidStringByReward(item) });
            }
            else if (type == SigninRewardType.Prop)
            {
                itemInfo = ItemDataMgr.GetByID(item.m_nItemID);
                tipsText = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc2", new string[] { string.Empty, itemInfo.m_strName, item.m_nCount.ToString() });
            }
            else if (type == SigninRewardType.Money)
            {
                tipsText = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc", new string[] { string.Empty, money.ToString(), SystemTips.GetTipsContent("Goods_Gold") });
            }
            else if (type == SigninRewardType.BindCoin)
            {
                tipsText = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc", new string[] { string.Empty, bindCoin.ToString(), SystemTips.GetTipsContent("Goods_MbindCoin") });
            }
            else
            {
                // tipsText stays null on this path and is still passed to the tip box below.
                Debug.LogError("Signin Success, but the type of reward error, Type:" + type);
            }

            TipsBoxMgr.ShowOKTipsBox(tipsText, null);
        }
    }

    /// <summary>
    /// Formats m_nMatune in two units: days and hours when there is at least one day, otherwise
    /// hours and minutes. -1 gives the permanent label, and any other negative gives an empty
    /// string. For a GameTime with Day 3 and Hour 4 the text is 3, the day label, 4, the hour
    /// label. The day cell's own version shows only one unit.
    /// </summary>
    private string GetValidStringByReward(RewardItemElem item)
    {
        string ret = string.Empty;
        if (item != null)
        {
            int mt = item.m_nMatune;
            if (mt >= 0)
            {
                GameTime time = new GameTime(mt);
                if (time.Day > 0)
                {
                    ret = time.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    ret = time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + time.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
            else if (mt == -1)
            {
                ret = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            ret = string.Empty;
        }

        return ret;
    }

    /// <summary>
    /// Error ids 1, 2 and 3 each map to their own tip key. Any other id is only logged, and no tip
    /// is shown.
    /// </summary>
    private void OnGetSigninFail(GameMsgBase msg)
    {
        GameMsg_S2C_CheckInFail checkInProc = msg as GameMsg_S2C_CheckInFail;
        if (checkInProc != null)
        {
            if (checkInProc.m_ErrorId == 1)
            {
                string contentAmendDayTimes = SystemTips.GetTipsContent("Signin_FailError1");

                
                TipsBoxMgr.ShowOKTipsBox(contentAmendDayTimes, null);
            }
            else if (checkInProc.m_ErrorId == 2)
            {
                string contentAmendMoney = SystemTips.GetTipsContent("Signin_FailError2");
                TipsBoxMgr.ShowOKTipsBox(contentAmendMoney, null);
            }
            else if (checkInProc.m_ErrorId == 3)
            {
                string contentRuleSignTime = SystemTips.GetTipsContent("Signin_FailError3");
                TipsBoxMgr.ShowOKTipsBox(contentRuleSignTime, null);
            }
            else
            {
                Debug.LogError("Sign In Error, Receive Error ID wrong, Id: " + checkInProc.m_ErrorId);
            }
        }
    }

    /// <summary>
    /// The message itself is not read. The month label and the list both come from SigninData.
    /// </summary>
    private void OnGetSigninInfoRes(GameMsgBase msg)
    {
        m_lblMonth.text = SigninData.m_CurTime.Month.ToString();
        InitSigninItemList();

    }
    #endregion

    /// <summary>
    /// Passes null as the first argument and the help text stored in SigninData, then shows the
    /// help panel.
    /// </summary>
    private void OnHelpClick()
    {
        m_HelpCtrl.SetHelp(null, SigninData.m_HelpText);
        m_HelpCtrl.Show();
    }

    /// <summary>
    /// Closes this window first, then has FashionValueData show its first fashion tips.
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
        FashionValueData.ShowFirstFashionTips();
    }

    /// <summary>
    /// Runs on the NewGuide_ShowGuideArrow_SignedClose broadcast. At guide quest state 4 during the
    /// GuideGetWelfare step, it points a downward arrow at the close dock. Day cells handle states
    /// below 4 and point at the signable day instead. In blocking mode the camera and the two
    /// corner docks are passed as well.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState == 4 && NeedShowGuide())
        {
            if (NewGuideData.m_GuideBlocking)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Down, m_MainCamera, m_NewGuideCloseDockTL, m_NewGuideCloseDockBR);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Down);
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }
}
