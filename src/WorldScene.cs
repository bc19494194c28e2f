/*
 * Drives the plaza scene, where building click handlers open their UI windows, gated by package
 * type, function switches or festival timing. Awake caches the scene camera and sets the idle
 * vsync count. Start applies the bloom setting and registers a handler for dance group info
 * replies. EnterBuilding starts EnterGracefully, which closes or hides listed windows before
 * showing the target window. Animation callbacks broadcast messenger events that need no listener.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Loading;

using UnityEngine;

/// <summary>
/// 广场场景脚本
/// </summary>
public class WorldScene : IScenceType
{
    /// <summary>
    /// Read from the CSceneBehaviour on the same GameObject in Awake, which needs that component to
    /// exist.
    /// </summary>
    private ISceneCamera m_SceneCamera;
    public WorldScene()
        : base()
    {
    }

    void Awake()
    {
        CSceneBehaviour mapBehaviour = this.GetComponent<CSceneBehaviour>();
        m_SceneCamera = mapBehaviour.CameraControl;
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;
    }
    void Start()
    {
        SetWorldMapSpecialEffect();

        // Replies go to ShowDanceGroupHall, which completes the request OnFirmClick sends when
        // dance group info is not yet loaded.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupInfo, ShowDanceGroupHall);
    }
    /// <summary>
    /// Turns the camera's MobileBloom behaviour on or off from the player setting; if the camera or
    /// component is missing, nothing changes.
    /// </summary>
    public void SetWorldMapSpecialEffect()
    {
        if (m_SceneCamera != null)
        {
            Behaviour je = m_SceneCamera.Trans.GetComponent("MobileBloom") as Behaviour;
            if (je != null)
            {
                je.enabled = PlayerSetting.ShowWorldMapSpecialEffect;
            }
        }
    }

    private void SetBuildingName()
    {
        GameObject nameObject = GameObject.Find("World_Build_Title");
        if (nameObject != null)
        {
            GlobalFunc.SetFont(nameObject);
        }
    }
    
    public void EnterBuilding(UIFlag goID) {
        // An empty array means EnterGracefully closes nothing before showing the window.
        StartCoroutine(EnterGracefully(goID, new UIFlag[0]));
    }

    public void EnterBuilding(UIFlag goID, params UIFlag[] hideIds) {
        StartCoroutine(EnterGracefully(goID, hideIds));
    }

    public void LeaveBuilding(UIFlag goID) {
        // Shows the plaza UI again with goID as the third argument, the reverse of
        // EnterGracefully's call that passes ui_world there.
        StartCoroutine(UIMgr.ShowUIAsync(UIFlag.ui_world, null, goID));
    }

    //载入场景UI
    public IEnumerator InBuilding(UIFlag uiGo)
    {
        // UIFlag.NONE makes the coroutine end at once without showing anything.
        if (uiGo != UIFlag.NONE)
        {
            IEnumerator itor = UIMgr.ShowUIAsync(uiGo, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public IEnumerator InBuilding(UIFlag uiGo, UIFlag hideID) {
        // The given window is hidden at once, before the show starts.
        UIMgr.HideUI(hideID);
        IEnumerator itor = InBuilding(uiGo);
        while (itor.MoveNext()) {
            yield return null;
        }
    }

    /// <summary>
    /// 商城 点击事件
    /// </summary>
    void OnShopClick()
    {
        EnterBuilding(UIFlag.ui_mall);
    }

    /// <summary>
    /// 大堂 点击事件
    /// </summary>
    void OnHallClick()
    {
        EnterBuilding(UIFlag.ui_lobby);
    }

    /// <summary>
    /// 公告栏 点击事件
    /// </summary>
    void OnNoticeClick()
    {
        EnterBuilding(UIFlag.ui_activity);
    }

    /// <summary>
    /// 乐舞团 点击事件
    /// </summary>
    void OnFirmClick()
    {
        GlobalFunc.SendUmengEventName("wutuan_build_in");
        // Without a dance group the hall opens directly. With one, it opens only once
        // LoadOverMyDanceInfo is positive. Otherwise the info is requested with click place
        // WorldScene and a wait starts, and ShowDanceGroupHall opens the hall when the reply
        // arrives.
        if (MyDanceGroupData.HasDanceGroup)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(UIFlag.ui_dancegrouphall);
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup() { m_ClickPlace = (ushort)EnumDanceGroupIconClickPlace.WorldScene });
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
            }
        }
        else
        {
            EnterBuilding(UIFlag.ui_dancegrouphall);
        }
    }

    /// <summary>
    /// 婚庆店 点击事件
    /// </summary>
    void OnWeddingClick()
    {
		// A New package type prompts a full download instead of opening the hall; otherwise the
		// WeddingHall function switch decides between the hall and a not-open tip.
		if( CommonValue.s_PackageType == Package_Type.New ) {
			ShowDownWholeTips();
		}
		else {
	        SystemManager sysMgr = SystemManager.SysMgr;
	
	        if (sysMgr.GetFunctionState(FunctionSwitch.WeddingHall))
	        {
	            EnterBuilding(UIFlag.ui_weddinghall);
	        }
	        else
	        {
	            string content = SystemTips.GetTipsContent("Wedding_NotOpen");
	            TipsBoxMgr.ShowOKTipsBox(content);
	        }
		}
    }

    /// <summary>
    /// 祝福树 点击事件
    /// </summary>
    void OnXmasTreeClick()
    {
        // m_XmasActivityTime acts as a three-way state. 0 opens the festival window and a negative
        // value shows the finished tip. A positive value shows the not-started tip, with that
        // value formatted by GetTimeStr as the second argument.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            EnterBuilding(UIFlag.ui_festival);
        }
        else
        {
            string content = string.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                content = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                content = SystemTips.GetTipsContent("Festival_NotStart", new string[] { string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime) });
            }
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    private void ShowDownWholeTips()
    {
            // The second tip argument is the package size; choosing yes runs
            // PAutoUpdateLogic.DownloadPackage, and no passes null.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[2] { string.Empty, CommonValue.PackageSize }),
                PAutoUpdateLogic.DownloadPackage, null);
    }

    /// <summary>
    /// 娱乐大厅 点击事件
    /// </summary>
    void OnAmusementClick()
    {
        GlobalFunc.SendUmengEventName("shikong_zt_build_in");
		if( CommonValue.s_PackageType == Package_Type.New ) {
			ShowDownWholeTips();
		}
		else {
            EnterBuilding(UIFlag.ui_amusementhall);
		}	
    }

    /// <summary>
    /// 续费优惠 点击事件
    /// </summary>
    void OnXuliangClick()
    {
        // Same festival timing rule as OnXmasTreeClick, but the window is shown synchronously.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            UIMgr.ShowUISync(UIFlag.ui_activityxuliang);
        }
        else
        {
            string content = string.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                content = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                content = SystemTips.GetTipsContent("Festival_NotStart", new string[] { string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime) });
            }
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// 排行榜 点击事件
    /// </summary>
    void OnRankingClick()
    {
		// Like OnWeddingClick, a New package prompts the download first; the Ranking switch then
		// decides between the window and a tip.
		if( CommonValue.s_PackageType == Package_Type.New ) {
			ShowDownWholeTips();
		}
		else {
	        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Ranking))
	        {
	            EnterBuilding(UIFlag.ui_ranking);
	        }
	        else
	        {
	            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Ranking_NotOpen"));
			}
		}
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // Only with bNewStyle does the main player switch to the World style and move to the
        // origin.
        if (bNewStyle && mainPlayer != null)
        {
            mainPlayer.CurrentStyle = PlayerStyleType.World;
            mainPlayer.cachedTransform.position = Vector3.zero;
        }
    }
    IEnumerator EnterGracefully(UIFlag uiGo, params UIFlag[] hideUI) {
        IEnumerator itor = null;

        if (hideUI != null) {
            UIMenuWnd menuWnd = null;
            // A listed window is closed asynchronously if it is a UIMenuWnd, waiting for the close
            // to finish, and simply hidden otherwise. Only after all of them is uiGo shown, with
            // ui_world as the third argument.
            for (int i = 0; i < hideUI.Length; i++) {
                if(hideUI != null){
                    menuWnd = UIMgr.GetUIWnd(hideUI[i]) as UIMenuWnd;
                    if (menuWnd != null)
                    {
                        itor = UIMgr.CloseUIAsync(menuWnd);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        UIMgr.HideUI(hideUI[i]);
                    }
                }
            }
        }

        itor = UIMgr.ShowUIAsync(uiGo, null, UIFlag.ui_world);
        while (itor.MoveNext()) {
            yield return null;
        }

    }
    private void ShowDanceGroupHall(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo msgDanceGroupInfo = msg as GameMsg_S2C_DanceGroupInfo;
        // Only replies tagged with click place WorldScene, the plaza hall click, are handled;
        // others are ignored.
        if (msgDanceGroupInfo != null && msgDanceGroupInfo.m_ClickPlace == (ushort)EnumDanceGroupIconClickPlace.WorldScene)
        {
            // If the info is still not loaded when the reply arrives, a tip is shown instead of
            // opening the hall.
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(UIFlag.ui_dancegrouphall);
            }
            else
            {
                string content = SystemTips.GetTipsContent("MyDanceGroupInFo_UnFinished");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
        }
    }
	
	void change_finish(){
		// DONT_REQUIRE_LISTENER lets these broadcasts go out even when nothing is listening.
		Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	void change_before_animation(){
		Messenger.Broadcast("WORLD_ZONE_CHANGE_BEFORE_ANIMATION", MessengerMode.DONT_REQUIRE_LISTENER);
	}

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Placement runs synchronously; the single yield only returns one frame to the caller.
        PlayerEnterScene(bNewStyle);
        yield return null;
    }
}
