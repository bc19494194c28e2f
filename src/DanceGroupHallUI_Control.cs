/*
 * Drives the dance group hall window. It sends list, search, join, cancel and create requests to
 * the server, and the handlers registered in Start store the replies in the shared
 * DanceGroupHallData and redraw the list, the buttons and the apply-count label. Each show or
 * refresh resets the search, rereads the guide state and requests the first page of groups. The
 * list depends on the cached data plus the list's mHasInit flag; switching between browsing and
 * name search clears both, so the next reply rebuilds the list instead of appending. m_GroupId
 * holds the last picked group, which the join, cancel and info calls act on.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
public class DanceGroupHallUI_Control : UIMenuWnd
{
	#region SeriazFields

	[SerializeField]
    private DanceGroupHallUI_DanceGroupList m_DanceGroupList;
    [SerializeField]
    private DanceGroupHallUI_Create			m_CreateUI;
    [SerializeField]
    private DanceGroupHallUI_OptionList		m_OptionList;
	[SerializeField]
	private UILabel							m_ApplyCountRemind;

	[SerializeField]
	private UIInput m_DanceGroupInput;

	[SerializeField]
	private UIImageButton m_CreateBtn;
	[SerializeField]
	private UIImageButton m_MyGroupBtn;

	[SerializeField]
	private GameObject m_ClearBtn;
	
	[SerializeField]
	private PlayMakerFSM						m_FSMSearchType;

    [SerializeField]
    private DanceGroupHallGuide                 m_HallGuide;

	[SerializeField]
	private UIDraggablePanel					m_DraggablePanel;
	#endregion

	#region Field
    /// <summary>
    /// Id of the group that the join, cancel and info requests act on. It is set by clicking a list
    /// item, by a cached id search hit or by a newly created group, and reset to 0 each time the
    /// hall initialises.
    /// </summary>
    private uint						m_GroupId;
    /// <summary>
    /// True while the id/name input is being edited; Update polls it so that OnFinishInput runs
    /// once after the input loses focus.
    /// </summary>
    private bool						m_InputGroupId;
    /// <summary>
    /// Name of the last search, kept so that every page request of that search sends the same name.
    /// </summary>
    private string						m_DanceGroupName;
    /// <summary>
    /// Read from the main player's role attributes on each init. While false, list replies with
    /// groups show the guide dialog and item clicks broadcast the guide-complete message.
    /// </summary>
    private bool                        m_HasFinishGuide;
	#endregion

	#region Interface Method
	public override UIFlag UIID
	{
        get { return UIFlag.ui_dancegrouphall; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		// Hall state is reset before the base class's show handling runs.
		_InitWnd();
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// 初始化窗口
	/// </summary>
	private void _InitWnd()
	{
		m_CreateUI.gameObject.SetActive(false);
		m_OptionList.HideObject();

        // Undone in OnHideWnd.
        m_HallGuide.AddStopGuideListener();
        // Runs before InitHallInfo, whose list reply reaches SetCurrentStep, which reads
        // m_HasFinishGuide.
        GetFinishGuideState();
        InitHallInfo();
	}

	/// <summary>
	/// 窗口打开后刷新
	/// </summary>
	public override void OnRefreshWnd()
	{
		_InitWnd();
        base.OnRefreshWnd();
	}
	
	public void SetDragPanelState(bool isActive)
	{
		// Turns list scrolling on or off by enabling or disabling the draggable panel component.
		m_DraggablePanel.enabled = isActive;
	}

	public override void OnHideWnd()
	{
        m_HallGuide.RemoveStopGuideListener();
        base.OnHideWnd();
	}
	#endregion

	#region Public Method

    /// <summary>
    /// 请求更多舞团
    /// </summary>
    /// <param name="begin">begin是在下拉滑动条的过程中的已知舞团数</param>
    public void RequestGetGroupList(int begin)
    {
        // Pages hold 50 groups and the index sent is begin + 1. The first call with begin 0 asks
        // from index 1; with 50 groups already known it asks from 51.
        GameMsg_C2S_GetDanceGroupInfoList groupListReq = new GameMsg_C2S_GetDanceGroupInfoList();
        groupListReq.m_nBeginIndex = (uint)(begin +1);
        groupListReq.m_nCount = 50;
        NetworkMgr.SendMsg(groupListReq);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GetDanceGroupInfoList);
    }


    public void RequestGetFindList(int begin)
    {
        GameMsg_C2S_GetDanceGroupInfoByName findListReq = new GameMsg_C2S_GetDanceGroupInfoByName();
        // Unlike the browse request, begin is sent unchanged.
        findListReq.m_nBeginIndex = (uint)begin;
        findListReq.m_nCount = 50;
        findListReq.m_nGroupName = m_DanceGroupName;
        NetworkMgr.SendMsg(findListReq);
        // The wait can end on either the by-name result or the single-info result.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult, GameMsgType.MSG_S2C_GetDanceGroupInfoResult);
    }

    /// <summary>
    /// 请求显示舞团信息
    /// </summary>
    public void RequestShowInfo()
    {
        DanceGroupInfo	danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
        // Only groups already in the hall cache can be shown; an uncached id does nothing.
        if (danceGroupInfo != null)
        {
            UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, danceGroupInfo);
        }
    }


    /// <summary>
    /// 请求加入舞团
    /// </summary>
    public void RequestJoinIn()
    {
        GameMsg_C2S_RequestEnterDanceGroup enterMsg = new GameMsg_C2S_RequestEnterDanceGroup();
        enterMsg.m_nGroupID = m_GroupId;
        NetworkMgr.SendMsg(enterMsg);
		// DONT_REQUIRE_LISTENER lets the broadcast go ahead even when nothing is subscribed.
		Messenger<uint>.Broadcast("QuestFunction", 18u, MessengerMode.DONT_REQUIRE_LISTENER);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_RequestEnterDanceGroup);
    }

    /// <summary>
    /// 请求取消申请加入舞团
    /// </summary>
    public void RequestCancelJoinIn()
    {
        GameMsg_C2S_CancelRequestEnterDanceGroup enterMsg = new GameMsg_C2S_CancelRequestEnterDanceGroup();
        enterMsg.m_nGroupID = m_GroupId;
        NetworkMgr.SendMsg(enterMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_CancelRequestEnterDanceGroup);
    }

    /// <summary>
    /// 请求创建舞团
    /// </summary>
    public void RequestCreateDanceGroup(string danceGroupName, string danceGroupIntro, ushort logo)
    {
        GameMsg_C2S_CreateDanceGroup msg = new GameMsg_C2S_CreateDanceGroup();
        msg.m_strGroupName = danceGroupName;
        msg.m_nGroupLogo = logo;
        msg.m_GroupIntro = danceGroupIntro;
        NetworkMgr.SendMsg(msg);
		Messenger<uint>.Broadcast("QuestFunction", 18u, MessengerMode.DONT_REQUIRE_LISTENER);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_CreateDanceGroup);
	}
	#endregion

	#region MonoBehaviour Method
	void Start()
	{
		// Replies are routed here by message type; this class removes none of these handlers.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendDanceGroupInfoList, OnGetDanceGroupList);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDanceGroupInfoResult, OnGetGroupInfoRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnGetApplyResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, OnGetCancelApplyResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateDanceGroupResult, OnGetCreateDanceGroupRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterDanceGroupSuccess, EnterDanceGroup);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, QuitDanceGroup);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, DanceGroupRemoved);
		// Being kicked out and the group being removed share one handler, which only refreshes the
		// buttons and the counter.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, DanceGroupRemoved);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendDanceGroupInfo, GetMyDanceGroup);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, BeRefuseFreshGroupInfo);
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult, OnGetFindList);
	}

	void Update()
	{
		// Loss of focus is found by polling. Clearing the flag first makes OnFinishInput run once
		// per edit.
		if (m_InputGroupId && !m_DanceGroupInput.selected)
		{
			m_InputGroupId = false;
			OnFinishInput();
		}
	}
	#endregion

	#region Private Method
    /// <summary>
    /// 初始化大厅信息
    /// </summary>
    private void InitHallInfo()
    {
        m_GroupId = 0;
        // Cleared here because OnClickFindByID clears the text only when the search type actually
        // changes.
        m_DanceGroupInput.text = string.Empty;

        RefreshInfo();
        OnClickFindByID();

        // Whether the reply rebuilds or appends depends on the list's mHasInit flag.
        RequestGetGroupList(0);

        // Leaves search mode and hides the clear button.
        UpdateClearBtnState(false);
    }

    /// <summary>
    /// 点击舞团列表中舞团按键
    /// </summary>
    /// <param name="go"></param>
    private void OnClickDanceGroupItem(GameObject go)
    {
        if (go != null)
        {
            DanceGroupHallUI_DanceGroupItem item = go.GetComponent<DanceGroupHallUI_DanceGroupItem>();
            if (item != null)
            {
                // Records the id for later requests and opens the option list anchored to this
                // item.
                m_GroupId = item.m_DanceGroupInfo.m_nGroupID;
                m_OptionList.ShowOptionList(item.transform, OptionListType.DanceGroupHallOption, item.m_DanceGroupInfo);
            }

            // Runs even when the object has no list item component.
            if (!m_HasFinishGuide)
            {
                Messenger.Broadcast("NewGuide_CompleteGudieDanceGroupHall");
            }
        }
    }


    /// <summary>
    /// 开始输入ID
    /// </summary>
	private void OnStartInput()
	{
		m_InputGroupId = true;
	}

    /// <summary>
    /// 结束输入ID
    /// </summary>
	private void OnFinishInput()
	{
		if (DanceGroupHallData.FindType == DanceGroupFindType.FindByID)
		{
			uint result = 0;
			// In id mode, text that is not an unsigned 32-bit number, e.g. "12a" or "-3", is wiped
			// after focus leaves; name mode keeps any text.
			bool isId = uint.TryParse(m_DanceGroupInput.text, out result);
			if (!isId)
			{
				m_DanceGroupInput.text = string.Empty;
			}
		}
	}


    /// <summary>
    /// 点击查找按钮，发送查询ID或者性命的请求
    /// </summary>
    private void OnClickFindBtn()
    {
        if (DanceGroupHallData.FindType == DanceGroupFindType.FindByID)
        {
            if (!string.IsNullOrEmpty(m_DanceGroupInput.text))
            {
                uint id = 0;
                try
                {
                    // If conversion throws, a warning is logged, id stays 0 and the lookup below
                    // still runs with 0.
                    id = System.Convert.ToUInt32(m_DanceGroupInput.text);
                }
				catch(System.FormatException fe)
				{
					Debug.LogWarning("Pleas input number! " + fe.ToString());
				}
				catch(System.Exception e)
				{
					Debug.LogWarning(e.ToString());
				}
                
                // A cached group opens its info window at once; otherwise the server is asked, and
                // OnGetGroupInfoRes reports a non-zero result.
                DanceGroupInfo danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById(id);
                if (danceGroupInfo != null)
                {
                    m_GroupId = danceGroupInfo.m_nGroupID;
                    UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, danceGroupInfo);
                }
                else
                {
                    GameMsg_C2S_GetDanceGroupInfo findMsg = new GameMsg_C2S_GetDanceGroupInfo();
                    findMsg.m_nGroupID = id;
                    NetworkMgr.SendMsg(findMsg);
                }
            }
        }
        else if (DanceGroupHallData.FindType == DanceGroupFindType.FindByName)
        {
            if (!string.IsNullOrEmpty(m_DanceGroupInput.text))
            {
                // The name is saved for later pages, the clear button appears, and the cache and
                // list flag are emptied so the first reply rebuilds the list.
                m_DanceGroupName = m_DanceGroupInput.text;
                UpdateClearBtnState(true);
                m_DanceGroupList.mHasInit = false;
                DanceGroupHallData.ClearDanceGroupHallCache();
                RequestGetFindList(0);
            }
        }
    }


    /// <summary>
    /// 关闭大厅
    /// </summary>
	private void OnClickClose()
	{
		// Closing goes through the PlayMaker state machine as a ClickClose event.
		m_FSMSearchType.Fsm.Event("ClickClose");
	}

    /// <summary>
    /// 创建舞团按键回调
    /// </summary>
    private void OnClickCreateBtn()
    {
        m_CreateUI.gameObject.SetActive(true);
        m_CreateUI.InitCreate();
    }

    /// <summary>
    /// 点击查看我的舞团回调
    /// </summary>
    private void OnClickMyGroupBtn()
    {
        GlobalFunc.SendUmengEventName("wutuan_myparty");
        UIMgr.ShowUISync(UIFlag.ui_mydancegroup, this.UIID, null);
    }


    /// <summary>
    /// 点击关闭界面回调
    /// </summary>
    private void OnClickBackBtn()
    {
        // Clearing the cache and the list flag here makes the next opening rebuild the list.
        m_DanceGroupList.mHasInit = false;
        DanceGroupHallData.ClearDanceGroupHallCache();
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 获取舞团列表的回调
    /// </summary>
    private void OnGetDanceGroupList(GameMsgBase msg)
    {
        GameMsg_S2C_SendDanceGroupInfoList infoList = msg as GameMsg_S2C_SendDanceGroupInfoList;

        if (infoList != null)
        {
            DanceGroupHallData.AddDanceGroupInfoList(infoList);
            RefreshGroupInfoList();

            // The guide dialog is offered only when a page actually contains groups.
            if (infoList.m_GroupInfoList.Count > 0)
            {
                SetCurrentStep();
            }
        }
    }


    /// <summary>
    /// 获取查询列表的回调
    /// </summary>
    private void OnGetFindList(GameMsgBase msg)
    {
        GameMsg_S2C_GetDanceGroupInfoByNameResult infoList = msg as GameMsg_S2C_GetDanceGroupInfoByNameResult;
        if (infoList != null)
        {
            DanceGroupHallData.AddFindInfoList(infoList);
            RefreshGroupInfoList();
        }
    }


    /// <summary>
    /// 刷新列表
    /// </summary>
	private void RefreshGroupInfoList()
	{
		RefreshInfo();
		// mHasInit false means the list was cleared or never built, so it is built from scratch;
		// otherwise the new cache entries are appended.
		if (m_DanceGroupList.mHasInit)
		{
			// 刷新列表
			m_DanceGroupList.AddDanceGroupList();
		}
		else
		{
			m_DanceGroupList.InitDanceGroupList();
		}
	}

	/// <summary>
	/// 获取舞团信息的回调
	/// </summary>
	private void OnGetGroupInfoRes(GameMsgBase msg)
	{
		GameMsg_S2C_GetDanceGroupInfoResult res = msg as GameMsg_S2C_GetDanceGroupInfoResult;
		if (res != null)
		{
			// A non-zero result means no group was found; a zero result shows nothing here.
			if (res.m_nResult != 0)
			{
				// 没得到舞团信息
				string tips = SystemTips.GetTipsContent("DanceGroup_FindNone");
				TipsBoxMgr.ShowOKTipsBox(tips);
			}
		}
	}

    /// <summary>
    /// 对舞团发送加入请求的回调
    /// </summary>
	private void OnGetApplyResult(GameMsgBase msg)
	{
		GameMsg_S2C_RequestEnterDanceGroupResult res = msg as GameMsg_S2C_RequestEnterDanceGroupResult;
		if (res != null)
		{
			if (res.m_nResult == (byte)EApplyDanceGroupResult.SUCCESS)
			{
				// 请求成功
				DanceGroupInfo danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
				if (danceGroupInfo != null)
				{
					// Marks the cached group as applied, and the list is redrawn to show it.
					danceGroupInfo.m_bHaveRequest = true;
				}
				m_DanceGroupList.RefreshDanceGroupList();

				// The count stops at 5. For example, going from 2 to 3 applications shows 5 - 3 =
				// 2 remaining, passed in index 1 of the parameter array.
				if (DanceGroupHallData.m_ApplyCount < 5)
				{
					DanceGroupHallData.m_ApplyCount++;

                    string[] @params = new string[2];
					@params[1] = (5 - DanceGroupHallData.m_ApplyCount).ToString();
					
					m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", @params);
				}
			}
			else
			{
				string tips = string.Empty;
				// A positive cooldown is turned into a GameTime with days folded into hours, so 1
				// day 3 hours shows as 27 hours, followed by minutes and seconds.
				if (res.m_nApplyCDTime > 0)
				{
					// CD冷却时间
					GameTime time = new GameTime(res.m_nApplyCDTime);
					if (res.m_nResult == (byte)EApplyDanceGroupResult.ERR_ENTER_CD_ORG)
					{
						tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDOrg", new string[] { string.Empty, (time.Hour + time.Day * 24).ToString(), time.Minute.ToString(), time.Second.ToString() });
					}
					else if (res.m_nResult == (byte)EApplyDanceGroupResult.ERR_ENTER_CD_NEW)
					{
						tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDNew", new string[] { string.Empty, (time.Hour + time.Day * 24).ToString(), time.Minute.ToString(), time.Second.ToString() });
					}
					else
					{
						// Other results pick a tip keyed by the number, e.g. result 4 reads
						// DanceGroup_ApplyError_4.
						tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + res.m_nResult.ToString());
					}
				}
				else
				{
					tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + res.m_nResult.ToString());
				}

				TipsBoxMgr.ShowOKTipsBox(tips);
			}
		}
	}


    /// <summary>
    /// 对舞团发送取消加入请求的回调
    /// </summary>
	private void OnGetCancelApplyResult(GameMsgBase msg)
	{
		GameMsg_S2C_CancelRequestEnterDanceGroupResult res = msg as GameMsg_S2C_CancelRequestEnterDanceGroupResult;
		if (res != null)
		{
			// For a cancel reply, zero means success.
			if (res.m_nResult == 0)
			{
				// 请求成功
				DanceGroupInfo danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
				if (danceGroupInfo != null)
				{
					danceGroupInfo.m_bHaveRequest = false;
				}
				m_DanceGroupList.RefreshDanceGroupList();

				// 刷新申请次数
				DanceGroupHallData.m_RequestIndex--;
				// The request index drops on every successful cancel, but the apply count drops
				// only while above 0. For example, 3 becomes 2 and the label shows 3 remaining.
				if (DanceGroupHallData.m_ApplyCount > 0)
				{
					DanceGroupHallData.m_ApplyCount--;

                    string[] @params = new string[2];
					@params[1] = (5 - DanceGroupHallData.m_ApplyCount).ToString();
					m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", @params);
				}
			}
			else
			{
				string tips = SystemTips.GetTipsContent("DanceGroup_CancelApplyError_" + res.m_nResult.ToString());
				TipsBoxMgr.ShowOKTipsBox(tips);
			}
		}
	}


    /// <summary>
    /// 创建舞团的回调
    /// </summary>
	private void OnGetCreateDanceGroupRes(GameMsgBase msg)
	{
		GameMsg_S2C_CreateDanceGroupResult res = msg as GameMsg_S2C_CreateDanceGroupResult;
		if (res != null)
		{
			// The tip is looked up for every result, success included, and is replaced below only
			// for the cooldown error.
			string tips = SystemTips.GetTipsContent("DanceGroup_CreateDanceGroupRes_" + res.m_nResult.ToString());
			if (res.m_nResult == (byte)ECreateDanceGroupResult.SUCCESS)
			{
				m_CreateUI.gameObject.SetActive(false);
				// 创建成功
				EnterDanceGroup(null);
				// Confirming the success tip opens the my-group window.
				TipsBoxMgr.ShowOKTipsBox(tips, ShowMyDanceGroup);

				Messenger<uint>.Broadcast("QuestAddDanceGroup", 0u, MessengerMode.DONT_REQUIRE_LISTENER);
			}
			else
			{
				// 显示冷却时间
				if (res.m_nResult == (byte)ECreateDanceGroupResult.ERR_CREATE_WITHOUT_COD)
				{
					// As with applications, days are folded into hours: 2 days 5 hours 10 minutes
					// shows 53, 10 and the seconds.
					GameTime time = new GameTime((int)res.m_nCDTime);
                    string[] @params = new string[4];
					@params[0] = string.Empty;
					@params[1] = (time.Hour + time.Day * 24).ToString();
					@params[2] = time.Minute.ToString();
					@params[3] = time.Second.ToString();
					tips = SystemTips.GetTipsContent("DanceGroup_CreateDanceGroupRes_" + res.m_nResult.ToString(), @params);
				}
				TipsBoxMgr.ShowOKTipsBox(tips);
			}
		}
	}

    /// <summary>
    /// 获取自己创建舞团时候的简要信息
    /// </summary>
    private void GetSimpleGroupInfo(GameMsgBase msg)
    {
       GameMsg_S2C_SendSimpleDanceGroupInfo  res = msg as GameMsg_S2C_SendSimpleDanceGroupInfo;
       if (res != null)
       {
           // The new group is added to the hall cache, so RequestShowInfo can find it through
           // m_GroupId.
           DanceGroupHallData.AddNewInfo(res.m_GroupInfo);
           m_GroupId = res.m_GroupInfo.m_nGroupID;
           UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, res.m_GroupInfo);
       }
	}
	
    /// <summary>
    /// 进入舞团回调
    /// </summary>
    /// <param name="msg"></param>
	private void EnterDanceGroup(GameMsgBase msg)
	{
		// Joining ends every pending application, so the counter goes to 0.
		m_DanceGroupList.CancelAllApply();
		DanceGroupHallData.m_ApplyCount = 0;
		RefreshInfo();
	}

	private void QuitDanceGroup(GameMsgBase msg)
	{
		GameMsg_S2C_ExitDanceGroupResult res = msg as GameMsg_S2C_ExitDanceGroupResult;
		if (res != null && res.m_nResult == (byte)eExitDanceGroupRes.Succ)
		{
			RefreshInfo();
		}
	}

	private void DanceGroupRemoved(GameMsgBase msg)
	{
		RefreshInfo();
	}

	private void ShowMyDanceGroup()
	{
		UIMgr.ShowUISync(UIFlag.ui_mydancegroup, this.UIID);
	}

	private void RefreshInfo()
	{
        string[] @params = new string[2];
		// A member has no applications left and sees 0; anyone else sees 5 minus those used, e.g.
		// 5 - 2 = 3.
		if (MyDanceGroupData.HasDanceGroup)
		{
			@params[1] = "0";
		}
		else
		{
			@params[1] = (5 - DanceGroupHallData.m_ApplyCount).ToString();
		}
		
		m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", @params);

		// Exactly one of the create and my-group buttons is visible at a time.
		if (MyDanceGroupData.HasDanceGroup)
		{
			m_CreateBtn.gameObject.SetActive(false);
			m_MyGroupBtn.gameObject.SetActive(true);
		}
		else
		{
			m_CreateBtn.gameObject.SetActive(true);
			m_MyGroupBtn.gameObject.SetActive(false);
		}
	}

	private void GetMyDanceGroup(GameMsgBase msg)
	{
		RefreshInfo();
	}

	private void BeRefuseFreshGroupInfo(GameMsgBase msg)
	{
		GameMsg_S2C_DanceGroupBeRefuseRefresh mess = msg as GameMsg_S2C_DanceGroupBeRefuseRefresh;
		if (mess != null)
		{
			// Same bookkeeping as a successful cancel: clear the request flag, redraw, lower the
			// request index and, while positive, the apply count.
			DanceGroupInfo danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById(mess.m_GroupInfo.m_nGroupID);
			if (danceGroupInfo != null)
			{
				danceGroupInfo.m_bHaveRequest = false;
			}
			m_DanceGroupList.RefreshDanceGroupList();

            // 刷新申请次数
			DanceGroupHallData.m_RequestIndex--;
			if (DanceGroupHallData.m_ApplyCount > 0)
			{
				DanceGroupHallData.m_ApplyCount--;
				
				string[] @params = new string[2];
				@params[1] = (5 - DanceGroupHallData.m_ApplyCount).ToString();
				m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", @params);
			}
		}
	}

	#endregion

	#region Event Method
	private void OnClickFindByID()
	{
		// Switching type empties the input, because ids and names are not interchangeable;
		// clicking the active type changes nothing.
		if (DanceGroupHallData.FindType != DanceGroupFindType.FindByID)
		{
            // 查询类型转换
			m_DanceGroupInput.text = string.Empty;
			DanceGroupHallData.FindType = DanceGroupFindType.FindByID;
		}
	}

	private void OnClickFindByName()
	{
		if (DanceGroupHallData.FindType != DanceGroupFindType.FindByName)
		{
            // 查询类型转换
			m_DanceGroupInput.text = string.Empty;
			DanceGroupHallData.FindType = DanceGroupFindType.FindByName;
		}
	}

	private void OnClearFind()
	{
		UpdateClearBtnState(false);
		// Clearing the search empties the cache and the list flag, then reloads the normal list
		// from the start.
		m_DanceGroupInput.text = null;

		m_DanceGroupList.mHasInit = false;
		DanceGroupHallData.ClearDanceGroupHallCache();

		RequestGetGroupList(0);
	}

	private void UpdateClearBtnState(bool isShow)
	{
		// The search-state flag is stored in the shared hall data as well as shown by the button.
		DanceGroupHallData.m_IsFindState = isShow;
		m_ClearBtn.SetActive(isShow);
	}
	#endregion

    #region Guide
    /// <summary>
    /// 设置引导步骤
    /// </summary>
    private void SetCurrentStep()
    {
        // Also skipped when no guide object is assigned.
        if (!m_HasFinishGuide && m_HallGuide != null)
        {
            m_HallGuide.ShowGudieDialog();
        }
    }


    /// <summary>
    /// 获得完成引导的状态
    /// </summary>
    private void GetFinishGuideState()
    {
        PlayerBase _player = CommonLogicData.MainPlayer;
        // With no main player, the flag keeps its previous value.
        if (_player != null)
        {
            m_HasFinishGuide = _player.RoleAttr.HasFinishGuide(GuideType.DanceGroup);
        }
    }
    #endregion
}
