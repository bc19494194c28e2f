/*
 * Runs the live-room lobby window and relays its traffic with the server. Showing the window hides
 * the create and wait panels, shows or builds the room list, and sends an enter-lobby request;
 * hiding it sends an exit request. Server replies registered in Start come back to handlers here:
 * the lobby reply fills the title and rule, room-list replies go to the room unit that last called
 * RequestSearch, and failure replies become tip boxes. The mode picked through ChooseMode is
 * stored here, read by the create form, and pushed to the match-apply panel. LiveLobbyToMatch runs
 * the steps from the lobby into a match.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using SwitchLine = PrideLor.Client.Logic.SwitchLine;
using Loading = PrideLor.Client.Logic.Loading;


/*****************************************
 * 
 * 直播大厅
 * 
 * ***************************************/

public class LiveLobbyUI_Ctrl : UIWnd
{
    [SerializeField]
    private LiveLobbyUI_DRoomList m_RoomList;
    [SerializeField]
    private LiveLobbyUI_DCreateRoom mCreateUI;
    [SerializeField]
    private LiveLobbyUI_DMatchApply m_MatchApply;
    [SerializeField]
    private LiveLobbyUI_MatchWait m_MatchWaitUI;

    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelRule;

    [SerializeField]
    private UILabel m_PageLabel;

    [SerializeField]
    private GameObject m_BtnCreateRoom;
    [SerializeField]
    private GameObject m_BtnJoinAudition;

    [SerializeField]
    private UIDraggablePanel mRuleDragPanel;

    /// <summary>
    /// The only room unit that receives room-list replies. RequestSearch sets it, and DestorySearch
    /// clears it only for that same unit. While it is null, replies are dropped.
    /// </summary>
    LiveLobbyUI_DRoomUnit m_RequestRoomUnit = null;

    /// <summary>
    /// Passed to ReinitList the first time the list is built, and again after ResetRoomList clears
    /// HasInit.
    /// </summary>
    int m_PageCount = 2;

