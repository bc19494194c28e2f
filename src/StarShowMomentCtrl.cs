/*
 * Drives the star show moment panel: a grid of friends, a count label, and receive and guest
 * buttons. Start registers one handler per server reply type. Each handler re-reads StarShowData
 * and redraws only the parts that reply can change, while sync and friend-data messages redraw
 * everything through RefreshAll. OnShow fills the grid, grid items call OnCheckFriend to open
 * StarShowMomentOptionCtrl, and that popup gets RefreshGrid as its callback. Failed replies show
 * an OK box whose tip key is built from the result code.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Prefab;

public class StarShowMomentCtrl : StarShowTableBase
{
    [SerializeField]
    private UILabel m_LabelMateCount;

    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private StarShowMomentOptionCtrl m_OptionCtrl;

    [SerializeField]
    private UIImageButton m_ReceiveBtn;

    [SerializeField]
    private UIImageButton m_BtnGuest;

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestRes, OnGuestRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveRes, OnReceiveRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, OnReceiveAllRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRes, OnInviteRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, OnInviteAcceptedRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_TerminateRes, OnTerminateRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, OnUpdateFriendData);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnRemoveFriendSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestAllRes, OnGuestAllRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, OnInviteRefusedRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);        
    }

    private void OnSyncRefresh(GameMsgBase Msg)
    {
        RefreshAll();
    }

    private void OnInviteRefusedRes(GameMsgBase Msg)
    {
        RefreshGrid();
    }

    private void OnGuestAllRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GuestAllRes msg = Msg as GameMsg_S2C_StarShow_GuestAllRes;
        if (null != msg)
        {
			string tips = SystemTips.GetTipsContent("StarShow_GuestAll");
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti (tips);
            RefreshGuestBtn();
        }
    }

    /// <summary>
    /// Removing a friend changes which items the grid holds, so the grid is rebuilt from
    /// StarShowData's friend list through OnShow rather than only redrawing states.
    /// </summary>
    private void OnRemoveFriendSuc(GameMsgBase Msg)
    {
        OnShow(StarShowData.GetFriendInfoList());
        RefreshCount();
    }

    private void OnUpdateFriendData(GameMsgBase Msg)
    {
        RefreshAll();
    }

    /// <summary>
    /// Order: receive button, grid states, count label, guest button. The grid is not rebuilt, so
    /// this suits replies that change states but not the friend list.
    /// </summary>
    private void RefreshAll()
    {
        OnUpdateBtnState();
        RefreshGrid();
        RefreshCount();
        RefreshGuestBtn();
    }

    /// <summary>
    /// Also handed to the option popup as its callback; a missing grid is skipped.
    /// </summary>
    private void RefreshGrid()
    {
        if (null != m_OverlappedGrid)
        {
            m_OverlappedGrid.RefreshState();
        }
    }

    private void OnReceiveAllRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_ReceiveAllRes msg = Msg as GameMsg_S2C_StarShow_ReceiveAllRes;
        // A null or empty m_InfoArr leaves the panel untouched with no toast. Otherwise the
        // receive button is disabled outright instead of reading StarShowData.CanReceive, and the
        // toast gets the entry count, e.g. "4" for four entries.
        if (null != msg && null != msg.m_InfoArr && msg.m_InfoArr.Length > 0)
        {
            if (null != m_ReceiveBtn)
            {
                m_ReceiveBtn.isEnabled = false;
            }

			string tips = SystemTips.GetTipsContent("StarShow_ReceiveAllSuccess", null, msg.m_InfoArr.Length.ToString());
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti (tips);

            RefreshGrid();
        }
    }

    /// <summary>
    /// Data other than a List&lt;FriendInfo&gt;, null included, leaves the grid as it was but still
    /// refreshes the count and buttons. The controller passes itself to the grid, and
    /// StarShowMomentItem casts the controller it receives back to this type.
    /// </summary>
    public override void OnShow(object data)
    {
        List<FriendInfo> friends = data as List<FriendInfo>;
        if (null != friends)
        {
            m_OverlappedGrid.RefreshGrid(friends, this, null);
        }
        RefreshCount();
        OnUpdateBtnState();
        RefreshGuestBtn();
    }

    private void RefreshCount()
    {
        if (null != m_LabelMateCount)
        {
            // The tip gets the current and maximum counts as strings in that order, e.g. "3" then
            // "10".
            m_LabelMateCount.text = SystemTips.GetTipsContent("All_Progress", null, StarShowData.CurMomentCount.ToString(), StarShowData.MaxMementCount.ToString());
        }
    }

    /// <summary>
    /// The popup is anchored at the clicked item's transform and keeps RefreshGrid for its
    /// invited-state queries.
    /// </summary>
    public void OnCheckFriend(Transform trans, FriendInfo m_Info)
    {
        if (null != m_OptionCtrl)
        {
            m_OptionCtrl.ShowOption(m_Info, trans, RefreshGrid);
        }
    }

    private void OnUpdateBtnState()
    {
        if (null != m_ReceiveBtn)
        {
            m_ReceiveBtn.isEnabled = StarShowData.CanReceive;
        }
    }

    private void RefreshGuestBtn()
    {
        if (null != m_BtnGuest)
        {
            m_BtnGuest.isEnabled = StarShowData.CanGuest();
        }
    }

    private void OnTerminateRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_TerminateRes msg = Msg as GameMsg_S2C_StarShow_TerminateRes;
        if (null != msg)
        {
            // Here and in the other reply handlers, the fail key appends the enum value's name, so
            // each failing result needs its own tip entry; a value with no named member appends
            // its number.
            if (msg.m_TerminateRes != StarShowTerminateRes.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_TerminateFail_" + msg.m_TerminateRes));
            }
            else
            {
                RefreshAll();
            }
        }
    }

    private void OnInviteAcceptedRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_InviteAcceptedRes msg = Msg as GameMsg_S2C_StarShow_InviteAcceptedRes;
        if (null != msg)
        {
            if (msg.m_nAcceptedRes != StarShowInviteAcceptedRes.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_AcceptedFail_" + msg.m_nAcceptedRes));
            }
            else
            {
                RefreshAll();
            }
        }
    }

    private void OnInviteRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_InviteRes msg = Msg as GameMsg_S2C_StarShow_InviteRes;
        if (null != msg)
        {
            if (msg.m_InviteRes != StarShowInviteRes.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_InviteFail_" + msg.m_InviteRes));
            }
            else
            {
                // A successful invite only redraws item states; the count and buttons stay as they
                // are.
                RefreshGrid();
            }
        }
    }

    private void OnReceiveRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_ReceiveRes msg = Msg as GameMsg_S2C_StarShow_ReceiveRes;
        if (null != msg)
        {
            if (msg.m_ReceiveRes != StarShowReceiveRes.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ReceiveFail_" + msg.m_ReceiveRes));
            }
            else
            {
                // Unlike receive-all, a single receive re-reads CanReceive for the button instead
                // of disabling it.
                OnUpdateBtnState();
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_ReceiveSuccess"));
                RefreshGrid();
            }
        }
    }

    private void OnGuestRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GuestRes msg = Msg as GameMsg_S2C_StarShow_GuestRes;
        if (null != msg)
        {
            if (msg.m_nGuestRes != StarShowGuestRes.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_GuestFail_" + msg.m_nGuestRes));
            }
            else
            {
                RefreshGrid();
                RefreshGuestBtn();
            }
        }
    }

    /// <summary>
    /// Only sends the request; the panel updates when the matching handler registered in Start
    /// runs.
    /// </summary>
    private void OnClickReceiveAll()
    {
        StarShowData.SendReceiveAllMsg();
    }

    private void OnClickGuestAll()
    {
        StarShowData.SendGuestAllMsg();
    }
    
}
