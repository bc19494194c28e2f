/*
 * A divorce window that chooses which sub-panel to show from the couple and divorce state, sends
 * the divorce requests and reacts to the server's replies. OnShowWnd resets the panels, swaps the
 * background music for the divorce music and records m_CoupleId, the role id later used as the
 * target of the divorce request, the wish-list request and the gift panel. Start registers every
 * reply handler. Most handlers only rebuild a panel when that panel is active, so replies arriving
 * while another panel is open leave it alone. Most requests pair NetworkMgr.SendMsg with
 * MsgWaitMgr.StartWaiting on their success and failure replies; the chat send does not wait.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Divorce;
using PrideLor.Client.Network.Mall;

public class DivorceUI_Control : UIWnd
{
    [SerializeField]
    private DivorceUI_Fingerprint m_Fingerprint;
    [SerializeField]
    private DivorceUI_ActionInfo m_ActionInfo;
    [SerializeField]
    private DivorceUI_DetailInfo m_DetailInfo;
    [SerializeField]
    private DivorceUI_GiftInfo m_GiftInfo;
    [SerializeField]
    private DivorceUI_GiftSend m_GiftSend;
    [SerializeField]
    private DivorceUI_Music m_Music;
    [SerializeField]
    private GameObject m_Envelope;
    [SerializeField]
    private Glob_HelpCtrl m_DivorceHelp;
    [SerializeField]
    private UIInput m_DivorceChatInput;

    /// <summary>
    /// Set only in OnShowWnd. When CoupleData.m_MyCoupleInfo is null it keeps whatever it held
    /// before, which is 0 on the first show.
    /// </summary>
    private UInt32 m_CoupleId;

    public override UIFlag UIID { get { return UIFlag.ui_divorce; } }

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData the panels are not touched and only the base show runs, so the window
        // reopens in its earlier state. ExData must be a boxed bool, or the cast below throws
        // InvalidCastException.
        if (null != wndData && null != wndData.ExData)
        {
            DynamicPrefabMgr.Instance.DivorceNotice.DivorceDisNotice();
            // 由于不触发 OnDisable 背景音乐的关闭，这里手动停止
            MediaPlayerMgr.StopMusic();
            m_Music.PlayDivorceMusic();

            // Hides the later-stage panels so every fresh show starts from either the fingerprint
            // or the action panel.
            m_DetailInfo.gameObject.SetActive(false);
            m_GiftInfo.gameObject.SetActive(false);
            m_GiftSend.gameObject.SetActive(false);

            // A true flag and the EDCS_Normal state lead to the same result: the fingerprint
            // panel, targeting the current couple's role id. Any other divorce state shows the
            // action panel and targets DivorceData.m_ExRoleId instead.
            bool isMarry = (bool)wndData.ExData;
            if (isMarry)
            {
                if (CoupleData.m_MyCoupleInfo != null)
                {
                    m_CoupleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                }

                m_ActionInfo.gameObject.SetActive(false);
                m_Fingerprint.gameObject.SetActive(true);
                m_Fingerprint.InitFingerprint();
            }
            else
            {
                // 未离婚
                if (DivorceData.m_DivorceState == EDivorceState.EDCS_Normal)
                {
                    if (CoupleData.m_MyCoupleInfo != null)
                    {
                        m_CoupleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                    }

                    m_ActionInfo.gameObject.SetActive(false);
                    m_Fingerprint.gameObject.SetActive(true);
                    m_Fingerprint.InitFingerprint();
                }
                // 已经提交离婚申请或者离婚已取消
                else
                {
                    m_CoupleId = DivorceData.m_ExRoleId;

                    m_Fingerprint.gameObject.SetActive(false);
                    m_ActionInfo.gameObject.SetActive(true);
                    m_ActionInfo.InitActionInfo();
                }
            }

            // 显示规则
            string rules = DivorceData.m_DivorceRule;
            m_DivorceHelp.SetHelp(null, rules);

            // The envelope stays up until OnClickOpenBtn hides it to open the detail panel.
            m_Envelope.SetActive(true);
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Undoes OnShowWnd: it dismisses the notice again, restarts the background music that was
        // stopped on show and stops the divorce music.
        DynamicPrefabMgr.Instance.DivorceNotice.DivorceDisNotice();
        MediaPlayerMgr.StartMusic();
        m_Music.StopDivorceMusic();
        base.OnHideWnd();
    }

    void Start()
    {
        // These registrations happen once per component in Start and do not depend on show or
        // hide. Every handler can therefore run while the window is hidden, which is why most of
        // them check activeSelf before rebuilding a panel.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, new NetMsgProcessor(OnRequestDivorceSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceFail, new NetMsgProcessor(OnRequestDivorceFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelDivorceSuc, new NetMsgProcessor(OnRequestCancelDivorceSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelDivorceFail, new NetMsgProcessor(OnRequestCancelDivorceFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail, new NetMsgProcessor(OnRequestCompulsoryDivorceFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeDivorceSuc, new NetMsgProcessor(OnAgreeDivorceSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeDivorceFail, new NetMsgProcessor(OnAgreeDivorceFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceChatSuc, new NetMsgProcessor(OnDivorceChatSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceChatFail, new NetMsgProcessor(OnDivorceChatFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCoupleWishRes, new NetMsgProcessor(OnGetCoupleWishList));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, new NetMsgProcessor(OnGetSomeGoodsResult));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceSendGiftSuc, new NetMsgProcessor(OnDivorceSendGiftSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceSendGiftFail, new NetMsgProcessor(OnDivorceSendGiftFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReciveDivorceAction, new NetMsgProcessor(OnReciveDivorceAction));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterDivorceAnimationFail, new NetMsgProcessor(OnEnterDivorceAnimationFail));
    }

    #region 消息

    /// <summary>
    /// Sends m_CoupleId as the target, so it relies on OnShowWnd having set it. On success
    /// OnRequestDivorceSuc swaps the fingerprint panel for the action panel.
    /// </summary>
    public void RequestDivorce()
    {
        GameMsg_C2S_RequestDivorce msg = new GameMsg_C2S_RequestDivorce();

        msg.m_TargetId = m_CoupleId;

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestDivorceSuc, GameMsgType.MSG_S2C_RequestDivorceFail);
    }

    /// <summary>
    /// The message carries no target id. Both of its replies refresh the detail panel if it is
    /// open.
    /// </summary>
    public void AgreeDivorce()
    {
        GameMsg_C2S_AgreeDivorce msg = new GameMsg_C2S_AgreeDivorce();

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_AgreeDivorceSuc, GameMsgType.MSG_S2C_AgreeDivorceFail);
    }

    void OnRequestDivorceSuc(GameMsgBase msg)
    {
        m_Fingerprint.gameObject.SetActive(false);
        m_ActionInfo.gameObject.SetActive(true);
        m_ActionInfo.InitActionInfo();
    }

    /// <summary>
    /// The tip key is built from the error number; for example, m_ErrorType 2 gives
    /// "Divorce_RequestDivorceError_2". Error 4 is the only case that also offers buying
    /// DivorceData.m_DivorceItemID.
    /// </summary>
    void OnRequestDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestDivorceFail rsp = msg as GameMsg_S2C_RequestDivorceFail;
        if (rsp != null)
        {
            string strTip = String.Empty;
            if (rsp.m_ErrorType == 4)
            {
                CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_DivorceItemID);
                if (null != itemInfo)
                {
                    // Passes the item name as the second argument of the tip, with an empty first
                    // argument.
                    strTip = SystemTips.GetTipsContent("Divorce_RequestDivorceNoItem", new string[] { String.Empty, itemInfo.m_strName });
                }
                else
                {
                    // If the item is unknown, the generic text for error 4 is used, but the buy
                    // prompt below is still offered.
                    strTip = SystemTips.GetTipsContent("Divorce_RequestDivorceError_" + rsp.m_ErrorType.ToString());
                }

                // On confirm, the item id is handed to OnGotoMallCart as the callback's object
                // argument.
                TipsBoxMgr.ShowYesNoTipsBox(strTip, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, DivorceData.m_DivorceItemID, null, null);
            }
            else
            {
                strTip = SystemTips.GetTipsContent("Divorce_RequestDivorceError_" + rsp.m_ErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(strTip);
            }

            // Runs after every kind of failure, so the fingerprint panel is reset and the user can
            // sign again.
            m_Fingerprint.InitFingerprint();
        }
    }

    void OnRequestCancelDivorceSuc(GameMsgBase msg)
    {
        if (m_DetailInfo.gameObject.activeSelf)
        {
            m_DetailInfo.InitDetailInfo();
        }
    }

    void OnRequestCancelDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCancelDivorceFail rsp = msg as GameMsg_S2C_RequestCancelDivorceFail;
        if (rsp != null)
        {
            String strTip = SystemTips.GetTipsContent("Divorce_CancelDivorceError_" + rsp.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(strTip);
        }
    }

    /// <summary>
    /// Mirrors OnRequestDivorceFail for the forced divorce started by DoDestroy. Here error 5 is
    /// the case that offers buying DivorceData.m_CompulsoryItemID; every other number shows
    /// "Divorce_CompulsoryDivorceError_" plus the number.
    /// </summary>
    void OnRequestCompulsoryDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCompulsoryDivorceFail rsp = msg as GameMsg_S2C_RequestCompulsoryDivorceFail;
        if (rsp != null)
        {
            string strTip = String.Empty;
            if (rsp.m_ErrorType == 5)
            {
                CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_CompulsoryItemID);
                if (null != itemInfo)
                {
                    strTip = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceNoItem", new string[] { String.Empty, itemInfo.m_strName });
                }
                else
                {
                    strTip = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceError_" + rsp.m_ErrorType.ToString());
                }

                TipsBoxMgr.ShowYesNoTipsBox(strTip, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, DivorceData.m_CompulsoryItemID, null, null);
            }
            else
            {
                strTip = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceError_" + rsp.m_ErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(strTip);
            }
        }
    }

    void OnAgreeDivorceSuc(GameMsgBase msg)
    {
        if (m_DetailInfo.gameObject.activeSelf)
        {
            m_DetailInfo.InitDetailInfo();
        }
    }

    /// <summary>
    /// Unlike the other failure handlers, this one also rebuilds the open detail panel after the
    /// tip.
    /// </summary>
    void OnAgreeDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_AgreeDivorceFail rsp = msg as GameMsg_S2C_AgreeDivorceFail;
        if (rsp != null)
        {
            String strTip = SystemTips.GetTipsContent("Divorce_AgreeDivorceError_" + rsp.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(strTip);

            if (m_DetailInfo.gameObject.activeSelf)
            {
                m_DetailInfo.InitDetailInfo();
            }
        }
    }

    /// <summary>
    /// OnClickSendChatBtn has already cleared the input on send, so this clears anything typed
    /// since then.
    /// </summary>
    void OnDivorceChatSuc(GameMsgBase msg)
    {
        m_DivorceChatInput.text = String.Empty;
    }

    void OnDivorceChatFail(GameMsgBase msg)
    {
        GameMsg_S2C_DivorceChatFail rsp = msg as GameMsg_S2C_DivorceChatFail;
        if (rsp != null)
        {
            string strTip = SystemTips.GetTipsContent("Divorce_ChatError_" + rsp.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(strTip);
        }
    }

    /// <summary>
    /// The reply to OnClickGiftBtn. It opens the gift panel filled with the partner's wish list.
    /// </summary>
    void OnGetCoupleWishList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCoupleWishRes rsp = msg as GameMsg_S2C_RequestCoupleWishRes;
        if (rsp != null)
        {
            m_GiftInfo.gameObject.SetActive(true);
            m_GiftInfo.InitGiftInfo(rsp.m_WishList);
        }
    }

    /// <summary>
    /// Builds the gift-send panel from a mall goods reply. It takes the first entry the enumeration
    /// of aGoodMap yields, then the first inner table of the map grouped by type. If aGoodMap is
    /// empty, or no grouped map comes back, one of the two stays null and nothing opens. Any
    /// MSG_S2C_MALL_GETSOMEGOODSRESULT that reaches this handler opens the panel with m_CoupleId as
    /// the recipient.
    /// </summary>
    void OnGetSomeGoodsResult(GameMsgBase msg)
    {
        MallGood good = null;
        XQHashtable goodMap = null;
        GameMsg_S2C_MallSomeGoodsResult rsp = msg as GameMsg_S2C_MallSomeGoodsResult;
        if (rsp != null)
        {
            // The loop breaks after one entry, so with several goods only one is used.
            foreach (UInt32 id in rsp.aGoodMap.Keys)
            {
                good = rsp.aGoodMap[id] as MallGood;
                break;
            }

            UInt32 typeId = 0;
            XQHashtable typeGoodMap = MallUtil.CreateTypeGoodMap(rsp.aGoodMap, ref typeId);
            if (null != typeGoodMap)
            {
                foreach (UInt32 id in typeGoodMap.Keys)
                {
                    goodMap = typeGoodMap[id] as XQHashtable;
                    break;
                }
            }

            if (null != good && null != goodMap)
            {
                m_GiftSend.gameObject.SetActive(true);
                m_GiftSend.InitInfo(m_CoupleId, good, goodMap);
            }
        }
    }

    /// <summary>
    /// On success both gift panels close, which returns the view to what was open beneath them.
    /// </summary>
    void OnDivorceSendGiftSuc(GameMsgBase msg)
    {
        m_GiftInfo.gameObject.SetActive(false);
        m_GiftSend.gameObject.SetActive(false);
    }

    void OnDivorceSendGiftFail(GameMsgBase msg)
    {
        GameMsg_S2C_DivorceSendGiftFail rsp = msg as GameMsg_S2C_DivorceSendGiftFail;
        if (rsp != null)
        {
            string strTip = SystemTips.GetTipsContent("Divorce_GiftError_" + rsp.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(strTip);
        }
    }

    void OnReciveDivorceAction(GameMsgBase msg)
    {
        GameMsg_S2C_ReciveDivorceAction rsp = msg as GameMsg_S2C_ReciveDivorceAction;
        if (rsp != null)
        {
            // NormalChat and SendGift only refresh the chat list. All other types rebuild whichever
            // panel is open.
            if (rsp.m_ActInfo.m_ActionType == (byte)DivorceActionType.NormalChat || rsp.m_ActInfo.m_ActionType == (byte)DivorceActionType.SendGift)
            {
                if (m_DetailInfo.gameObject.activeSelf)
                {
                    m_DetailInfo.RefreshChatInfo();
                }
            }
            else
            {
                // The two panels are checked separately. OnClickOpenBtn and OnClickCloseDetailBtn
                // keep only one of them active at a time, so normally one rebuild runs.
                if (m_ActionInfo.gameObject.activeSelf)
                {
                    m_ActionInfo.InitActionInfo();
                }

                if (m_DetailInfo.gameObject.activeSelf)
                {
                    m_DetailInfo.InitDetailInfo();
                }
            }
        }
    }

    void OnEnterDivorceAnimationFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDivorceAnimationFail rsp = msg as GameMsg_S2C_EnterDivorceAnimationFail;
        if (rsp != null)
        {
            // Same key scheme as the other failures; for example, error 1 reads
            // "Divorce_AnimationError_1".
            String strTip = SystemTips.GetTipsContent("Divorce_AnimationError_" + rsp.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(strTip);
        }
    }

    #endregion

    /// <summary>
    /// A callback for the buy prompts. The unbox requires idObj to be a boxed UInt32, otherwise it
    /// throws InvalidCastException. It opens the divorce cart holding that single item id.
    /// </summary>
    void OnGotoMallCart(object idObj)
    {
        UInt32 id = (UInt32)idObj;
        List<UInt32> idList = new List<UInt32>();
        idList.Add(id);
        CartControl.CallMallCart(CartControl.CartType.CARTTYPE_DIVORCE, idList);
    }

    #region 按钮监听

    void OnClickReturnBtn()
    {
        UIMgr.CloseUI(this);
    }

    void OnClickHelpBtn()
    {
        m_DivorceHelp.Show();
    }

    /// <summary>
    /// Moves from the envelope and action view to the detail view, which is rebuilt from
    /// DivorceData each time it opens.
    /// </summary>
    void OnClickOpenBtn()
    {
        m_Envelope.SetActive(false);
        m_ActionInfo.gameObject.SetActive(false);
        m_DetailInfo.gameObject.SetActive(true);
        m_DetailInfo.InitDetailInfo();
    }

    /// <summary>
    /// The reverse of OnClickOpenBtn; it rebuilds the action panel so it reflects any changes made
    /// while the detail panel was shown.
    /// </summary>
    void OnClickCloseDetailBtn()
    {
        m_Envelope.SetActive(true);
        m_DetailInfo.gameObject.SetActive(false);
        m_ActionInfo.gameObject.SetActive(true);
        m_ActionInfo.InitActionInfo();
    }

    /// <summary>
    /// The first step of gifting: it requests the partner's wish list. OnGetCoupleWishList then
    /// opens the gift panel.
    /// </summary>
    void OnClickGiftBtn()
    {
        GameMsg_C2S_RequestCoupleWish msg = new GameMsg_C2S_RequestCoupleWish();

        msg.m_TargetId = m_CoupleId;

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestCoupleWishRes);
    }

    /// <summary>
    /// Empty input is ignored. The input is cleared right after sending, without waiting for a
    /// reply, so if the send fails only the error tip remains.
    /// </summary>
    void OnClickSendChatBtn()
    {
        if (!String.IsNullOrEmpty(m_DivorceChatInput.text))
        {
            GameMsg_C2S_DivorceChat msg = new GameMsg_C2S_DivorceChat();

            msg.m_ChatContent = m_DivorceChatInput.text;

            NetworkMgr.SendMsg(msg);

            m_DivorceChatInput.text = string.Empty;
        }
    }

    /// <summary>
    /// Refuses to start while the player is in a room, an amusement room or a wedding room,
    /// detected by a non-zero id. The checks run in that order, so only the first match's tip
    /// shows.
    /// </summary>
    void OnClickPlayBtn()
    {
        if (RoomData.RoomID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InRoom"));
            return;
        }
        if (AmusementData.m_RoomId != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InAmuse"));
            return;
        }
        if (MyWeddingRoomData.m_WeddingRoomId != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InWedding"));
            return;
        }

        GameMsg_C2S_RequestEnterDivorceAnimation msg = new GameMsg_C2S_RequestEnterDivorceAnimation();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, GameMsgType.MSG_S2C_EnterDivorceAnimationFail);
    }

    /// <summary>
    /// The remarry rate is shown in the confirmation. Confirming sends the cancel-divorce request
    /// through DoRemarry.
    /// </summary>
    void OnClickRemarryBtn()
    {
        string strTip = SystemTips.GetTipsContent("Divorce_Remarry", new string[] { String.Empty, DivorceData.m_RemarryRate.ToString() });
        TipsBoxMgr.ShowYesNoTipsBox(strTip, DoRemarry);
    }

    void DoRemarry()
    {
        GameMsg_C2S_RequestCancelDivorce msg = new GameMsg_C2S_RequestCancelDivorce();

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestCancelDivorceSuc, GameMsgType.MSG_S2C_RequestCancelDivorceFail);
    }

    /// <summary>
    /// The confirmation names the forced-divorce item when its info is found and otherwise falls
    /// back to a generic text. Confirming calls DoDestroy, and a failure of type 5 then offers to
    /// buy that item.
    /// </summary>
    void OnClickDestroyBtn()
    {
        string strTip = String.Empty;
        CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_CompulsoryItemID);
        if (null != itemInfo)
        {
            strTip = SystemTips.GetTipsContent("Divorce_CompulsoryDivorce_1", new string[] { String.Empty, itemInfo.m_strName });
        }
        else
        {
            strTip = SystemTips.GetTipsContent("Divorce_CompulsoryDivorce_2");
        }

        TipsBoxMgr.ShowYesNoTipsBox(strTip, DoDestroy);
    }

    void DoDestroy()
    {
        GameMsg_C2S_RequestCompulsoryDivorce msg = new GameMsg_C2S_RequestCompulsoryDivorce();

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc, GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail);
    }

    #endregion
}
