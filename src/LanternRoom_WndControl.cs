/*
 * Drives the lantern-mode room window: it swaps the lantern widgets in or out, fills the room,
 * host, stage and ten-time labels from RoomData, and keeps them current as server messages arrive.
 * Start registers one handler per server reply; each handler re-reads RoomData and calls the
 * shared Set* refreshers rather than reading the message body, apart from error codes. Two popups,
 * the ten-time board and the player list, animate open and closed with iTween, and paired
 * show/tween flags keep at most one open and block clicks mid-animation. Client requests go out
 * through NetworkMgr.SendMsg, and the UI only changes when the matching reply comes back.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Scene;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.SystemSetting;
using System.Collections;
using UnityEngine;

public class LanternRoom_WndControl : NetMonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_RoomCtrl;

	[SerializeField]
	private RoomUI_StartAreaControl m_StartArea;

	[SerializeField]
	private RoomUI_RoomInfomationSet m_RoomInfoSet;

	[SerializeField]
	private LanternRoom_TenTimeInfo m_TenTimeInfo;

	[SerializeField]
	private LanternRoom_TenTimeTrade m_TenTimeTrade;

	[SerializeField]
	private LanternRoom_PlayerList m_PlayerList;

	[SerializeField]
	private UILabel m_LabelRoomID;

	[SerializeField]
	private UILabel m_LabelRoomName;

	[SerializeField]
	private UILabel m_LabelTargetScore;

	[SerializeField]
	private UILabel m_LabelSong;

	[SerializeField]
	private UILabel m_LabelMode;

	[SerializeField]
	private UILabel m_LabelLevel;

	[SerializeField]
	private UILabel m_LabelStage;

	[SerializeField]
	private UILabel m_LabelPlayerCount;

	[SerializeField]
	private UISprite m_SpriteLock;

	[SerializeField]
	private UISprite m_SpriteBack;

	[SerializeField]
	private UIImageButton m_BtnChangeInfo;

	[SerializeField]
	private UIImageButton m_BtnSwitchRoom;

	[SerializeField]
	private UIImageButton m_BtnSingle;

	[SerializeField]
	private UIImageButton m_BtnTenTime;

	[SerializeField]
	private UIImageButton m_BtnMall;

	[SerializeField]
	private UIImageButton m_BtnBuyVit;

	/// <summary>
	/// Objects switched on in lantern mode and off otherwise; null entries are skipped.
	/// </summary>
	[SerializeField]
	private GameObject[] m_GoArrayLantern;

	/// <summary>
	/// Objects with the opposite visibility to m_GoArrayLantern: off in lantern mode, on otherwise.
	/// </summary>
	[SerializeField]
	private GameObject[] m_GoArrayOthers;

	[SerializeField]
	private GameObject m_GoOtherBtn;

	/// <summary>
	/// Scale applied to m_SpriteBack when the local player is host; SetHostInfo picks between this
	/// and the non-host scale.
	/// </summary>
	[SerializeField]
	private Vector3 m_VecHostBackScale = Vector3.one;

	[SerializeField]
	private Vector3 m_VecNoneHostBackScale = Vector3.one;

	[SerializeField]
	private LanternRoomGuide m_LanternRoomGuide;

	/// <summary>
	/// True from the moment ShowTenTimeBoard starts until HideTenTimeBoard starts, so it already
	/// reads false while the closing tween is still running.
	/// </summary>
	private bool m_bShowTenTimeBoard;

	/// <summary>
	/// True while a ten-time board tween is running; OnClickTenTimeBtn ignores clicks until
	/// FinishTweenTenTimeBoard clears it.
	/// </summary>
	private bool m_bTweenTenTimeBoard;

	/// <summary>
	/// Same meaning as m_bShowTenTimeBoard, for the player list; handlers refresh the list only
	/// while this is true.
	/// </summary>
	private bool m_bShowPlayerList;

	/// <summary>
	/// Guards player-list clicks during an animation; cleared in FinishTweenPlayerList.
	/// </summary>
	private bool m_bTweenPlayerList;

	protected override void OnEnable()
	{
		base.OnEnable();
		// The guide is resumed when the lantern mall closes; the listener lives only while this
		// component is enabled, so OnDisable removes the same callback.
		Messenger.AddListener("LanternGuide_QuitLanternMall", OnGuideContinue);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Messenger.RemoveListener("LanternGuide_QuitLanternMall", OnGuideContinue);
	}

	public void ShowLanternRoom(bool isLantern)
	{
		GameObject gameObject = null;
		// The trade panel is hidden in both modes; only ShowTenTimeTrade opens it again.
		m_TenTimeTrade.gameObject.SetActive(false);
		if (isLantern)
		{
			for (int i = 0; i < m_GoArrayLantern.Length; i++)
			{
				gameObject = m_GoArrayLantern[i];
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
			for (int j = 0; j < m_GoArrayOthers.Length; j++)
			{
				gameObject = m_GoArrayOthers[j];
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			}
			m_GoOtherBtn.transform.localPosition = new Vector3(-76f, 0f, 0f);
			// Whether the lantern view is on or off, the lantern objects are shown or hidden; the
			// other objects are hidden for lantern and shown again for the normal view.
			LanternData.m_IsChooseMainPlot = true;
			InitTenTimeInfo();
			InitPlayerInfo();
			SetRoomInfo();
			SetHostInfo();
			SetLanternTarget();
			SetLanternStage();
			// Called last so the guide sees a fully populated window.
			OnGuideContinue();
		}
		else
		{
			for (int k = 0; k < m_GoArrayLantern.Length; k++)
			{
				gameObject = m_GoArrayLantern[k];
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			}
			for (int l = 0; l < m_GoArrayOthers.Length; l++)
			{
				gameObject = m_GoArrayOthers[l];
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
			m_GoOtherBtn.transform.localPosition = Vector3.zero;
		}
	}

	public void OnGuideContinue()
	{
		// Does nothing outside lantern rooms or when no guide object is assigned in the scene.
		if (RoomData.RoomType == CreateRoomType.Lantern && m_LanternRoomGuide != null)
		{
			m_LanternRoomGuide.OnGuideContinue();
		}
	}

	public void ClearLanternRoom()
	{
		m_PlayerList.ClearPlayerList();
	}

	public void HideOutUI()
	{
		// Closes whichever popup is open with its normal closing animation; the tween flags are
		// not checked here.
		if (m_bShowTenTimeBoard)
		{
			HideTenTimeBoard();
		}
		if (m_bShowPlayerList)
		{
			HidePlayerList();
		}
	}

	public void ShowTenTimeTrade()
	{
		m_TenTimeTrade.gameObject.SetActive(true);
		// Activating first matters: the trade info is filled into an already active object.
		m_TenTimeTrade.SetTradeInfo();
	}

	public void RequestBuyTenTime()
	{
		// The reply comes back through OnBuyTenTimesSuc or OnBuyTenTimesFail, which show the
		// result and refresh the counts.
		GameMsg_C2S_RequestBuyTenTimes gameMsg_ = new GameMsg_C2S_RequestBuyTenTimes();
		NetworkMgr.SendMsg(gameMsg_);
	}

	public void ChangeTenTimeState(bool isOpen)
	{
		// Only sends the request; the button sprite and board change later in
		// OnChangeLanternTenTime when the server confirms.
		GameMsg_C2S_ChangeLanternTenTimesState gameMsg_C2S_ChangeLanternTenTimesState = new GameMsg_C2S_ChangeLanternTenTimesState();
		gameMsg_C2S_ChangeLanternTenTimesState.m_bOpenTenTime = isOpen;
		NetworkMgr.SendMsg(gameMsg_C2S_ChangeLanternTenTimesState);
	}

	public void ForbidRoomBtn()
	{
		// Outside lantern rooms the call leaves every button untouched.
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			m_StartArea.ForbidBtn();
			m_BtnChangeInfo.isEnabled = false;
			m_BtnSwitchRoom.isEnabled = false;
			m_BtnSingle.isEnabled = false;
			m_BtnTenTime.isEnabled = false;
			m_BtnMall.isEnabled = false;
			m_BtnBuyVit.isEnabled = false;
		}
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternRoomFail, OnQuitLanternRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternPlayer, OnLanternPlayerChange);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternPlayer, OnLanternPlayerQuite);
		// A bulk quit reuses the same refresh as a single entry, since both just re-read RoomData.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternMany, OnLanternPlayerChange);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeLanternStage);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail, OnChangeLanternStageFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc, OnChangeLanternTenTime);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail, OnChangeLanternTenTimeFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc, OnBuyTenTimesSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesFail, OnBuyTenTimesFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeTenTimesFreeChance, OnTenTimesReset);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLanternTargetScore, OnUpdateLanternTargetScore);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes, OnGetLanternRoomPlayerInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToNormalRoomResult, OnGetSwitchToNormalRoomResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, OnSetHostSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, OnChangePlayerTypeSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, OnChangeRoomInfoSuc);
	}

	/// <summary>
	/// Error codes map to tip keys by suffix, e.g. m_nErrorType 3 looks up "QuitLanternRoomFail_3".
	/// </summary>
	private void OnQuitLanternRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_QuitLanternRoomFail gameMsg_S2C_QuitLanternRoomFail = msg as GameMsg_S2C_QuitLanternRoomFail;
		if (gameMsg_S2C_QuitLanternRoomFail != null)
		{
			string tipsContent = SystemTips.GetTipsContent("QuitLanternRoomFail_" + gameMsg_S2C_QuitLanternRoomFail.m_nErrorType);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}

	private void OnLanternPlayerQuite(GameMsgBase msg)
	{
		GameMsg_S2C_QuitLanternPlayer gameMsg_S2C_QuitLanternPlayer = msg as GameMsg_S2C_QuitLanternPlayer;
		if (gameMsg_S2C_QuitLanternPlayer != null)
		{
			// The "you are now host" tip shows only when the message's host type and position
			// match the local player and RoomData already marks that player as host.
			if (gameMsg_S2C_QuitLanternPlayer.m_nHostRoomType == (byte)RoomData.Me.RoleType && gameMsg_S2C_QuitLanternPlayer.m_nHostRoomPos == RoomData.Me.RolePos && RoomData.Me.IsHost)
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"));
			}
			// Host controls are rebuilt before the count and list, and RoomData.UpdatePlayerState
			// runs after the UI refresh.
			SetHostInfo();
			SetPlayerInfo();
			if (m_bShowPlayerList)
			{
				m_PlayerList.SetPlayerList();
			}
			RoomData.UpdatePlayerState();
		}
	}

	private void OnLanternPlayerChange(GameMsgBase msg)
	{
		SetHostInfo();
		SetPlayerInfo();
		if (m_bShowPlayerList)
		{
			m_PlayerList.SetPlayerList();
		}
		RoomData.UpdatePlayerState();
	}

	/// <summary>
	/// A stage change can pick a song or scene missing from a new-type package, so CheckPackageRes
	/// may prompt a download after the labels update.
	/// </summary>
	private void OnChangeLanternStage(GameMsgBase msg)
	{
		SetLanternTarget();
		SetLanternStage();
		CheckPackageRes();
	}

	private void OnChangeLanternStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternStageInfoFail gameMsg_S2C_ChangeLanternStageInfoFail = msg as GameMsg_S2C_ChangeLanternStageInfoFail;
		if (gameMsg_S2C_ChangeLanternStageInfoFail != null)
		{
			// Error type 11 is dropped silently; every other code shows its
			// "ChangeLanternStageFail_" tip.
			if (gameMsg_S2C_ChangeLanternStageInfoFail.m_nErrorType != 11)
			{
				string tipsContent = SystemTips.GetTipsContent("ChangeLanternStageFail_" + gameMsg_S2C_ChangeLanternStageInfoFail.m_nErrorType);
				TipsBoxMgr.ShowOKTipsBox(tipsContent);
			}
		}
	}

	private void OnChangeLanternTenTime(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternTenTimesStateSuc gameMsg_S2C_ChangeLanternTenTimesStateSuc = msg as GameMsg_S2C_ChangeLanternTenTimesStateSuc;
		if (gameMsg_S2C_ChangeLanternTenTimesStateSuc != null)
		{
			// The tip shows only when the ten-time mode was turned on; turning it off just
			// refreshes the button and board.
			if (gameMsg_S2C_ChangeLanternTenTimesStateSuc.m_bOpenTenTime)
			{
				string tipsContent = SystemTips.GetTipsContent("LanternTenTimeOpen");
				TipsBoxMgr.ShowOKTipsBox(tipsContent);
			}
			SetTenTimeInfo();
			if (m_bShowTenTimeBoard)
			{
				m_TenTimeInfo.SetTenTimeState();
			}
		}
	}

	private void OnChangeLanternTenTimeFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternTenTimesStateFail gameMsg_S2C_ChangeLanternTenTimesStateFail = msg as GameMsg_S2C_ChangeLanternTenTimesStateFail;
		if (gameMsg_S2C_ChangeLanternTenTimesStateFail != null)
		{
			string tipsContent = SystemTips.GetTipsContent("ChangeLanternTenTimeFail_" + gameMsg_S2C_ChangeLanternTenTimesStateFail.m_nErrorType);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}

	/// <summary>
	/// The board and list are refreshed only if open; a closed board gets fresh data the next time
	/// ShowTenTimeBoard runs.
	/// </summary>
	private void OnBuyTenTimesSuc(GameMsgBase msg)
	{
		string tipsContent = SystemTips.GetTipsContent("ChangeLanternTenTimeSuc");
		TipsBoxMgr.ShowOKTipsBox(tipsContent);
		if (m_bShowTenTimeBoard)
		{
			m_TenTimeInfo.SetTenTimeCount();
		}
		if (m_bShowPlayerList)
		{
			m_PlayerList.SetPlayerList();
		}
	}

	private void OnBuyTenTimesFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestBuyTenTimesFail gameMsg_S2C_RequestBuyTenTimesFail = msg as GameMsg_S2C_RequestBuyTenTimesFail;
		if (gameMsg_S2C_RequestBuyTenTimesFail != null)
		{
			string tipsContent = SystemTips.GetTipsContent("BuyLanternTenTimeFail_" + gameMsg_S2C_RequestBuyTenTimesFail.m_nErrorType);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}

	private void OnTenTimesReset(GameMsgBase msg)
	{
		if (m_bShowTenTimeBoard)
		{
			m_TenTimeInfo.SetTenTimeCount();
		}
		if (m_bShowPlayerList)
		{
			m_PlayerList.SetPlayerList();
		}
	}

	private void OnUpdateLanternTargetScore(GameMsgBase msg)
	{
		SetLanternTarget();
	}

	/// <summary>
	/// Reply to the request sent from FinishTweenPlayerList; it is ignored if the list was closed
	/// while the request was in flight.
	/// </summary>
	private void OnGetLanternRoomPlayerInfo(GameMsgBase msg)
	{
		if (m_bShowPlayerList)
		{
			m_PlayerList.SetPlayerList();
		}
	}

	private void OnGetSwitchToNormalRoomResult(GameMsgBase msg)
	{
		GameMsg_S2C_SwitchToNormalRoomResult gameMsg_S2C_SwitchToNormalRoomResult = msg as GameMsg_S2C_SwitchToNormalRoomResult;
		if (gameMsg_S2C_SwitchToNormalRoomResult != null)
		{
			// The tip is keyed by m_nErrorCode regardless of its value.
			string tipsContent = SystemTips.GetTipsContent("SwitchToNormalRoomFail_" + gameMsg_S2C_SwitchToNormalRoomResult.m_nErrorCode);
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}

	private void OnSetHostSuc(GameMsgBase msg)
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			SetHostInfo();
		}
	}

	private void OnChangePlayerTypeSuc(GameMsgBase msg)
	{
		// The start area is rebuilt from RoomData, not from the message, so it reflects whatever
		// state the server has already applied.
		m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
	}

	private void OnChangePlayerStateSuc(GameMsgBase msg)
	{
		m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
	}

	private void OnCrystalRecover(GameMsgBase msg)
	{
		if (m_bShowPlayerList)
		{
			m_PlayerList.SetPlayerList();
		}
	}

	private void OnChangeRoomInfoSuc(GameMsgBase msg)
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			SetRoomInfo();
		}
	}

	/// <summary>
	/// Each Set* refresher checks the room type and only logs an error outside lantern rooms,
	/// leaving the labels as they were.
	/// </summary>
	private void SetRoomInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			// "D3" pads to at least three digits, e.g. room 7 shows "007"; 1234 stays "1234".
			m_LabelRoomID.text = RoomData.RoomID.ToString("D3");
			m_LabelRoomName.text = RoomData.RoomName;
			m_SpriteLock.gameObject.SetActive(RoomData.HasPwd);
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetHostInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			// Room-info change, room switch and single-player buttons are shown only to the host;
			// non-hosts get the other background scale.
			m_BtnChangeInfo.gameObject.SetActive(RoomData.IsHost);
			m_BtnSwitchRoom.gameObject.SetActive(RoomData.IsHost);
			m_BtnSingle.gameObject.SetActive(RoomData.IsHost);
			if (RoomData.IsHost)
			{
				m_SpriteBack.transform.localScale = m_VecHostBackScale;
			}
			else
			{
				m_SpriteBack.transform.localScale = m_VecNoneHostBackScale;
			}
			m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetPlayerInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			// Shows the dancer count over a fixed 4, e.g. three dancers give "3/4"; audience
			// members are not counted.
			m_LabelPlayerCount.text = RoomData.DancerCount() + "/" + 4;
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void InitPlayerInfo()
	{
		SetPlayerInfo();
		m_bShowPlayerList = false;
		m_bTweenPlayerList = false;
		// The popup starts at near-zero scale so ShowPlayerList can grow it from nothing; a zero
		// scale is avoided.
		m_PlayerList.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		m_PlayerList.gameObject.SetActive(false);
	}

	private void SetLanternTarget()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			m_LabelTargetScore.text = RoomData.TargetScore.ToString();
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetLanternStage()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			// Mode text falls back to empty when ModelDataMgr has no entry for the ID, and level
			// text stays empty for any level other than Easy, Normal or Hard.
			m_LabelSong.text = RoomData.ChoosedSongName;
			string modeName = string.Empty;
			// SongMode.RandomMode shows the random text; any other mode is looked up as a model ID,
			// and an unknown ID leaves the label empty.
			if (RoomData.ChoosedSongMode == SongMode.RandomMode)
			{
				modeName = SystemTips.GetTipsContent("Room_ModeRandom");
			}
			else
			{
				CModelInfo modelByID = ModelDataMgr.GetModelByID((byte)RoomData.ChoosedSongMode);
				if (modelByID != null)
				{
					modeName = modelByID.m_strModelName;
				}
			}
			m_LabelMode.text = modeName;
			string levelName = string.Empty;
			if (RoomData.ChoosedSongLevel == SongLevel.Easy)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelEasy");
			}
			else if (RoomData.ChoosedSongLevel == SongLevel.Normal)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelNormal");
			}
			else if (RoomData.ChoosedSongLevel == SongLevel.Hard)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelHard");
			}
			m_LabelLevel.text = levelName;
			LanternInstanceZoneBriefInfo zoneBriefInfoByIndex = LanternData.GetZoneBriefInfoByIndex(RoomData.CurZoneID);
			// A stage ID of 0 or an unknown zone shows the "unknown" text and logs an error.
			if (zoneBriefInfoByIndex != null && RoomData.CurStageID != 0)
			{
				// Wraps the global stage ID into 1..18, e.g. 37 gives 1 and 36 gives 0, which is
				// then shown as 18.
				byte stageInZone = (byte)(RoomData.CurStageID % 18u);
				if (stageInZone == 0)
				{
					stageInZone = 18;
				}
				m_LabelStage.text = SystemTips.GetTipsContent("LanternRoomStage", string.Empty, zoneBriefInfoByIndex.m_ZoneName, stageInZone.ToString());
			}
			else
			{
				m_LabelStage.text = SystemTips.GetTipsContent("All_Unknow");
				Debug.LogError("Can NOT get Lantern Stage Info !");
			}
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetTenTimeInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			string tenTimeSprite = string.Empty;
			// The same sprite name goes to every button state, so the ten-time button looks
			// identical whether idle, hovered, pressed or disabled; only RoomData.IsTenTimes picks
			// the name.
			tenTimeSprite = ((!RoomData.IsTenTimes) ? "dt_slz_a" : "dt_slz");
			m_BtnTenTime.target.spriteName = tenTimeSprite;
			m_BtnTenTime.normalSprite = tenTimeSprite;
			m_BtnTenTime.hoverSprite = tenTimeSprite;
			m_BtnTenTime.pressedSprite = tenTimeSprite;
			m_BtnTenTime.disabledSprite = tenTimeSprite;
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void InitTenTimeInfo()
	{
		SetTenTimeInfo();
		m_bShowTenTimeBoard = false;
		m_bTweenTenTimeBoard = false;
		m_TenTimeInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		m_TenTimeInfo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Asks for confirmation first; DoSwitchToNormal runs only if the player picks yes.
	/// </summary>
	private void OnClickSwitchToNormal()
	{
		string tipsContent = SystemTips.GetTipsContent("LanternSwitchToNormalRoom");
		TipsBoxMgr.ShowYesNoTipsBox(tipsContent, DoSwitchToNormal);
	}

	private void DoSwitchToNormal()
	{
		// The phone OS is sent with the request; a failure comes back to
		// OnGetSwitchToNormalRoomResult.
		NetworkMgr.SendMsg(new GameMsg_C2S_SwitchToNormalRoom
		{
			m_PhoneOS = (byte)CommonValue.PhoneOS
		});
	}

	private void OnClickResetBtn()
	{
		// The info panel is activated before PrepareReset so that method runs on a live object.
		m_RoomInfoSet.gameObject.SetActive(true);
		m_RoomInfoSet.PrepareReset();
	}

	private void OnClickLanternMallBtn()
	{
		// The room window's UI ID is passed as the third argument, tying the lantern shop to this
		// room UI.
		UIMgr.ShowUISync(UIFlag.ui_lanternshop, null, m_RoomCtrl.UIID);
	}

	private void OnClickBuyVitBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
	}

	private void OnClickSingleBtn()
	{
		// Single play needs the player alone in the room: no audience and exactly one dancer;
		// otherwise a "room has others" tip shows.
		if (RoomData.AudienceCount() == 0 && RoomData.DancerCount() == 1)
		{
			GlobalFunc.SendUmengEventName("mofa_sd_build_in");
			// New-type packages are offered the full download instead; otherwise the MagicLamp
			// function switch decides whether the request is sent.
			if (CommonValue.s_PackageType == Package_Type.New)
			{
				ShowDownWholeTips();
			}
			else if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
			{
				GameMsg_C2S_RequestLanternBaseInfo gameMsg_ = new GameMsg_C2S_RequestLanternBaseInfo
				{
					m_nPhoneOS = (byte)CommonValue.PhoneOS
				};
				NetworkMgr.SendMsg(gameMsg_);
				// Starts a wait for the server's lantern-normal-room entry message after sending
				// the request.
				MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterLanternNormalRoom);
			}
			else
			{
				string tipsContent = SystemTips.GetTipsContent("LanternNotOpen");
				TipsBoxMgr.ShowOKTipsBox(tipsContent);
			}
		}
		else
		{
			string tipsContent2 = SystemTips.GetTipsContent("LanternRoomHasOthers");
			TipsBoxMgr.ShowOKTipsBox(tipsContent2);
		}
	}

	private void ShowDownWholeTips()
	{
		// The package size is formatted into the tip, and choosing yes starts
		// PAutoUpdateLogic.DownloadPackage directly.
		TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize), PAutoUpdateLogic.DownloadPackage);
	}

	private void OnClickLanternStageBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose);
	}

	private void OnClickTenTimeBtn()
	{
		// Clicks during a tween are dropped; opening the board first closes the player list, so
		// both popups never stay open together.
		if (!m_bTweenTenTimeBoard)
		{
			if (m_bShowTenTimeBoard)
			{
				HideTenTimeBoard();
			}
			else
			{
				if (m_bShowPlayerList)
				{
					HidePlayerList();
				}
				ShowTenTimeBoard();
			}
		}
	}

	private void ShowTenTimeBoard()
	{
		m_bShowTenTimeBoard = true;
		m_bTweenTenTimeBoard = true;
		m_TenTimeInfo.gameObject.SetActive(true);
		// The scale is reset before the tween in case a closing tween left it mid-way.
		m_TenTimeInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		m_TenTimeInfo.SetTenTimeInfo();
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.6f;
		hashtable["easetype"] = iTween.EaseType.easeOutBack;
		hashtable["x"] = 1f;
		hashtable["y"] = 1f;
		// iTween calls the named method on oncompletetarget, this window's object, so the private
		// Finish methods here run when the animation ends.
		hashtable["oncomplete"] = "FinishTweenTenTimeBoard";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(m_TenTimeInfo.gameObject, hashtable);
	}

	private void HideTenTimeBoard()
	{
		m_bShowTenTimeBoard = false;
		m_bTweenTenTimeBoard = true;
		Hashtable hashtable = new Hashtable();
		// Closing is faster and linear (0.2 s) than opening (0.6 s with an overshooting ease).
		hashtable["time"] = 0.2f;
		hashtable["easetype"] = iTween.EaseType.linear;
		hashtable["x"] = 0.001f;
		hashtable["y"] = 0.001f;
		hashtable["oncomplete"] = "FinishTweenTenTimeBoard";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(m_TenTimeInfo.gameObject, hashtable);
	}

	private void FinishTweenTenTimeBoard()
	{
		m_bTweenTenTimeBoard = false;
		// The board is deactivated only after a closing tween; after an opening tween it stays
		// active.
		if (!m_bShowTenTimeBoard)
		{
			m_TenTimeInfo.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same toggle rules as OnClickTenTimeBtn, with the roles of the two popups swapped.
	/// </summary>
	private void OnClickPlayerList()
	{
		if (!m_bTweenPlayerList)
		{
			if (m_bShowPlayerList)
			{
				HidePlayerList();
			}
			else
			{
				if (m_bShowTenTimeBoard)
				{
					HideTenTimeBoard();
				}
				ShowPlayerList();
			}
		}
	}

	private void ShowPlayerList()
	{
		m_bShowPlayerList = true;
		m_bTweenPlayerList = true;
		// Activation comes before the scale reset and tween so iTween animates an active object.
		m_PlayerList.gameObject.SetActive(true);
		m_PlayerList.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.6f;
		hashtable["easetype"] = iTween.EaseType.easeOutBack;
		hashtable["x"] = 1f;
		hashtable["y"] = 1f;
		hashtable["oncomplete"] = "FinishTweenPlayerList";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(m_PlayerList.gameObject, hashtable);
	}

	private void HidePlayerList()
	{
		m_bShowPlayerList = false;
		m_bTweenPlayerList = true;
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.2f;
		hashtable["easetype"] = iTween.EaseType.linear;
		hashtable["x"] = 0.001f;
		hashtable["y"] = 0.001f;
		hashtable["oncomplete"] = "FinishTweenPlayerList";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(m_PlayerList.gameObject, hashtable);
	}

	private void FinishTweenPlayerList()
	{
		m_bTweenPlayerList = false;
		if (!m_bShowPlayerList)
		{
			// Closing clears the rows before deactivating; opening instead asks the server for
			// fresh player info, and OnGetLanternRoomPlayerInfo fills the list.
			m_PlayerList.ClearPlayerList();
			m_PlayerList.gameObject.SetActive(false);
		}
		else
		{
			GameMsg_C2S_GetLanternRoomPlayerInfo gameMsg_ = new GameMsg_C2S_GetLanternRoomPlayerInfo();
			NetworkMgr.SendMsg(gameMsg_);
		}
	}

	public bool CheckPackageRes()
	{
		// Returns false at once for packages that are not new-type; the song and scene checks are
		// not run.
		bool result = false;
		if (CommonValue.s_PackageType == Package_Type.New)
		{
			CMusicInfo musicByID = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)RoomData.ChoosedSongID);
			// Either the chosen song not flagged new or the chosen scene not flagged for new
			// players is enough to require the full package; an unknown ID counts as no
			// requirement.
			if (musicByID != null && !musicByID.m_bIsNew)
			{
				result = true;
			}
			CSceneInfo sceneByID = SceneDataMgr.GetSceneByID((byte)RoomData.ChoosedScene);
			if (sceneByID != null && !sceneByID.m_bIsFresher)
			{
				result = true;
			}
			if (result)
			{
				// A ready non-host is taken out of the ready state first, so they cannot stay
				// ready while lacking resources.
				if (RoomData.Me != null && !RoomData.Me.IsHost && RoomData.Me.RoleState == RoleRoomState.Ready)
				{
					m_StartArea.RequestCancelState();
				}
				// The prompt shows the package size, and yes leads to OnDownPackageCallBk, which
				// starts the download.
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LanternUpdateResourceTips", string.Empty, CommonValue.PackageSize), OnDownPackageCallBk);
			}
		}
		return result;
	}

	private void OnDownPackageCallBk()
	{
		PAutoUpdateLogic.DownloadPackage();
	}
}
