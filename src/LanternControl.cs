/*
 * Runs the lantern-world window. Each time it is shown or refreshed, it picks one of four paths
 * from the window's ExData and the plot choice kept in LanternData: open the magic book on the
 * main page, go straight to a main-plot or themed section, start the star dust flow, or open the
 * zone window. Button handlers send a request and start a wait. The reply handlers registered in
 * Start carry the flow on, usually by fading scene elements through LanternScene into ShowMainUI
 * or ShowSection. The plot choice is held both in m_bIsMainPlot and in the static LanternData
 * flags, and several steps write one from the other, so the two must be kept in step.
 */
using System.Collections.Generic;

using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;

public class LanternControl : UIMenuWnd
{
    /// <summary>
    /// Flag that this window returns as its UI id; it is the same value the window checks against
    /// elsewhere in the UI system.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_lanternworld;
        }
    }

    #region Params
    [SerializeField] private Transform m_TransMainUI;
    [SerializeField] private Transform m_TransSectionUI;
    /// <summary>
    /// Also receives the "OnClickDustBtn" message, sent by name, when the star dust path runs.
    /// </summary>
    [SerializeField] private LanternInfomation m_LanternInfo;
    [SerializeField] private LanternBoard m_LanternBoard;
    [SerializeField] private LanternNews m_LanternNews;
    [SerializeField] private LanternSection m_LanternSection;
    [SerializeField] private UISprite m_SpriteNewMainPlot;
    [SerializeField] private UISprite m_SpriteNewThemed;
    /// <summary>
    /// Input blocker. It is switched on while a fade, book opening or camera move runs, and cleared
    /// by the step that ends the chain: ShowMainUI, ShowSection for the themed plot, or
    /// FinishMoveCamera.
    /// </summary>
    [SerializeField] private GameObject m_GoBlocking;
    [SerializeField] private GameObject m_GoMainCover;
    [SerializeField] private GameObject m_GoMainExistBtn;
    /// <summary>
    /// Template that ShowPictureList clones at most once per showing. OnHideWnd destroys the clone,
    /// not this template.
    /// </summary>
    [SerializeField] private GameObject m_GoShowPicturePrefab;
    [SerializeField] private LanternWorldGuide m_LanternWorldGuide;
    [SerializeField] private CreatePrefab m_PrefabLanternVit;

    /// <summary>
    /// Runs on every OnShowWnd, before the window state is set up.
    /// </summary>
    private void CreatePrefab()
    {
        m_PrefabLanternVit.CreateItemPrefab<LanternVitControl>();
    }

    /// <summary>
    /// Null until the first ShowPictureList. It is reset to null when the window hides, so the next
    /// showing builds a fresh clone.
    /// </summary>
    private LanternPictureList m_PictureList;

    //true：主线剧情       false:主题剧情
    private bool m_bIsMainPlot;
    //记录摄像机位置:
    private int m_nCurCameraDir = 0;
    /// <summary>
    /// True between ShowSection and the next ShowMainUI. A zone-info reply uses it to choose
    /// between changing the map in place and fading in from the main page.
    /// </summary>
    private bool m_bBookOpened = false;
    //0 is default,1 is star dust, 2 is game story
    private byte mStoryType = 0;
    #endregion
    #region UIMenuWnd相关

    /// <summary>
    /// ExData is unboxed with a byte cast, so it must be a boxed byte. Any other boxed type throws
    /// InvalidCastException. The value is reset first, so a showing without ExData never keeps the
    /// previous type.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {

        CreatePrefab();

        mStoryType = 0;
        if (wndData != null && wndData.ExData != null)
        {
            mStoryType = (byte)wndData.ExData;
        }
        _InitWnd();

        base.OnShowWnd(wndData);
    }
    /// <summary>
    /// Clears the section list and destroys the picture-list clone, so the next showing starts
    /// without either.
    /// </summary>
    public override void OnHideWnd()
    {
        if (m_LanternSection.gameObject.activeSelf)
        {
            m_LanternSection.ClearSectionList();
            m_LanternSection.gameObject.SetActive(false);
        }
        if (m_PictureList != null)
        {
            GameObject go = m_PictureList.gameObject;
            m_PictureList.ClearPictureList();
            m_PictureList = null;
            GameObject.Destroy(go);
        }

        base.OnHideWnd();
    }
    /// <summary>
    /// Runs the same set-up as a fresh showing. mStoryType is not read again here, so it keeps the
    /// value from the last OnShowWnd.
    /// </summary>
    public override void OnRefreshWnd()
    {
        _InitWnd();

        base.OnRefreshWnd();
    }

    /// <summary>
    /// The remembered main-plot flag is checked before the themed flag. A nonzero story type then
    /// runs on top of either and only suppresses the main page. The main page, meaning the book,
    /// the exit button and the guide, appears only when both flags are false and mStoryType is 0.
    /// </summary>
    private void _InitWnd()
    {
        bool showMainUI = true;
        m_LanternInfo.InitToHide();

        if (LanternData.m_IsChooseMainPlot)
        {
            showMainUI = false;

            m_bIsMainPlot = true;
            ShowWholeUI();
            // Asks the server for the main stage list again. Its reply goes on through zone info
            // to the section and the camera move.
            OnClickMainPlotBtn();
        }
        else if (LanternData.m_IsChooseThemedPlot)
        {
            showMainUI = false;

            m_bIsMainPlot = false;
            ShowWholeUI();
            // The themed section opens at once, with no server round trip.
            ShowSection();
        }

        //星尘剧情
        if (mStoryType != 0)
        {
            showMainUI = false;

            //星尘故事 播放过了
            if (mStoryType == 1)
            {
                LanternData.m_StarDustStroy = false;
                // DontRequireReceiver makes this send silent when no component on that object has
                // an OnClickDustBtn method.
                m_LanternInfo.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
            }
            //游戏故事
            else if (mStoryType == 2 && LanternData.m_CurZoneInfo != null)
            {
                // The remembered main plot flag is checked, since m_bIsMainPlot may still hold its
                // value from the last time the window was shown.
                if (LanternData.m_IsChooseMainPlot)
                {
                    List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType> { LanternTweenAlphaType.Alpha_Director, LanternTweenAlphaType.Alpha_Book, LanternTweenAlphaType.Alpha_ExistBtn };
                    // false makes the fade end in ShowSection rather than on the main page.
                    DoFadeOutToSection(typeList, false);
                }
                else
                {
                    // Current and next stage are both the zone's current stage, and auto start is
                    // off, so the zone window opens idle at that stage.
                    LanternZoneWndParam zoneParam = new LanternZoneWndParam();
                    zoneParam.m_EnterZoneType = 0;
                    zoneParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                    zoneParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                    zoneParam.m_AutoStart = false;

                    UIMgr.ShowUISync(UIFlag.ui_lanternzone, zoneParam);
                }
            }
        }

        if (showMainUI)
        {
            // The blocker goes on before the book opens. ShowWholeUI, run when the book has
            // opened, goes through ShowMainUI, which clears it.
            m_GoBlocking.SetActive(true);
            m_GoMainExistBtn.SetActive(true);
            OnClickBook();

            //首页是否引导
            if (m_LanternWorldGuide != null)
            {
                m_LanternWorldGuide.CheckGuide();
            }
        }
        else
        {
            m_GoBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Each request sent in this class is paired with a MsgWaitMgr wait on one or more of these
    /// reply types. The handlers below then resume the flow.
    /// </summary>
    private void Start()
    {
        //Start Observer event
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
    }
    /// <summary>
    /// Points the guide at the given stage camera direction (1 to 3, from GetCameraDirection) and
    /// then shows the section guide. Nothing happens when no guide is assigned.
    /// </summary>
    public void RefreshGuide(int cameraDir)
    {
        if (m_LanternWorldGuide != null)
        {
            m_LanternWorldGuide.RefreshStageCameraDir(cameraDir);
            m_LanternWorldGuide.ShowSectionGuide();
        }

    }
    public void HideGuide()
    {
        if (m_LanternWorldGuide != null)
        {
            m_LanternWorldGuide.HideGuide();
        }

    }
    #endregion

    #region Lantern World UI
    /// <summary>
    /// Plays the book-opening animation in the current LanternScene, with ShowWholeUI as its
    /// completion callback. Nothing happens unless the current scene has a LanternScene component.
    /// </summary>
    private void OnClickBook()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                m_GoBlocking.SetActive(true);
                m_GoMainExistBtn.SetActive(false);
                scene.OpenMagicBook(ShowWholeUI);
            }
        }
    }

    /// <summary>
    /// Sets the chosen zone and stage to LanternData's m_MyBestZone and m_MyBestStage.
    /// OnGetMainStageList then requests that zone's info.
    /// </summary>
    private void OnClickMainPlotBtn()
    {
        HideGuide();

        m_bIsMainPlot = true;
        LanternData.m_HasNewMainStage = false;
        LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
        LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;

        LanternData.m_ChoosedZone = LanternData.m_MyBestZone;
        LanternData.m_ChoosedStage = LanternData.m_MyBestStage;

        GameMsg_C2S_RequestMainStageList req = new GameMsg_C2S_RequestMainStageList();
        NetworkMgr.SendMsg(req);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMainStageListRes);
    }

    /// <summary>
    /// The chosen stage is kept only when the zone stays the same. For example, with zone 2 stage 8
    /// chosen, requesting zone 3 sets the stage to 0, and OnGetInstanceZoneInfo then fills in zone
    /// 3's m_CurStageIndex. Requesting zone 2 again keeps stage 8.
    /// </summary>
    public void RequestZoneInfo(byte zone)
    {
        HideGuide();

        if (LanternData.m_ChoosedZone != zone)
        {
            LanternData.m_ChoosedStage = 0;
        }

        GameMsg_C2S_RequestInstanceZoneInfo req = new GameMsg_C2S_RequestInstanceZoneInfo();
        // Always a main-stage request here. The themed re-request is sent from
        // OnGetLanternStoryFail.
        req.m_IsMainStage = true;
        req.m_ZoneIndex = zone;

        NetworkMgr.SendMsg(req);
        // Waits on either reply, so both the success and the failure path end the wait.
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail });
    }
    private void OnClickThemedAreaBtn()
    {
        // The themed area opens only when the MagicLampTheme function switch is on. Otherwise a
        // tips box shows, using the "LanternThemeNotOpen" tips key.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLampTheme))
        {
            m_bIsMainPlot = false;
            LanternData.m_HasNewThemedStage = false;
            LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
            LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;

            GameMsg_C2S_RequestThemedStageList req = new GameMsg_C2S_RequestThemedStageList();
            NetworkMgr.SendMsg(req);
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestThemedStageListRes });
        }
        else
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LanternThemeNotOpen");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnClickLanternBoardBtn()
    {
        m_LanternBoard.gameObject.SetActive(true);
        m_LanternBoard.InitLanternBoard();
    }

    private void OnClickLanternNewsBtn()
    {
        m_LanternNews.gameObject.SetActive(true);
        m_LanternNews.InitLanternNews();
    }

    /// <summary>
    /// DoFadeOutToSection reads the LanternData plot flags to pick "HideMap" or "PreviousPage". It
    /// must therefore run before the flags are cleared below. With both flags already false it
    /// starts no fade and never calls ShowMainUI.
    /// </summary>
    private void OnClickBackBtn()
    {
        m_nCurCameraDir = 0;
        m_LanternInfo.InitToHide();

        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType> { LanternTweenAlphaType.Alpha_Director, LanternTweenAlphaType.Alpha_Book, LanternTweenAlphaType.Alpha_Portrait, LanternTweenAlphaType.Alpha_Section };
        DoFadeOutToSection(typeList, true);
        //Destroy Main Plot Zone UI
        if (LanternData.m_IsChooseMainPlot)
        {
            // The zone window is only open in the main plot, because OnGetMainStageList opens it.
            UIMgr.HideUI(UIFlag.ui_lanternzone);
        }

        LanternData.m_IsChooseMainPlot = false;
        LanternData.m_IsChooseThemedPlot = false;

        // No handler for this request's reply is registered in this class.
        GameMsg_C2S_GetFriendContactInfo getFriendInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(getFriendInfo);

        if (m_LanternWorldGuide != null)
        {
            m_LanternWorldGuide.CheckGuide();
        }
    }
    /// <summary>
    /// Leaves the single-player lantern game and switches to the room scene. Ending single mode
    /// (RoomData.IsSingle = false) comes before the scene switch.
    /// </summary>
    private void OnClickBackToWorld()
    {
        if (m_PictureList != null)
        {
            m_PictureList.ClearPictureList();
        }
        LanternData.m_IsChooseMainPlot = false;
        LanternData.m_IsChooseThemedPlot = false;

        // 先退出单人  再     进房间
        GameMsg_C2S_QuitLanternSingleGame quitReq = new GameMsg_C2S_QuitLanternSingleGame();
        NetworkMgr.SendMsg(quitReq);

        GameMsg_C2S_RequestMainStageList enterReq = new GameMsg_C2S_RequestMainStageList();
        NetworkMgr.SendMsg(enterReq);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMainStageListRes);
        RoomData.IsSingle = false;
        SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Unknown));
    }
    #endregion

    #region Show
    /// <summary>
    /// Instantiates the prefab at the prefab's own position and rotation. It then parents the clone
    /// under the first player transform of the scene's first stand position. If any lookup on that
    /// path fails, an error is logged and the clone stays unparented, but it is still kept as
    /// m_PictureList. Each call then shows the list again from LanternData.m_ListTotlePicName.
    /// </summary>
    private void ShowPictureList()
    {
        if (m_PictureList == null)
        {
            GameObject o = (GameObject)GameObject.Instantiate(m_GoShowPicturePrefab, m_GoShowPicturePrefab.transform.position, m_GoShowPicturePrefab.transform.rotation);
            if (o != null)
            {
                CSceneBehaviour cbs = CSceneBehaviour.Current;
                if (cbs == null)
                {
                    Debug.LogError("LanternControl.ShowPictureList curScene can not be null");
                }
                else
                {
                    IStandPlayerPosition[] standPosArr = cbs.StandPlayerPosition;
                    if (standPosArr == null || standPosArr.Length < 1)
                    {
                        Debug.LogError("LanternControl.ShowPictureList standPlayerPosition can not be empty");
                    }
                    else if (standPosArr[0] == null)
                    {
                        Debug.LogError("LanternControl.ShowPictureList standPlayerPosition[0] can not be empty");
                    }
                    else
                    {
                        IStandPlayerPosition position = standPosArr[0];
                        if (position == null)
                        {
                            Debug.LogError("LanternControl.ShowPictureList. playerPosition can not be null");
                        }
                        else
                        {
                            Transform[] posArr = standPosArr[0].PlayerPosition;
                            if (posArr != null && posArr.Length > 0)
                            {
                                // Assigning transform.parent keeps the world pose, so the local
                                // position, rotation and scale are set explicitly afterwards.
                                o.transform.parent = posArr[0];
                                o.SetActive(true);
                                // The list sits 131 units along the parent's local x axis, with no
                                // rotation and unit scale.
                                o.transform.localPosition = new Vector3(-131f, 0f, 0f);
                                o.transform.localRotation = Quaternion.identity;
                                o.transform.localScale = Vector3.one;
                            }
                            else
                            {
                                Debug.LogError("LanternControl.ShowPictureList. posArr can not be empty");
                            }
                        }
                    }
                }
                // If the clone has no LanternPictureList component, this stays null. The error
                // below is logged, and the next call instantiates again.
                m_PictureList = o.GetComponent<LanternPictureList>();
            }
        }
        if (m_PictureList != null)
        {
            m_PictureList.gameObject.SetActive(true);
            m_PictureList.InitPictureList(LanternData.m_ListTotlePicName);
        }
        else
        {
            Debug.LogError("Lantern Picture List not Exsit !");
        }
    }

    /// <summary>
    /// Moves the given UI root onto the first player transform of the first stand position, copying
    /// its world position and rotation, then sets its layer with CommonFunc.SetLayer. It is skipped
    /// when the transform or the current scene is null, or when the first stand position is null.
    /// </summary>
    private void SetTransformToScene(Transform trans)
    {
        if (trans != null && CSceneBehaviour.Current != null)
        {
            IStandPlayerPosition[] standPos = CSceneBehaviour.Current.StandPlayerPosition;
            if (standPos.Length > 0 && standPos[0] != null)
            {
                trans.position = standPos[0].PlayerPosition[0].position;
                trans.rotation = standPos[0].PlayerPosition[0].rotation;
                CommonFunc.SetLayer(trans.gameObject, GameLayer.Scene_UI, true, GameLayer.UI);
            }
        }
    }

    /// <summary>
    /// Completion callback of OpenMagicBook, also called directly by _InitWnd. It places both UI
    /// roots in the scene and closes the board and news panels before the main page is drawn.
    /// </summary>
    private void ShowWholeUI()
    {
        SetTransformToScene(m_TransMainUI);
        SetTransformToScene(m_TransSectionUI);

        m_LanternBoard.gameObject.SetActive(false);
        m_LanternNews.gameObject.SetActive(false);

        ShowMainUI();
    }

    /// <summary>
    /// End point of the backward fade and of the book opening. It marks the book closed, so a later
    /// zone-info reply fades in rather than changing the map. The new-stage markers mirror
    /// LanternData's flags.
    /// </summary>
    private void ShowMainUI()
    {
        m_bBookOpened = false;

        ShowPictureList();

        m_GoMainCover.SetActive(true);
        m_GoMainExistBtn.SetActive(true);
        m_GoBlocking.SetActive(false);

        m_LanternInfo.InitToHide();
        if (m_LanternSection.gameObject.activeSelf)
        {
            m_LanternSection.ClearSectionList();
            m_LanternSection.gameObject.SetActive(false);
        }

        //有新节点提示
        m_SpriteNewMainPlot.gameObject.SetActive(LanternData.m_HasNewMainStage);
        m_SpriteNewThemed.gameObject.SetActive(LanternData.m_HasNewThemedStage);

        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();

            if (scene != null)
            {
                scene.FinishTweenAlphaFadeOut();
            }
        }
    }

    /// <summary>
    /// End point of the forward fade. It writes m_bIsMainPlot back into both LanternData flags and
    /// hands the picture list and the last camera direction to the section list. The main plot goes
    /// on to a camera move and keeps the blocker until FinishMoveCamera. The themed plot clears it
    /// here.
    /// </summary>
    private void ShowSection()
    {
        m_bBookOpened = true;

        LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
        LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;

        m_GoMainCover.SetActive(false);
        m_GoMainExistBtn.SetActive(false);
        // 记录当前灯神数据 关卡列表用
        m_LanternInfo.InitLanternInfo(m_bIsMainPlot);

        if (m_PictureList != null)
        {
            m_PictureList.gameObject.SetActive(false);
        }
        m_LanternSection.gameObject.SetActive(true);
        m_LanternSection.InitSectionList(m_bIsMainPlot, m_PictureList, m_nCurCameraDir);
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();

            if (scene != null)
            {
                scene.FinishTweenAlphaFadeOut();
            }
        }

        if (LanternData.m_IsChooseMainPlot)
        {
            FinishChangeMap();
        }
        else
        {
            m_GoBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Also the completion callback of scene.ChangeMap in OnGetInstanceZoneInfo. It turns the
    /// chosen stage into a camera direction, records it in the section, and moves the camera there.
    /// </summary>
    private void FinishChangeMap()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();

            if (scene != null)
            {
                int dir = GetCameraDirection(LanternData.m_ChoosedStage);

                m_LanternSection.SetCurCameraDir(dir);
                scene.MoveCamerToStage(dir, FinishMoveCamera);
            }
        }
    }

    /// <summary>
    /// Last step of the main-plot chain: it refreshes the section's left and right buttons, may
    /// request a zone story, and then releases the blocker.
    /// </summary>
    private void FinishMoveCamera()
    {
        m_LanternSection.CheckLeftRightBtn();

        //关卡出现传记
        CheckStory();

        m_GoBlocking.SetActive(false);
    }

    /// <summary>
    /// A zone-enter story is requested only when the chosen zone is known, activated and has a
    /// story. A reply opens the story window. A failure for the themed plot falls back to a
    /// zone-info request.
    /// </summary>
    private void CheckStory()
    {
        LanternInstanceZoneBriefInfo briefInfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
        //关卡已激活并且有传记
        if (briefInfo != null && briefInfo.m_HasActivated && briefInfo.m_HasStory)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestLanternStory { m_StoryType = (int)LanternStroyType.ZoneEnter, m_IsMainStage = LanternData.m_IsChooseMainPlot, m_ZoneID = briefInfo.m_ZoneIndex });
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail });
        }
    }

    /// <summary>
    /// Stages run in cycles of 18, split into three blocks of 6, and each block gets one direction.
    /// Stage 7 gives 7 % 18 = 7, so direction 2. Stage 19 gives 1, so direction 1. Stage 18 and
    /// stage 0 both give remainder 0, which is treated as 18, so direction 3. The remainder always
    /// falls in 1 to 18, so the result is never 0. The result is also stored in m_nCurCameraDir.
    /// </summary>
    public int GetCameraDirection(byte stage)
    {
        int dir = 0;
        //1-6为1:
        byte mod = (byte)(stage % 18);
        if (mod == 0)
        {
            mod = 3 * 6;
        }
        if (mod <= 1 * 6)
        {
            dir = 1;
        }
        else if (mod <= 2 * 6)
        {
            dir = 2;
        }
        else if (mod <= 3 * 6)
        {
            dir = 3;
        }
        m_nCurCameraDir = dir;
        return dir;
    }
    #endregion

    #region Fog
    /// <summary>
    /// Turns the blocker on and hides the exit button, then starts the fade. The animation name
    /// depends on the direction and the plot flags: "HideMap" or "PreviousPage" going back to the
    /// main page, "ShowMap" or "NextPage" going forward. The callback is ShowMainUI going back and
    /// ShowSection going forward. With no LanternScene, or with both flags false, nothing calls
    /// back.
    /// </summary>
    private void DoFadeOutToSection(List<LanternTweenAlphaType> typeList, bool showMainUI)
    {
        m_GoBlocking.SetActive(true);
        m_GoMainExistBtn.SetActive(false);
        if (CSceneBehaviour.Current != null)
        {
            LanternScene cs = CSceneBehaviour.Current.GetComponent<LanternScene>();

            if (cs != null)
            {
                if (showMainUI)
                {
                    if (LanternData.m_IsChooseMainPlot)
                    {
                        cs.DoTweenAlphaFadeOut(typeList, "HideMap", ShowMainUI);
                    }
                    else if (LanternData.m_IsChooseThemedPlot)
                    {
                        cs.DoTweenAlphaFadeOut(typeList, "PreviousPage", ShowMainUI);
                    }
                }
                else
                {
                    if (LanternData.m_IsChooseMainPlot)
                    {
                        cs.DoTweenAlphaFadeOut(typeList, "ShowMap", ShowSection);
                    }
                    else if (LanternData.m_IsChooseThemedPlot)
                    {
                        cs.DoTweenAlphaFadeOut(typeList, "NextPage", ShowSection);
                    }
                }
            }
        }
    }

    #endregion
    #region 事件处理

    /// <summary>
    /// Opens the zone window with no parameter, then requests the info for the chosen zone. The
    /// main-plot chain continues in OnGetInstanceZoneInfo.
    /// </summary>
    private void OnGetMainStageList(GameMsgBase msg)
    {
        //主线剧情进入Zone剧情
        UIMgr.ShowUISync(UIFlag.ui_lanternzone, null);
        RequestZoneInfo(LanternData.m_ChoosedZone);
    }


    private void OnGetThemedStageList(GameMsgBase msg)
    {
        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType> { LanternTweenAlphaType.Alpha_Director, LanternTweenAlphaType.Alpha_Book, LanternTweenAlphaType.Alpha_ExistBtn };
        DoFadeOutToSection(typeList, false);
    }

    /// <summary>
    /// In the main plot it records the zone and, if no stage is chosen yet, takes the zone's
    /// current stage. An opened book then changes the map and moves the camera in place. A closed
    /// book fades forward into the section. Outside the main plot it opens the zone window instead.
    /// </summary>
    private void OnGetInstanceZoneInfo(GameMsgBase msg)
    {
        if (m_bIsMainPlot)
        {
            GameMsg_S2C_SendInstanceZoneInfo data = msg as GameMsg_S2C_SendInstanceZoneInfo;
            if (data != null)
            {
                LanternData.m_ChoosedZone = data.m_ZoneInfo.m_ZoneIndex;
                if (LanternData.m_ChoosedStage == 0)
                {
                    LanternData.m_ChoosedStage = data.m_ZoneInfo.m_CurStageIndex;
                }
            }

            if (m_bBookOpened)
            {
                if (CSceneBehaviour.Current != null)
                {
                    LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();

                    if (scene != null)
                    {
                        m_GoBlocking.SetActive(true);
                        scene.ChangeMap(FinishChangeMap);
                    }
                }
            }
            else
            {
                List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>
                {LanternTweenAlphaType.Alpha_Director, LanternTweenAlphaType.Alpha_Book, LanternTweenAlphaType.Alpha_ExistBtn};
                DoFadeOutToSection(typeList, false);
            }
        }
        else
        {
            LanternZoneWndParam zoneParam = new LanternZoneWndParam();
            zoneParam.m_EnterZoneType = 0;
            // With no current zone info, the stage fields keep their defaults.
            if (LanternData.m_CurZoneInfo != null)
            {
                zoneParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                zoneParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
            }
            zoneParam.m_AutoStart = false;

            UIMgr.ShowUISync(UIFlag.ui_lanternzone, zoneParam);
        }
    }

    /// <summary>
    /// The reply's m_strError is used as a tips key and shown in an OK box.
    /// </summary>
    private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfoFail data = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
        if (data != null)
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(data.m_strError);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    /// <summary>
    /// StageStart stories start the zone automatically with enter type 3. Other types open at the
    /// story's stage without auto start. Outside the main plot, every UI is destroyed before the
    /// story window opens.
    /// </summary>
    private void OnGetLanternStory(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryRes data = msg as GameMsg_S2C_RequestLanternStoryRes;
        if (data != null)
        {
            LanternStroyWndParam stroyParam = new LanternStroyWndParam();
            stroyParam.m_StroyType = data.m_StoryType;
            stroyParam.m_ZoneID = data.m_ZoneID;
            stroyParam.m_StageID = data.m_StageID;
            stroyParam.m_UIFrom = this;

            LanternZoneWndParam zoneParam = new LanternZoneWndParam();
            // For story types other than StageStart, the enter type and auto start keep the
            // LanternZoneWndParam defaults.
            zoneParam.m_CurStage = data.m_StageID;
            zoneParam.m_NextStage = data.m_StageID;
            if (data.m_StoryType == (int)LanternStroyType.StageStart)
            {
                zoneParam.m_EnterZoneType = 3;
                zoneParam.m_AutoStart = true;
            }
            stroyParam.m_Param = zoneParam;

            if (!LanternData.m_IsChooseMainPlot)
            {
                UIMgr.DestoryAllUI();
            }
            UIMgr.ShowUISync(UIFlag.ui_lanternstory, stroyParam);
        }
    }

    /// <summary>
    /// A failed star dust story falls back to the same dust flow as story type 1 in _InitWnd. A
    /// failed zone-enter story in the themed plot re-requests zone info. With m_bIsMainPlot false,
    /// OnGetInstanceZoneInfo then opens the zone window.
    /// </summary>
    private void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail data = msg as GameMsg_S2C_RequestLanternStoryFail;
        if (data != null)
        {
            //星尘故事
            if (data.m_StoryType == (int)LanternStroyType.StarDust)
            {
                LanternData.m_StarDustStroy = false;
                m_LanternInfo.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
            }
            //游戏故事
            else if (data.m_StoryType == (int)LanternStroyType.ZoneEnter && LanternData.m_IsChooseThemedPlot)
            {
                GameMsg_C2S_RequestInstanceZoneInfo req = new GameMsg_C2S_RequestInstanceZoneInfo();
                req.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                req.m_ZoneIndex = LanternData.m_ChoosedZone;
                NetworkMgr.SendMsg(req);
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail });
            }
        }
    }
    #endregion
}
