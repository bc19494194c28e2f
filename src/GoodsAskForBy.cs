/*
 * Shows a request from another player asking this player to buy them a set of mall goods, with the
 * sender's name and message. OnShowWnd takes the server message from the window data, resolves
 * each goods' item info and chosen price tier, and sums the tier prices into one M coin total for
 * the present view. OnClickSend sends all goods back to the asking player with their message, and
 * the result handler closes the window only when the server reports success.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;

public class GoodsAskForBy : UIWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_askforby; }
    }

    [SerializeField]
    private UILabel friendName;
    [SerializeField]
    private GoodsPresent present;

    private string askForMessage;
    private uint askForById;
    /// <summary>
    /// Keyed by goods id and kept across showings, so it is cleared before each fill; otherwise Add
    /// would throw on ids already present.
    /// </summary>
    private Dictionary<uint, MallGood> goodsDic = new Dictionary<uint, MallGood>();

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            this.goodsDic.Clear();
            InitWnd((GameMsg_S2C_MallMallBeAskedFor)wndData.ExData);
        }

        base.OnShowWnd(wndData);
    }

    public string AskForMessage
    {
        get { return this.askForMessage; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT, OnBeAskedSendResult);
    }

    /// <summary>
    /// The tier index from dSelIndices is written into each goods and picks which price is added.
    /// Example: goods at tiers 0 and 2 add m_nPrice and m_nPrice2. Indices outside 0 to 3 add
    /// nothing and are logged.
    /// </summary>
    private void InitWnd(GameMsg_S2C_MallMallBeAskedFor msg)
    {
        this.askForById = msg.nAskForRoleID;
        this.friendName.text = msg.strAskForRoleName;
        this.askForMessage = msg.strInfo;

        uint goodsPriceM = 0;
        foreach (uint goodsid in msg.aGoodMap.Keys)
        {
            var good = (MallGood)msg.aGoodMap[goodsid];
            good.m_ItemInfo = ItemDataMgr.GetByID(good.m_nType);
            byte selectIndex = 255;
            msg.dSelIndices.TryGetValue(goodsid, out selectIndex);
            good.m_nIndexInMap = selectIndex;
            this.goodsDic.Add(goodsid, good);

            switch (selectIndex)
            {
                case 0:
                    goodsPriceM += good.m_nPrice;
                    break;
                case 1:
                    goodsPriceM += good.m_nPrice1;
                    break;
                case 2:
                    goodsPriceM += good.m_nPrice2;
                    break;
                case 3:
                    goodsPriceM += good.m_nPrice3;
                    break;
                default:
                    Debug.LogError("The selIndex of Goods is " + selectIndex + ". It is a bug.");
                    break;
            }
        }
        
        // The total is passed as M coin only, with zero gold and bound M, and the goods are set up
        // in a coroutine.
        this.StartCoroutine(present.InitGoods(this.goodsDic, new CartUnit.GoodsPrice(goodsPriceM, 0, 0)));
        this.present.InitLeaveMessage(this.askForMessage);        
    }

    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Returns the requester's own message with the goods, each converted by
    /// MallUtil.TransGoodToPeddle, then waits for the send result.
    /// </summary>
    void OnClickSend()
    {
        GameMSG_C2S_MALL_BEASKED_SEND msg = new GameMSG_C2S_MALL_BEASKED_SEND();
        msg.nDestRoleID = askForById;
        msg.strInfo = this.AskForMessage;
        
        foreach (var good in this.goodsDic.Values)
        {
            msg.AddGood(MallUtil.TransGoodToPeddle(good));            
        }

        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT);
    }

    void OnBeAskedSendResult(GameMsgBase msg)
    {
        var res = msg as GameMSG_S2C_MALL_BEASKED_SENDRESULT;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn));
            // Only result 0 closes the window; other results leave it open after the tip so the
            // player can retry or close it.
            if (res.nResult == 0)
            {
                this.OnClickClose();
            }
        }
    }

    void OnClickViewPlayer()
    {
        MainLogic.RequestViewInfocard(askForById);
    }
}
