/*
 * Builds a scrollable list of dance-group activity entries and routes clicks on them.
 * InitActivityList filters the incoming activity infos through IsOpenActivity, takes items from a
 * drag-panel cache and records each item in a dictionary keyed by activity type, so
 * RefreshActicityTip can later toggle the red dot of one entry. Item clicks come back through
 * OnAcitictyItem, which dispatches to a handler per activity. The BigMama, Fairy and CatWalk
 * handlers first check that the player is not already inside another room-like place, then send a
 * request and start waiting for its reply. For BigMama, a flag set on click is consumed by the
 * sync handler registered in Start, which switches scene only when that flag is set and no BigMama
 * room is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_ActivityList : NetMonoBehaviour {
	#region UI Value
	/// <summary>
	/// Hidden on every InitActivityList and shown when the Fire entry is clicked.
	/// </summary>
	[SerializeField]private MyDanceGroupUI_Activity m_ActFireStar;						//火星舞星
	[SerializeField]private ParticleSystem[] m_ParticleSys;								//火星特效
	[SerializeField]private Vector3 m_GirdOffset = Vector3.zero;
	[SerializeField]private GameObject m_GoActivityPrefab;								//活动项Prefab
	[SerializeField]private UISimpleGrid m_ItemsGrid;									// 网格组件
	[SerializeField]private UIDraggablePanel m_ItemsPanel;								// 拖拽面板
	#endregion
	/// <summary>
	/// Set only after a BigMama request is actually sent; a sync message arriving without it, or
	/// after InitActivityList reset it, does not switch scene.
	/// </summary>
	private bool m_bIsClickBigMama = false;
	private DragpanelItemCache<MyDanceGroupUI_ActivityItem> m_ItemCache = null;			// 活动项缓存

	/// <summary>
	/// Rebuilt on every InitActivityList and set to null by the back button, in which case
	/// RefreshActicityTip does nothing.
	/// </summary>
	private Dictionary<DanceGroupActivityType, MyDanceGroupUI_ActivityItem> m_ItemDic;

	//初始化活动列表信息
	public void InitActivityList(List<DanceGroupActivityItemInfo> activityInfoList) {
		MyDanceGroupUI_ActivityItem pItem = null;
		m_bIsClickBigMama = false;
		m_ActFireStar.gameObject.SetActive(false);
		DanceGroupActivityItemInfo actInfo;
		DanceGroupActivityType type = DanceGroupActivityType.None;
		
		m_ItemDic = new Dictionary<DanceGroupActivityType, MyDanceGroupUI_ActivityItem>();
		m_ItemDic.Clear();
		
		// The cache is created once and reused; ResetCache releases the items of the previous call
		// before new ones are occupied.
		if (m_ItemCache == null) {
			m_ItemCache = new DragpanelItemCache<MyDanceGroupUI_ActivityItem>(m_GoActivityPrefab, m_ItemsGrid
			                                                                  , m_GirdOffset, m_ItemsPanel);
		}
		m_ItemCache.ResetCache();
		for (int i = 0; i < activityInfoList.Count; i++) {
			actInfo = activityInfoList[i];
			type = actInfo.m_nType;
			// Types other than the four known ones are skipped, e.g. [Fire, Fairy] with the Fairy
			// switch off yields a single Fire entry.
			if (IsOpenActivity(type)) {
				pItem = m_ItemCache.OccupyItem();
				// When the cache gives no item, the activity is skipped and also left out of the
				// dictionary.
				if (pItem != null) {
					pItem.InitActivityItem(actInfo, IsShowTips(type), this);
					// If the list repeats a type, the later item replaces the earlier one here,
					// while both stay occupied in the cache.
					if (m_ItemDic.ContainsKey(type)) {
						m_ItemDic[type] = pItem;
					} else {
						m_ItemDic.Add(type, pItem);
					}
					
				}
			}
		}
	}

	/*
	 * 调整活动的红点
	 * @param type 特殊活动的类型
	 */
	public void RefreshActicityTip(DanceGroupActivityType type, bool isShow) {
		if (m_ItemDic != null) {
			if (m_ItemDic.ContainsKey(type)) {
				MyDanceGroupUI_ActivityItem item = m_ItemDic[type];
				if (item != null) {
					//调整红点
					item.ShowTips(isShow);
				} else {
					Debug.LogError("MyDanceGroupUI_ActivityList.RefreshActicityTip item can not be null");
				}
			} else {
				// Reached when the type was filtered out by IsOpenActivity or was never in the
				// list.
				Debug.LogError("MyDanceGroupUI_ActivityList.RefreshActicityTip m_ItemDic can not find key DanceGroupActivityType.Fairy." + type);
			}
		}
	}

	/// <summary>
	/// Any type outside these four is ignored.
	/// </summary>
	public void OnAcitictyItem(DanceGroupActivityType type) {
		if (type == DanceGroupActivityType.Fire) {	// 点击火星舞星
			OnClickFireStarBtn();
		} else if (type == DanceGroupActivityType.BigMama) {	// 点击妈妈俱乐部
			OnClickBigMamaBtn();
		} else if (type == DanceGroupActivityType.Fairy) {	// 点击神秘人
			OnClickFairy();
		} else if (type == DanceGroupActivityType.CatWalk) {// 走秀台
			OnClickGoCatWalk();
		}
	}

	// Use this for initialization
	void Start() {
		// 火星舞星特效
		for (int i = 0; i < m_ParticleSys.Length; i++) {
			ParticleSystem particle = m_ParticleSys[i];
			Vector3 scale = particle.transform.localScale;
			scale = Vector3.Scale(scale, CommonFunc.GetRootScale(particle.gameObject));
			particle.transform.localScale = scale;
		}
		
		// The handler runs for every BigMama stage sync, so the click flag decides whether it
		// acts.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo
		                               , new NetMsgProcessor(OnGetBigMamaStageInfo));
	}

	private void OnGetBigMamaStageInfo(GameMsgBase msg) {
		if (m_bIsClickBigMama && !DanceGroupBigMamaData.m_bHadRoom) {
			m_bIsClickBigMama = false;
			SceneSwitchMgr.TrySwitch(new BigMamaRoomSceneSwitch());
		}
	}

	/*
	 * 点击返回按钮
	 */
	private void OnClickBackBtn() {
		// After this, InitActivityList must run again before red dots can be refreshed.
		this.m_ItemDic = null;
		if (m_ItemCache != null) {
			m_ItemCache.ResetCache();
		}
		this.gameObject.SetActive(false);
	}

	// 点击火星舞星Button
	private void OnClickFireStarBtn() {
		GlobalFunc.SendUmengEventName("wutuan_huodong_fire");
		// 打开火星舞星
		m_ActFireStar.gameObject.SetActive(true);
		// 请求活动接口
		RequestDanceGroupActivityStarGetInfo();
	}
	
	// 点击妈妈俱乐部
	private void OnClickBigMamaBtn() {
		GlobalFunc.SendUmengEventName("wutuan_huodong_bigmother");
		// New package types go straight to the download prompt without any feature or room checks.
		if (CommonValue.s_PackageType == Package_Type.New) {
			// 新包需要下载整包
			ShowDownWholeTips();
		} else {
			// 判断功能
			if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupBigMama)) {
				// These checks are independent ifs that each overwrite strTips, so when several
				// apply the last one wins: being in a room and in the wedding hall shows the
				// wedding tip.
				bool bCanIn = true;
				string strTips = string.Empty;
				// 判断还在 妈妈俱乐部
				if (DanceGroupBigMamaData.m_bHadRoom) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("BigMama_AlreadyIn");
				}
				
				// 已在舞房内
				if (RoomData.RoomID != 0U) {
					bCanIn = false;
					if (RoomData.IsFairyDance()) {
						strTips = SystemTips.GetTipsContent("BigMama_InFairyRoom");
					} else {
						strTips = SystemTips.GetTipsContent("BigMama_InRoom");
					}
				}
				// 游乐场
				if (AmusementData.m_RoomId != 0) {
					bCanIn = false;
					if (CatWalkBackStageData.Instance.HasRoom) {
						strTips = SystemTips.GetTipsContent("BigMama_InCatWalk");
					} else {
						strTips = SystemTips.GetTipsContent("BigMama_InAmuse");
					}
				}
				// 已在婚礼大厅
				if (MyWeddingRoomData.m_WeddingRoomId != 0) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("BigMama_InWedding");
				}
				// 已在婚礼大礼堂
				if (DanceGroupCeremonyData.m_bHasRoom) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("BigMama_InCeremony");
				}
				
				if (bCanIn) {
					// 记录是否点击妈妈俱乐部大按钮
					m_bIsClickBigMama = true;
					GameMsg_C2S_RequestBigMamaStageInfo msg = new GameMsg_C2S_RequestBigMamaStageInfo();
					NetworkMgr.SendMsg(msg);
					// Waits on the same message type whose handler was registered in Start.
					MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SyncBigMamaStageInfo);
				} else if (!String.IsNullOrEmpty(strTips)) {
					TipsBoxMgr.ShowOKTipsBox(strTips);
				}
			} else {
				string strTips = SystemTips.GetTipsContent("BigMama_NotOpen");
				TipsBoxMgr.ShowOKTipsBox(strTips);
			}
		}
	}
	
	// 点击神秘人
	private void OnClickFairy() {
		GlobalFunc.SendUmengEventName("wutuan_huodong_secret");
		if (CommonValue.s_PackageType == Package_Type.New) {
			ShowDownWholeTips();
		} else {
			// 判断功能
			if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupFairy)) {
				bool bCanIn = true;
				string strTips = string.Empty;
				// Unlike BigMama, this is an else-if chain, so the first failing check picks the
				// tip; a fairy state other than Start blocks before any room check.
				if (DanceGroupFairyData.m_FairyState != FairyState.Start) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("Fairy_NotStart");
				} else if (DanceGroupBigMamaData.m_bHadRoom) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("Fairy_InBigMama");
				} else if (RoomData.RoomID != 0U) {
					bCanIn = false;
					if (RoomData.IsFairyDance()) {
						strTips = SystemTips.GetTipsContent("Fairy_InFairyRoom");
					} else {
						strTips = SystemTips.GetTipsContent("Fairy_InRoom");
					}
				} else if (AmusementData.m_RoomId != 0) {
					bCanIn = false;
					if (CatWalkBackStageData.Instance.HasRoom) {
						strTips = SystemTips.GetTipsContent("Fairy_InCatWalk");
					} else {
						strTips = SystemTips.GetTipsContent("Fairy_InAmuse");
					}
				} else if (MyWeddingRoomData.m_WeddingRoomId != 0) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("Fairy_InWedding");
				} else if (DanceGroupCeremonyData.m_bHasRoom) {
					bCanIn = false;
					strTips = SystemTips.GetTipsContent("Fairy_InCeremony");
				}
				
				if (bCanIn) {
					GameMsg_C2S_FairyConfig msg = new GameMsg_C2S_FairyConfig();
					NetworkMgr.SendMsg(msg);
					MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FairyConfig);
				} else if (!String.IsNullOrEmpty(strTips)) {
					TipsBoxMgr.ShowOKTipsBox(strTips);
				}
			} else {
				string strTips = SystemTips.GetTipsContent("Fairy_NotOpen");
				TipsBoxMgr.ShowOKTipsBox(strTips);
			}
		}
	}

	// 点击走秀台
	private void OnClickGoCatWalk() {
		// No package or function-switch check here; whether the entry appears at all was decided
		// by IsOpenActivity at init.
		bool bCanIn = true;
		string strTips = string.Empty;
		
		if (RoomData.RoomID != 0U) {
			bCanIn = false;
			strTips = SystemTips.GetTipsContent("CatWalkRoom_InFakeRoom");
		}
		
		if (AmusementData.m_RoomId != 0) {
			bCanIn = false;
			if (CatWalkBackStageData.Instance.HasRoom) {
				strTips = SystemTips.GetTipsContent("CatWalkRoom_AlreadyIn");
			} else {
				strTips = SystemTips.GetTipsContent("CatWalkRoom_InAmuse");
			}
		}
		
		if (MyWeddingRoomData.m_WeddingRoomId != 0) {
			bCanIn = false;
			strTips = SystemTips.GetTipsContent("CatWalkRoom_InWedding");
		}
		
		if (DanceGroupCeremonyData.m_bHasRoom) {
			bCanIn = false;
			strTips = SystemTips.GetTipsContent("CatWalkRoom_InCeremony");
		}
		
		// Checked last, so the BigMama tip wins over every other one that applies.
		if (DanceGroupBigMamaData.m_bHadRoom) {
			bCanIn = false;
			strTips =  SystemTips.GetTipsContent("CatWalkRoom_InBigMama");
		}
		
		if (bCanIn) {
			// The request carries click place 3, and the wait is on the entertainment-room enter
			// message rather than on a reply named after the request.
			NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup() {m_ClickPlace = 3});
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupEnterEntertainmentRoom);
		} else if (!String.IsNullOrEmpty(strTips)) {
			TipsBoxMgr.ShowOKTipsBox(strTips);
		}
	}
	
	//请求活动信息
	private void RequestDanceGroupActivityStarGetInfo() {
		// No wait is started, so the fire-star panel is already open while this request is in
		// flight.
		GameMsg_C2S_DanceGroupActivityStarGetInfo gmsg = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
		NetworkMgr.SendMsg(gmsg);
	}

	// 提示下载全包
	private void ShowDownWholeTips() {
		string content = SystemTips.GetTipsContent("UpdateResource_DownTips", String.Empty, CommonValue.PackageSize);
		// Yes starts the package download; No has no callback.
		TipsBoxMgr.ShowYesNoTipsBox(content, PAutoUpdateLogic.DownloadPackage, null);
	}
	
	// 判断特殊活动是否开启
	private bool IsOpenActivity(DanceGroupActivityType type) {
		if (type == DanceGroupActivityType.Fire) {
			return true;
		} else if (type == DanceGroupActivityType.BigMama) {
			return SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupBigMama);
		} else if (type == DanceGroupActivityType.Fairy) {
			return SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupFairy);
		} else if (type == DanceGroupActivityType.CatWalk) {
			return SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatWalk);
		}
		return false;
	}

	//是否显示红点
	private bool IsShowTips(DanceGroupActivityType type) {
		if (type == DanceGroupActivityType.Fairy) {
			return DanceGroupFairyData.m_HasLastReward;
		}

		return false;
	}
}
