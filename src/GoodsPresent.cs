/*
 * Drives a panel that sends the goods in a cart to a friend, either as a gift or as a request, in
 * one of three modes. InitGoods is a coroutine: it clears old rows, creates one grid row per cart
 * entry, steps through every row's loading coroutine one frame per step, then writes the total
 * price and, in AskForBy mode, fills in the message. A friend picked through FriendUI_SimpleCtrl
 * is stored by SetFriendSimpleItem. OnClickSend then builds a MallAskFor message, or a MallSend
 * message after a yes/no confirmation, from cartGoods and the message text, and waits for the
 * matching server result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;

using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Friend;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Logic.Activity;

using PrideLor.Client.Logic;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Item;

public class GoodsPresent : MonoBehaviour
{
    /// <summary>
    /// Present sends goods after confirmation, AskFor sends a request to the friend, and AskForBy
    /// makes OnClickSend and OnClickClose return at once and loads the message from GoodsAskForBy.
    /// </summary>
    public enum PresentType : byte
    {
        Present = 0,
        AskFor = 1,
        AskForBy = 2,
    };

    [SerializeField]
    private GameObject prefabRow;
    [SerializeField]
    private GameObject prefabFriend;
    [SerializeField]
    private UISimpleGrid gridGoods;
    [SerializeField]
    private UILabel chooseFriendName;
    [SerializeField]
    private UILabel totalPrice;
    [SerializeField]
    private UIInput m_inputMsg;
    [SerializeField]
    private UISprite m_iconM;

    private FriendUI_SimpleCtrl simpleCtl;
    private FriendInfo friendInfo;

    /// <summary>
    /// Set per panel in the inspector; AskFor is only the default.
    /// </summary>
    [SerializeField]
    private PresentType presentType = PresentType.AskFor;

    /// <summary>
    /// Both maps are keyed by the same goods id, so each cart entry has exactly one RowView.
    /// </summary>
    Dictionary<uint, MallGood> cartGoods = new Dictionary<uint, MallGood>();
    Dictionary<uint, RowView> cartRows = new Dictionary<uint, RowView>();

    public IEnumerator InitGoods(Dictionary<uint, MallGood> cartGoods, CartUnit.GoodsPrice price)
    {
        Clear();

        // Keeps a reference to the caller's dictionary, so later changes the caller makes show up
        // when sending.
        this.cartGoods = cartGoods;
        foreach (uint goodsId in cartGoods.Keys)
        {
            GameObject goodsObj = Instantiate(prefabRow) as GameObject;
            gridGoods.AddItemToGrid(goodsObj);

            RowGoods unit = goodsObj.GetComponent<RowGoods>();

            cartRows.Add(goodsId, new RowView(this, cartGoods[goodsId], unit));
        }
        // The rows' loading is advanced by hand, yielding one frame per step, so the price and
        // message are set only after every row has finished.
        IEnumerator itor = InitResources();
        while (itor.MoveNext())
        {
            yield return null;
        }
        InitTotalPrice(price);

        if (presentType == PresentType.AskForBy)
        {
            // This mode needs a GoodsAskForBy component on the same GameObject; its AskForMessage
            // fills the input box.
            GoodsAskForBy afb = gameObject.GetComponent<GoodsAskForBy>();
            InitLeaveMessage(afb.AskForMessage);
        }
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }

    public void SendResult()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        // In AskForBy mode the panel cannot be closed from here, and SendResult does nothing
        // either.
        if (presentType == PresentType.AskForBy)
        {
            return;
        }
        Disactivate();
    }

    void OnClickChooseFriend()
    {
        // The friend picker is created once on first use and reused after that.
        if (simpleCtl == null)
        {
            simpleCtl = FriendUI_SimpleCtrl.Instatiate(new Vector3(transform.localPosition.x, 10000, -10)
                , 40, gameObject, prefabFriend);
        }

        simpleCtl.Show(gameObject);

        // Re-selects the previously chosen friend so the picker shows the current choice.
        if (friendInfo != null)
        {
            simpleCtl.SelectedItem(friendInfo.m_nRoleID);
        }
    }

    void OnClickSend()
    {
        if (presentType == PresentType.AskForBy)
        {
            return;
        }
        // Both sending modes need a chosen friend, otherwise only a tip box is shown and the panel
        // stays open.
        if (friendInfo == null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ChooseFriend"), null);
            return;
        }

        if (presentType == PresentType.AskFor)
        {
            // An empty cart shows a tip instead of sending; the panel closes in both cases.
            if (cartGoods.Count > 0)
            {
                GameMsg_C2S_MallAskFor msg = new GameMsg_C2S_MallAskFor();
                msg.nDestRoleID = friendInfo.m_nRoleID;

                foreach (var goods in cartGoods.Values)
                {
                    msg.lGoods.Add(goods);
                }

                msg.strInfo = m_inputMsg.text;
                NetworkMgr.SendMsg(msg);

                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_ASKFORRESULT);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyList"), null);
            }

            OnClickClose();
        }
        else if (presentType == PresentType.Present)
        {
            // Present mode sends nothing until the user confirms; ProcGoodsPresent is the yes
            // callback.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Present_MustUseM"),new CallBKNoData(ProcGoodsPresent),null);
        }
    }

    private void ProcGoodsPresent()
    {
        GameMsg_C2S_MallSend msg = new GameMsg_C2S_MallSend();
        msg.nDestRoleID = friendInfo.m_nRoleID;

        msg.strInfo = m_inputMsg.text;

        foreach (var goods in cartGoods.Values)
        {
            // Each cart good is converted to the network form before it is added; the whole cart
            // goes out in one message.
            msg.AddGood(MallUtil.TransGoodToPeddle(goods));
        }
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_SENDRESULT);

        OnClickClose();
        
    }

    void SetFriendSimpleItem(FriendUI_SimpleItem simpleItem)
    {
        friendInfo = simpleItem.m_FriendInfo;
        chooseFriendName.text = friendInfo.m_strRoleName;
    }

    private void Clear()
    {
        // Removes the old rows from the grid and forgets their views; cartGoods itself is replaced
        // by the next InitGoods.
        gridGoods.DestoryItems();
        cartRows.Clear();

        totalPrice.text = "" + "|";
        m_inputMsg.text = string.Empty;
    }

    private IEnumerator InitResources()
    {
        foreach (RowView view in cartRows.Values)
        {
            IEnumerator itor = view.Init();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private void InitTotalPrice(CartUnit.GoodsPrice price)
    {
        totalPrice.text = price.ToTextOnlyM(totalPrice, m_iconM, 1.5f);
    }

    public void InitLeaveMessage( string message)
    {
        m_inputMsg.text = message;
    }

    void OnSubmit(string text)
    {
        // Whatever the user submits is stored only after passing through the chat filter.
        m_inputMsg.text = CChatDenyMgr.FilterChatDeny(text);
    }

    /// <summary>
    /// Pairs one cart good with its row component; Init forwards each step of RowGoods.Init as a
    /// one-frame yield.
    /// </summary>
    private class RowView
    {
        MallGood goods;
        RowGoods row;

        public RowView(GoodsPresent present, MallGood goods, RowGoods row)
        {
            this.goods = goods;
            this.row = row;
        }

        public IEnumerator Init()
        {
            IEnumerator itor = row.Init(goods);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
