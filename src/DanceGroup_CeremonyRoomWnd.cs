/*
 * Drives the dance group ceremony room window: it shows who is in the room, manages the newcomer
 * slots (capped at 8), and handles the host, newcomer and guest actions. Opening or refreshing the
 * window runs _InitWnd, which docks the message box and photo capture, sets up buttons from
 * DanceGroupCeremonyData, and starts loading the shared texture. Server replies registered in
 * Start arrive through NetObserver. They update the guest list, the "n/8" label and the buttons
 * through InitCeremonyBtn, so that method is the single place where button state follows the
 * ceremony state. Update drives the countdown label until it reaches zero; m_bTimeUp stops it, and
 * InitCeremonyBtn clears the flag again.
 */
using System.Collections;
using UnityEngine;
using Protocol;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Network.SystemSetting;

public class DanceGroup_CeremonyRoomWnd : UIWnd 
{  
	[SerializeField]
	private DanceGroup_CeremonyGuestList m_GuestList = null;
	[SerializeField]
	private DanceGroup_CeremonyOptionList m_OptionList = null;
	[SerializeField]
	private DacneGroup_CeremonyIntruduction m_Intruduction = null;
	[SerializeField]
	private DanceGroup_CeremonySetRookie m_SetRookie = null;

	[SerializeField]
	private PlayMakerFSM m_FsmGuestContent = null;
	[SerializeField]
	private Camera[] m_UICameras = null;
	[SerializeField]	
	private BoxCollider m_ColliderGuestBlock = null;
	[SerializeField]
	private GameObject m_GoCeremonyCD = null;
	[SerializeField]
	private GameObject m_GoGuestArrow = null;
	[SerializeField]
	private UIImageButton m_BtnStartCeremony = null;
	[SerializeField]
	private UIImageButton m_BtnApplyCeremony = null;
	[SerializeField]
	private UIImageButton m_BtnInviteCeremony = null;
	[SerializeField]
	private UIImageButton m_BtnIntruduce = null;
	[SerializeField]
	private UIImageButton m_BtnGuest = null;
	[SerializeField]
	private UILabel m_LabelCeremonyCD = null;
	[SerializeField]
	private UILabel m_LabelCeremonyTips = null;
	[SerializeField]
	private UILabel m_LabelCurrentLine = null;
	[SerializeField]
	private UILabel m_LabelGuestCount = null;
	
	[SerializeField]
	private Glob_FlyStateControl m_FlyStateCtrl = null;
	[SerializeField]
	private Vehicle_StateControl m_VehicleControl = null;
	[SerializeField]
	private Transform m_TransMsgBoxDock = null;
	[SerializeField]
	private Transform m_TransPhotoDock = null;
	[SerializeField]
	private CreatePrefab m_PersonBoardControl = null;
	[SerializeField]
	private CreatePrefab m_PrefabHSCtrl = null;

	/// <summary>
	/// Set once the countdown has been shown as 00:00:00, so Update stops rewriting the label.
	/// InitCeremonyBtn clears it whenever the room is in the Ceremony state.
	/// </summary>
	private bool m_bTimeUp = false;

	/// <summary>
	/// Both controllers are created by CreatePrefab when the window is shown and are null-checked
	/// before use, because CreateItemPrefab may return null.
	/// </summary>
	private ChatUI_HSCtrl m_ChatCtrl = null;
	private PersonalBoard_MainControl m_PersonBoardCtrl = null;

	/// <summary>
	/// Texture key used in three places: PrepareTexture loads it, OnHideWnd releases it, and the
	/// introduction panel receives it in OnClickIntruduceBtn.
	/// </summary>
	private string m_strTexName = "wt_jsx";

	public override UIFlag UIID 
	{
		get 
		{
			return UIFlag.ui_dancegroupceremonyroom;
		}
	}
	
	private void CreatePrefab()
	{
		m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
		if(m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetBelongUI(this);
		}
		m_ChatCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
	}