    /// <summary>
    /// The current room mode. The create form reads it through Mode to choose between free text and
    /// player IDs.
    /// </summary>
    CreateRoomType m_CurMode = CreateRoomType.Personal;
    public CreateRoomType Mode
    {
        get { return m_CurMode; }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so liveLobbycontrol is null whenever no lobby window
    /// exists.
    /// </summary>
    static LiveLobbyUI_Ctrl s_liveLobbyControl = null;
    public static LiveLobbyUI_Ctrl liveLobbycontrol
    {
        get { return s_liveLobbyControl; }
    }

    protected override void Awake()
    {
        base.Awake();
        s_liveLobbyControl = this;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        s_liveLobbyControl = null;
    }
	// Use this for initialization
	void Start () {
        // Each reply type is tied to its handler once, in Start. Requests sent before this point
        // have no handler here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLiveRoomListRes, OnSearchResponse);//搜索
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLiveLobbyRes, OnSetRoomInfo);//主题和规则
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateLiveRoomFail, OnCreateLiveRoomFail);//强制创建房间失败
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLiveRoomFail, OnEnterLiveRoomFail);//进入房间失败
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LiveRoomJoinAutitionFail, OnJoinAuditionFail);//匹配失败
    }

    public override void OnShowWnd(WndData wndData)
    {
        mCreateUI.gameObject.SetActive(false);
        m_MatchWaitUI.gameObject.SetActive(false);
        if (m_RoomList != null)
        {
            // A list that is already built is only shown again. BackToWorld calls ResetRoomList,
            // so the next showing rebuilds it with m_PageCount.
            if (m_RoomList.HasInit) 
                m_RoomList.ShowList();
            else
                m_RoomList.ReinitList(m_PageCount);
        }
        // The reply to this request arrives in OnSetRoomInfo.
        EnterLiveLobby();
        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        ExitLiveLobby();
        base.OnHideWnd();
    }

    void EnterLiveLobby()
    {
        GameMsg_C2S_EnterLiveLobby requestMsg = new GameMsg_C2S_EnterLiveLobby();
        NetworkMgr.SendMsg(requestMsg);
    }
    void ExitLiveLobby()
    {
        GameMsg_C2S_ExitLiveLobby requestMsg = new GameMsg_C2S_ExitLiveLobby();
        NetworkMgr.SendMsg(requestMsg);
    }
    //主题规则
    void OnSetRoomInfo(GameMsgBase msg)
    {
        GameMsg_S2C_EnterLiveLobbyRes respond = msg as GameMsg_S2C_EnterLiveLobbyRes;
        // A reply with no error text fills in the lobby content.
        if (respond.m_strError == string.Empty)
        {
            m_LabelTitle.text = respond.mLiveRoomTitle;
            m_LabelRule.text = respond.mLiveRoomRule;
            // A GM gets the create-room button and anyone else gets the join-audition button, so
            // exactly one of the two is visible.
            m_BtnCreateRoom.SetActive(respond.m_bIsGM);
            m_BtnJoinAudition.SetActive(!respond.m_bIsGM);
            mRuleDragPanel.ResetPosition();
        }
        else
        {
            // The tip gets the required level as its argument, and pressing OK leaves the lobby
            // through BackToWorld.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(respond.m_strError, new string[] { string.Empty, SystemManager.SysMgr.m_RequiredLevelToLive.ToString() }), BackToWorld);
        }
    }
    //搜索
    void OnSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_GetLiveRoomListRes respond = (GameMsg_S2C_GetLiveRoomListRes)msg;
            m_RequestRoomUnit.InitRooms(respond.m_nCurPage, respond.m_nTotalCount, respond.m_RoomInfoList);
            int totalCount = respond.m_nTotalCount;
            // Six rooms fill a page, and a remainder adds one page. For example, 13 rooms give
            // 13/6 = 2 plus 1 = 3 pages, and 0 rooms give 0 pages, which becomes 1 below.
            int roomPage = totalCount % 6 == 0 ? totalCount / 6 : totalCount / 6 + 1;
            if (roomPage == 0)
                ++roomPage;
            // The server's page number starts at zero, so page 0 of 13 rooms shows as 1 and 3.
            m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (respond.m_nCurPage + 1) + string.Empty, roomPage + string.Empty });
        }
    }
    //服务器通知创建强制房间失败
    void OnCreateLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateLiveRoomFail respond = msg as GameMsg_S2C_CreateLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(respond.mErrorString), null);
    }
    //服务器通知进入房间失败
    void OnEnterLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterLiveRoomFail respond = msg as GameMsg_S2C_EnterLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(respond.mErrorString), null);
    }
    //匹配
    void OnJoinAuditionFail(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomJoinAutitionFail respond = msg as GameMsg_S2C_LiveRoomJoinAutitionFail;
        string strTips = SystemTips.GetTipsContent(respond.m_strError);
        // Only the punishment error gets a formatted wait time as its tip argument; any other
        // error key is shown as it is.
        if (respond.m_strError.Equals("JoinAudition_AuditionPunished"))
        {
            string strTime = GetTime(respond.m_WaitTime, string.Empty, SystemTips.GetTipsContent("LiveRoom_Minute"), SystemTips.GetTipsContent("LiveRoom_Second"));
            strTips = SystemTips.GetTipsContent(respond.m_strError, new string[] { string.Empty, strTime });
        }
        // Pressing OK closes the match-wait panel that OnClickJoinAudition opened.
        TipsBoxMgr.ShowOKTipsBox(strTips, OnJoinAuditionFailCallBK);
    }

    /// <summary>
    /// Builds a duration string from a GameTime made from time. Days are folded into hours, each
    /// field has two digits, and leading zero units are dropped. A time of 0 gives an empty string.
    /// For example, 1 day, 2 hours, 3 minutes and 4 seconds give "26" + hour + "03" + min + "04" +
    /// sec. The only caller passes an empty hour label.
    /// </summary>
    string GetTime(uint time, string hour, string min, string sec)
    {
        string timeStr = string.Empty;
        if (time > 0)
        {
            GameTime gameTime = new GameTime((float)time);
            if (gameTime.Hour > 0 || gameTime.Day > 0)
            {
                timeStr = (gameTime.Hour + gameTime.Day * 24).ToString("D2") + hour + gameTime.Minute.ToString("D2") + min + gameTime.Second.ToString("D2") + sec;
            }
            else
            {
                if (gameTime.Minute > 0)
                    timeStr = gameTime.Minute.ToString("D2") + min + gameTime.Second.ToString("D2") + sec;
                else
                    timeStr = gameTime.Second.ToString("D2") + sec;
            }
        }
        return timeStr;
    }

    void OnJoinAuditionFailCallBK()
    {
        if (m_MatchWaitUI != null)
            m_MatchWaitUI.CloseUI();
    }

    //发送搜索
    public void RequestSearch(LiveLobbyUI_DRoomUnit roomUnit)
    {
        // A new request replaces the previous unit, so only the latest requester gets the reply.
        m_RequestRoomUnit = roomUnit;
        RequestServerRoom(roomUnit.RoomPage);
    }
    public void DestorySearch(LiveLobbyUI_DRoomUnit roomUnit)
    {
        // The identity check stops a unit that is being torn down from dropping another unit's
        // pending request.
        if (m_RequestRoomUnit == roomUnit)
        {
            m_RequestRoomUnit = null;
        }
    }
    //请求进入房间
    public void RequestTryEnterRoom(uint roomId)
    {
        // A failure to enter comes back through OnEnterLiveRoomFail.
        GameMsg_C2S_EnterLiveRoom request = new GameMsg_C2S_EnterLiveRoom();
        request.m_nRoomID = roomId;
        request.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(request);
    }
    //发送-搜索参数
    void RequestServerRoom(int nPage)
    {
        GameMsg_C2S_GetLiveRoomList requestMsg = new GameMsg_C2S_GetLiveRoomList();
        // The page number is sent as a byte, so values above 255 wrap.
        requestMsg.m_nPage = (byte)nPage;
        NetworkMgr.SendMsg(requestMsg);
    }
    //强制房间
    void OnClickCreate()
    {
        // The create form sends its own request from OnConfirmClick.
        if (mCreateUI != null)
            mCreateUI.gameObject.SetActive(true);
    }
    void OnClickBack()
    {
        BackToWorld();
    }
    void BackToWorld()
    {
        // Nothing happens unless the current scene has a WorldScene. In that case the list is
        // marked for a rebuild before leaving.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if(worldScene != null)
            {
                ResetRoomList();
                worldScene.LeaveBuilding(this.UIID);
            }
        }
    }

    public void ResetRoomList()
    {
        if (m_RoomList != null)
            m_RoomList.HasInit = false;
    }
    public void ChooseMode(CreateRoomType mode)
    {
        // The create inputs are cleared so IDs typed under one mode are not sent under another.
        m_CurMode = mode;
        if (m_MatchApply != null)
            m_MatchApply.ChooseMode(mode);
        if (mCreateUI != null)
            mCreateUI.ClearAll();
    }

    //刷新
    void OnClickRefresh()
    {
        if (m_RoomList != null)
            m_RoomList.RefreshCurrent();
    }
    //匹配模式
    void OnClickJoinAudition()
    {
        // On a line without auditions, the player is told so, and pressing OK opens the
        // line-switch window; no request is sent.
        if (!SwitchLine.SwitchLineData.m_IsEnableAudition)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoomNotInAuditionLine"), OnSwitchLineCallBK);
            return;
        }
        GameMsg_C2S_LiveRoomJoinAudition requestMsg = new GameMsg_C2S_LiveRoomJoinAudition();
        requestMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(requestMsg);
        // The wait panel stays open until a failure reply closes it through
        // OnJoinAuditionFailCallBK.
        m_MatchWaitUI.gameObject.SetActive(true);
    }

    void OnSwitchLineCallBK()
    {
        UIMgr.ShowUISync(UIFlag.ui_switchline);
    }

    void OnClickShowHot()
    {
        UIMgr.ShowUISync(UIFlag.ui_liveroomdancerhot, HotType.AllServer);
    }

    void OnClickShowAuditionScore()
    {
        UIMgr.ShowUISync(UIFlag.ui_liveroomauditionscore);
    }

    //发送-取消匹配
    public void RequestCancelMatch()
    {
        GameMsg_C2S_LiveRoomCancelAudition requestMsg = new GameMsg_C2S_LiveRoomCancelAudition();
        NetworkMgr.SendMsg(requestMsg);

    }
    /////以下为匹配

    public IEnumerator LiveLobbyToMatch(byte[] stageInfo)
    {
        RoomData.HasInMatch = true;
        IEnumerator itor = Loading.LoadingStageMgr.Instance.ShowLoadingStage();
        while (itor.MoveNext())
        {
            yield return null;
        }
        PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.StopMusic();
        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        WWWDownLoader.StopAll();
        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;

        }
        Loading.LoadingStageMgr.Instance.OnDestroyUI();
        yield break;
    }

}
