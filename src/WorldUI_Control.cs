/*
 * Drives the main world HUD window. Showing or refreshing the window starts InitToShow. That
 * coroutine sets buttons from server function switches and activity data and sends the enter-zone
 * and enter-world messages. On the first entry into a world scene it hides the window while the
 * visitor tips or the first-entry UI run. Network handlers registered in Start, and Messenger
 * listeners added on the first init after each show, keep the online-reward, double-exp, recharge,
 * compensation and feedback icons current; OnHideWnd removes those listeners and resets the guard
 * so the next init adds them again. Update refreshes the online-reward countdown, and
 * ShowNewGuideArrow picks where the new-guide arrow points from the guide quest state and step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.GameSetting;
using PrideLor.Client.Logic.SwitchLine;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.UnlockFunction;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.Friend;
using SignInState = PrideLor.Client.Common.SigninState;

/// <summary>
/// Lifecycle entry points are OnShowWnd and OnRefreshWnd, which both run InitToShow, and OnHideWnd.
/// Unity calls Start once for the network handlers and Update every frame for the countdown.
/// </summary>
public class WorldUI_Control : UIMenuWnd
{
    #region Inspector Attribute
    /// <summary>
    /// Camera passed with m_TergetFuncPos to NewGuideData.AddFunctionPos in Start; both must be set
    /// for that registration to happen.
    /// </summary>
    [SerializeField]
    private Camera m_Camera = null;
    [SerializeField]
    private UILabel m_CurrentLine = null;
    [SerializeField]
    private UILabel m_RemainTime = null;
    [SerializeField]
    private UIImageButton m_ThirdBtn = null;
    /// <summary>
    /// Shown while the online reward is still counting down; SetRemaindTime swaps it for
    /// m_OnLineTimeUp once CanGetReward is true.
    /// </summary>
    [SerializeField]
    private UIImageButton m_OnLineNotYet = null;
    [SerializeField]
    private UIImageButton m_OnLineTimeUp = null;
    [SerializeField]
    private UISprite m_DoubleExpIcon = null;
    [SerializeField]
    private UIImageButton m_RechargeBtn = null;
    [SerializeField]
    private Transform m_MediaPlayerDock = null;
    [SerializeField]
    private Transform m_MsgBoxDock = null;
    [SerializeField]
    private Transform m_DivorceNoticeDock = null;
    [SerializeField]
    private GameObject m_BtnLuckDraw = null;
    [SerializeField]
    private GameObject m_AdultBtn = null;
    /// <summary>
    /// Camera handed to the guide arrow together with a TL/BR pair when guide blocking is on for
    /// the welfare, sign-in and open-button docks.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera = null;
    [SerializeField]
    private GameObject m_Recompenstate = null;
    [SerializeField]
    private UIImageButton m_BtnEnterLBS = null;
    [SerializeField]
    private UISprite m_FeedBack = null;

    [SerializeField]
    private Transform m_NewGuideSettingDock = null;
    [SerializeField]
    private Transform m_NewGuideSignInDock = null;
    /// <summary>
    /// This TL/BR pair gives the corners passed with the matching dock to AttachGuideArrow in the
    /// blocking variant; the fresher-reward and open-button pairs below work the same way.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideSignInDockTL = null;
    [SerializeField]
    private Transform m_NewGuideSignInDockBR = null;
    [SerializeField]
    private Transform m_NewGuideFresherRewardDock = null;
    [SerializeField]
    private Transform m_NewGuideFresherRewardDockTL = null;
    [SerializeField]
    private Transform m_NewGuideFresherRewardDockBR = null;
    [SerializeField]
    private Transform m_NewGrideOpenBtnDock = null;
    [SerializeField]
    private Transform m_NewGrideOpenBtnDockTL = null;
    [SerializeField]
    private Transform m_NewGrideOpenBtnDockBR = null;
    [SerializeField]
    private Transform m_NewGrideMagicArrayDock = null;
    [SerializeField]
    private Transform m_NewGuideStarShowDock = null;
    [SerializeField]
    private Transform m_NewGuideCatTreasureDock = null;
    [SerializeField]
    private PlayMakerFSM m_MainIconsPlayMaker = null;
    [SerializeField]
    private WorldUI_ShortCut m_ShortCutArea = null;
    [SerializeField]
    private WorldUI_MainCut m_MainCutArea = null;
    [SerializeField]
    private CreatePrefab m_PersonBoardControl = null;

    /// <summary>
    /// Function positions registered once in Start so new-guide code can locate them through
    /// m_Camera.
    /// </summary>
    [SerializeField]
    private Transform[] m_TergetFuncPos = null;
    /// <summary>
    /// Set when InitToShow hides this window or opens the exchange-seal window; at the end of
    /// InitToShow it stops the guide arrow from being shown. It is reset on every _InitWnd.
    /// </summary>
    private bool m_bNeedHideGuide = false;
    /// <summary>
    /// Guards the Messenger and adult-callback subscriptions so a refresh, which reruns _InitWnd,
    /// does not add them twice. Only OnHideWnd clears it, after removing them.
    /// </summary>
    private bool m_bListenersAdded = false;

    [SerializeField]
    private GameObject m_BtnCallGoddess = null;

    [SerializeField] private WorldUI_Control_TW m_UIControl_TW;

    #endregion

    #region UIWindow
    public override UIFlag UIID
    {
        get { return UIFlag.ui_world; }
    }

    /// <summary>
    /// Clears the create-role flag, then runs InitToShow on the shared UICoroutine runner rather
    /// than on this component.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        VisitorRewardData.IsInCreatRole = false;
        UICoroutine.uiCoroutine.StartCoroutine(InitToShow());
    }

    //私有方法
    private void _InitWnd()
    {
        // _InitWnd is the synchronous part of InitToShow and runs before any popup is awaited. It
        // attaches the media, message-box and divorce-notice docks to this window, sets button
        // visibility, and sends EnterZone on every show or refresh.
        m_bNeedHideGuide = false;
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        DynamicPrefabMgr.Instance.DivorceNotice.AttachDivorceNotice(m_DivorceNoticeDock);
        SetThirdBtn();
        SetRechargeBtn();
        EnterZone();
        SetOnlineState();
        SetDoubleExpState();
        SetRecompenstate();
        HideForIOSReview();
        HideBtn();
        SetAdultBtn();
        // Looks up unlock info with the player's current level and shows a toast only when both a
        // player with attributes and a matching entry exist.
        if (NewGuideData.NeedShowUnlockTips)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleAttr)
            {
                LevelUnlockInfo info = ExpDataMgr.GetInfoByFuncId(player.RoleAttr.Level);
                if (info != null)
                {
                    DynamicPrefabMgr.Instance.UnlockFuncMgr.ShowToast(info);
                }
            }
        }

        if (null != m_ShortCutArea)
        {
            m_ShortCutArea.InitShortCut();
        }
        if (null != m_MainCutArea)
        {
            m_MainCutArea.InitMainCut();
        }

        SetCallGoddessBtn();

        // The TW sub-panel is re-initialised on every show; OnZalmeviaBindOK does the same later.
        m_UIControl_TW.InitData();

        // Both guarded blocks run on the same first call because the flag is only set inside the
        // second block.
        if (!m_bListenersAdded)
        {
            ThirdData.m_AdultCallBk += SetAdultBtn;
            Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
        }
        // The feedback mark starts from the saved setting on each init; the "Feedback" event
        // toggles it afterwards.
        m_FeedBack.gameObject.SetActive(GameSettingData.IsShowFeedback);

        if (!m_bListenersAdded)
        {
            m_bListenersAdded = true;
            Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
            Messenger.AddListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
            Messenger.AddListener("NewGuide_OpenSortCutArea", ShowNewGuideArrow);
        }
    }

    /// <summary>
    /// Reverses _InitWnd. It detaches the three docks, sends exit-world except on the WL91
    /// platform, unsubscribes, and clears m_bListenersAdded so the next show subscribes again. It
    /// also removes the guide arrow before the base hide runs.
    /// </summary>
    public override void OnHideWnd()
    {
        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        DynamicPrefabMgr.Instance.DivorceNotice.DettachDivorceNotice();
        if (PCommonLogic.PlatformID != Platform_Type.WL91)
        {
            PCommonLogic.SendExitWorldMessage();
        }

        ThirdData.m_AdultCallBk -= SetAdultBtn;
        m_bListenersAdded = false;
        HideNewGuideArrow();

        Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_OpenSortCutArea", ShowNewGuideArrow);
        base.OnHideWnd();
    }

    /// <summary>
    /// A refresh reruns the whole InitToShow sequence, so EnterZone and the enter-world message are
    /// sent again.
    /// </summary>
    public override void OnRefreshWnd()
    {
        UICoroutine.uiCoroutine.StartCoroutine(InitToShow());
    }

    /// <summary>
    /// 更新 快捷按钮和功能按钮栏
    /// </summary>
    public void RefreshCutPart()
    {
        // Public entry for other code to rebuild only the shortcut and main-function bars, without
        // the rest of the window init.
        if (null != m_ShortCutArea)
        {
            m_ShortCutArea.InitShortCut();
        }
        if (null != m_MainCutArea)
        {
            m_MainCutArea.InitMainCut();
        }
    }
    #endregion

    #region Unity Default Method
    /// <summary>
    /// Network handlers are registered here, once per component lifetime, unlike the Messenger
    /// listeners, which follow show and hide.
    /// </summary>
    private void Start()
    {
        if (null != m_Camera && null != m_TergetFuncPos)
        {
            NewGuideData.AddFunctionPos(m_TergetFuncPos, m_Camera);
        }

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo, OnUpdateOnlineTimeRewardInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateExtraExpActivityState, OnUpdateExtraExpIcon);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnGetFirstReChargeGift);
        // The sync push and the success reply both just re-read RecompenstateData.m_IsOpen through
        // ShowRecompenState.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRecompenstateData, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateSuc, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FirstPaymentStateChange, OnFirstPaymentStateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
        

        // When the bind succeeds, the TW sub-panel is re-initialised.
        MainLogic.OnZalmeviaBindSuccess += OnZalmeviaBindOK;
    }

    private void Update()
    {

        // Throttles the countdown to every 15th frame, about four updates a second at 60 fps,
        // instead of formatting the label every frame.
        if (Time.frameCount % 15 == 0)
        {
            SetRemaindTime(AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain);
        }
    }
    #endregion

    #region Fucntion
    /// <summary>
    /// Runs _InitWnd first so the docks and buttons are ready before any popup is awaited. It then
    /// branches on first entry, sends enter-world, shows the guide arrow if nothing suppressed it,
    /// and only then marks the window ReadyShow.
    /// </summary>
    private IEnumerator InitToShow()
    {
        _InitWnd();
        if (null != CommonLogicData.MainPlayer)
        {
            // Records the player's current line, its name and audition flag, and shows the line
            // name on the label.
            SwitchLineData.SetCurrentLine(CommonLogicData.MainPlayer.RoleAttr.CurLineID, CommonLogicData.MainPlayer.RoleAttr.CurLineName, CommonLogicData.MainPlayer.RoleAttr.EnableAudition);
            m_CurrentLine.text = CommonLogicData.MainPlayer.RoleAttr.CurLineName;

            // The first-entry flag is cleared at once, so later shows and refreshes take the else
            // branch.
            if (true == MainLogic.FirstEnterWorld)
            {
                MainLogic.FirstEnterWorld = false;
                if (null != CSceneBehaviour.Current)
                {
                    WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                    if (null != scene)
                    {
                        m_bNeedHideGuide = true;
                        // On first entry into a WorldScene the window hides itself, and
                        // m_bNeedHideGuide keeps the arrow from appearing over the first-entry UI.
                        UIMgr.HideUI(UIID);

                        if (ThirdData.CurUserType == LoginUserType.Visitor)//游客进入游戏
                        {
                            // Visitors get the login-success tips only on the DDL and IOS
                            // platforms. FirstEnterOpenUI is passed as data here rather than run
                            // directly.
                            if (PCommonLogic.PlatformID == Platform_Type.DDL || PCommonLogic.PlatformID == Platform_Type.IOS)
                            {
                                VisitorData data = new VisitorData();
                                data.firstEnterOpenUI = MainLogic.FirstEnterOpenUI;
                                data.tipsType = VisitorTipsType.LoginSuc;
                                IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_vistiortips, data);
                                // Pumps the async show by hand. Each MoveNext step costs one frame
                                // whatever the inner enumerator yields, so the coroutine resumes
                                // only after ShowUIAsync completes.
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                        }
                        else
                        {
                            // For a non-visitor with a pending visitor reward, the reward request
                            // replaces the first-entry UI and NeedCallBack is set first.
                            if (VisitorRewardData.NeedShowReward)
                            {
                                VisitorRewardData.NeedCallBack = true;
                                VisitorLogic.RequsetTouristReward();
                            }
                            else
                            {
                                IEnumerator itor = MainLogic.FirstEnterOpenUI();
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            } 
                        }
                    }
                }
            }
            else
            {
                //Check exchange seal list
                WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                // On later entries in a WorldScene, pending exchange-seal rewards open that window
                // and suppress the arrow. Without a WorldScene, feedback info is sent instead.
                if (null != scene)
                {
                    ExchangeSealInfo data = AllActivityData.m_ExchangeSealInfo;
                    if (data.mListRewardElem.Count > 0)
                    {
                        m_bNeedHideGuide = true;
                        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_exchangeseal, null);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                else
                {
                    //check feedback
                    PFeedbackLogic.SendFeedBackInfo();
                }

                // A personal board prefab is created on each non-first show and told that this
                // window owns it.
                PersonalBoard_MainControl ctrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
                if (ctrl != null)
                {
                    ctrl.SetBelongUI(this);
                }
            }
        }
        // Sent on every run, after any awaited first-entry or exchange-seal UI has finished.
        PCommonLogic.SendEnterWorldMessage();
        //try to Show  new guide arrow
        if (false == m_bNeedHideGuide)
        {
            ShowNewGuideArrow();
        }

        // Set last, so the window reports ready only after every awaited popup step.
        ReadyShow = true;
    }

    private void SetThirdBtn()
    {
        // The third-party button is always hidden.
        m_ThirdBtn.gameObject.SetActive(false);
    }

    private void SetRechargeBtn()
    {
        // Visible only when both the Recharge function switch and IsOpenCharge are true. HideBtn
        // applies the same condition again later in _InitWnd.
        bool show = (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());
        m_RechargeBtn.gameObject.SetActive(show);
        if (show)
        {
            string resPath = String.Empty;
            // The "shouchong_1" sprite is used while first recharge is offered and the player has
            // not yet made it; otherwise "sjdt_chongzhi" is used.
            if (SystemManager.SysMgr.m_FirstRechargeOpen && !CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
            {
                resPath = "shouchong_1";
            }
            else
            {
                resPath = "sjdt_chongzhi";
            }
            // All four button states get the same sprite, so the art does not change on hover or
            // press. The scale is then recomputed from the atlas for the chosen sprite.
            m_RechargeBtn.target.spriteName = resPath;
            m_RechargeBtn.normalSprite = resPath;
            m_RechargeBtn.hoverSprite = resPath;
            m_RechargeBtn.pressedSprite = resPath;
            m_RechargeBtn.target.cachedTransform.localScale = GlobalFunc.SpriteScale(m_RechargeBtn.target.atlas, m_RechargeBtn.target.spriteName);

        }
    }

    private void SetDoubleExpState()
    {
        m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
    }

    private void SetOnlineState()
    {
        // While the activity is open, index 0 hides both markers and any other index shows the
        // not-yet marker. The time-up marker is switched on only by SetRemaindTime.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
        {
            if (AllActivityData.m_OnLineTimeInfo.m_CurIndex == 0)
            {
                m_OnLineNotYet.gameObject.SetActive(false);
                m_OnLineTimeUp.gameObject.SetActive(false);
            }
            else
            {
                m_OnLineNotYet.gameObject.SetActive(true);
                m_OnLineTimeUp.gameObject.SetActive(false);
            }
            if (null != m_ShortCutArea)
            {
                m_ShortCutArea.ActivityEffect();
            }
        }
        else
        {
            m_OnLineNotYet.gameObject.SetActive(false);
            m_OnLineTimeUp.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// One GameTime reused by every countdown tick.
    /// </summary>
    private GameTime mOnlineGT = new GameTime();
    private void SetRemaindTime(float times)
    {
        // Runs only when the activity is open and the index is above 0. Days are folded into
        // hours: Day 1, Hour 2, Minute 5, Second 9 shows as "26:05:09". D2 pads to two digits but
        // does not cut longer values.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen && AllActivityData.m_OnLineTimeInfo.m_CurIndex > 0)
        {
            if (!AllActivityData.m_OnLineTimeInfo.CanGetReward())
            {
                m_OnLineNotYet.gameObject.SetActive(true);
                m_OnLineTimeUp.gameObject.SetActive(false);
                mOnlineGT.UpdateTime(times);
                m_RemainTime.text = ((mOnlineGT.Hour + mOnlineGT.Day * 24).ToString("D2") + ":" + mOnlineGT.Minute.ToString("D2") + ":" + mOnlineGT.Second.ToString("D2"));
            }
            else
            {
                // Checking activeSelf avoids redundant SetActive calls each tick, but
                // ActivityEffect still runs every 15 frames while the reward can be claimed.
                if (m_OnLineNotYet.gameObject.activeSelf)
                    m_OnLineNotYet.gameObject.SetActive(false);
                if (!m_OnLineTimeUp.gameObject.activeSelf)
                    m_OnLineTimeUp.gameObject.SetActive(true);
                if (null != m_ShortCutArea)
                {
                    m_ShortCutArea.ActivityEffect();
                }
            }
        }
    }

    private void EnterZone()
    {
        // Requests zone entry with location 0 on every _InitWnd.
        GameMsg_C2S_EnterZone msg = new GameMsg_C2S_EnterZone();
        msg.m_nLocation = 0;
        NetworkMgr.SendMsg(msg);
    }

    //按钮
    private void OnClickSwitchLineBtn()
    {
        OpenUI(UIFlag.ui_switchline);
    }

    private void OnClickOnLineRewardBtn()
    {
        // Does nothing while the online-reward activity is closed; otherwise it opens the activity
        // centre on the OnLineReward tab, with the type cast to a byte.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
        {
            ActCenWndParam data = new ActCenWndParam();
            data.m_ActType = (byte)ActivityType.OnLineReward;
            OpenUI(UIFlag.ui_activitycenter, data);
        }
    }

    private void ClickLobbyBtn()
    {
        OpenUI(UIFlag.ui_lobby);
    }

    private void ClickMallBtn()
    {
        OpenUI(UIFlag.ui_mall);
    }
    
    private void ClickDanceGroupHall()
    {
        OpenUI(UIFlag.ui_dancegrouphall);
    }

    private void OnClickThirdBtn()
    {
        PCommonLogic.SendUserCenterMessage();
    }

    private void OnClickRecharge()
    {
        // Uses m_RechargeOpen, not the Recharge function switch that SetRechargeBtn uses for
        // visibility. When first recharge is offered and not yet made, the first-recharge window
        // opens. Every other open case asks the server whether the recharge reward is enabled and
        // waits for MSG_S2C_RechargeEnableReward.
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                if (CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
                    NetworkMgr.SendMsg(msg);
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RechargeEnableReward);
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.ui_firstrecharge);
                }
            }
            else
            {
                GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RechargeEnableReward);
            }
        }
        else
        {
            string tipsContext = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(tipsContext, null);
        }
    }


    void getUCVIPInfoFromUC(string result)
    {
        // "UCNetError" is itself used as the tips key. Any other result is split on the literal
        // "&@&", and the first piece is parsed as the VIP level. For example "3&@&x" reports level
        // 3, and an unparsable first piece reports nothing.
        if (result.Equals("UCNetError"))
        {
            string tipsContext = SystemTips.GetTipsContent(result);
            TipsBoxMgr.ShowOKTipsBox(tipsContext, null);
        }
        else
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("&@&");
            string[] info = regex.Split(result);
            string strVIP = info[0];
            int vipLevel = 0;
            if (Int32.TryParse(strVIP, out vipLevel))
            {
                ReportUCVipLevel(vipLevel);
            }
        }
    }

    void ReportUCVipLevel(int vipLevel)
    {
        // Negative levels are dropped. Level 0 is stored and sent without waiting; a positive
        // level also waits for the success or failure status reply.
        if (vipLevel >= 0)
        {
            UCVIPData.getInstance().UCVIPLevel = vipLevel;
            GameMsg_C2S_GetUCVIPStatue msg = new GameMsg_C2S_GetUCVIPStatue();
            msg.level = vipLevel;
            NetworkMgr.SendMsg(msg);
            if (vipLevel > 0)
            {
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail });
            }
        }
    }

    private void OnGetOnlineRewardSuc(GameMsgBase msg)
    {
        SetOnlineState();
    }

    private void OnUpdateOnlineTimeRewardInfo(GameMsgBase msg)
    {
        SetOnlineState();
    }

    private void OnUpdateExtraExpIcon(GameMsgBase msg)
    {
        // Does the same as SetDoubleExpState, driven by the server's extra-exp state push.
        m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
    }

    private void OnGetFirstReChargeGift( GameMsgBase msg)
    {
        SetRechargeBtn();
    }

    private void OnClick_GameSetting()
    {
        OpenUI(UIFlag.ui_allgamesetting);
    }

    private void HideForIOSReview()
    {
        // Hides the lucky-draw, third-party and call-goddess buttons when the HideForIos switch is
        // on.
        bool isHide = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos);
        if (isHide)
        {
            // Hide Bad Button for IOS         
            m_BtnLuckDraw.gameObject.SetActive(false); //hide for IOS
            m_ThirdBtn.gameObject.SetActive(false);    //hide for IOS 
            m_BtnCallGoddess.SetActive(false);
        }
        
    }

    private void HideBtn()
    {
        // Each button follows its own function switch; the recharge button also needs
        // IsOpenCharge.
        m_RechargeBtn.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());

        m_BtnLuckDraw.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LuckyDraw));

        m_BtnEnterLBS.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));
    }

    private void SetAdultBtn()
    {
        // Shown only when ThirdData.Adult is 0. It also runs through m_AdultCallBk whenever
        // ThirdData raises it.
        bool bActive = ThirdData.Adult == 0 ? true : false;
        m_AdultBtn.SetActive(bActive);
    }

    private void OnClickAdultBtn()
    {
        PCommonLogic.SendAntiAddictionMessage();
    }

    private void SetRecompenstate()
    {
        m_Recompenstate.SetActive(RecompenstateData.m_IsOpen);
    }

    private void OnClickRecompenstate()
    {
        // The server answers through ShowRecompenState on success or OnGetRecompenstateFail on
        // failure.
        GameMsg_C2S_GetRecompenstate msg = new GameMsg_C2S_GetRecompenstate();
        NetworkMgr.SendMsg(msg);
    }

    private void ShowRecompenState(GameMsgBase msg)
    {
        SetRecompenstate();
    }

    private void OnGetRecompenstateFail(GameMsgBase msg)
    {
        // The error string from the server is used as a tips key, and the button is refreshed
        // after the box is shown.
        GameMsg_S2C_GetRecompenstateFail sMsg = msg as GameMsg_S2C_GetRecompenstateFail;
        if (sMsg != null)
        {
            String strBxRecompenstate = SystemTips.GetTipsContent(sMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strBxRecompenstate, null);
            SetRecompenstate();
        }
    }

    private void OnClickEnterLBS()
    {
        // Nothing happens if the ShowLBSIcon setting is missing. A nonzero value opens the friend
        // window and zero shows the LBS_Disabled tip.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)EnumPlayerSetting.ShowLBSIcon))
        {
            if (PlayerSetting.m_SomePlayerSetting[(byte)EnumPlayerSetting.ShowLBSIcon] != 0)
            {
                UIMgr.ShowUISync(UIFlag.ui_friend);
            }
            else
            {
                string tipsContext = SystemTips.GetTipsContent("LBS_Disabled");
                TipsBoxMgr.ShowOKTipsBox(tipsContext, null);
            }
        }
    }
    private void OnGetNearbyPlayers(GameMsgBase msg)
    {
        GameMsg_S2C_NearbyPlayers sMsg = msg as GameMsg_S2C_NearbyPlayers;
        // Only replies of info type Map open the map.
        if (sMsg != null && sMsg.m_LBSGetInfoType == (byte)NearbyPlayerInfoType.Map)
        {
            OnEnterMap();
        }
    }
    private void OnEnterMap()
    {
        // Builds one record per nearby player as name,sex,id,x,y ending in '#', with male as "0"
        // and anything else as "1". A male "A" with id 7 at (1.5, 2) becomes "A,0,7,1.5,2#". Null
        // entries are logged and skipped.
        StringBuilder tempBuilder = new StringBuilder();
        List<NearbyPlayer> tempNearbyList = FriendData.m_nearbyPlayerList;
        int tempCount = tempNearbyList.Count;
        for (int i = 0; i < tempCount; i++)
        {
            NearbyPlayer tempPlayer = tempNearbyList[i];
            if (tempPlayer != null)
            {
                tempBuilder.Append(tempPlayer.m_strRoleName + ",");
                tempBuilder.Append(tempPlayer.m_nSex == (byte)Sex_Type.Male ? "0," : "1,");
                tempBuilder.Append(tempPlayer.m_nRoleID.ToString() + ",");
                tempBuilder.Append(tempPlayer.m_fX.ToString() + ",");
                tempBuilder.Append(tempPlayer.m_fY.ToString() + "#");
            }
            else
            {
                Debug.LogError("WorldUI_Control OnEnterMap failed.NearbyPlayer can not be null.");
            }
        }

        string tempOwnInfo = string.Empty;
        string tempDefaultName = "default,";
        string tempDefaultSex = "0,";
        string tempDefaultId = "1,";
        PlayerBase tempPlayerBase = CommonLogicData.MainPlayer;
        // The player's own record uses the same format with m_OwnPlayerPostion. The map call is
        // made only when the main player and its attributes exist.
        if (tempPlayerBase != null && tempPlayerBase.RoleAttr != null)
        {
            PlayerAttr ownAttr = tempPlayerBase.RoleAttr;
            tempDefaultName = ownAttr.RoleName + ",";
            tempDefaultSex = ownAttr.IsBoy ? "0," : "1,";
            tempDefaultId = ownAttr.RoleID.ToString() + ",";
            tempOwnInfo = tempDefaultName + tempDefaultSex + tempDefaultId + FriendData.m_OwnPlayerPostion.x + "," + FriendData.m_OwnPlayerPostion.y + "#";

            // Calls getUserLBS on the current Android activity through Unity's JNI wrappers; the
            // using blocks dispose both Java references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("getUserLBS", tempBuilder.ToString(), tempOwnInfo);
                }
            }
        }
        else
        {
            Debug.LogError("MainPlayer reference miss, can not enter map");
        }
    }

    private void OnFirstPaymentStateChange(GameMsgBase msg)
    {
        SetRechargeBtn();
    }

    private void ShowNewGuideArrow()
    {
        // Needs a WorldScene with at least two stand positions and a non-null second one. Quest
        // state 0 drives the star-show guide, states below 4 drive the new-guide steps, and state
        // 4 drives the cat-treasure arrow.
        if (null != CSceneBehaviour.Current)
        {
            WorldScene scene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if(null !=  scene && CSceneBehaviour.Current.StandPlayerPosition.Length>1 && CSceneBehaviour.Current.StandPlayerPosition[1] != null)
            {
            IStandPlayerPosition[] positionList = CSceneBehaviour.Current.StandPlayerPosition;
            if(NewGuideData.m_GuideQuestState == 0)
            {
                if(StarShowData.IsGuiding())
                {
                    // DialogAgent1 only advances the star-show guide. Steps past HideRedPoint1
                    // point a function-guide arrow at the shortcut's star-show button, raised by
                    // 80 units.
                    if (StarShowData.CurGuideStep == StarShowGuideStep.DialogAgent1)
                    {
                        StarShowData.GoToNextGuide();
                    }
                    else if (StarShowData.CurGuideStep > StarShowGuideStep.HideRedPoint1 && null != m_ShortCutArea)
                    {
                        Transform transTarget = m_ShortCutArea.TransStarShow;
                        if(null != transTarget)
                        {
                            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(StarShowData.GetGuideTips(StarShowGuideStep.EnterStarShow), 
                                false, null, transTarget, GuideArrowDir.UpLeft, GameLayer.UI, null, true, Vector3.up * 80f);
                        }
                        
                    }
                    
                }
            }
            else if(NewGuideData.m_GuideQuestState < 4)
            {
            NewGuideStep step = NewGuideData.m_CurrentGuideStep;
            if (this.NeedShowGuide(step))
            {
                // For dialog steps, the quest-start dialog takes priority when the world UI is
                // showing, no quest window is open, no unlock tips are pending and the dialog has
                // not been shown. The method returns without an arrow.
                if (NeedShowDialog(step) && UIMgr.IsUIShowing(UIFlag.ui_world) && !UIMgr.IsUIShowing(UIFlag.ui_quest) && !NewGuideData.NeedShowUnlockTips && !NewGuideData.m_HasShowDialog)
                {
                    // firstEnter is true once InitToShow has cleared MainLogic.FirstEnterWorld.
                    // Even when it is false, the return below still skips the arrow.
                    bool firstEnter = !MainLogic.FirstEnterWorld;
                    if (firstEnter)
                    {
                        NewGuideData.ShowQuestStartDialog();
                    }
                    return;
                }
                // Pending unlock tips or a dialog already on screen also leave the arrow off.
                if (NewGuideData.NeedShowUnlockTips)
                { 
                    return;
                }
                if (NewGuideData.m_InShowDialog)
                {
                    return;
                }
                if (step == NewGuideStep.GuideMall)
                {
                    // The mall arrow targets element 2 of stand position 1. In blocking mode,
                    // elements 2 and 3 of stand position 2 give the corners, with the scene camera
                    // and the Scene_UI layer.
                    if (positionList[1].PlayerPosition.Length > 2)
                    {
                        Transform transTarget = positionList[1].PlayerPosition[2];
                        if (NewGuideData.m_GuideBlocking && positionList.Length > 2 && positionList[2].PlayerPosition.Length > 3)
                        {
                            Transform tl = positionList[2].PlayerPosition[2];
                            Transform br = positionList[2].PlayerPosition[3];
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(transTarget, GuideArrowDir.UpLeft, CSceneBehaviour.Current.CameraControl.TargetCamera, tl, br, GameLayer.Scene_UI);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(transTarget, GuideArrowDir.UpLeft, GameLayer.Scene_UI);
                        }
                    }
                    else
                    {
                        Debug.LogError("ShowGuide Mall: WorldUI_Control StandPlayerPosition OverFlow");
                    }
                }
                else if (step == NewGuideStep.GuideGetWelfare)
                {
                    // Today's unclaimed fresher reward comes first. After that, with the second
                    // shortcut row open, any unsigned sign-in day gets the sign-in arrow. With the
                    // row closed, the open button always gets the blocking arrow with corners.
                    if (HasUnReceivedFresherReward())
                    {
                        if (NewGuideData.m_GuideBlocking)
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFresherRewardDock, GuideArrowDir.Up, m_MainCamera, m_NewGuideFresherRewardDockTL, m_NewGuideFresherRewardDockBR);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFresherRewardDock, GuideArrowDir.Up);
                        }
                    }
                    else if (null != m_ShortCutArea)
                    {
                        if (m_ShortCutArea.m_IsOpenSecond)
                        {
                            if (GetSignInState())
                            {
                                if (NewGuideData.m_GuideBlocking)
                                {
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSignInDock, GuideArrowDir.Left, m_MainCamera, m_NewGuideSignInDockTL, m_NewGuideSignInDockBR);
                                }
                                else
                                {
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSignInDock, GuideArrowDir.Left);
                                }
                            }
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGrideOpenBtnDock, GuideArrowDir.UpLeft, m_MainCamera, m_NewGrideOpenBtnDockTL, m_NewGrideOpenBtnDockBR);
                        }
                    }
                }
                else if (step == NewGuideStep.GuideMagicArray)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGrideMagicArrayDock, GuideArrowDir.UpLeft);
                }
                else if (step == NewGuideStep.GuideNewFunction)
                {
                    if(NewGuideData.m_GuideQuestState < 4)
                    {					
					    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideStarShowDock, GuideArrowDir.UpLeft);
                    }
                }
                else if (step == NewGuideStep.GuideViewGuideTradition)
                {
                    if(NewGuideData.m_GuideQuestState < 4)
                    {
					    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSettingDock, GuideArrowDir.Right);
                    }
                }
                else if (NeedShowGuideHall(NewGuideData.m_CurrentGuideStep))
                {
                    // Hall steps target element 0 of stand position 1, with elements 0 and 1 of
                    // stand position 2 as blocking corners.
                    if (positionList[1].PlayerPosition.Length > 0)
                    {
                        Transform transTarget = positionList[1].PlayerPosition[0];
                        if (NewGuideData.m_GuideBlocking && positionList.Length > 2 && positionList[2].PlayerPosition.Length > 1)
                        {
                            Transform tl = positionList[2].PlayerPosition[0];
                            Transform br = positionList[2].PlayerPosition[1];
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(transTarget, GuideArrowDir.UpLeft, CSceneBehaviour.Current.CameraControl.TargetCamera, tl, br, GameLayer.Scene_UI);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(transTarget, GuideArrowDir.UpLeft, GameLayer.Scene_UI);
                        }
                    }
                    else
                    {
                        Debug.LogError("ShowGuide Hall: WorldUI_Control  StandPlayerPosition OverFlow");
                    }
                }
            }
            }
            else if(NewGuideData.m_GuideQuestState == 4)
            {
                // In quest state 4 only the cat-treasure arrow exists, and only on
                // GuideNewFunction while CatTreasureData asks for the guide.
                if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideNewFunction && CatTreasureData.m_NeedShowGuide)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCatTreasureDock, GuideArrowDir.UpLeft);
                }    
            }						
		}
        }
    }

    private bool GetSignInState()
    {
        // Returns true if any non-null sign-in entry is unSignIn. An empty list gives false.
        bool bUnSignIn = false;
        int iUnSignInCount = 0;
        for (int i = 0; i < SigninData.m_SigninParamList.Count; i++)
        {
            SigninParam param = SigninData.m_SigninParamList[i];
            if (null != param)
            {
                if (param.m_SigninState == SignInState.unSignIn)
                {
                    iUnSignInCount++;
                }
            }
        }
        if (iUnSignInCount > 0)
        {
            bUnSignIn = true;
        }
        return bUnSignIn;
    }

    private void HideNewGuideArrow()
    {
        // Detaches only for quest states below 4 with a step NeedShowGuide accepts; in other cases
        // the arrow manager is left as it is.
        if(NewGuideData.m_GuideQuestState < 4)
        {
		if (NeedShowGuide(NewGuideData.m_CurrentGuideStep))
		{
			DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
		}
	}
    }

    private bool NeedShowGuideHall(NewGuideStep step)
    {
        // The four steps whose arrow points at a stand position in the scene rather than at a dock
        // on this window.
        return step == NewGuideStep.GuideDance
            || step == NewGuideStep.GuideTradition
            || step == NewGuideStep.GuideHorn
			|| step == NewGuideStep.GuideAddFriend
            ;
    }

    private bool NeedShowGuide(NewGuideStep step)
    {
        // Exactly the steps that have an arrow branch in the below-4 path of ShowNewGuideArrow.
        return step == NewGuideStep.GuideMall
            || step == NewGuideStep.GuideMagicArray
            || step == NewGuideStep.GuideViewGuideTradition
            || NeedShowGuideHall(step)
            || step == NewGuideStep.GuideGetWelfare
            || step == NewGuideStep.GuideNewFunction
            ;
    }
    
    private void OnClickSwtichPlayer()
    {
    }

    private void ShowFeedbackMark(bool isShow)
    {
        // Handler for the "Feedback" Messenger event.
        m_FeedBack.gameObject.SetActive(isShow);
    }

    private bool NeedShowDialog(NewGuideStep step)
    {
        // The same steps as NeedShowGuide except GuideAddFriend, so that step skips the
        // quest-start dialog check.
        if(step == NewGuideStep.GuideDance||
            step == NewGuideStep.GuideGetWelfare ||
            step == NewGuideStep.GuideHorn ||
            step == NewGuideStep.GuideViewGuideTradition ||
            step == NewGuideStep.GuideTradition ||
            step == NewGuideStep.GuideMall ||
            step == NewGuideStep.GuideMagicArray ||
            step == NewGuideStep.GuideNewFunction)
        {
            return true;
        }
        return false;
    }

    public void OnClick_MainIconsBar()
    {
        if (m_MainIconsPlayMaker == null)
        {
            Debug.Log("WorldUI_Control OnClick_MainIconsBar,m_MainIconsPlayMaker can not be null.");
            return;
         }
    }

    private bool HasUnReceivedFresherReward()
    {
        // True only when the entry for the current fresher-reward day is UnReceived.
        bool result = false;
        FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
        if (state == FresherRewardState.UnReceived)
        {
            result = true;
        }
        return result;
    }

    private void OpenUI(UIFlag flag, object exData = null)
    {
        // Opens the window synchronously and passes this window's UIID along with the flag and
        // data.
        UIMgr.ShowUISync(flag, exData, UIID);
    }

    private void SetCallGoddessBtn()
    {
        // The button is shown exactly when the Goddess function switch is on.
        bool bActive = false;
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Goddess))
        {
            bActive = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Goddess);
        }
        m_BtnCallGoddess.SetActive(bActive);
    }

    private void OnClick_CallGoddess()
    {
        // Fields stay empty when there is no main player, and the guild stays empty without a
        // dance group. Sex is "0" for a boy and "1" otherwise.
        string strServerID = string.Empty;
        string strNickName = string.Empty;
        string strSex = string.Empty;
        string strLevel = string.Empty;
        string strGuild = string.Empty;
        if (CommonLogicData.MainPlayer != null)
        {
            strServerID = CommonLogicData.MainPlayer.RoleAttr.RoleID.ToString();
            strNickName = CommonLogicData.MainPlayer.RoleAttr.RoleName;
            strSex = CommonLogicData.MainPlayer.RoleAttr.IsBoy ? "0" : "1";
            strLevel = CommonLogicData.MainPlayer.RoleAttr.Level.ToString();
        }
        if (MyDanceGroupData.m_HasDanceGroup)
        {
            strGuild = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
        }
        // The URL comes from the LB_WORLD_VoteActivity_URL tips entry filled with these arguments,
        // the last being the current time as a file time. It is handed to the platform's
        // SetUrlString only when not empty.
        string openUrl = SystemTips.GetTipsContent("LB_WORLD_VoteActivity_URL", new string[] { string.Empty, strNickName, strSex, strGuild, strLevel, System.DateTime.Now.ToFileTime().ToString() });
        Debug.Log(openUrl);
        if (!string.IsNullOrEmpty(openUrl))
        {
            PCommonLogic.CallPlatformMethod("SetUrlString", new string[] { openUrl });
        } 
	}

    private void OnZalmeviaBindOK()
    {
        // Handler for MainLogic.OnZalmeviaBindSuccess, subscribed in Start. It re-initialises the
        // TW sub-panel the same way _InitWnd does.
        m_UIControl_TW.InitData();
    }
    #endregion
}