	/// <summary>
	/// CreatePrefab must run before _InitWnd, because ShowScreenChatWindow inside _InitWnd needs
	/// m_ChatCtrl to already exist.
	/// </summary>
	public override void OnShowWnd ( WndData wndData )
	{
		CreatePrefab();

		_InitWnd ();
		base.OnShowWnd ( wndData );
	}

	public override void OnHideWnd ()
	{
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		PhotoCaptureControl.DettachPhotoCapture();

		StopCoroutine("PrepareTexture");

		UIWndLoader.ReleaseTexture(m_strTexName);

		base.OnHideWnd ();
	}
	
	/// <summary>
	/// A refresh re-runs initialisation but does not create the prefabs again, so the controllers
	/// from the last show are reused.
	/// </summary>
	public override void OnRefreshWnd ()
	{
		_InitWnd ();
		ReadyShow = true;
	}

	/// <summary>
	/// Stopping before starting by string name ensures that a refresh while a load is in progress
	/// leaves only one PrepareTexture running.
	/// </summary>
	private void _InitWnd ()
	{
		ShowScreenChatWindow();
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_TransMsgBoxDock);
		PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.None);
		
		InitRoom();

		StopCoroutine("PrepareTexture");

		StartCoroutine("PrepareTexture");
	}

	/// <summary>
	/// Checks the 8-newcomer cap on the client before opening the set-newcomer panel. When the cap
	/// is reached, only a tip box is shown and nothing is sent.
	/// </summary>
	public void RequestSetPlayerRookie(uint roleID, string roleName)
	{
		if(DanceGroupCeremonyData.RookieCount < 8)
		{
			m_SetRookie.gameObject.SetActive(true);
			m_SetRookie.InitSetRookie(roleID, roleName);
		}
		else
		{
			string msg = SystemTips.GetTipsContent("Ceremony_MaxRookie");
			TipsBoxMgr.ShowOKTipsBox(msg);
		}
	}

	/// <summary>
	/// A roleID of 0 is ignored. The id is boxed into the yes/no box's argument and handed back to
	/// DoCancelPlayerRookie only if the player confirms.
	/// </summary>
	public void RequestCancelPlayerRookie(uint roleID, string roleName)
	{
		if(roleID != 0)
		{
			string msg = SystemTips.GetTipsContent("Ceremony_CancelRookie", string.Empty, roleName);
			TipsBoxMgr.ShowYesNoTipsBox(msg, DoCancelPlayerRookie, roleID);
		}
	}

	public void RequestKickPlayer(uint roleID, string roleName)
	{
		if(roleID != 0)
		{
			string msg = SystemTips.GetTipsContent("Ceremony_KickPlayer", string.Empty, roleName);
			TipsBoxMgr.ShowYesNoTipsBox(msg, DoKickPlayer, roleID);
		}
	}

	/// <summary>
	/// Unboxing with (uint) needs the object to be a boxed uint, which holds for the calls made
	/// from RequestCancelPlayerRookie.
	/// </summary>
	private void DoCancelPlayerRookie(object roleID)
	{
		uint peerID = (uint)roleID;
		if(peerID != 0)
		{
			GameMsg_C2S_CancelCeremonyRookie msg = new GameMsg_C2S_CancelCeremonyRookie();
			msg.m_nRoleId = peerID;
			NetworkMgr.SendMsg(msg);
		}
	}

	/// <summary>
	/// Mirrors DoCancelPlayerRookie; the kick result comes back through OnKickCeremonyPlayerRes.
	/// </summary>
	private void DoKickPlayer(object roleID)
	{
		uint peerID = (uint)roleID;
		if(peerID != 0)
		{
			GameMsg_C2S_KickCeremonyPlayer msg = new GameMsg_C2S_KickCeremonyPlayer();
			msg.m_nRoleId = peerID;
			NetworkMgr.SendMsg(msg);
		}
	}

	/// <summary>
	/// Blocks input with MsgWaitMgr until MSG_S2C_RefreshCeremonyRes arrives and is handled by
	/// OnRefreshCeremonyRes.
	/// </summary>
	private void RequestRefreshCeremony()
	{
		GameMsg_C2S_RequestRefreshCeremony request = new GameMsg_C2S_RequestRefreshCeremony();
		NetworkMgr.SendMsg(request);

		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RefreshCeremonyRes);
	}

	/// <summary>
	/// Registers every server reply this window reacts to. This happens in Start, not in OnShowWnd,
	/// so repeated shows do not register the handlers again.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestApplyCeremonyRes, OnGetApplyCeremonyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyState, OnSyncCeremonyState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCeremonyRes, OnRefreshCeremonyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartCeremonyRes, OnGetStartCeremonyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitCeremonyRes, OnQuitCeremonyRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, OnOtherPlayerEnterCeremony);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, OnOtherPlayerQuitCeremony);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetCeremonyRookieRes, OnSetCeremonyRookieRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelCeremonyRookieRes, OnCancelCeremonyRookieRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyRookie, OnSyncCeremonyRookie);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickCeremonyPlayerRes, OnKickCeremonyPlayerRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes, OnSaveIntruductionRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupMember, OnUpdateDanceGroupMember);
	}

	/// <summary>
	/// Success (0) is silent here. Each nonzero error type picks its own tip key, e.g. error 3
	/// reads "Ceremony_ApplyRes_3".
	/// </summary>
	private void OnGetApplyCeremonyRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestApplyCeremonyRes msgRes = msg as GameMsg_S2C_RequestApplyCeremonyRes;
		if(msgRes != null && msgRes.m_nErrorType != 0)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_ApplyRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}

	/// <summary>
	/// The buttons are always rebuilt first. Only when the group's ceremony has entered the
	/// Ceremony state does the player get pulled in: on the same line it requests a refresh, and on
	/// another line it offers a switch to the ceremony's line.
	/// </summary>
	private void OnSyncCeremonyState(GameMsgBase msg)
	{
		InitCeremonyBtn();

		if(DanceGroupCeremonyData.m_nMyGroupCeremonyState == (byte)ECeremonyState.Ceremony)
		{
			PlayerBase mePlayer = CommonLogicData.MainPlayer as PlayerBase;
			if(mePlayer != null && mePlayer.RoleAttr != null)
			{
				if(DanceGroupCeremonyData.m_nMyGroupCeremonyLineID == mePlayer.RoleAttr.CurLineID)
				{
					RequestRefreshCeremony();
				}
				else
				{
					string strCurLine = string.Empty;
					string strYes = SystemTips.GetTipsContent("Ceremony_MsgBoxGo");
					strCurLine = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);
					TipsBoxMgr.ShowYesNoTipsBox(strCurLine, strYes, DoSwitchLine);
				}
			}
		}
	}

	/// <summary>
	/// Waits for either the switch-line reply or the role-creation message before input is
	/// released.
	/// </summary>
	private void DoSwitchLine()
	{
		GameMsg_C2S_SwitchLine lineMsg = new GameMsg_C2S_SwitchLine();
        lineMsg.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
        NetworkMgr.SendMsg( lineMsg );
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
	}

	/// <summary>
	/// Unlike apply, start and quit, a tip is shown for every result here, including success (key
	/// suffix "_0"). On success the buttons are rebuilt and the main player is asked to resend its
	/// movement info.
	/// </summary>
	private void OnRefreshCeremonyRes(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshCeremonyRes msgRes = msg as GameMsg_S2C_RefreshCeremonyRes;
		if(msgRes != null)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_RefreshRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);

			if(msgRes.m_nErrorType == 0)
			{
				InitCeremonyBtn();
				//发送位置同步包
				PlayerBase mePlayer = CommonLogicData.MainPlayer as PlayerBase;
				if(mePlayer != null)
				{
					mePlayer.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	private void OnGetStartCeremonyRes(GameMsgBase msg)
	{
		GameMsg_S2C_StartCeremonyRes msgRes = msg as GameMsg_S2C_StartCeremonyRes;
		if(msgRes != null && msgRes.m_nErrorType != 0)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_StartRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}

	private void OnQuitCeremonyRes(GameMsgBase msg)
	{
		GameMsg_S2C_QuitCeremonyRes msgRes = msg as GameMsg_S2C_QuitCeremonyRes;
		if(msgRes != null && msgRes.m_nErrorType != 0)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_QuitRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}

	/// <summary>
	/// Entering and leaving players change only the guest list and count, not the buttons.
	/// </summary>
	private void OnOtherPlayerEnterCeremony(GameMsgBase msg)
	{
		m_GuestList.RefreshGuestList();
		m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
	}

	private void OnOtherPlayerQuitCeremony(GameMsgBase msg)
	{
		m_GuestList.RefreshGuestList();
		m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
	}

	/// <summary>
	/// On success the set-newcomer panel is closed, because the slot is now filled.
	/// </summary>
	private void OnSetCeremonyRookieRes(GameMsgBase msg)
	{
		GameMsg_S2C_SetCeremonyRookieRes msgRes = msg as GameMsg_S2C_SetCeremonyRookieRes;
		if(msgRes != null)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_SetRookieRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);

			if(msgRes.m_nErrorType == 0)
			{
				m_SetRookie.gameObject.SetActive(false);
				m_GuestList.RefreshGuestList();
				m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
			}
		}
	}

	private void OnCancelCeremonyRookieRes(GameMsgBase msg)
	{
		GameMsg_S2C_CancelCeremonyRookieRes msgRes = msg as GameMsg_S2C_CancelCeremonyRookieRes;
		if(msgRes != null)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_CancelRookieRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);

			if(msgRes.m_nErrorType == 0)
			{
				m_GuestList.RefreshGuestList();
				m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
			}
		}
	}

	/// <summary>
	/// If the sync marks the main player as a newcomer, a yes/no box offers to open the
	/// introduction editor. The buttons and the list are refreshed in every case, since the
	/// player's role may have changed.
	/// </summary>
	private void OnSyncCeremonyRookie(GameMsgBase msg)
	{
		GameMsg_S2C_SyncCeremonyRookie msgRes = msg as GameMsg_S2C_SyncCeremonyRookie;
		if(msgRes != null && msgRes.m_bIsRookie)
		{
			PlayerBase player = CommonLogicData.MainPlayer as PlayerBase;
			if(player != null && player.RoleAttr != null && msgRes.m_nRoleId == player.RoleAttr.RoleID)
			{
				string strIntrudece = SystemTips.GetTipsContent("Ceremony_SetAsRookie");
				TipsBoxMgr.ShowYesNoTipsBox(strIntrudece, OnClickIntruduceBtn);
			}
		}

		InitCeremonyBtn();
		m_GuestList.RefreshGuestList();
		m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
	}

	/// <summary>
	/// Only failures show a tip; a successful kick just refreshes the list and the count.
	/// </summary>
	private void OnKickCeremonyPlayerRes(GameMsgBase msg)
	{
		GameMsg_S2C_KickCeremonyPlayerRes msgRes = msg as GameMsg_S2C_KickCeremonyPlayerRes;
		if(msgRes != null)
		{
			if(msgRes.m_nErrorType == 0)
			{
				m_GuestList.RefreshGuestList();
				m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
			}
			else
			{
				string strContent = SystemTips.GetTipsContent("Ceremony_KickRes_" + msgRes.m_nErrorType.ToString());
				TipsBoxMgr.ShowOKTipsBox(strContent);
			}
		}
	}

	private void OnSaveIntruductionRes(GameMsgBase msg)
	{
		GameMsg_S2C_SaveCeremonyIntruductionRes msgRes = msg as GameMsg_S2C_SaveCeremonyIntruductionRes;
		if(msgRes != null)
		{
			string strContent = SystemTips.GetTipsContent("Ceremony_IntruductionRes_" + msgRes.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(strContent);

			if(msgRes.m_nErrorType == 0)
			{
				m_Intruduction.HideIntruduction();
			}
		}
	}

	/// <summary>
	/// Reacts only when the updated member is the main player. Their group position decides whether
	/// Apply is enabled in InitCeremonyBtn.
	/// </summary>
	private void OnUpdateDanceGroupMember(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateDanceGroupMember msgRes = msg as GameMsg_S2C_UpdateDanceGroupMember;
		if(msgRes != null && msgRes.m_MemberInfo != null && CommonLogicData.IsMainPlayer(msgRes.m_MemberInfo.m_nRoleId))
		{
			InitCeremonyBtn();
		}
	}

	/// <summary>
	/// Runs every frame while room info exists, the countdown is not negative and the label has not
	/// yet reached 00:00:00.
	/// </summary>
	private void Update()
	{
		if(DanceGroupCeremonyData.m_CeremonyRoomInfo != null && DanceGroupCeremonyData.m_CeremonyRoomInfo.m_nCeremontyCD >= 0 && !m_bTimeUp)
		{
			SetRemaindTime(DanceGroupCeremonyData.m_CeremonyRoomInfo.m_nCeremontyCD);
		}
	}
	
	/// <summary>
	/// Closes the newcomer, introduction and option panels so a shown or refreshed window starts
	/// without leftover popups, then rebuilds the buttons.
	/// </summary>
	private void InitRoom()
	{
		m_SetRookie.gameObject.SetActive(false);
		m_Intruduction.HideIntruduction();
		m_OptionList.HideObject();
		
		if(m_FlyStateCtrl != null)
		{
			m_FlyStateCtrl.AttachFlyState();
		}

		PlayerBase pb = CommonLogicData.MainPlayer as PlayerBase;
		if(pb != null && pb.RoleAttr != null)
		{
			m_LabelCurrentLine.text = pb.RoleAttr.CurLineName;	
		}
		else
		{
			m_LabelCurrentLine.text = string.Empty;
		}

		InitCeremonyBtn();
	}

	/// <summary>
	/// Branches on the room's CurCeremonyState. If the state is none of Prepare, Finish or
	/// Ceremony, only the guest count label is updated.
	/// </summary>
	private void InitCeremonyBtn()
	{
		m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
		if(DanceGroupCeremonyData.CurCeremonyState == (byte)ECeremonyState.Prepare || DanceGroupCeremonyData.CurCeremonyState == (byte)ECeremonyState.Finish)
		{
			m_VehicleControl.gameObject.SetActive(false);
			m_GoCeremonyCD.SetActive(false);
			m_GoGuestArrow.SetActive(false);
			
			m_BtnGuest.isEnabled = false;
			m_BtnStartCeremony.isEnabled = false;
			m_BtnIntruduce.gameObject.SetActive(false);
			m_BtnInviteCeremony.gameObject.SetActive(false);
			m_BtnApplyCeremony.gameObject.SetActive(true);
			
			// Inside a Prepare or Finish room, the group's own ceremony state chooses the tip.
			// Only a leader or co-leader in Prepare can press Apply.
			if(DanceGroupCeremonyData.m_nMyGroupCeremonyState == (byte)ECeremonyState.Prepare)
			{
				if(MyDanceGroupData.m_MyPosition == (byte)DanceGroupPositionType.POSITION_LEADER 
				   || MyDanceGroupData.m_MyPosition == (byte)DanceGroupPositionType.POSITION_COLEADER)
				{
					m_BtnApplyCeremony.isEnabled = true;
				}
				else
				{
					m_BtnApplyCeremony.isEnabled = false;
				}
				
				m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NoArrangement");
			}
			else if( DanceGroupCeremonyData.m_nMyGroupCeremonyState == (byte)ECeremonyState.Finish )
			{
				m_BtnApplyCeremony.isEnabled = false;
				m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_AlreadyStrat");
			}
			else
			{
				// Any other group state shows the Ceremony_NotSameLine tip and leaves Apply's
				// enabled state as it was.
				m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NotSameLine");
			}
		}
		else if(DanceGroupCeremonyData.CurCeremonyState == (byte)ECeremonyState.Ceremony)
		{
			// The vehicle control appears only when the Vehicle function switch is on.
			if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
			{
				m_VehicleControl.gameObject.SetActive(true);
				m_VehicleControl.CheckVehicleState();
			}
			else
			{
				m_VehicleControl.gameObject.SetActive(false);
			}
			
			if(DanceGroupCeremonyData.RookieCount > 0)
			{
				m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_RookiePrepare");
			}
			else
			{
				m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_NoRookie");
			}
			
			m_BtnApplyCeremony.gameObject.SetActive(false);
			m_GoCeremonyCD.SetActive(true);
			// Clearing m_bTimeUp lets Update resume the countdown for this ceremony.
			m_bTimeUp = false;
			m_GoGuestArrow.SetActive(true);
			m_BtnGuest.isEnabled = true;
			
			// With no m_MeInfo, the Start, Invite and Introduce buttons keep their previous state.
			// A Host can start and invite, a Rookie can edit the introduction, and anyone else
			// sees the Introduce button disabled.
			if(DanceGroupCeremonyData.m_MeInfo != null)
			{
				if(DanceGroupCeremonyData.m_MeInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Host)
				{
					m_BtnStartCeremony.isEnabled = true;
					m_BtnIntruduce.gameObject.SetActive(false);
					m_BtnInviteCeremony.gameObject.SetActive(true);
				}
				else if(DanceGroupCeremonyData.m_MeInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Rookie)
				{
					m_BtnStartCeremony.isEnabled = false;
					m_BtnInviteCeremony.gameObject.SetActive(false);
					m_BtnIntruduce.gameObject.SetActive(true);
					m_BtnIntruduce.isEnabled = true;
				}
				else
				{
					m_BtnStartCeremony.isEnabled = false;
					m_BtnInviteCeremony.gameObject.SetActive(false);
					m_BtnIntruduce.gameObject.SetActive(true);
					m_BtnIntruduce.isEnabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Hours include whole days, so the label can go past 24. For example, Day 1, Hour 2, Minute 3,
	/// Second 4 shows "26:03:04". Any value at or below 0 sets m_bTimeUp and shows 00:00:00.
	/// </summary>
	private void SetRemaindTime(float times)
	{
		if(times > 0)
		{
			// The float is truncated, so a time such as 0.5 still takes this branch and converts
			// as 0.
			GameTime LeftTime = new GameTime((int)times);
			m_LabelCeremonyCD.text = ((int)(LeftTime.Hour+LeftTime.Day*24)).ToString("D2")+":"+
				((int)LeftTime.Minute).ToString("D2")+":"+((int)LeftTime.Second).ToString("D2");
		}
		else
		{
			m_bTimeUp = true;
			m_LabelCeremonyCD.text = "00:00:00";
		}
	}

	/// <summary>
	/// Steps the loader's enumerator one MoveNext per frame, then checks the texture cache. A
	/// missing texture is only logged.
	/// </summary>
	IEnumerator PrepareTexture()
	{
		IEnumerator itor = UIWndLoader.LoadTexture(m_strTexName);
		while(itor.MoveNext())
		{
			yield return null;
		}

		Texture tempTex = UIWndLoader.GetTexture(m_strTexName);
		if(tempTex == null)
		{
			Debug.LogError("Load Texture Fail. Texture Name : " + m_strTexName);
		}
	}
	
	private void ShowScreenChatWindow()
    {
        if(m_ChatCtrl != null)
        {
            m_ChatCtrl.Init();
        }
    }
	
	/// <summary>
	/// While a photo is taken, the scrolling chat, UI cameras, personal board camera and face
	/// camera are turned off. OnEndPhotoCallback turns on the same set again.
	/// </summary>
	private void OnStartPhotoCallback()
	{
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

		for(int i = 0; i < m_UICameras.Length; ++i)
		{
			m_UICameras[i].enabled = false;
		}
		
		if(m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetCamera(false);
		}
		
		PlayerBase pb = CommonLogicData.MainPlayer as PlayerBase;
		if(pb != null)
		{
			pb.HideUIFaceCamera();
		}
	}
	
	private void OnEndPhotoCallback()
	{
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
		
		for(int i = 0; i < m_UICameras.Length; ++i)
		{
			m_UICameras[i].enabled = true;
		} 
		
		if(m_PersonBoardCtrl != null)
		{
			m_PersonBoardCtrl.SetCamera(true);
		}
		
		PlayerBase pb = CommonLogicData.MainPlayer as PlayerBase;
		if(pb != null)
		{
			pb.ShowUIFaceCamera();
		}
	}

	/// <summary>
	/// Both handlers send the same "OnClick" event to the guest content FSM. OnBoardToShow does so
	/// only while the blocking collider is active, and also hides the option list.
	/// </summary>
	private void OnClickBlocking()
	{
		m_FsmGuestContent.Fsm.Event("OnClick");
	}

	private void OnBoardToShow()
	{
		if(m_ColliderGuestBlock.gameObject.activeSelf)
		{
			m_FsmGuestContent.Fsm.Event("OnClick");
			m_OptionList.HideObject();
		}
	}

	private void OnClickBackBtn()
	{
		string strContent = SystemTips.GetTipsContent("Ceremony_LeaveRoom");
		TipsBoxMgr.ShowYesNoTipsBox(strContent, DoQuitCeremony);
	}
	
	/// <summary>
	/// A fake room is left locally by a coroutine on MainCoroutine rather than on this window. A
	/// real room sends a quit request, and its errors come back in OnQuitCeremonyRes.
	/// </summary>
	private void DoQuitCeremony()
	{
		if(DanceGroupCeremonyData.IsFakeRoom)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.Default));
		}
		else
		{
			GameMsg_C2S_RequestQuitCeremony msg = new GameMsg_C2S_RequestQuitCeremony();
	        NetworkMgr.SendMsg(msg);
		}
	}

	private void OnClickStartBtn()
	{
		string strContent = SystemTips.GetTipsContent("Ceremony_StartCeremony");
		TipsBoxMgr.ShowYesNoTipsBox(strContent, DoStartCeremony);
	}

	private void DoStartCeremony()
	{
		GameMsg_C2S_RequestStartCeremony msg = new GameMsg_C2S_RequestStartCeremony();
        NetworkMgr.SendMsg(msg);
	}

	private void OnClickApplyBtn()
	{
		if(MyDanceGroupData.m_MyGroupInfo != null)
		{
			string strContent = string.Empty;
			// Applying is free while the free count is above the count the group has already used.
			// For example, free 2 with 1 used is free; with 2 used, the paid path is taken.
			if(DanceGroupCeremonyData.m_nFreeCeremonyCount > MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount)
			{
				strContent = SystemTips.GetTipsContent("Ceremony_FreeApply");
				TipsBoxMgr.ShowYesNoTipsBox(strContent, DoApplyCeremony);
			}
			else
			{
				// The money type selects the currency label; any type other than 1, 2 or 3 leaves
				// it empty in the message.
				string strMoney = string.Empty;
				if(DanceGroupCeremonyData.m_nCeremonyMoneyType == 1)
				{
					strMoney = SystemTips.GetTipsContent("Goods_Mcoin");
				}
				else if(DanceGroupCeremonyData.m_nCeremonyMoneyType == 3)
				{
					strMoney = SystemTips.GetTipsContent("Goods_MbindCoin");
				}
				else if(DanceGroupCeremonyData.m_nCeremonyMoneyType == 2)
				{
					strMoney = SystemTips.GetTipsContent("Goods_Gold");
				}
				strContent = SystemTips.GetTipsContent("Ceremony_MoneyApply", string.Empty, DanceGroupCeremonyData.m_nCeremonyMoneyCount.ToString(), strMoney);
				TipsBoxMgr.ShowYesNoTipsBox(strContent, CheckMoney);
			}
		}
	}

	/// <summary>
	/// PayUtility.CheckMoney is given RequestRecharge and DoApplyCeremony as callbacks, together
	/// with two tip keys, so the apply request is sent only through that check.
	/// </summary>
	private void CheckMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer as PlayerBase;
        if(player != null && player.RoleAttr != null)
        {
			PayUtility.CheckMoney(DanceGroupCeremonyData.m_nCeremonyMoneyType, player.RoleAttr, DanceGroupCeremonyData.m_nCeremonyMoneyCount,
                                                RequestRecharge, DoApplyCeremony, "Ceremony_NotEnoughMBbind", "Ceremony_NotEnoughGlodCoin");
        }
    }
	
	/// <summary>
	/// The recharge offer depends on the Recharge function switch; with it off, only an OK box is
	/// shown.
	/// </summary>
	private void RequestRecharge()
	{
		string strContent = string.Empty;
        if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge))
        {
            strContent = SystemTips.GetTipsContent("Ceremony_NotEnoughMB");
            string strYes = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strContent, strYes, DoRecharge);
        }
        else
        {
            strContent = SystemTips.GetTipsContent("Ceremony_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strContent);
        }
	}

	private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

	private void DoApplyCeremony()
	{
		GameMsg_C2S_RequestApplyCeremony msg = new GameMsg_C2S_RequestApplyCeremony();
        NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// Posts the invite to the dance group chat channel with the current line name, which is empty
	/// if the main player or its attributes are missing.
	/// </summary>
	private void OnClickInviteBtn()
	{
		string strLineName = string.Empty;
		PlayerBase pb = CommonLogicData.MainPlayer as PlayerBase;
	    if(pb != null && pb.RoleAttr != null)
		{
			strLineName = pb.RoleAttr.CurLineName;
		}
		string strContent = SystemTips.GetTipsContent("Ceremony_Invite", string.Empty, strLineName);
	    GameMsg_C2S_Chat chat = new GameMsg_C2S_Chat();
		chat.SetInfo(0, (byte)ChatChannel.DanceGroup, 
			strContent, false, false);
	    NetworkMgr.SendMsg(chat);
	}

	private void OnClickIntruduceBtn()
	{
		m_Intruduction.gameObject.SetActive(true);
		m_Intruduction.InitIntruduction(m_strTexName);
	}

	private void OnClickRecordBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_dancegroupceremonyrecord);
	}
	
	private void OnClickMalltBtn()
    {
		UIMgr.ShowUISync(UIFlag.ui_mall,UIID);
    }

	private void OnClickGuestBtn()
	{
		m_GuestList.InitGuestList();
		m_LabelGuestCount.text = DanceGroupCeremonyData.RookieCount.ToString() + "/8";
	}

	/// <summary>
	/// Clicking your own entry does nothing. Any other entry opens the option list anchored at that
	/// item, with its player info.
	/// </summary>
	private void OnClickGuest(GameObject go)
	{
		if(go != null)
		{
			DanceGroup_CeremonyGuestItem item = go.GetComponent<DanceGroup_CeremonyGuestItem>();
			if(item != null && !CommonLogicData.IsMainPlayer(item.PlayerID))
			{
				m_OptionList.ShowOptionList(item.transform, item.PlayerInfo);
			}
		}
	}
}
