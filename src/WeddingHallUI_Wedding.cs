/*
 * Drives the wedding room list: it sends list, create, try-enter, enter and enter-own-room
 * requests, and Start registers handlers for the list reply and three failure replies.
 * RequestSearch remembers which room unit asked so OnSearchResponse can hand it the rooms; a list
 * reply with no pending unit is ignored. The InitList coroutine waits until Init has built the
 * list before filling the unit and the page label, and a try-enter failure of type 3 opens the
 * password panel instead of a tip.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class WeddingHallUI_Wedding : NetMonoBehaviour {
    [SerializeField]
    private WeddingHallUI_WeddingRoomList       m_RoomList;
    [SerializeField]
    private WeddingHallUI_Password m_RoomPwdUI;
    [SerializeField]
    private WeddingHallUI_Find m_FindRoomUI;
    [SerializeField]
    private UILabel m_Page;
    /// <summary>
    /// Page count passed to the room list's ReinitList; Init resets it to 2 before each rebuild.
    /// </summary>
    private int m_PageCount = 2;
    /// <summary>
    /// Set by Init; the InitList coroutine yields frame by frame until it is true.
    /// </summary>
    private bool m_ListInit;
    private WeddingHallUI_WeddingRoomUnit m_RequestRoomUnit;

    public void Init() {
        m_RoomPwdUI.gameObject.SetActive(false);
        m_FindRoomUI.gameObject.SetActive(false);
        m_PageCount = 2;
        m_RoomList.ReinitList(m_PageCount);
        // Set after ReinitList so a coroutine already waiting only proceeds once the list exists.
        m_ListInit = true;
    }

    public void ResetRoomList() {
        m_RoomList.HasInit = false;
    }

    /// <summary>
    /// Clears the pending unit only when it is the unit passed.
    /// </summary>
    public void DestorySearch(WeddingHallUI_WeddingRoomUnit roomUnit) {
        if (m_RequestRoomUnit == roomUnit) {
            m_RequestRoomUnit = null;
        }
    }

    public void RequestSearch(WeddingHallUI_WeddingRoomUnit roomUnit) {
        m_RequestRoomUnit = roomUnit;
        // The pending unit is stored before sending so the reply handler has a target.
        RequestServerRoom(roomUnit.RoomPage, roomUnit.RoomCount);
    }

    public void RequestServerRoom(int page, int count) {
        // Page and count are cast to ushort, so values outside 0 to 65535 wrap.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestWeddingRoomList() {
            m_RequestPage = (ushort)page,
            m_nRequestCount = (ushort)count
        });
    }

    public void RequestCreateRoom(byte type, string name, string password) {
        // A password with Chinese characters shows the same tip as the password panel and sends
        // nothing.
        if (CommonFunc.HasChinese(password)) {
            string tipsStr = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
        } else {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestCreateWeddingRoom() {
                m_RoomName = name,
                m_Password = password,
                m_WeddingType = type
            });
        }
    }

    public void RequestTryEnterRoom(uint roomId) {
        NetworkMgr.SendMsg(new GameMsg_C2S_TryEnterWeddingRoom() {
            m_RoomId = roomId
        });
    }

    public void RequestEnterRoom(uint roomId, string pwd) {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestEnterWeddingRoom() {
            m_RoomId = roomId,
            m_RoomPwd = pwd
        });
    }

    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, OnSearchResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail, OnEnterMyRoomFail);
    }

    private void OnClickFindBtn() {
        m_FindRoomUI.gameObject.SetActive(true);
        m_FindRoomUI.InitFind();
    }

    private void OnClickEnterMyRoom() {
        GameMsg_C2S_RequestEnterMyOwnWeddingRoom msg = new GameMsg_C2S_RequestEnterMyOwnWeddingRoom();
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickRefreshBtn() {
        m_RoomList.RefreshCurrent();
    }

    private void OnClickRoom(GameObject go) {
        if (go != null) {
            WeddingHallUI_WeddingRoomItem roomItem = go.GetComponent<WeddingHallUI_WeddingRoomItem>();

            if (roomItem != null) {
                RequestTryEnterRoom(roomItem.m_nRoomID);
            }
        }
    }

    private void OnSearchResponse(GameMsgBase msg) {
        if (m_RequestRoomUnit != null) {
            GameMsg_S2C_RequestWeddingRoomListRes rsp = msg as GameMsg_S2C_RequestWeddingRoomListRes;

            if (rsp != null) {
                // Started as a coroutine because the list may not be initialised yet when the
                // reply arrives.
                StartCoroutine(InitList(rsp.m_nCurPage, rsp.m_nTotalCount, rsp.m_RoomInfoList));
            }
        }
    }

    private void OnTryEnterFail(GameMsgBase msg) {
        GameMsg_S2C_TryEnterWeddingRoomFail rsp = msg as GameMsg_S2C_TryEnterWeddingRoomFail;

        if (rsp != null) {
            string tips = SystemTips.GetTipsContent(rsp.m_strError);

            // Type 3 opens the password panel seeded with the reply's room id; every other type
            // shows the error text as a tip.
            if (rsp.m_ErrorType == 3) {
                m_RoomPwdUI.gameObject.SetActive(true);
                m_RoomPwdUI.InitPwd(rsp.m_RoomId);
            } else {
                TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
        }
    }

    private void OnEnterRoomFail(GameMsgBase msg) {
        GameMsg_S2C_EnterWeddingRoomFail rsp = msg as GameMsg_S2C_EnterWeddingRoomFail;

        if (rsp != null) {
            string tips = SystemTips.GetTipsContent(rsp.m_strError);
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    private void OnEnterMyRoomFail(GameMsgBase msg) {
        GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail rsp = msg as GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail;

        if (rsp != null) {
            string tips = SystemTips.GetTipsContent(rsp.m_strError);
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    private IEnumerator InitList(ushort page, ushort totle, System.Collections.Generic.List<WeddingRoomBriefInfo> roomList) {
        while (!m_ListInit) {
            yield return null;
        }

        m_RequestRoomUnit.InitRooms(page, totle, roomList);

        int totalCount = totle;
        int curPageCount = m_RequestRoomUnit.RoomCount;
        // Ceiling division, e.g. 9 rooms at 4 per page give 3 pages and 8 give 2.
        int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        
        // An empty list still reports one page, so the label never reads zero pages.
        if (totalPage == 0) {
            totalPage++;
        }

        // The reply's page is zero-based, hence the +1; the first format argument is an empty
        // string.
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() });
    }
    private void OnClickBackToRankingBtn () {
        gameObject.SetActive(false);
    }
}
