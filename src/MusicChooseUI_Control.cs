/*
 * Drives the song-selection window for a room: the pending scene, mode, difficulty and song live
 * in the mTemp* fields, and the committed choice lives in mSongID, mSceneID, mSongMode and
 * mSongLevel. On show, ResetSelectedItem asks the scene list, mode list and difficulty checkboxes
 * to select the room's current values. It then yields each frame until the selection handlers have
 * brought the temp fields in line with RoomData, and only then copies RoomData into the committed
 * fields, fills the briefing and rebuilds the song grid. Confirm either offers a resource download
 * or sends GameMsg_C2S_ChangeMusicInfo, and the server's success message closes the window. For
 * the host during early guide steps, the guide arrow is moved between the mode list and the
 * confirm button.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Scene;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;
using PrideLor.Client.Logic.Chat;

public class MusicChooseUI_Control : UIWnd
{
    [SerializeField]
    private MusicChooseUI_Briefing m_Brief;
    
    [SerializeField]
    private MusicChooseUI_ModeList m_ModeList;
    
    [SerializeField]
    private MusicChooseUI_SceneList m_SceneList;

    [SerializeField]
    private MusicChooseUI_SongGrid m_SongList;

    [SerializeField]
    private UICheckboxExtern m_EasyLevel;
    
    [SerializeField]
    private UICheckboxExtern m_NormalLevel;
    
    [SerializeField]
    private UICheckboxExtern m_HardLevel;
    
    [SerializeField]
    private Transform m_NewGuideModeDock;
    
    [SerializeField]
    private Transform m_NewGuideConfirmDock;

    [SerializeField]
    private Transform m_NewGuideConfirmTL;

    [SerializeField]
    private Transform m_NewGuideConfirmBR;

    [SerializeField]
    private Camera m_MainCamera;
    
    [SerializeField]
    private TweenPosition m_GuideChooseMode;
    [SerializeField]
    private Vector3 m_GuideModeLeft = Vector3.zero;
    [SerializeField]
    private Vector3 m_GuideModeRight = Vector3.zero;

    /// <summary>
    /// Set by RefreshSongs when the grid is rebuilt for a mode or level other than the committed
    /// one; the next OnSongClick then commits nothing and clears it.
    /// </summary>
    private bool mDefualtChoose = false;
    
    /// <summary>
    /// Committed selection; OnClickConfirmBtn compares these four values against RoomData to decide
    /// whether a change message is needed.
    /// </summary>
    private int mSongID = 0;

    private int mSceneID = 0;

    private SongMode mSongMode = SongMode.None;

    private SongLevel mSongLevel = SongLevel.None;
    
    /// <summary>
    /// Pending selection, written by the scene, mode, level and song handlers and copied into the
    /// committed fields on confirm.
    /// </summary>
    public int mTempSong = 0;

    private int mTempScene = 0;

    public SongMode mTempMode = SongMode.None;

    private SongLevel mTempLevel = SongLevel.None;
    
    /// <summary>
    /// Stays false until ResetSelectedItem sees the temp fields match RoomData; while false,
    /// RefreshSongs updates only the briefing and leaves the song grid alone.
    /// </summary>
    private bool mRefreshReady = false;
    
    public override UIFlag UIID
    {
        get { return UIFlag.ui_musicchoose; }
    }
	
	public Camera MainCamera
	{
		get { return m_MainCamera; }
	}
	
	void Start()
    {   	
        // The server's success reply for a music change is routed to OnChangeMusicInfoSuc, which
        // closes the window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeMusicInfoSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Runs on the shared MainCoroutine runner rather than on this component.
        MainCoroutine.mainCoroutine.StartCoroutine(ResetSelectedItem());
    }

    public override void OnHideWnd()
    {
        // A false broadcast makes every listening mode item release its loaded icon and hide it.
        Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", false);
        ReleaseModeAtlas();
        //重置场景icon
        m_SceneList.ReleaseSceneList();
        base.OnHideWnd();
    }

    /// <summary>
    /// 关闭音乐选择窗口
    /// </summary>
    private void CloseMusicChoose()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 房主修改歌曲成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeMusicInfoSuc(GameMsgBase msg)
    {
        CloseMusicChoose();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void OnClickCloseBtn()
    {
        // Cancelling leaves the committed fields and RoomData untouched; only the lists' own state
        // is reverted.
        m_SceneList.RevertSceneList();
        m_ModeList.RevertModeList();

        //新手引导-隐藏箭头
        HideNewGuideArrow();

        CloseMusicChoose();
    }

    /// <summary>
    /// 点击确认按钮
    /// </summary>
    void OnClickConfirmBtn()
    {
        // Pending values are committed first, so the comparison below and the message both use the
        // confirmed selection.
        mSongID = mTempSong;
        mSceneID = mTempScene;
        mSongMode = mTempMode;
        mSongLevel = mTempLevel;

        //是否有改变
        if (RoomData.ChoosedScene != mSceneID || RoomData.ChoosedSongID != mSongID || RoomData.ChoosedSongMode != mSongMode || RoomData.ChoosedSongLevel != mSongLevel)
        {
            // With the New package type, a song whose m_bIsNew is false or a scene whose
            // m_bIsFresher is false needs extra resources, so the prompt replaces the change
            // message.
            bool isNeedDown = false;

            CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
            if (musicInfo != null && musicInfo.m_bIsNew == false && CommonValue.s_PackageType == Package_Type.New)
            {
                isNeedDown = true;
            }

            CSceneInfo tempSceneInfo = SceneDataMgr.GetSceneByID((byte)mSceneID);
            if (tempSceneInfo != null && tempSceneInfo.m_bIsFresher == false && CommonValue.s_PackageType == Package_Type.New)
            {
                isNeedDown = true;
            }

            if (isNeedDown)
            {
                // Only the yes button has a callback, which starts the package download; in either
                // case the window stays open and no change is sent.
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[2] { "", CommonValue.PackageSize }),
                   new CallBKNoData(OnDownPackageCallBk), (PrideLor.Client.Logic.Tips.CallBKNoData)null);
            }
            else
            {
                // The window stays open until the server answers with MSG_S2C_ChangeMusicInfoSuc;
                // each field is narrowed by a cast, so the IDs must fit a byte (scene) or short
                // (song).
                NetworkMgr.SendMsg(new GameMsg_C2S_ChangeMusicInfo()
                {
                    m_nScene = (byte)mSceneID,
                    m_nMusic = (short)mSongID,
                    m_nMode = (byte)mSongMode,
                    m_nLevel = (byte)mSongLevel,
                    m_nRoomType = (byte)RoomData.RoomType
                });
            }
        }
        else
        {
            //新手引导-隐藏箭头
            HideNewGuideArrow();

            // Nothing changed, so the window closes without any network traffic.
            CloseMusicChoose();
        }
    }
    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    /// <summary>
    /// 选中普通难度
    /// </summary>
    /// <param name="bChecked"></param>
    void OnChooseEasy(bool bChecked)
    {
        // A false value is ignored, so only the box being checked changes mTempLevel.
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Easy;
            // Passing true wraps the grid rebuild in the loading overlay.
            RefreshSongs(true);
        }
    }

    /// <summary>
    /// 选中困难难度
    /// </summary>
    /// <param name="bChecked"></param>    
    void OnChooseNormal(bool bChecked)
    {
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Normal;
            RefreshSongs(true);
        }
    }

    /// <summary>
    /// 选中专家难度
    /// </summary>
    /// <param name="bChecked"></param>
    void OnChooseHard(bool bChecked)
    {
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Hard;
            RefreshSongs(true);
        }
    }

    void OnSceneChange(GameObject obj)
    {
        MusicChooseUI_SceneItem sceneItem = obj.GetComponent<MusicChooseUI_SceneItem>();
        // Re-selecting the scene already pending does nothing, including no repeated download
        // prompt.
        if (sceneItem != null && mTempScene != sceneItem.SceneID)
        {
            mTempScene = sceneItem.SceneID;
            
            //通知briefing界面更新信息
            m_Brief.UpdateScene(sceneItem.SceneName);
            
            //通知scencelist选中框移动
            m_SceneList.CheckScene(sceneItem.SceneID);
            
            CSceneInfo tempSceneInfo = SceneDataMgr.GetSceneByID((byte)sceneItem.SceneID);
            // The prompt appears at selection time, but mTempScene is already updated, so a later
            // confirm checks the same scene again.
            if (tempSceneInfo != null && tempSceneInfo.m_bIsFresher == false && CommonValue.s_PackageType == Package_Type.New)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[2] { "", CommonValue.PackageSize }),
                   new CallBKNoData(OnDownPackageCallBk), (PrideLor.Client.Logic.Tips.CallBKNoData)null);
            }
        }
    }

    /// <summary>
    /// 改变模式
    /// </summary>
    /// <param name="obj"></param>
    void OnModeChange(GameObject obj)
    {
        MusicChooseUI_ModeItem modeItem = obj.GetComponent<MusicChooseUI_ModeItem>();
        // Clicking the mode already pending is ignored, so the song grid is not rebuilt.
        if (modeItem != null && mTempMode != modeItem.Mode)
        {
            mTempMode = modeItem.Mode;

            m_Brief.UpdateMode(modeItem.ModeName);

            m_ModeList.CheckMode(modeItem.Mode);

            // A new mode changes which songs the grid offers, so it is rebuilt with the loading
            // overlay.
            RefreshSongs(true);

            //新手引导-显示箭头
            ShowNewGuideArrow(modeItem.Mode);
        }
    }

    /// <summary>
    /// 点击歌曲
    /// </summary>
    void OnSongClick(GameObject obj)
    {
        if (obj != null)
        {
            MusicChooseUI_SongItem item = obj.GetComponent<MusicChooseUI_SongItem>();
            if (item != null)
            {
                mTempSong = item.ID;
                m_Brief.UpdateSong(item.Song);
                // Example: with committed Normal, choosing Hard makes RefreshSongs set the flag;
                // the first click after that only clears it, and later clicks commit song, mode
                // and level together.
                if (mDefualtChoose == false)
                {
                    mSongID = mTempSong;
                    mSongMode = mTempMode;
                    mSongLevel = mTempLevel;
                }
                else
                {
                    mDefualtChoose = false;
                }

                // The check reads the committed mSongID rather than mTempSong.
                CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
                if (musicInfo != null && musicInfo.m_bIsNew == false && CommonValue.s_PackageType == Package_Type.New)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[2] { "", CommonValue.PackageSize }),
                      new CallBKNoData(OnDownPackageCallBk), (PrideLor.Client.Logic.Tips.CallBKNoData)null);
                }
            }
        }
         
        //新手引导-显示箭头
        ShowNewGuideArrow(mTempMode);
    }

    void ReleaseModeAtlas()
    {
    }


    IEnumerator ResetSelectedItem()
    {
        // Both flags are cleared so song clicks and grid rebuilds made before the wait below
        // finishes are handled as not ready.
        mDefualtChoose = false;
        mRefreshReady = false;
        
        //加载场景数据(scene暂时选择使用此种方式！)
        m_SceneList.ResetSceneList();

        // The wait loop below ends only once the handlers have set mTempScene, mTempMode and
        // mTempLevel to these same RoomData values.
        m_SceneList.SelectScene(RoomData.ChoosedScene);
        m_ModeList.SelectMode(RoomData.ChoosedSongMode);
        SelevtLevel(RoomData.ChoosedSongLevel);

        m_GuideChooseMode.gameObject.SetActive(false);
        // A true broadcast makes each mode item start loading its icon asynchronously.
        Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", true);
        

        // Yields one frame per pass; until every value matches, ReadyShow stays unset and
        // RefreshSongs skips the grid.
        while (RoomData.ChoosedScene != mTempScene || RoomData.ChoosedSongMode != mTempMode || RoomData.ChoosedSongLevel != mTempLevel)
        {
            yield return null;
        }
        mRefreshReady = true;

        mSceneID = RoomData.ChoosedScene;
        mSongID = RoomData.ChoosedSongID;
        mSongMode = RoomData.ChoosedSongMode;
        mSongLevel = RoomData.ChoosedSongLevel;

        // Seeding mTempSong with the committed song makes the grid rebuild below start from the
        // room's current song.
        mTempSong = mSongID;
        CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
        if (musicInfo != null)
        {
            m_Brief.UpdateSong(musicInfo.m_strMusicName);
        }
        else
        {
            // A song ID with no music entry is shown with the Room_Random tip text.
            m_Brief.UpdateSong(SystemTips.GetTipsContent("Room_Random"));
        }

        CSceneInfo tempSceneInfo = SceneDataMgr.GetSceneByID((byte)mSceneID);
        if (tempSceneInfo != null)
        {
            m_Brief.UpdateScene(tempSceneInfo.m_strSceneName);
        }

        CModelInfo tempModeInfo = ModelDataMgr.GetModelByID((byte)mSongMode);
        if (tempModeInfo != null)
        {
            m_Brief.UpdateMode(tempModeInfo.m_strModelName);
        }

        // No loading overlay here; since mode and level equal the committed ones, RefreshSongs
        // clears mDefualtChoose.
        RefreshSongs(false);

        //新手引导-显示箭头
        ShowNewGuideArrow(RoomData.ChoosedSongMode);

        // Set last, after the briefing and song grid are filled.
        ReadyShow = true;
    }

    /// <summary>
    /// 根据当前 RoomData 中保存的 SongLevel 选中对应的难度等级
    /// </summary>
    void SelevtLevel(SongLevel level)
    {
        // Any level other than Easy or Normal, None included, checks the Hard box.
        if (level == SongLevel.Easy)
        {
            m_EasyLevel.CheckedInstantly = true;
        }
        else if (level == SongLevel.Normal)
        {
            m_NormalLevel.CheckedInstantly = true;
        }
        else
        {
            m_HardLevel.CheckedInstantly = true;
        }
    }

    void RefreshSongs(bool showLoading)
    {
        if (showLoading)
        {
            LoadingMgr.ShowLoading(true);
        }

        // Before the window is ready, only the briefing below is updated.
        if (mRefreshReady)
        {
            // Both branches rebuild the grid the same way; they differ only in the flag, e.g.
            // committed Easy with pending Hard sets mDefualtChoose to true.
            if (mSongMode == mTempMode && mSongLevel == mTempLevel)
            {
                mDefualtChoose = false;
                m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
            }
            else
            {
                mDefualtChoose = true;
                m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
            }
           
        }
        
        // The briefing follows the pending song, falling back to the Room_Random text for an
        // unknown ID.
        CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mTempSong);
        if (musicInfo != null)
        {
            m_Brief.UpdateSong(musicInfo.m_strMusicName);
        }
        else
        {
            m_Brief.UpdateSong(SystemTips.GetTipsContent("Room_Random"));
        }

        if (showLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }

    /// <summary>
    /// 根据模式显示新手引导的箭头
    /// </summary>
    /// <param name="mode"></param>
    private void ShowNewGuideArrow(SongMode mode)
    {
        // Guide arrows apply only to the room host while m_GuideQuestState is below 4.
        if (NewGuideData.m_GuideQuestState < 4 && RoomData.IsHost == true)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition)
            {
                if (mode != SongMode.Tradition)
                {
                    //顺时针切换箭头
                    m_GuideChooseMode.gameObject.SetActive(true);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideModeDock, GuideArrowDir.Left);
                    // The numeric mode value picks the tween direction: above 2 it runs from
                    // m_GuideModeLeft to m_GuideModeRight, otherwise the reverse.
                    if ((byte)mode > 2)
                    {
                        m_GuideChooseMode.from = m_GuideModeLeft;
                        m_GuideChooseMode.to = m_GuideModeRight;
                    }
                    else
                    {
                        m_GuideChooseMode.from = m_GuideModeRight;
                        m_GuideChooseMode.to = m_GuideModeLeft;
                    }

                    // Reset before Play restarts the tween from its new from position.
                    m_GuideChooseMode.Reset();
                    m_GuideChooseMode.Play(true);
                }
                else
                {
                    //隐藏箭头
                    m_GuideChooseMode.gameObject.SetActive(false);
                    Messenger.Broadcast("NewGuide_ShowGuideArrow_OnModeChange", MessengerMode.DONT_REQUIRE_LISTENER);

                    // The confirm arrow appears only once the pending song equals the guide
                    // quest's parameter.
                    if (mTempSong == NewGuideData.m_GuideQuestParam)
                    {
                        //指向确认按钮
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.Left);
                    }
                }
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance)
            {
                Messenger.Broadcast("NewGuide_ShowGuideArrow_OnModeChange", MessengerMode.DONT_REQUIRE_LISTENER);

                if (mTempSong == NewGuideData.m_GuideQuestParam)
                {
                    //指向确认按钮
                    if (NewGuideData.m_GuideBlocking) //根据是否阻挡，显示箭头
                    {
                        // In blocking guides the arrow also gets the camera and the two corner
                        // transforms around the confirm button.
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                            m_NewGuideConfirmDock, GuideArrowDir.Left, m_MainCamera, m_NewGuideConfirmTL, m_NewGuideConfirmBR);
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.Left);
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// 隐藏新手引导引导的箭头
    /// </summary>
    private void HideNewGuideArrow()
    {
        //新手引导-隐藏箭头
        if (NewGuideData.m_GuideQuestState < 4 && RoomData.IsHost == true && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition)
        {
            // Only the GuideTradition step detaches here; GuideDance arrows are left attached.
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();

            Messenger.Broadcast("NewGuide_ShowGuideArrow_MusicChoose");
        }
    }
}
