/*
 * Drives the info card window that shows another player's profile: name, sex, VIP styling,
 * equipment, medals, wish list, a posed 3D model and, when the player has a partner, a second
 * model that plays paired animations. Showing or refreshing the window runs _InitWnd, which
 * reserves a model position and starts the PrepareAllInfo and LoadingHeadImage coroutines.
 * PrepareAllInfo fills the UI, builds the model, then asks the server for the partner's data and
 * for any missing medal data. The network handlers registered in Start pick up those replies,
 * along with mall, wish, friend and dance group results. OnHideWnd and OnRefreshWnd stop the
 * coroutines, destroy the models, release animations and return the position before anything is
 * rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mall;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;

public class InfocardUI_Control : UIMenuWnd
{
	/// <summary>
	/// Tabs of the card; SortBtns shows exactly one matching panel per value.
	/// </summary>
	private enum MenuType : byte
	{
		Info,
		Achieve,
		Wish,
		Medal
	}
	#region Inspector
		[SerializeField]
	private InfocardUI_Infomation m_InfomationControl;
	[SerializeField]
	private InfocardUI_Achieve m_AchieveControl;
	[SerializeField]
	private MedalUI_MedalInfoCardEquip m_MedalControl;
	[SerializeField]
	private InfocardUI_WishList m_WishList;
	[SerializeField]
	private GameObject m_WishControl;
	[SerializeField]
	private InfocardUI_SendWish m_SendWishControl;
	[SerializeField]
	private InfocardUI_EquiptList m_EquiptList;
	
	[SerializeField]
	private UILabel m_PlayerName;
	// 男
	[SerializeField]
	private UISprite m_PlayerSexBoy;
	// 女
	[SerializeField]
	private UISprite m_PlayerSexGirl;
	// VIP级别
	[SerializeField]
	private UISprite m_spriteVIPLevel;
	
	[SerializeField]
	private UICheckboxExtern m_InfoBtn;
	[SerializeField]
	private GameObject m_InfoCheckedSprite;
	[SerializeField]
	private UICheckboxExtern m_AchieveBtn;
	[SerializeField]
	private UICheckboxExtern m_WishBtn;
	[SerializeField]
	private GameObject m_WishCheckedSprite;
	[SerializeField]
	private GameObject m_WishCheckedSprite2;
	[SerializeField]
	private UICheckboxExtern m_MedalBtn;
	[SerializeField]
	private GameObject m_MedalCheckedSprite;
	
	[SerializeField]
	private Transform m_ShowRectTL;
	[SerializeField]
	private Transform m_ShowRectBR;
	[SerializeField]
	private Camera    m_ShowCamera;
	[SerializeField]
	private PlayerScrutinizeControl m_ScrutinizeControl;
	
	[SerializeField]
	private GameObject m_VIPEffect;
	
	[SerializeField]
	private UIImageButton m_BtnFriendPet;
	[SerializeField]
	private Transform m_NewGuideAddFriendDock;
	[SerializeField]
	private Transform m_NewGuideCloseDock;
	[SerializeField]
	private MedalGlodIcon[] m_arrMedalIcon;
	
	// desire related
	[SerializeField]
	private DesireControl m_Desire;
	
	/// <summary>
	/// Model built from m_PlayerInfo by ShowPlayerModel; it stays null until then and is nulled
	/// again by HidePlayerModel.
	/// </summary>
	private PlayerBase m_ModelPlayer = null;
	
	// 展示的玩家数据 PlayerCardInfo
	private PlayerCardInfo m_PlayerInfo;
	/// <summary>
	/// Partner model, created only by ShowCoupleModel once the server's person info for
	/// m_nCoupleRoleId arrives.
	/// </summary>
	private PlayerBase m_CouplePlayer = null;
	
	/// <summary>
	/// Position slot obtained from ObjectPositionData.RegistModelPosition; each register in
	/// _InitWnd is paired with an UnRegist on hide or refresh.
	/// </summary>
	private Vector3 m_playerPosition = ObjectPositionData.DefaultPositon;
	
	/// <summary>
	/// Timer for the couple animation loop: PlayAinmationEvent arms it, and Update counts interval
	/// down from 2 seconds before playing the next pair.
	/// </summary>
	private bool startWatch = false;
	private float interval = 2.0f;
	/// <summary>
	/// Animation names for m_ModelPlayer (boy list) and m_CouplePlayer (girl list), matched by
	/// index; HidePlayerModel releases and clears both.
	/// </summary>
	private List<string> m_boyAniList = null;
	private List<string> m_girlAniList = null;
	#endregion
	
	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_infocard;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start runs once per component, so these handlers stay registered across every show and
		// hide of the window; each handler filters on its message type and, where needed, on the
		// shown player.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, new NetMsgProcessor(OnGetSomeGoodsResult));
		// wish item
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFriendDesireSec, new NetMsgProcessor(OnGetSendWishSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFriendDesireFail, new NetMsgProcessor(OnGetSendWishFail));
		// friend add
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendApplicationSuc, new NetMsgProcessor(OnSendFriendApplySuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, new NetMsgProcessor(OnAcceptFriendSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, new NetMsgProcessor(OnBlackListAddSucc));
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, new NetMsgProcessor( GetSimpleGroupInfo ));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPersonInfoResult, new NetMsgProcessor( OnGetPersonInfoResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, new NetMsgProcessor(OnMsg_GetMedalInfo));
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, new NetMsgProcessor(OnGetApplyResult));
	}
	
	void Update()
	{
		// Example: at 60 frames per second deltaTime is about 0.0167, so roughly 120 frames pass
		// before interval drops below zero and a new random pair plays; the timer then disarms
		// until the next animation event.
		if(startWatch)
		{
			interval = interval - Time.deltaTime;
			if(interval < 0.0f)
			{
				interval = 2.0f;
				startWatch = false;
				PlayAnimation();
			}
		}
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		// Without ExData the previously shown player is kept, so a reopen with no data shows the
		// last card again.
		if (wndData != null && wndData.ExData != null)
		{
			m_PlayerInfo = (PlayerCardInfo)(wndData.ExData);
		}
		
		_InitWnd(m_PlayerInfo);
	}
	
	public override void OnRefreshWnd()
	{
		// Coroutines are stopped by name, which works only because _InitWnd and
		// OnGetPersonInfoResult start them by the same string names.
		StopCoroutine("ShowCoupleModel");
		StopCoroutine("PrepareAllInfo");
		StopCoroutine("LoadingHeadImage");
		
		HidePlayerModel();
		
		// The slot is returned before _InitWnd registers a new one, so a refresh does not hold two
		// positions.
		m_playerPosition = ObjectPositionData.UnRegistModelPosition(m_playerPosition);
		
        // Listeners are removed before _InitWnd adds them back, so repeated refreshes do not stack
        // duplicate ShowNewGuideArrow callbacks.
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BackToInfoCard", new Callback(ShowNewGuideArrow));
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_InfoCardClose", new Callback(ShowNewGuideArrow));
		
		_InitWnd(m_PlayerInfo);
	}
	
	private void _InitWnd(PlayerCardInfo info)
	{
		m_playerPosition = ObjectPositionData.RegistModelPosition();
		if (info != null)
		{
			// Both coroutines read m_PlayerInfo directly rather than info, so they rely on the
			// field already holding the same object.
			StartCoroutine("PrepareAllInfo");
			StartCoroutine("LoadingHeadImage");
		}
		
		if(m_BtnFriendPet != null)
		{
			// The friend pet button is shown only while the pet system switch is on.
			if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
			{
				m_BtnFriendPet.gameObject.SetActive(true);
			}
			else
			{
				m_BtnFriendPet.gameObject.SetActive(false);
			}
		}
		
		m_Desire.Init();

        Messenger.AddListener("NewGuide_ShowGuideArrow_BackToInfoCard", new Callback(ShowNewGuideArrow));
        Messenger.AddListener("NewGuide_ShowGuideArrow_InfoCardClose", new Callback(ShowNewGuideArrow));
		
		// Paired with the false broadcast in OnHideWnd, so listeners can track whether the card is
		// open.
		Messenger<bool>.Broadcast("ShowInfoCardInRanking",true);
	}
	
	public override void OnHideWnd()
	{
		StopCoroutine("ShowCoupleModel");
		StopCoroutine("PrepareAllInfo");
		StopCoroutine("LoadingHeadImage");
		
		HidePlayerModel();
		
		m_MedalControl.ClearAllEquipResources();
		// Head image loaded by LoadingHeadImage is released by role ID, so m_PlayerInfo must still
		// be the player whose image was set.
		m_InfomationControl.ReleaseImage(m_PlayerInfo.m_nRoleID);
		
		Messenger<bool>.Broadcast("ShowInfoCardInRanking",false);
		
		m_playerPosition = ObjectPositionData.UnRegistModelPosition(m_playerPosition);

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BackToInfoCard", new Callback(ShowNewGuideArrow));
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_InfoCardClose", new Callback(ShowNewGuideArrow));
		
		base.OnHideWnd();
	}
	
	// 读取头像
	private IEnumerator LoadingHeadImage()
	{
		if (m_PlayerInfo != null)
		{
			// Steps the inner enumerator by hand and yields null once per step, so each step of
			// SetImage takes one frame and whatever the inner enumerator yields is discarded.
			IEnumerator itor = m_InfomationControl.SetImage(m_PlayerInfo.m_nRoleID);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		else
		{
			Debug.Log("Loading Head Image Error: Player Info is null");
		}
	}
	
	private IEnumerator PrepareAllInfo()
	{		
		// 隐藏赠送界面
		m_SendWishControl.gameObject.SetActive(false);
		
        // On the HideForIos switch the wish tab and both of its checked sprites are hidden;
        // SortBtns later clears m_WishCheckedSprite again but never re-enables the button.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_WishBtn.gameObject.SetActive(false);
            m_WishCheckedSprite.SetActive(false);
            m_WishCheckedSprite2.SetActive(false);
        }
        
		// 切换到DEFAULT菜单
		SortBtns(MenuType.Info);
		// 名字
		m_PlayerName.text = m_PlayerInfo.m_strName;
		
		// 计算VIP级数，显示VIP需火了VIP特效
		ushort nShowVIPLevel = 0;
		// The VIP level counts only when m_bVip is exactly 1; otherwise level 0 drives the name
		// color, the effect and the hidden VIP sprite.
		if(m_PlayerInfo.m_bVip == 1)
		{
			nShowVIPLevel = m_PlayerInfo.m_nVipLev;
		}
		ShowVIPEffect(nShowVIPLevel);
		
		m_PlayerName.color = VIPData.GetVIPNameColor(nShowVIPLevel);
		
		// 性别
		bool isMan = m_PlayerInfo.m_nSex == (byte)Sex_Type.Male ? true : false;
		m_PlayerSexBoy.gameObject.SetActive(isMan);
		m_PlayerSexGirl.gameObject.SetActive(!isMan);
		
		// VIP 级别图片
		if(nShowVIPLevel > 0 && (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos)))
		{
			m_spriteVIPLevel.gameObject.SetActive(true);
			
			string strSpriteName = VIPData.GetVIPSpriteName(true, nShowVIPLevel);
			m_spriteVIPLevel.spriteName = strSpriteName;
		}
		else
		{
			m_spriteVIPLevel.gameObject.SetActive(false);
		}
		
		// InfoControl
		m_InfomationControl.InitInfo(m_PlayerInfo);
		m_EquiptList.InitEquiptItemList(m_PlayerInfo.m_ListEquip);
		
		// 装扮模型
		IEnumerator itor = ShowPlayerModel();
		// The model must exist before the partner request goes out, because OnGetPersonInfoResult
		// ignores replies while m_ModelPlayer is null.
		while (itor.MoveNext())
		{
			yield return null;
		}

        // A coupleRoleId of 0 means no partner, so the card is marked ready at once; otherwise
        // ReadyShow is set only at the end of ShowCoupleModel.
        if (m_PlayerInfo.m_nCoupleRoleId == 0)
        {
            ReadyShow = true;
        }
        else
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetPersonInfo() { m_RoleID = m_PlayerInfo.m_nCoupleRoleId });
        }
        
        // Builds the equipped-medal map keyed by medal type and a de-duplicated ID list from
        // active and shown medals. Example: active (type 1, id 5), (type 1, id 7) and shown ids 5
        // and 9 give the map {1: 5}, a log line for id 7, and the ID list [5, 7, 9].
        m_MedalControl.DicEquipMedal.Clear();

        List<int> medalIDs = new List<int>();

        for (int i = 0; i < m_PlayerInfo.m_listActiveMedals.Count; i++)
        {
            int nID = m_PlayerInfo.m_listActiveMedals[i].m_nMedalId;
            if (!m_MedalControl.DicEquipMedal.ContainsKey(m_PlayerInfo.m_listActiveMedals[i].m_nType))
            {
                m_MedalControl.DicEquipMedal.Add(m_PlayerInfo.m_listActiveMedals[i].m_nType, nID);
            }
            else
            {
                Debug.Log("InfocardUI_Control PrepareAllInfo, Medal has same Type key:" + m_PlayerInfo.m_listActiveMedals[i].m_nType + ",ID:" + nID);
            }

            if (!medalIDs.Contains(nID))
            {
                medalIDs.Add(nID);
            }
        }

        for (int i = 0; i < m_PlayerInfo.m_listShowMedals.Count; i++)
        {
            int nID = m_PlayerInfo.m_listShowMedals[i].m_nMedalId;
            if (!medalIDs.Contains(nID))
            {
                medalIDs.Add(nID);
            }
        }

        // Only IDs reported by MedalData.CheckEmptyIDs are requested; when none are reported the
        // icons are filled straight away, otherwise OnMsg_GetMedalInfo fills them when the reply
        // arrives.
        List<int> emptyIDs = MedalData.CheckEmptyIDs(medalIDs);
        if (emptyIDs.Count == 0)
        {
            InitMedalIconOnShow();
        }
        else
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo() { m_ListIDs = new List<int>(emptyIDs) });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
	}

    /// <summary>
    /// Reply to the GetMedalInfo request from PrepareAllInfo; the message content is not read here,
    /// so MedalData is expected to hold the new entries by the time icons are rebuilt.
    /// </summary>
    private void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        StartCreateMedalIconOnShow();
    }

    private void InitMedalIconOnShow()
    {
        // Icon slots past the number of shown medals are freed. Example: 4 slots and 2 shown
        // medals fill slots 0 and 1 and free slots 2 and 3.
        for (int i = 0; i < m_arrMedalIcon.Length; i++)
        {
            if (i < m_PlayerInfo.m_listShowMedals.Count)
            {
                MedalInfo info = MedalData.GetMedalInfo(m_PlayerInfo.m_listShowMedals[i].m_nMedalId);

                m_arrMedalIcon[i].InitIcon(info);
            }
            else
            {
                m_arrMedalIcon[i].FreeResources();
            }
        }
    }

    /// <summary>
    /// Stops any earlier run started by this name before starting again, so only one refresh of the
    /// icons is in flight.
    /// </summary>
    private void StartCreateMedalIconOnShow()
    {
        StopCoroutine("InitMedalIconOnShow");
        StartCoroutine("InitMedalIconOnShow");
    }
	
	private void SortBtns(MenuType menuType)
	{
		// btns
		m_InfomationControl.gameObject.SetActive(false);
		m_AchieveControl.gameObject.SetActive(false);
		m_WishControl.gameObject.SetActive(false);
		m_MedalControl.gameObject.SetActive(false);
		// sprite
		m_InfoCheckedSprite.SetActive(false);
		m_WishCheckedSprite.SetActive(false);
		m_MedalCheckedSprite.SetActive(false);

		switch (menuType)
		{
		case MenuType.Info:
			m_InfoBtn.CheckedInstantly = true;
			m_InfoCheckedSprite.SetActive(true);
			m_InfomationControl.gameObject.SetActive(true);

            // The Info tab holds the medal icons, so they are rebuilt every time it is selected.
            StartCreateMedalIconOnShow();
			break;
		case MenuType.Achieve:
			m_AchieveBtn.CheckedInstantly = true;
			m_AchieveControl.gameObject.SetActive(true);
			break;
		case MenuType.Wish:
			m_WishBtn.CheckedInstantly = true;
			m_WishCheckedSprite.SetActive(true);
			m_WishControl.gameObject.SetActive(true);
			break;
		case MenuType.Medal:
			m_MedalBtn.CheckedInstantly = true;
			m_MedalCheckedSprite.SetActive(true);
			m_MedalControl.gameObject.SetActive(true);
		    m_MedalControl.ShowMedalUsingPage();
			break;
		}
	}
	
	// 装扮预览模型
	private IEnumerator ShowPlayerModel()
	{		
		// Builds the model only once per show; a second call does nothing while m_ModelPlayer
		// exists, and HidePlayerModel must run first to rebuild it.
		if (m_ModelPlayer == null && m_PlayerInfo != null)
		{
			BriefAttr attr = new BriefAttr();
			attr.m_nRoleID = m_PlayerInfo.m_nRoleID;
			attr.m_strRoleName = m_PlayerInfo.m_strName;
			attr.m_bIsBoy = m_PlayerInfo.m_nSex == (byte)Sex_Type.Male ? true:false;
			attr.m_nSkinColor = m_PlayerInfo.m_bSkin;
			
			m_ModelPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket, m_PlayerInfo.m_GenePacket);
            m_ModelPlayer.IgnoreSync = true;
			
			IEnumerator itor = m_ModelPlayer.CreatePhysics(false, PhysicsType.Box);
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			// Only x is taken from the registered slot; y and z keep the values set when the
			// physics object was created.
			Vector3 vec = m_ModelPlayer.cachedTransform.position;
			vec.x = m_playerPosition.x;
			m_ModelPlayer.cachedTransform.position = vec;
			
			// 创建相机
			m_ModelPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI_Secnod);
			
			// 设置检视控件
			m_ScrutinizeControl.TargetPlayer = m_ModelPlayer;
		}
	}
	
	private void HidePlayerModel()
	{
		// Disarms the animation timer so Update cannot call PlayAnimation after the lists are
		// cleared below.
		interval = 2.0f;
		startWatch = false;
		// 资源释放
		List<string> aniNames = new List<string>();
		if(m_boyAniList != null)
		{
			aniNames.AddRange(m_boyAniList);
		}
		
		if(m_girlAniList != null)
		{
			aniNames.AddRange(m_girlAniList);
		}
		
		// Each animation loaded for the couple pose is released once per name listed in the two
		// lists.
		for(int i = 0; i < aniNames.Count; ++i)
		{
			AnimationLoader.ReleaseSingleAnimation(aniNames[i]);
		}
		
		m_boyAniList = null;
		m_girlAniList = null;
		
		if (m_ModelPlayer != null)
		{
			// The field is cleared before DestroyPlayerImmediate, so any code reached during
			// destruction already sees no model.
			PlayerBase tempPlayer = m_ModelPlayer;
			m_ModelPlayer = null;
			tempPlayer.DestroyPlayerImmediate();
		}
		
		if(m_CouplePlayer != null)
		{
			PlayerBase tempPlayer = m_CouplePlayer;
			m_CouplePlayer = null;
			tempPlayer.DestroyPlayerImmediate();
		}
	}
	#region click event
	void OnClickCloseBtn()
	{		
		HidePlayerModel();
		
		// The model is destroyed here as well as in OnHideWnd; HidePlayerModel does nothing
		// further once both fields are null.
		UIMgr.CloseUI(this);
	}
	
	void OnClickChatBtn()
	{
		if (m_PlayerInfo != null)
		{
			ChatWndParam param = new ChatWndParam();
			param.m_RoleId = m_PlayerInfo.m_nRoleID;
			param.m_Name = m_PlayerInfo.m_strName;
			param.m_Channel = ChatChannel.Private;
			
			// Opens private chat with this player, passing UIID as the window to return to, then
			// pre-fills the input if the chat window instance exists.
			UIMgr.ShowUISync(UIFlag.ui_chat, param, UIID);
			
            if (ChatUI_Ctrl.Singletion != null)
            {
                ChatUI_Ctrl.Singletion.SetInputText(param);
            }
		}
	}
	
	void OnClickMailBtn()
	{
		if (m_PlayerInfo != null)
		{
			MailWriterParam param = new MailWriterParam();
			param.m_RoleId = m_PlayerInfo.m_nRoleID;
			param.m_RoleName = m_PlayerInfo.m_strName;
			param.m_DefaultTitle = string.Empty;
			UIMgr.ShowUISync(UIFlag.ui_mailwriter, param, UIID);
		}
	}
	
	void OnClickAddFriendBtn()
	{
		if (m_PlayerInfo != null)
		{
			// Convert PlayerCardInfo to FriendInfo
			FriendInfo tempInfo = new FriendInfo();
			tempInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
			tempInfo.m_strRoleName = m_PlayerInfo.m_strName;
			tempInfo.m_nSex = m_PlayerInfo.m_nSex;
			tempInfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1;
			tempInfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;
			
			MainLogic.RequestAddFriend(tempInfo);
		}
	}
	
	void OnClickAddBlackBtn()
	{
		if (m_PlayerInfo != null)
		{
			// Convert PlayerCardInfo to FriendInfo
			FriendInfo tempInfo = new FriendInfo();
			tempInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
			tempInfo.m_strRoleName = m_PlayerInfo.m_strName;
			tempInfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1;
			tempInfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;
			MainLogic.RequestForbidFriend(tempInfo);
		}
	}
	
	void OnClickInfoBtn()
	{
		SortBtns(MenuType.Info);
	}
	
	void OnClickAchieveBtn()
	{
		SortBtns(MenuType.Achieve);
	}
	
	void OnClickWishBtn()
	{
		if (m_PlayerInfo != null)
		{
			SortBtns(MenuType.Wish);
			// The wish list is rebuilt from m_ListDesire on every tab click, so removals done in
			// OnGetSendWishSuc show up here too.
			m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire);
		}
	}
    void OnClickMedalBtn()
    {
        SortBtns(MenuType.Medal);
    }

	void OnClickBuyAllBtn()
	{
		if (m_PlayerInfo != null)
		{
			RequestBuyAll(m_PlayerInfo.m_ListEquip);
		}
	}
	
	public void RequestFindPlayer(uint roleID)
	{
		
	}
	
	public void RequestBuyItem(uint itemID)
	{
		// The shared cart data is cleared first so the cart opens with only this item;
		// RequestBuyAll does the same for the full equipment list.
		MallCartData.Clear();
		CartControl.CallMallCart(CartControl.CartType.Buy_Wish, new List<uint>(){itemID});
	}
	
	public void RequestBuyAll(List<uint> itemList)
	{
		MallCartData.Clear();
		CartControl.CallMallCart(CartControl.CartType.InfoCard, itemList);
	}
	
	public void RequestSendItem(uint itemID)
	{
		List<uint> itemList = new List<uint>() { itemID };
		// The mall reply is handled by OnGetSomeGoodsResult, which opens the send-wish panel with
		// the returned goods.
		MallUtil.RequestSomeGoods(itemList);
		
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
	}
	
	public void RequestWishItem(uint itemID)
	{
		MallGood good = new MallGood();
		
		CItemInfo item = ItemDataMgr.GetByID(itemID);
		if (item != null)
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null)
			{
				Sex_Type sex = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
				// The item is offered for wishing only when its sex requirement is Any or matches
				// the local main player's sex; a mismatch shows a tip instead, and a null main
				// player does nothing.
				if (item.m_SexNeed == sex || item.m_SexNeed == Sex_Type.Any)
				{
					good.m_nType = itemID;
					good.m_ItemInfo = item;

					m_Desire.OnShow(good);
				}
				else
				{
					string err = SystemTips.GetTipsContent("Festival_Wish_SexError");
					TipsBoxMgr.ShowOKTipsBox(err);
				}
			}
		}
		else
		{
			Debug.LogError("InfocardUI_Control RequestWishItem get itemInfo by ID failed.");
		}
	}
	
	public void RequestShowDanceGroup(uint id)
	{
		// The reply is handled by GetSimpleGroupInfo, which opens the dance group info window.
		NetworkMgr.SendMsg(new GameMsg_C2S_GetDanceGroupInfo() { m_nGroupID = id });
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
	}
	#endregion
	
	#region net event
	private void OnGetSomeGoodsResult(GameMsgBase msg)
	{
		MallGood firstGood = null;
		XQHashtable firstGoodsMap = null;

		GameMsg_S2C_MallSomeGoodsResult netWork = msg as GameMsg_S2C_MallSomeGoodsResult;
		if (netWork != null)
		{
			// 获取到 大图map 和 大图，但不能保证是赠送的那个物品，需要校验
			foreach (uint key in netWork.aGoodMap.Keys)
			{
				firstGood = (MallGood)(netWork.aGoodMap[key]);
				break;
			}
			
			// 生成按照点券，钻石，积分分类的 小物map
			uint iok = 0;
			// iok is filled by reference by CreateTypeGoodMap and is not read afterwards.
			XQHashtable tempMap = MallUtil.CreateTypeGoodMap(netWork.aGoodMap, ref iok);
			// 获取到 分类小图map
			if (tempMap != null)
			{
				foreach (uint key in tempMap.Keys)
				{
					// (HashMap<GoodID, GoodInfo>)
					firstGoodsMap = (XQHashtable)tempMap[key];
					break;
				}
			}
			
			// 都找到了
			if (firstGood != null && firstGoodsMap != null)
			{
				m_SendWishControl.gameObject.SetActive(true);
				// 把数据传过去
				m_SendWishControl.InitInfo(m_PlayerInfo, firstGood, firstGoodsMap);
			}
		}
	}
	
	private void OnGetSendWishSuc(GameMsgBase msg)
	{
		GameMsg_S2C_SendFriendDesireSec netWork = msg as GameMsg_S2C_SendFriendDesireSec;
		// Applies only when the confirmation is for the player currently on the card; the sent
		// item is removed from the wish list before it is redrawn.
		if (netWork != null && m_PlayerInfo != null && netWork.m_nRoleID == m_PlayerInfo.m_nRoleID)
		{
			m_PlayerInfo.m_ListDesire.Remove(netWork.m_nItemID);
			m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire);
			
			string szDesc = SystemTips.GetTipsContent("Infocard_SendWishSuc");
			
			TipsBoxMgr.ShowOKTipsBox(szDesc);
		}
	}
	
	private void OnGetSendWishFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendFriendDesireFail netWork = msg as GameMsg_S2C_SendFriendDesireFail;
		if (netWork != null)
		{
			// The server error string is used as the tips key.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(netWork.m_strError));
		}
	}
	private void OnSendFriendApplySuc(GameMsgBase msg)
	{
		GameMsg_S2C_SendFriendApplySuc netWork = msg as GameMsg_S2C_SendFriendApplySuc;
		if (netWork != null)
		{	
			string str = SystemTips.GetTipsContent("Fri_ApplySuc", new string[]{string.Empty,netWork.m_strName});
			TipsBoxMgr.ShowOKTipsBox(str);
			// Sending a friend application moves the guide arrow on to the close button when the
			// guide quest has advanced.
			ShowNewGuideArrow();
		}
	}
	
	private void OnAcceptFriendSuc(GameMsgBase msg)
	{
		GameMsg_S2C_AcceptApplicationSuc netWork = msg as GameMsg_S2C_AcceptApplicationSuc;
		if (netWork != null)
		{
			string str = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[]{string.Empty,FriendData.GetFriendDisplayName(netWork.m_FriendInfo.m_nRoleID, netWork.m_FriendInfo.m_strName)});
			TipsBoxMgr.ShowOKTipsBox(str);
		}
	}
	
	private void OnBlackListAddSucc(GameMsgBase msg)
	{
		GameMsg_S2C_AddBlackListSuc netWork = msg as GameMsg_S2C_AddBlackListSuc;
		if (netWork != null)
		{
			string str = SystemTips.GetTipsContent("Fri_AddBlakListSuc", new string[]{string.Empty,FriendData.GetFriendDisplayName(netWork.m_FriendInfo.m_nRoleID, netWork.m_FriendInfo.m_strName)});
			TipsBoxMgr.ShowOKTipsBox(str);
		}
	}
	
	private void GetSimpleGroupInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SendSimpleDanceGroupInfo netWork = msg as GameMsg_S2C_SendSimpleDanceGroupInfo;
		if (netWork != null)
		{
			// Opens the dance group window from this reply whether or not the request came from
			// this card.
			UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, netWork.m_GroupInfo);
		}
	}

    void ShowVIPEffect(ushort nVIPLevel)
    {
        // The effect shows only when the privilege entry for the level exists and grants the
        // exclusive info board; level 0 or an unknown level hides it.
        bool bVisible = false;

        CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
        if(info != null && info.m_bExclusiveSelfInfoBoard)
        {
            bVisible = true;
        }
        
        m_VIPEffect.SetActive(bVisible);
    }

    void OnGetPersonInfoResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetPersonInfoResult netWork = msg as GameMsg_S2C_GetPersonInfoResult;
        // Starts the partner model only for the requested partner ID, only once per show
        // (m_CouplePlayer must still be null), and only after the main model exists.
        if (netWork != null && netWork.personInfo != null && netWork.personInfo.m_nRoleId != 0
            && m_ModelPlayer != null && m_CouplePlayer == null && m_PlayerInfo != null
            && netWork.personInfo.m_nRoleId == m_PlayerInfo.m_nCoupleRoleId)
        {
            StartCoroutine("ShowCoupleModel", netWork.personInfo);
        }
    }

    IEnumerator ShowCoupleModel(object personInfoObject)
    {
        // Create Character
        PersonInfo personInfo = (PersonInfo)personInfoObject;
        IEnumerator itor = null;
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = personInfo.m_roleName;
        attr.m_bIsBoy = personInfo.m_cSex == (byte)Sex_Type.Male ? true : false;
        attr.m_nSkinColor = personInfo.m_cSkin;
        attr.m_nRoleID = personInfo.m_nRoleId;

        m_CouplePlayer = PlayerManager.CreateLogic(attr, true, personInfo.m_ItemPacket, personInfo.m_GenePacket, false);
        m_CouplePlayer.IgnoreSync = true;
        itor = m_CouplePlayer.CreatePhysics(false, PhysicsType.Box);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Reset Position
        m_CouplePlayer.cachedTransform.position = m_playerPosition;
        // Reset Style and layer
        m_CouplePlayer.CurrentStyle = PlayerStyleType.World;
        // Moves the partner onto the same UI layer the main model's camera renders, so both appear
        // in the card view.
        m_CouplePlayer.ChangeCurrentLayer(GameLayer.Player_UI_Secnod, GameLayer.NONE);
        ResetRoleSize(m_CouplePlayer);
        m_CouplePlayer.EnableLightProb(false);

        // Prepare Animaitons
        CoupleAni coupleAni = new CoupleAni();
        // isBoy comes from GetPlayerSexType, so the pairing follows the small-role rule rather
        // than the model's own sex when m_nSmallRoleId is set.
        Sex_Type tempSexType = GetPlayerSexType(m_ModelPlayer);
        bool isBoy = tempSexType == Sex_Type.Male ? true : false;
        m_boyAniList = coupleAni.GetListCoupleAni(isBoy, isBoy, m_ModelPlayer, m_CouplePlayer);
        m_girlAniList = coupleAni.GetListCoupleAni(isBoy, !isBoy, m_CouplePlayer, m_ModelPlayer);
        // The lists are paired by index, so unequal counts skip preparation; PlayAnimation then
        // plays nothing because it checks the same equality.
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("PersonalBoard_ShowBodyCtrl couple animation data error");
        }
        else
        {
            itor = PrepareCoupleAnimation(m_ModelPlayer, m_boyAniList, isBoy);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = PrepareCoupleAnimation(m_CouplePlayer, m_girlAniList, !isBoy);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Sizes are set again after animation preparation so both models end with the scale chosen
        // by ResetRoleSize.
        ResetRoleSize(m_ModelPlayer);
        ResetRoleSize(m_CouplePlayer);

        PlayAnimation();

        ReadyShow = true;
    }
	
	void PlayAnimation()
	{
		int count = m_girlAniList.Count;
		// Picks one random index and plays that entry on both models, so the boy and girl
		// animations always come from the same pair.
		if(count > 0 && m_girlAniList.Count == m_boyAniList.Count)
		{
			int index = UnityEngine.Random.Range(0, count);
			string boyAni = m_boyAniList[index];
			string girlAni = m_girlAniList[index];
			PlayAnimation(m_ModelPlayer, boyAni);
			PlayAnimation(m_CouplePlayer, girlAni);
        }
    }

    void PlayAnimation(PlayerBase player, string ani)
    {
        // The style is cast to PlayerWorldStyle because ShowCoupleModel set the partner to
        // PlayerStyleType.World.
        PlayerWorldStyle targetStyle = (PlayerWorldStyle)player.RoleStyle;
        if (targetStyle != null)
        {
            targetStyle.PlaySingleAnimation(ani);
        }
    }

    IEnumerator PrepareCoupleAnimation(PlayerBase player, List<string> aniList, bool isBoy)
    {
        PlayerWorldStyle style = (PlayerWorldStyle)player.RoleStyle;
        if (style != null)
        {
            // This window's gameObject is passed in along with the list, so preparation is tied to
            // the card.
            IEnumerator itor = style.PrepareCoupleAnimation(isBoy, gameObject, aniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("PlayerWorldStyle can not be null.");
        }
    }

    Sex_Type GetPlayerSexType(PlayerBase player)
    {
        Sex_Type retType = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;

        // When m_nSmallRoleId is set it overrides the models' own sex: the player whose RoleID
        // matches it counts as Female and any other as Male.
        if (m_PlayerInfo != null && m_PlayerInfo.m_nSmallRoleId != 0)
        {
            if (player.RoleAttr.RoleID == m_PlayerInfo.m_nSmallRoleId)
            {
                retType = Sex_Type.Female;
            }
            else
            {
                retType = Sex_Type.Male;
            }
        }

        return retType;
    }

    void ResetRoleSize(PlayerBase player)
    {
        Sex_Type type = GetPlayerSexType(player);
        Vector3 scale = Vector3.one;
        if (type == Sex_Type.Male)
        {
            // Male models are scaled up by 5.8 percent; all others keep unit scale.
            scale = Vector3.one * 1.058f;
        }
        player.cachedTransform.localScale = scale;
    }

    /// <summary>
    /// Invoked with an AnimationEvent; resets and arms the 2-second timer, after which Update plays
    /// another pair.
    /// </summary>
    void PlayAinmationEvent(AnimationEvent aEvent)
    {
        interval = 2.0f;
        startWatch = true;
    }

    public void ShowNewGuideArrow()
    {
        // Acts only during the add-friend guide step: before the quest reaches Idle_Suc the arrow
        // points down at the add friend button, afterwards left at the close button.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            if (NewGuideData.m_GuideQuestState < QuestStateType.Idle_Suc) // 没添加好友以前
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideAddFriendDock, GuideArrowDir.DOWN);
            }
            else if (NewGuideData.m_GuideQuestState >= QuestStateType.Idle_Suc) // 添加好友后
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.LEFT);
            }
        }
    }

    public void HideNewGuideArrow()
    {
        // Detaches the arrow and broadcasts the close event only in the add-friend guide step; in
        // any other step the call does nothing.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            Messenger.Broadcast("NewGuide_ShowGuideArrow_OnCloseInfoCard");
        }
    }
    
    void OnGetApplyResult(GameMsgBase msg)
	{
		GameMsg_S2C_RequestEnterDanceGroupResult netWork = msg as GameMsg_S2C_RequestEnterDanceGroupResult;
		// Only failures produce a tip; a success result is ignored here.
		if (netWork != null && netWork.m_nResult != (byte)EApplyDanceGroupResult.SUCCESS)
		{
			string err = string.Empty;
			// A positive cooldown with result 8 or 9 builds a tip with hours, minutes and seconds,
			// where hours include whole days. Example: 1 day, 3 hours, 5 minutes, 10 seconds gives
			// "27", "5", "10".
			if (netWork.m_nApplyCDTime > 0.0f)
			{
				GameTime time = new GameTime(netWork.m_nApplyCDTime);
				
				if (netWork.m_nResult == 8)
				{
					err = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDOrg", new string[] {
						string.Empty,
						(time.Hour + time.Day * 24).ToString(),
						time.Minute.ToString(),
						time.Second.ToString()
					});
				}
				else if (netWork.m_nResult == 9)
				{
					err = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDNew", new string[] {
						string.Empty,
						(time.Hour + time.Day * 24).ToString(),
						time.Minute.ToString(),
						time.Second.ToString()
					});
				}
				else
				{
					// Other results look up a key built from the code, for example result 3 reads
					// "DanceGroup_ApplyError_3".
					err = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + netWork.m_nResult.ToString());
				}
			}
			else
			{
				err = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + netWork.m_nResult.ToString());
			}
			
			TipsBoxMgr.ShowOKTipsBox(err);
		}
	}
    #endregion
}
