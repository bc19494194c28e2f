/*
 * Runs the amusement-hall room browser window. It sends room-list, create, try-enter and enter
 * requests and reacts to the four server replies registered in Start. A room-list reply is applied
 * only while a room unit has asked for it through RequestSearch, and DestorySearch clears that
 * unit when it goes away. OnShowWnd rebuilds the list and raises m_ListInit. The InitList
 * coroutine waits on that flag, then hands the rooms to the requesting unit and updates the page
 * label.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;

public class AmusementHall_Control : UIWnd
{
    #region 控件
    [SerializeField]
    private AmusementHall_RoomList      m_RoomList;             //房间列表
    [SerializeField]
    private AmusementHall_Create        m_RoomCreate;           //房间创建
    [SerializeField]
    private AmusementHall_Password      m_RoomPwd;              //房间密码
    [SerializeField]
    private AmusementHall_Find          m_FindRoom;             //查找房间

    [SerializeField]
    private UILabel                     m_Page;                 //当前的页码   
#endregion
    #region 变量
    /// <summary>
    /// Set by OnShowWnd after ReinitList; InitList polls it each frame before touching the list.
    /// </summary>
    private bool                        m_ListInit;             //初始化标记  
    /// <summary>
    /// The unit whose page was last requested; list replies are dropped while this is null.
    /// </summary>
    private AmusementHall_RoomUnit      m_RequestRoomUnit;      //请求游戏列表
    private int                         m_PageCount = 2;        //游戏列表每一列数量
    #endregion
    #region 生命基本周期
    public override UIFlag UIID
    {
        get { return UIFlag.ui_amusementhall; }
    }
    public override void OnShowWnd(WndData wndData)
    {
        //基本配置
        m_RoomCreate.gameObject.SetActive(false);
        m_RoomPwd.gameObject.SetActive(false);
        m_FindRoom.gameObject.SetActive(false);
        //生成Item对象   
        m_PageCount = 2;
        // The sub-panels are hidden first so a reopened window starts on the bare list. m_ListInit
        // is raised after the list is rebuilt and before base.OnShowWnd runs.
        m_RoomList.ReinitList(m_PageCount);
        m_ListInit = true;
        base.OnShowWnd(wndData);
    }





    #endregion
    #region Public
    public void ResetRoomList()
    {
        m_RoomList.HasInit = false;
    }
    public void DestorySearch(AmusementHall_RoomUnit roomUnit)
    {
        // Clears only when the passed unit is the current requester, so an older unit cannot
        // cancel a newer request.
        if (m_RequestRoomUnit == roomUnit)
        {
            m_RequestRoomUnit = null;
        }
    }
    public void RequestSearch(AmusementHall_RoomUnit roomUnit)
    {
        m_RequestRoomUnit = roomUnit;
        RequestServerRoomNormal(roomUnit.RoomPage, roomUnit.RoomCount);
    }

    public void RequestServerRoomNormal(int page, int count)
    {
        GameMsg_C2S_RequestAmusementRoomList sendMsg = new GameMsg_C2S_RequestAmusementRoomList();
        // The page is narrowed to ushort; the reply is handled by OnSearchResponseNormal.
        sendMsg.m_RequestPage = (ushort)page;
        NetworkMgr.SendMsg(sendMsg);
    }
    public void RequestCreateRoom(int scene, byte title, string name, string password)
    {
        // A password containing Chinese characters is refused locally with the Login_RegChinesePwd
        // tip and nothing is sent. The scene id is narrowed to a byte.
        if (!CommonFunc.HasChinese(password))
        {
            GameMsg_C2S_RequestCreateAmusementRoom sendMsg = new GameMsg_C2S_RequestCreateAmusementRoom();
            sendMsg.m_SceneID = (byte)scene;
            sendMsg.m_TitleID = title;
            sendMsg.m_RoomName = name;
            sendMsg.m_Password = password;
            NetworkMgr.SendMsg(sendMsg);
        }
        else
        {
            string str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Login_RegChinesePwd");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(str, null);
        }
    }
    
    public void RequestTryEnterRoomNormal(uint roomId)
    {
        // A room that needs a password answers with MSG_S2C_AmuseRoomRequirePwd, which
        // OnRequestPwd turns into the password panel. RequestEnterRoom is the variant that carries
        // a password.
        GameMsg_C2S_TryEnterAmusementRoom sendMsg = new GameMsg_C2S_TryEnterAmusementRoom();
        sendMsg.m_RoomId = roomId;
        NetworkMgr.SendMsg(sendMsg);
    }
    public void RequestEnterRoom(uint roomId, string pwd)
    {
        GameMsg_C2S_RequestEnterAmusementRoom sendMsg = new GameMsg_C2S_RequestEnterAmusementRoom();
        sendMsg.m_RoomId = roomId;
        sendMsg.m_RoomPwd = pwd;
        NetworkMgr.SendMsg(sendMsg);
    }


    #endregion
    #region 基础
    void Start()
    {
        //搜索游戏回调函数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAmuseRoomListRes, OnSearchResponseNormal);
        //创建房间失败回调函数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateAmuseRoomFail, OnCreateFail);

        //房间密码请求回调函数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseRoomRequirePwd, OnRequestPwd);
        //进入房间失败回调函数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterRoomFailNormal);



    }
    /// <summary>
    /// 获取创建按钮点击后触发事件
    /// </summary>
    void OnClickCreateBtn()
    {
        // Reports a named event before opening the create panel.
        GlobalFunc.SendUmengEventName("shikong_zt_create");
        //显示创建界面  
        m_RoomCreate.gameObject.SetActive(true);
        ///初始化
        m_RoomCreate.InitCreate();

    }
    /// <summary>
    /// 获取查找触发事件
    /// </summary>
    void OnClickFindBtn()
    {
        GlobalFunc.SendUmengEventName("shikong_zt_finding");
        m_FindRoom.gameObject.SetActive(true);
        m_FindRoom.InitFind();
    }
    /// <summary>
    /// 刷新触发事件
    /// </summary>
    void OnClickRefreshBtn()
    {
        m_RoomList.RefreshCurrent();
    }

    /// <summary>
    /// 获取帮助按钮点击后触发事件
    /// </summary>
    void OnClickHelpBtn()
    {
        

    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    void OnClickBackBtn()
    {
        UIMgr.CloseUI(this);
    }
    /// <summary>
    /// 选择房间
    /// </summary>
    void OnClickRoom(GameObject go)
    {
        if (go != null)
        {
            // Only objects carrying an AmusementHall_RoomItem trigger a try-enter request, using
            // that item's room id.
            AmusementHall_RoomItem item = go.GetComponent<AmusementHall_RoomItem>();
            if (item != null)
            {
                RequestTryEnterRoomNormal(item.m_nRoomID);                
            }
        }

    }
    private void OnSearchResponseNormal(GameMsgBase msg)
    {
        // Replies that arrive with no requesting unit are ignored. Otherwise the list is filled
        // over several frames by InitList.
        if (m_RequestRoomUnit != null)
        {
            //匹配数据
            GameMsg_S2C_RequestAmusementRoomListRes resMsg = msg as GameMsg_S2C_RequestAmusementRoomListRes;
            if (resMsg != null)
            {
                StartCoroutine(InitList(resMsg.m_nCurPage, resMsg.m_nTotalCount, resMsg.m_RoomInfoList));
            }
        }
    }
    private void OnCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCreateAmusementRoomFail resMsg = msg as GameMsg_S2C_RequestCreateAmusementRoomFail;
        if (resMsg != null)
        {
            // The server's error string is used as a tips key, so the box shows the text stored
            // under that key.
            string sss = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(resMsg.m_strError);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(sss, null);
        }
    }
    private void OnRequestPwd(GameMsgBase msg)
    {
        GameMsg_S2C_RequestAmusementRoomPwd resMsg = msg as GameMsg_S2C_RequestAmusementRoomPwd;
        if (resMsg != null)
        {
            // Opens the password panel for the room id the server named.
            m_RoomPwd.gameObject.SetActive(true);
            m_RoomPwd.InitPwd(resMsg.m_RoomId);
        }
    }
    private void OnEnterRoomFailNormal(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail resMsg = msg as GameMsg_S2C_EnterAmusementRoomFail;
        if (resMsg != null)
        {
            // As with create failures, the error string is looked up as a tips key.
            string sss = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(resMsg.m_strError);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(sss, null);
        }
    }

    #endregion
    #region 初始化列表
    private IEnumerator InitList(ushort page,ushort totle,List<AmusementRoomBrief> roomList)
    {
        //等待游戏列表初始化完成
        while (!m_ListInit)
        {
            yield return null;
        }
        //添加游戏
        IEnumerator itor = m_RequestRoomUnit.InitRooms(page, totle, roomList);
        while (itor.MoveNext())
        {
            yield return null;
        }

        //刷新页数显示
        int totalCount = totle;
        int curPageCount = m_RequestRoomUnit.RoomCount;
        // Pages are the total divided by the unit's RoomCount, rounded up: 5 rooms at 2 per page
        // give 2 + 1 = 3 pages. 0 rooms give 0, which is raised to 1 so the label never shows zero
        // pages.
        int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : (totalCount / curPageCount) + 1;
        if (totalPage == 0)
        {
            totalPage++;
        }
        // The server's page is zero-based, so page 0 is shown as 1. The first array slot is left
        // empty.
        m_Page.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Lobby_Page", new string[] { "", (page + 1).ToString(), totalPage.ToString() });
    }
    #endregion
}
