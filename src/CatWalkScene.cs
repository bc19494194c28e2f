/*
 * Runs a two-player catwalk PK round on the client. It loads the background music, builds or
 * reuses the left and right player models from CatWalkBattleData, and then steps both PlayMaker
 * FSMs through move parts 0 to 3 while it swaps camera groups in and out. Control moves by events:
 * the server's fight-data reply starts StartCatWalk, the round-switch-end message starts
 * PlayCatWalk, and the handlers OnFSMFinishMove, OnFSMCameraMove and OnFSMCameraPose advance
 * CatWalkBattleData.MovePart and chain the next step. After the last part it shows the round
 * result, waits for it to be hidden, and then either ends the PK or asks for the next round. Start
 * must run first, because it wires the camera nodes, prefabs, net handlers, tempo callbacks and
 * the messenger listeners that OnReleaseScene later removes.
 */
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using CatWalkBattlePlayerInfo = PrideLor.Client.Logic.CatWalk.CatWalkBattlePlayerInfo;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.Item;
using UnityEngine;

public class CatWalkScene : ICatWalkScene
{
    // 当前是否在等待回合结束协议
    bool m_isWaittingRoundResult = false;

    /// <summary>
    /// Filled by CreatePlayer the first time a side is built, then kept across rounds: later rounds
    /// reuse the same object and only reload its body parts and effects. DestoryAllPlayer destroys
    /// both on release.
    /// </summary>
    PlayerBase m_LeftPlayer = null;
    PlayerBase m_RightPlayer = null;
    // camera move in is true
    // camera move out is false
    bool m_isCameraInScreen = false;
    /// <summary>
    /// Created lazily by LoadMusic and only on the first load, so every later round reuses the clip
    /// it holds. ReleaseMusic frees it when the scene is released.
    /// </summary>
    MusicLoader m_BGMusicLoader;
    AudioSource m_AudioSource;
    // 主摄像机
    Camera m_MainCamera;
    // 摄像机切换串
    TweenCameraGroup[] m_CamerAniIn;
    /// <summary>
    /// Each group holds view-rect tweens that PlayCameraIn or PlayCameraOut fire together.
    /// m_isCameraInScreen decides which of the two sets may run next.
    /// </summary>
    TweenCameraGroup[] m_CamerAniOut;
    // 主摄像机父节点
    Transform m_TransCameraMain;
    // 左摄像机父节点
    Transform m_TransCameraLeft;
    // 右摄像机父节点
    Transform m_TransCameraRight;
    // 摄像机
    LookAtTarget m_CameraMainLookAt;
    /// <summary>
    /// Start adds these to the three camera parent nodes with hasSpeed off. PlayCameraMove and
    /// PlayCameraAni then retarget them at each animation node's look-at transform.
    /// </summary>
    LookAtTarget m_CameraLeftLookAt;
    LookAtTarget m_CameraRightLookAt;
    // 左右FSM
    PlayMakerFSM m_FsmLeftCatWalk;
    /// <summary>
    /// This class writes the FSMs' PlayerObject, isPart1 and nPoseLevel variables and sends them
    /// the BeginMove0 to BeginMove3 and ResetAllMovePos events.
    /// </summary>
    PlayMakerFSM m_FsmRightCatWalk;
    // 隐藏位置
    Transform m_transHide;
    // 预设人物
    GameObject m_preBoyObj;
    /// <summary>
    /// Templates that CreatePlayer clones for a new player, chosen by the battle info's gender
    /// flag; scale is copied from the template.
    /// </summary>
    GameObject m_preGirlObj;
    // 摄像机动画
    CameraAniPack m_AniPackCameraFirstRound;
    // tween color
    TweenMaterialColor[] m_TweenMaterialColor;
    // 中插摄像机动画
    CameraAniPack[] m_AniPackCameraMove;
    /// <summary>
    /// Indexed by CatWalkBattleData.MovePart. In the move-part flow that index runs 0 to 3, and
    /// part 0 of the walk shots uses m_AniPackCameraFirstRound instead of m_AniPackCameraMove.
    /// </summary>
    CameraAniPack[] m_AniPackCameraLeftPose;
    CameraAniPack[] m_AniPackCameraRightPose;
    // 声音播放状态
    bool m_isMainMusicPlaying = false;

    public CatWalkScene()
    {

    }

    /// <summary>
    /// Yields a single frame and does nothing else; the real loading for this scene runs in
    /// StartCatWalk after the fight-data reply.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        yield return null;
    }

    /// -------------------------------------------------------- 外部接口
    public Camera MainCamera
    {
        get
        {
            return m_MainCamera;
        }
    }

    public PlayerBase LeftPlayer
    {
        get
        {
            return m_LeftPlayer;
        }
    }

    public PlayerBase RightPlayer
    {
        get
        {
            return m_RightPlayer;
        }
    }

    /// <summary>
    /// Shows the switching screen first, in the waiting-to-battle style while still joining, then
    /// asks the server for fight data. The reply reaches OnCatWalkRequestFightDataRes, which starts
    /// loading the round. This method is also the CATWALK_PK_JOIN_RESULT_HIDE listener and the path
    /// PlayCatWalk takes when a round ends with no final result.
    /// </summary>
    public override void SendGetNextRoundInfo()
    {
        if (CatWalkBattleData.IsInJoinWaitting)
            CatWalkSwitching_Control.ShowSwitching(CatWalkSwitchUIType.WaittingToBattle);
        else
            CatWalkSwitching_Control.ShowSwitching(CatWalkSwitchUIType.Normal);

        Debug.Log("===SendGetNextRoundInfo===");
        GameMsg_C2S_TShow_RequestFightData msg = new GameMsg_C2S_TShow_RequestFightData();
        NetworkMgr.SendMsg(msg);
    }

    // 发送Loading进度包
    private void SendLoadProgress( byte nProgress )
    {
        // Reports this client's loading percent to the server. StartCatWalk sends 50 after the
        // music loads and 100 after both players are built, then waits on
        // CheckIsAllPlayerLoadFinish for everyone.
        GameMsg_C2S_TShow_SyncLoading sendMsg = new GameMsg_C2S_TShow_SyncLoading();
        sendMsg.m_nLoadingPercent = nProgress;
        NetworkMgr.SendMsg( sendMsg);
    }

    /// -------------------------------------------------------- 品鉴PK
    void Start()
    {
        /// 根据CatWalkSceneBehaviour设置各摄像机节点
        CatWalkSceneBehaviour gtCatWalkScene = transform.GetComponent<CatWalkSceneBehaviour>();
        // Every camera, FSM, prefab and animation pack the class uses comes from the
        // CatWalkSceneBehaviour on the same object. If it is missing, only an error is logged and
        // all those fields stay null.
        if (gtCatWalkScene != null)
        {
            m_MainCamera = gtCatWalkScene.MainCamera;
            m_CamerAniIn = gtCatWalkScene.CamerAniIn;
            m_CamerAniOut = gtCatWalkScene.CamerAniOut;

            m_TransCameraMain = gtCatWalkScene.TransCameraMain;
            m_TransCameraLeft = gtCatWalkScene.TransCameraLeft; 
            m_TransCameraRight = gtCatWalkScene.TransCameraRight;
            // Each camera parent gets its own LookAtTarget, so the main camera and the two side
            // cameras can aim at different targets at the same time.
            m_CameraMainLookAt = m_TransCameraMain.gameObject.AddComponent<LookAtTarget>();
            m_CameraMainLookAt.hasSpeed = false;
            m_CameraLeftLookAt = m_TransCameraLeft.gameObject.AddComponent<LookAtTarget>();
            m_CameraLeftLookAt.hasSpeed = false;
            m_CameraRightLookAt = m_TransCameraRight.gameObject.AddComponent<LookAtTarget>();
            m_CameraRightLookAt.hasSpeed = false;
            
            m_FsmLeftCatWalk = gtCatWalkScene.FsmLeftCatWalk;
            m_FsmRightCatWalk = gtCatWalkScene.FsmRightCatWalk;
            m_transHide = gtCatWalkScene.TransHide;
            m_preBoyObj = gtCatWalkScene.ObjBoy;
            m_preGirlObj = gtCatWalkScene.ObjGirl;

            m_AniPackCameraFirstRound = gtCatWalkScene.AniPackCameraFirstRound;
            m_TweenMaterialColor = gtCatWalkScene.TweenMatColor;
            m_AniPackCameraMove = gtCatWalkScene.AniPackCameraMove;
       
            m_AniPackCameraLeftPose = gtCatWalkScene.AniPackCameraLeftPose;
            m_AniPackCameraRightPose = gtCatWalkScene.AniPackCameraRightPose;
        }
        else
        {
            Debug.LogError("CatWalkScene Start, CatWalkSceneBehaviour can not be null. ");
        }

        // 添加AudioSource到场景
        m_AudioSource = gameObject.AddComponent<AudioSource>();
        m_AudioSource.volume = 1f;
        m_AudioSource.pitch = 1f;

        ///  注册讯息.
        Debug.Log("-----------CatWalk Regsiter Messenger");
        // These listeners drive the round flow. Round-switch end starts the move parts, hiding the
        // round result ends PlayCatWalk's wait loop, and hiding the join result asks for the next
        // round.
        Messenger.AddListener("CATWALK_ROUNDSWITCH_END", OnMessengerCutSceneFinishPlay);
        Messenger.AddListener("CATWALK_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
        Messenger.AddListener("CATWALK_PK_JOIN_RESULT_HIDE", SendGetNextRoundInfo);

        // The fight-data reply starts loading a round; score notices set each side's pose level.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, new NetMsgProcessor(OnCatWalkRequestFightDataRes));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoleScore, new NetMsgProcessor(OnCatWalkNotifyFightScore));

        // Tempo callbacks score single items and whole groups for the left player.
        CatWalkStageTempoModeManage.Instance.CallBackClick += OnCallBackTempoModeItemEnd;
        CatWalkStageTempoModeManage.Instance.CallBackGroupEnd += OnCallBackTempoModeGroupEnd;

        // 暂停主界面音乐
        m_isMainMusicPlaying = MediaPlayerData.PlayMusic;
        // The flag saved above makes OnReleaseScene resume the main music only if it was playing
        // when this scene started.
        if (m_isMainMusicPlaying)
        {
            MediaPlayerMgr.Pause();
        }
    }

    public override void OnReleaseScene()
    {
        // Coroutines are stopped before the music and players are freed, so no loading or camera
        // step still running can touch them afterwards.
        base.OnReleaseScene();

        ///  卸载讯息.
        Debug.Log("-----------CatWalk Release Messenger");
        Messenger.RemoveListener("CATWALK_ROUNDSWITCH_END", OnMessengerCutSceneFinishPlay);
        Messenger.RemoveListener("CATWALK_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
        Messenger.RemoveListener("CATWALK_PK_JOIN_RESULT_HIDE", SendGetNextRoundInfo);

        StopAllCoroutines();
        ReleaseMusic();
        DestoryAllPlayer();

        if (m_isMainMusicPlaying)
        {
            MediaPlayerMgr.StartMusic();
        }
    }

    private void OnCallBackTempoModeItemEnd(int nIndex)
    {
        // Only the left player's score changes here. A clicked item adds ClickScore scaled by the
        // cloth group's percent bonus, where 10000 counts as +100%. For example, m_nPercentScore
        // 2500 gives 1 + 0.25 = 1.25, so a ClickScore of 100 adds 125.
        CatWalkBattlePlayerInfo info = CatWalkBattleData.LeftPlayerInfo;

        if (info != null)
        {
            TempoItemInfo gtItemInfo = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(nIndex);

            if (gtItemInfo.ClickState == TempoClickState.Click)
            {
                float fClickPct = 1 + info.m_ClothGroup.m_nPercentScore / 10000f;
                info.m_nCurScore += CatWalkBattleData.ClickScore * fClickPct;
            }
        }

        // Broadcast even when there is no left info, so the score display is refreshed after every
        // item either way.
        Messenger.Broadcast("CATWALK_PK_REFRESH_SCORE");
    }

    /// <summary>
    /// Scores a whole tempo group after it ends. The items are read through one flat index,
    /// nItemCount per line and line after line.
    /// </summary>
    private void OnCallBackTempoModeGroupEnd()
    {
        // nSumClickNum counts clicked items across all lines and later sets the left pose level.
        // nAddScore is the current streak of full lines, and nSumAddScore is the combo total.
        byte nSumClickNum = 0;
        uint nAddScore = 0;
        uint nSumAddScore = 0;

        int nItemCount = CatWalkStageTempoModeManage.Instance.ItemCount;
        int nLineCount = CatWalkStageTempoModeManage.Instance.LineCount;
        int nItemIndex = 0;

        for ( int i = 0; i < nLineCount; i++ )
        {
            byte nClickNum = 0;

            for (int j = 0; j < nItemCount; j++)
            {
                TempoItemInfo gtItemInfo = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(nItemIndex);
                // Only Click is counted; None and any other state leave the counts unchanged.
                switch (gtItemInfo.ClickState)
                {
                    case TempoClickState.Click:
                        nClickNum++;
                        nSumClickNum++;
                        break;
                    case TempoClickState.None:
                        break;
                }
                nItemIndex++;
            }

            // A line with a click count of 8 extends the streak and adds streak × ComboScore; any
            // other line resets the streak to 0. For example, three full lines, then a short one,
            // then a full one give 1+2+3+0+1 = 7 times ComboScore.
            if (nClickNum == 8)
            {
                nAddScore++;
                nSumAddScore = nSumAddScore + nAddScore * CatWalkBattleData.ComboScore;
            }
            else
            {
                nAddScore = 0;
            }

        }

        CatWalkBattlePlayerInfo info = CatWalkBattleData.LeftPlayerInfo;
        if (info != null)
        {
            info.m_nCurScore += nSumAddScore;
        }

        // The group's total click count picks the left FSM's pose level through GetPoseLevel.
        ResetLeftDancePoseLevel(nSumClickNum);

        Messenger.Broadcast("CATWALK_PK_REFRESH_SCORE");
    }


    /// 加载场景BGM
    private IEnumerator LoadMusic()
    {
        // Loads only while no loader exists yet and steps the loader's iterator one frame at a
        // time. Later calls return at once and reuse the clip already loaded.
        if (m_BGMusicLoader == null)
        {
            m_BGMusicLoader = new MusicLoader("catwalkbackmusic", CommonValue.AudioExtensionType, CommonValue.AudioType);
            IEnumerator itor = m_BGMusicLoader.LoadMusicSync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// 释放音乐
    private void ReleaseMusic()
    {
        // Does nothing if no music was ever loaded.
        if (m_BGMusicLoader != null)
        {
            m_BGMusicLoader.Realease();
        }
    }

    /// 播放BGM
    private void PlayBGM()
    {
        // If the source is already playing, the current clip restarts from time 0. Otherwise the
        // loader's clip is assigned, set not to loop and played. The second branch reads
        // m_BGMusicLoader, which StartCatWalk creates before broadcasting
        // CATWALK_ROUNDSWITCH_BEGIN.
        if (m_AudioSource != null)
        {
            if (m_AudioSource.isPlaying)
            {
                m_AudioSource.Stop();
                m_AudioSource.time = 0;
                if (m_AudioSource.clip != null)
                {
                    m_AudioSource.Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayBGM, m_AudioSource.clip == null 1");
                }
            }
            else
            {
                m_AudioSource.clip = m_BGMusicLoader.audioClip;
                m_AudioSource.loop = false;
                if (m_AudioSource.clip != null)
                {
                    m_AudioSource.Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayBGM, m_AudioSource.clip == null 2");
                }
            }
        }
        else
        {
            Debug.LogError("CatWalkScene PlayBGM, m_AudioSource can not be null.");
        }
    }

    /// 设置FSM玩家信息
    private void InitFSMPlayerObject()
    {
        // Points each FSM's PlayerObject variable at its side's player GameObject. It must run
        // after both CreatePlayer calls, as CreateCurRoundPlayers does, or the players are still
        // null and only errors are logged.
        if ( m_FsmLeftCatWalk != null )
        {
            FsmGameObject gtFSMPlayer = m_FsmLeftCatWalk.FsmVariables.GetFsmGameObject("PlayerObject");

            if (m_LeftPlayer != null)
            {
                gtFSMPlayer.Value = m_LeftPlayer.gameObject;
            }
            else
            {
                Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_LeftPlayer can not be null.");
            }
        }
        else
        {
            Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_FsmLeftCatWalk can not be null.");
        }
        
        if (m_FsmRightCatWalk != null)
        {
            FsmGameObject gtFSMPlayer = m_FsmRightCatWalk.FsmVariables.GetFsmGameObject("PlayerObject");
            if ( m_RightPlayer != null)
            {
                gtFSMPlayer.Value = m_RightPlayer.gameObject;
            }
            else
            {
                Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_RightPlayer can not be null.");
            }
        }
        else
        {
            Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_FsmRightCatWalk can not be null.");
        }
    }


    // 发送FSM动作播放事件
    private void SendFsmMoveEvent( bool isLeft  , byte nMovePart)
    {
        // Maps part 0 to 3 to BeginMove0 to BeginMove3; any other value logs and returns without
        // sending. For example, part 2 with isLeft false sends BeginMove2 to m_FsmRightCatWalk.
        string strEvent = null;
        switch (nMovePart)
        {
            case 0: strEvent = "BeginMove0"; break;
            case 1: strEvent = "BeginMove1"; break;
            case 2: strEvent = "BeginMove2"; break;
            case 3: strEvent = "BeginMove3"; break;
            default: Debug.LogError("CatWalkScene SendFsmMoveEvent, Error nMovePart[0~3] : " + nMovePart); return;
        }

        PlayMakerFSM actPlayMakerFSM = null;

        if (isLeft)
        {
            actPlayMakerFSM = m_FsmLeftCatWalk;
        }
        else
        {
            actPlayMakerFSM = m_FsmRightCatWalk;
        }

        // Past the switch strEvent is always set, so this branch in practice guards against a
        // missing FSM.
        if (!string.IsNullOrEmpty(strEvent) && actPlayMakerFSM != null)
        {
            actPlayMakerFSM.SendEvent(strEvent);
        }
        else
        {
            Debug.LogError("CatWalkScene SendFsmMoveEvent, strEvent can not be null.  isLeft " + isLeft + ", part " + nMovePart + " && " + (m_FsmLeftCatWalk != null));
        }
    }

    // 结束移动动作
    private void OnFSMFinishMove()
    {
        // 动画结束后处理
        CatWalkBattleData.MovePart++;

        // MovePart has already been advanced at this point. isPart1, set true on both FSMs by
        // OnMessengerCutSceneFinishPlay, is cleared here, so it holds only through the first part
        // of a round.
        FsmBool gtFsmBool1 = m_FsmLeftCatWalk.FsmVariables.GetFsmBool("isPart1");
        FsmBool gtFsmBool2 = m_FsmRightCatWalk.FsmVariables.GetFsmBool("isPart1");

        if (gtFsmBool1 != null)
        {
            gtFsmBool1.Value = false;
        }

        if (gtFsmBool2 != null)
        {
            gtFsmBool2.Value = false;
        }

        // 播放回合结果
        StartCoroutine( this.PlayCatWalk());
    }

    private void OnMessengerHideRoundResult()
    {
        // Clearing the flag lets PlayCatWalk's polling loop continue on its next frame.
        m_isWaittingRoundResult = false;
    }

    /// <summary>
    /// Runs once after each round switch and again after each finished part. The camera is first
    /// pulled out, which does nothing if it is already out. While MovePart is 0 to 3, the next part
    /// starts. From 4 on, the round result is shown and polled every frame until
    /// OnMessengerHideRoundResult clears the flag; then HasResult decides between ending the whole
    /// PK and requesting the next round.
    /// </summary>
    private IEnumerator PlayCatWalk()
    {
        // 摄像机淡出动画
        PlayCameraOut(true);

        // 最后一部分,发送回合结果请求
        if ( CatWalkBattleData.MovePart >= 4 )
        {
            Messenger.Broadcast("CATWALK_PK_ROUND_RESULT_SHOW");
            m_isWaittingRoundResult = true;
            while ( m_isWaittingRoundResult )
            {
                yield return null;
            }

            if (CatWalkBattleData.HasResult == true)
            {
                Messenger.Broadcast("CATWALK_PK_RESULT");
                Messenger.Broadcast("CATWALK_PK_ALL_END");
            }
            else
            {
                SendGetNextRoundInfo();
            }
        }
        else
        {
            // 动作部分
            BeginPlayerAni();
        }
    }

    /// 进行摄像机动作
    private void OnFSMCameraPose()
    {
        // Pose cuts run only for parts 0 to 3, which also keeps MovePart a valid index into the
        // left and right pose arrays.
        if (CatWalkBattleData.MovePart > 3)
            return;

        StartCoroutine("PlayCutCameraAni");
    }

    private void OnFSMCameraMove()
    {
        // Started by name, like PlayCutCameraAni in OnFSMCameraPose.
        StartCoroutine("PlayCameraMove");
    }

    /// <summary>
    /// Plays the main camera's walk shots for the current part, one node after another. Each node
    /// reparents the main camera to its anchor, aims the look-at at its target, and waits until its
    /// Animation stops before the next node starts.
    /// </summary>
    private IEnumerator PlayCameraMove()
    {
        PlayCameraOut(true);

        CameraAniPack gtPack = null;

        if (CatWalkBattleData.MovePart == 0)
        {
            gtPack = m_AniPackCameraFirstRound;
        }
        else
        {
            gtPack = m_AniPackCameraMove[CatWalkBattleData.MovePart];
        }

        for (int i = 0; i < gtPack.m_ArrCameraAniNode.Length; i++)
        {
            CameraAniNode gtNode = gtPack.m_ArrCameraAniNode[i];

            if (gtNode.m_TransCameraAnchor != null)
            {
                // Only the local position is reset here; the local rotation stays as it was,
                // unlike the side cameras in PlayCameraAni.
                m_TransCameraMain.parent = gtNode.m_TransCameraAnchor;
                m_TransCameraMain.localPosition = Vector3.zero;
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,gtNode.m_TransCameraAnchor can not be null.");
            }

            if (gtNode.m_TransCameraLookAt != null)
            {
                m_CameraMainLookAt.target = gtNode.m_TransCameraLookAt;
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,gtNode.m_TransCameraLookAt can not be null.");
            }

            if (gtNode.m_AniCamera != null)
            {
                // PlayMode.StopAll stops any other clip on this Animation before the default clip
                // plays, so isPlaying then reflects only this shot.
                gtNode.m_AniCamera.Play( PlayMode.StopAll );

                while ( gtNode.m_AniCamera.isPlaying )
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,aniCamera can not be null.");
            }
        }

        // At part 2 the left and right pose cuts run straight after the walk shots, inside this
        // same coroutine.
        if (CatWalkBattleData.MovePart == 2)
        {
            IEnumerator itor = PlayCutCameraAni();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private IEnumerator PlayCutCameraAni()
    {
        // Plays the left and right pose packs side by side for the current part. Step i starts
        // node i of each pack at once and then waits until both started animations stop, so the
        // shorter pack sits idle for the steps it lacks. For example, 3 left nodes and 2 right
        // nodes give 3 steps, and the last plays only the left camera. Except at part 0, the side
        // cameras are first swung into view with PlayCameraIn.
        CameraAniPack gtLeftPack = m_AniPackCameraLeftPose[CatWalkBattleData.MovePart];
        CameraAniPack gtRightPack = m_AniPackCameraRightPose[CatWalkBattleData.MovePart];

        if (CatWalkBattleData.MovePart != 0)
        {
            PlayCameraIn(true);
        }

        int nLeftLen = 0;
        int nRightLen = 0;

        if (gtLeftPack != null)
        {
            nLeftLen = gtLeftPack.m_ArrCameraAniNode.Length;
        }

        if (gtRightPack != null)
        {
            nRightLen = gtRightPack.m_ArrCameraAniNode.Length;
        }

        int nLen = Mathf.Max( nLeftLen, nRightLen);

        for (int i = 0; i < nLen; i++)
        {
            Animation aniLeft = null;
            Animation aniRight = null;

            if ( gtLeftPack != null && i < gtLeftPack.m_ArrCameraAniNode.Length)
            {
                CameraAniNode gtNode = gtLeftPack.m_ArrCameraAniNode[i];
                if ( gtNode != null)
                {
                    PlayCameraAni(m_TransCameraLeft, m_CameraLeftLookAt, gtNode);
                    if (gtNode.m_AniCamera != null)
                    {
                        aniLeft = gtNode.m_AniCamera;
                    }
                }
            }

            if (gtRightPack != null && i < gtRightPack.m_ArrCameraAniNode.Length)
            {
                CameraAniNode gtNode = gtRightPack.m_ArrCameraAniNode[i];
                if (gtNode != null)
                {
                    PlayCameraAni(m_TransCameraRight, m_CameraRightLookAt, gtNode);
                    if (gtNode.m_AniCamera != null)
                    {
                        aniRight = gtNode.m_AniCamera;
                    }
                }
            }

            // A side with no node, or no Animation, for this step counts as finished, so it never
            // holds the loop.
            while ((aniLeft != null && aniLeft.isPlaying) || (aniRight != null && aniRight.isPlaying))
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Attaches a side camera to the node's anchor at local zero, turned 180 degrees about Y. It
    /// then aims that camera's look-at at the node's target and starts the node's animation without
    /// waiting; PlayCutCameraAni does the waiting. Missing pieces are logged and skipped.
    /// </summary>
    private void PlayCameraAni(Transform tranCamera, LookAtTarget cameraLook, CameraAniNode aniNode)
    {
        // 1.设置摄像机挂点
        if (aniNode.m_TransCameraAnchor != null)
        {
            tranCamera.parent = aniNode.m_TransCameraAnchor;
            tranCamera.localPosition = Vector3.zero;
            tranCamera.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_TransCameraAnchor can not be null.");
        }

        // 2.设置摄像机观察点
        if (aniNode.m_TransCameraLookAt != null)
        {
            cameraLook.target = aniNode.m_TransCameraLookAt;
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_TransCameraLookAt can not be null.");
        }

        // 3.播放摄像机动画
        if (aniNode.m_AniCamera != null)
        {
            aniNode.m_AniCamera.Play();
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_AniCamera can not be null.");
        }
    }

    /// 摄像机切入
    /// @isRandom true时为随机播放某个
    private void PlayCameraIn(bool isRandom)
    {
        // m_isCameraInScreen makes in and out alternate: calling PlayCameraIn again before a
        // PlayCameraOut does nothing, and the reverse holds too. When isRandom is false, group 0
        // is used.
        if ( !m_isCameraInScreen )
        {
            m_isCameraInScreen = true;

            Messenger.Broadcast("CATWALK_TURN_CAMERA_BLACK");

            int nIndex = 0;

            if (isRandom)
            {
                nIndex = UnityEngine.Random.Range(0, m_CamerAniIn.Length - 1);
            }

            TweenCameraViewRectMoveControl[] gtArrAni = m_CamerAniIn[nIndex].m_CameraAni;

            for (int i = 0; i < gtArrAni.Length; i++)
            {
                gtArrAni[i].Play();
            }
        }
    }

    /// 摄像机切出
    /// @isRandom true时为随机播放某个
    private void PlayCameraOut(bool isRandom)
    {
        // Mirrors PlayCameraIn, but checks each tween for null and logs the index of any missing
        // one instead of stopping.
        if (m_isCameraInScreen)
        {
            m_isCameraInScreen = false;

            Messenger.Broadcast("CATWALK_TURN_CAMERA_LIGHT");

            int nIndex = 0;

            if (isRandom)
            {
                nIndex = UnityEngine.Random.Range(0, m_CamerAniOut.Length - 1);
            }

            TweenCameraViewRectMoveControl[] gtArrAni = m_CamerAniOut[nIndex].m_CameraAni;

            for (int i = 0; i < gtArrAni.Length; i++)
            {
                if (gtArrAni[i] != null)
                {
                    gtArrAni[i].Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayCameraOut, gtArrAni[i] == null , i : " + i);
                }
            }
        }
    }

    // 判断是否为左边的人物移动
    private bool CheckIsLeftGroup(byte nPos)
    {
        // Slots 0 to 2 belong to the left side and 3 to 5 to the right. Any other value logs an
        // error and counts as right; for example, 4 returns false and 9 logs and returns false.
        if (nPos >= 0 && nPos <= 2)
        {
            return true;
        }
        else if (nPos >= 3 && nPos <= 5)
        {
            return false;
        }
        else
        {
            Debug.LogError("CatWalkScene PlayMoveAni,nPos out of range , " + nPos + " not in 0~2 && 3~5");
            return false;
        }
    }

    private void ResetLeftDancePoseLevel( byte nPct )
    {
        // Converts a click or score total into the left FSM's nPoseLevel through
        // CatWalkBattleData.GetPoseLevel. BeginPlayerAni sets both sides to level 0 at the start
        // of every part, and tempo or server scores raise it later.
        if (m_FsmLeftCatWalk == null)
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel, m_FsmLeftCatWalk can not be null.");
            return;
        }

        FsmInt gtFsmPoseLevel = m_FsmLeftCatWalk.FsmVariables.GetFsmInt("nPoseLevel");
        if (gtFsmPoseLevel != null)
        {
            gtFsmPoseLevel.Value = CatWalkBattleData.GetPoseLevel(nPct);
        }
        else
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel,gtFsmPoseLevel can not be null.");
        }
    }

    private void ResetRightDancePoseLevel( byte nPct )
    {
        // Same as ResetLeftDancePoseLevel, but writes the right FSM's nPoseLevel.
        if (m_FsmRightCatWalk == null)
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel, m_FsmRightCatWalk can not be null.");
            return;
        }

        FsmInt gtFsmPoseLevel = m_FsmRightCatWalk.FsmVariables.GetFsmInt("nPoseLevel");
        if (gtFsmPoseLevel != null)
        {
            gtFsmPoseLevel.Value = CatWalkBattleData.GetPoseLevel(nPct);
        }
        else
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel,gtFsmPoseLevel can not be null.");
        }
    }

    private void OnCatWalkRequestFightDataRes(GameMsgBase msg)
    {
        // Clearing the join flag makes the next SendGetNextRoundInfo show the normal switching
        // screen rather than the waiting one.
        CatWalkBattleData.IsInJoinWaitting = false;
        Debug.Log("===OnCatWalkRequestFightDataRes===");
        StartCoroutine("StartCatWalk");
    }

    private void OnCatWalkNotifyFightScore(GameMsgBase msg)
    {
        // Adds the per-round bytes into nPct and applies the sum to the side whose role ID
        // matches; an ID that matches neither side is ignored. For example, the list 3, 4, 1 gives
        // 8. A null list leaves nPct at 0.
        GameMsg_S2C_TShow_NotifyRoleScore scoreMsg = (GameMsg_S2C_TShow_NotifyRoleScore)msg;

        byte nPct = 0;
        List<byte> gtListRound = scoreMsg.m_listRound;
        if (gtListRound != null)
        {
            for (int i = 0; i < gtListRound.Count; i++)
            {
                nPct += gtListRound[i];
            }
        }

        if (scoreMsg.m_nRoleID == CatWalkBattleData.LeftPlayerInfo.m_nRoleID)
        {
            ResetLeftDancePoseLevel(nPct);
        }
        else if (scoreMsg.m_nRoleID == CatWalkBattleData.RightPlayerInfo.m_nRoleID)
        {
            ResetRightDancePoseLevel(nPct);
        }
    }

    /// <summary>
    /// Loads a round behind the switching screen: music first, then both players. It reports 10, 50
    /// and 100 percent on screen and 50 and 100 to the server. It then waits for the switching
    /// animation and for every player's load to finish, clears those progress records and
    /// broadcasts CATWALK_ROUNDSWITCH_BEGIN. OnMessengerCutSceneFinishPlay, the
    /// CATWALK_ROUNDSWITCH_END listener, then starts the move parts.
    /// </summary>
    private IEnumerator StartCatWalk()
    {
        ///  进场景播放Loading
        Debug.Log("====StartCatWalk====");
        CatWalkSwitching_Control.SetSwitchingProgress( 10 );

        // 1. 加载背景音乐
        IEnumerator itor = LoadMusic();
        // Nested iterators are stepped by hand with one yield null per step. Their own yielded
        // values are never read, so each inner yield waits exactly one frame.
        while (itor.MoveNext())
        {
            yield return null;
        }

        /// 2. 创建玩家
        Debug.Log("-CreateCurRoundPlayers-");
        CatWalkSwitching_Control.SetSwitchingProgress(50);

        SendLoadProgress( 50 );

        itor = CreateCurRoundPlayers();
        while (itor.MoveNext())
        {
            yield return null;
        }

        /// 3. 玩家Loading完成，播放淡出切换画面，进入场景
        Debug.Log("-SwitchingPlaying-");
        CatWalkSwitching_Control.SetSwitchingProgress(100);

        SendLoadProgress( 100 );

        while ( CatWalkSwitching_Control.IsCatWalkSwitchingPlaying )
        {
            yield return null;
        }

        // Also waits for the other client's progress, reported through the server, not just this
        // one's.
        while (!CatWalkBattleData.CheckIsAllPlayerLoadFinish())
        {
            yield return null;
        }

        /// 进场景屏蔽掉
        CatWalkBattleData.ClearPlayerProgress();

        /// 切换画面播放完毕以后的处理
        Messenger.Broadcast("CATWALK_ROUNDSWITCH_BEGIN", MessengerMode.DONT_REQUIRE_LISTENER);
        CatWalkSwitching_Control.HideSwitching();
    }

    /// 切换镜头动画完成，开始播放场景动画
    private void OnMessengerCutSceneFinishPlay()
    {
        // Starts each round. The BGM begins, MovePart returns to 0 and both FSMs get isPart1 true,
        // which OnFSMFinishMove clears once the first part ends. PlayCatWalk then begins part 0.
        PlayBGM();
        CatWalkBattleData.MovePart = 0;

        if (m_FsmLeftCatWalk != null)
        {
            if (m_FsmLeftCatWalk.FsmVariables != null)
            {
                FsmBool gtFsmBool = m_FsmLeftCatWalk.FsmVariables.GetFsmBool("isPart1");
                if (gtFsmBool != null)
                {
                    gtFsmBool.Value = true;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmLeftCatWalk.FsmVariables == null");
            }
        }
        else
        {
            Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmLeftCatWalk == null");
        }

        if (m_FsmRightCatWalk != null)
        {
            if (m_FsmRightCatWalk.FsmVariables != null)
            {
                FsmBool gtFsmBool = m_FsmRightCatWalk.FsmVariables.GetFsmBool("isPart1");
                if (gtFsmBool != null)
                {
                    gtFsmBool.Value = true;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmRightCatWalk.FsmVariables == null");
            }
        }
        else
        {
            Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmRightCatWalk == null");
        }

        StartCoroutine( PlayCatWalk() );
    }

    // 发送FSM动画播放事件
    private void BeginPlayerAni()
    {
        // Each part starts with both pose levels at 0. The tempo control runs only from part 1 on,
        // and only when the local player is the left one; from part 2 it is first reset to its
        // next time. Both FSMs then receive the BeginMove event for the current part.
        ResetLeftDancePoseLevel(0);
        ResetRightDancePoseLevel(0);

        if (CatWalkBattleData.MovePart != 0 && CommonLogicData.IsMainPlayer(CatWalkBattleData.LeftPlayerID))
        {
            CatWalkTempoControl gtControl = CatWalkTempoControl.Instance;
            if (gtControl != null)
            {
                if (CatWalkBattleData.MovePart > 1)
                {
                    gtControl.ResetToNextTime();
                }
                gtControl.Play();
            }
        }

        SendFsmMoveEvent( true, CatWalkBattleData.MovePart);
        SendFsmMoveEvent(false, CatWalkBattleData.MovePart);
    }

    // 创建人物
    private IEnumerator CreateCurRoundPlayers()
    {
        // Builds the left player and then the right one, one after the other. Only then are both
        // linked to the FSMs and the move positions reset, so the FSMs get PlayerObject only after
        // both players are built.
        IEnumerator itor = null;

        itor = CreatePlayer(true);
        while (itor.MoveNext())
        {
            yield return null;
        }


        itor = CreatePlayer(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 设置FSM信息
        InitFSMPlayerObject();
        m_FsmLeftCatWalk.SendEvent("ResetAllMovePos");
        m_FsmRightCatWalk.SendEvent("ResetAllMovePos");
    }

    /// 创建玩家
    private IEnumerator CreatePlayer(bool isLeft)
    {
        // Reuses the side's existing player if there is one, which sets isCreate to false;
        // otherwise it clones the boy or girl prefab, builds role logic on it and stores the
        // result. Either way the player is then dressed from the side's battle info. A reused body
        // is reverted and its parts reloaded one at a time, while a new one is built in one
        // CreatePhysics call and parked at m_transHide. Cloth effects are then cleared, gene
        // effects rebuilt, and listed cloth effects loaded.
        CatWalkBattlePlayerInfo gtBattleInfo = null;
        PlayerBase player = null;
        bool isCreate = true;

        if (isLeft)
        {
            if (m_LeftPlayer != null)
            {
                player = m_LeftPlayer;
                isCreate = false;
            }
            gtBattleInfo = CatWalkBattleData.LeftPlayerInfo;
        }
        else
        {
            if (m_RightPlayer != null)
            {
                player = m_RightPlayer;
                isCreate = false;
            }
            gtBattleInfo = CatWalkBattleData.RightPlayerInfo;
        }

        // 如果没有,就需要创建
        if (player == null)
        {
            if (CommonLogicData.UnityLogic != null)
            {
                /// 3.1. 创建玩家
                BriefAttr attr = new BriefAttr();
                attr.m_nRoleID = gtBattleInfo.m_nRoleID;
                attr.m_strRoleName = string.Empty;

                // With no battle info, the gender defaults to boy.
                if (gtBattleInfo != null)
                {
                    attr.m_bIsBoy = gtBattleInfo.m_isBoy;
                }
                else
                {
                    attr.m_bIsBoy = true;
                }

                GameObject playerObj = null;

                if (attr.m_bIsBoy)
                {
                    playerObj = (GameObject)GameObject.Instantiate( m_preBoyObj );
                    playerObj.transform.localScale = m_preBoyObj.transform.localScale;
                }
                else
                {
                    playerObj = (GameObject)GameObject.Instantiate(m_preGirlObj);
                    playerObj.transform.localScale = m_preGirlObj.transform.localScale;
                }

                if (playerObj != null)
                {
                    playerObj.SetActive(true);

                    player = CommonLogicData.UnityLogic.CreateRoleLogic(playerObj, attr, true, null, null, false);
                    player.RoleBody = playerObj;
                    // Each new player gets its own PlayerGene; its genes are cleared and refilled
                    // further down on every call, reused players included.
                    player.RoleGene = new PlayerGene();

                    if (isLeft)
                    {
                        // The GameObject name carries the side and the role ID, which tells the
                        // two clones apart in the hierarchy.
                        playerObj.name = "CatWalkLeftPlayer_" + gtBattleInfo.m_nRoleID;
                        m_LeftPlayer = player;
                    }
                    else
                    {
                        playerObj.name = "CatWalkRightPlayer_" + gtBattleInfo.m_nRoleID;
                        m_RightPlayer = player;
                    }
                }
                else
                {
                    Debug.LogError("CatWalkScene CreatePlayer,PlayerObj can not be null.");
                }
            }
            else
            {
                Debug.LogError("CatWalkScene CreatePlayer,CommonLogicData.UnityLogic can not be null.");
            }
        }

        /// 3.2. 设置玩家装扮并显示
        if (gtBattleInfo != null)
        {
            if (gtBattleInfo.m_ClothGroup != null)
            {
                player.IsToShow = true;

                /// 获取之前选择的服装列表
                List<ClothGroupItemInfo> gtClothItems = gtBattleInfo.m_ClothGroup.m_listClothes;
                if (player != null)
                {
                    IEnumerator itor = null;

                    // 已有人物则还原身体并重新加载部件
                    if (!isCreate)
                    {
                        // A reused player is first reverted to its base body, so the new outfit
                        // replaces the previous round's parts instead of adding to them.
                        itor = player.RevertBodyAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        if (gtClothItems != null)
                        {
                            for (int i = 0; i < gtClothItems.Count; i++)
                            {
                                CItemInfo itemInfo = ItemDataMgr.GetByID(gtClothItems[i].m_nItemID);
                                if (itemInfo != null)
                                {
                                    string partResName = itemInfo.m_strAtlas + ".clh";
                                    itor = player.LoadBodyPartAsync(gtClothItems[i].m_nItemID, (ItemCloth_Type)itemInfo.GetClothPos(), partResName);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Dictionary<ItemCloth_Type, string> dicCloths = new Dictionary<ItemCloth_Type, string>();

                        if (gtClothItems != null)
                        {
                            for (int i = 0; i < gtClothItems.Count; i++)
                            {
                                CItemInfo itemInfo = ItemDataMgr.GetByID(gtClothItems[i].m_nItemID);

                                if (itemInfo != null)
                                {
                                    string partResName = itemInfo.m_strAtlas + ".clh";
                                    // The map holds one resource per cloth position.
                                    // Dictionary.Add throws when a second item maps to a position
                                    // already present, and that ends the coroutine.
                                    dicCloths.Add( (ItemCloth_Type)((int)itemInfo.GetClothPos()), partResName );
                                }
                            }
                        }

                        itor = player.CreatePhysics(false, dicCloths);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        player.transform.position = m_transHide.position;
                    }

                    // 初始化饰品
                    for (int i = 0; i < 21; i++)
                    {
                        // Every position index from 0 to 20 is cleared, whether or not the current
                        // outfit uses it, so no cloth effect left on a reused player survives.
                        itor = player.UnloadClothEffect((ItemCloth_Type)i);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }

                    // 先还原基因表现所有特效
                    itor = player.RevertEffectAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    // 加入基因
                    player.RoleGene.ClearAllGene();
                    // Genes are replaced, not merged: after the clear, each gene is added to
                    // RoleGene and its effect attached with its two parameters.
                    Dictionary<ushort, GeneData> gtDicGene = gtBattleInfo.m_dicGeneData;
                    if (gtDicGene != null)
                    {
                        foreach (KeyValuePair<ushort, GeneData> kv in gtDicGene)
                        {
                            GeneData gtGene = kv.Value;
                            player.RoleGene.AddGene(gtGene);
                            player.AddEffectPartSync(gtGene.nGeneID, gtGene.nParam1, gtGene.nParam2, false);
                        }
                    }

                    // 再装饰品
                    Dictionary<uint, uint> gtDicEffect = gtBattleInfo.m_ClothGroup.m_effectTypeToID;
                    if (gtDicEffect != null)
                    {
                        // Only items whose ID is a key in m_effectTypeToID get an effect, loaded
                        // with the mapped value at the item's cloth position and in the item's
                        // cloth color.
                        for (int i = 0; i < gtClothItems.Count; i++)
                        {
                            uint nItemID = gtClothItems[i].m_nItemID;
                            if (gtDicEffect.ContainsKey(nItemID))
                            {
                                CItemInfo itemInfo = ItemDataMgr.GetByID(nItemID);
                                if (itemInfo != null)
                                {
                                    itor = player.LoadClothEffect(gtDicEffect[nItemID], (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                            }
                        }
                        player.IsToShow = true;
                    } 

                }
            }
            else
            {
                Debug.Log("CatWalkScene CreatePlayer,gtBattleInfo.m_ClothGroup can not be null.Is no ID ? : " + gtBattleInfo.m_nRoleID);
            }
        }
        else
        {
            Debug.Log("CatWalkScene CreatePlayer,gtBattleInfo can not be null.Is no ID ? : " + gtBattleInfo.m_nRoleID);
        }
    }

    private void DestoryAllPlayer()
    {
        // Called from OnReleaseScene after all coroutines have stopped, so no load still running
        // uses the players as they are destroyed.
        if (m_LeftPlayer != null)
        {
            m_LeftPlayer.DestroyPlayerImmediate();
        }
        if (m_RightPlayer != null)
        {
            m_RightPlayer.DestroyPlayerImmediate();
        }
    }

}
