/*
 * Drives a lantern stage-select scene through a PlayMaker FSM on the same object. Public methods
 * set FSM int variables and send named events to open the book, move the camera or fade parts out.
 * The private Finish methods run the stored callbacks and then clear them, so each callback fires
 * at most once. Stage objects are kept in four per-zone dictionaries keyed by stage index. After
 * the book opens, data from LanternData fills them in, and clicking an active stage sends a story
 * or stage-info request to the server.
 */
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanternScene : IScenceType
{
      public delegate void OnFinished();

    /// <summary>
    /// Single slot for the pending completion callback: each setter overwrites the earlier one, and
    /// a Finish method calls it once and then sets it to null.
    /// </summary>
    public OnFinished m_OnFinished;
    /// <summary>
    /// A separate slot for camera-move completion, so ChangeMap can hold the caller's callback and
    /// ShowMap at the same time.
    /// </summary>
    public OnFinished m_OnCameraFinished;

    private PlayMakerFSM m_PlayMaker;
    /// <summary>
    /// True while an animation is pending: the OpenMagicBook coroutine waits on it, and
    /// PreviousPage and NextPage act only while it is set.
    /// </summary>
    private bool m_bNeedPlayAni;

    /// <summary>
    /// Sets the flag before sending ShowBook, then yields each frame until FinishPlayAnimation,
    /// PreviousPage or NextPage clears it; if m_PlayMaker is null no event is sent, but the loop
    /// still waits.
    /// </summary>
    public IEnumerator OpenMagicBook()
    {
        m_bNeedPlayAni = true;

        if (null != m_PlayMaker)
        {
            m_PlayMaker.SendEvent("ShowBook");
        }

        while (m_bNeedPlayAni)
        {
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Stores the callback instead of waiting; a later write to m_OnFinished before the FSM
    /// finishes replaces it.
    /// </summary>
    public void OpenMagicBook(OnFinished onFinished)
    {
        m_OnFinished = onFinished;

        if (null != m_PlayMaker)
        {
            m_PlayMaker.SendEvent("ShowBook");
        }
    }
    
    /// <summary>
    /// Moves the camera to direction 0 with ShowMap as the camera callback, so the book opens at
    /// the chosen zone once the move completes; onFinished waits in m_OnFinished for whichever
    /// Finish method runs it.
    /// </summary>
    public void ChangeMap(OnFinished onFinished)
    {
        m_OnFinished = onFinished;

        MoveCamerToStage(0, ShowMap);
    }

    public void MoveCamerToStage(int dir, OnFinished onFinished)
    {
        m_OnCameraFinished = onFinished;

        if (null != m_PlayMaker)
        {
            // The direction is written before the event so the FSM reads the new value when it
            // handles MoveCameraTo; if the variable is missing, the event is still sent.
            FsmInt dirTest = m_PlayMaker.FsmVariables.FindFsmInt("showLookDirection");

            if (null != dirTest)
            {
                dirTest.Value = dir;
            }

            m_PlayMaker.SendEvent("MoveCameraTo");
        }
    }

    /// <summary>
    /// At most one control per type, because RegisterTweenAlphaControl refuses a type that is
    /// already present.
    /// </summary>
    private Dictionary<LanternTweenAlphaType, LanternTweenAlphaControl> m_DicTweenAlphaControl = new Dictionary<LanternTweenAlphaType, LanternTweenAlphaControl>();

    /// <summary>
    /// Returns true only when the control was added; a null control, the NULL type or an
    /// already-registered type return false and leave the existing entry unchanged.
    /// </summary>
    public bool RegisterTweenAlphaControl(LanternTweenAlphaControl control)
    {
        bool bIsDone = false;

        if (null != control && control.TweenAlphaType != LanternTweenAlphaType.NULL)
        {
            if (!m_DicTweenAlphaControl.ContainsKey(control.TweenAlphaType))
            {
                m_DicTweenAlphaControl.Add(control.TweenAlphaType, control);

                bIsDone = true;
            }
        }

        return bIsDone;
    }

    public void DeregisterTweenAlphaControl(LanternTweenAlphaType type)
    {
        if (m_DicTweenAlphaControl.ContainsKey(type))
        {
            m_DicTweenAlphaControl.Remove(type);
        }
    }

    /// <summary>
    /// Types with no registered control are skipped. Example: for [A, B] with only B registered,
    /// only B fades, the callback is stored and the flag is set. If none match, neither the
    /// callback nor the flag changes.
    /// </summary>
    public void DoTweenAlphaFadeOut(List<LanternTweenAlphaType> typeList, string animationName, OnFinished onFinished)
    {
        LanternTweenAlphaControl control = null;

        int count = typeList.Count;

        for (int i = 0; i < count; i++)
        {
            control = GetLanternTweenAlphaControlByType(typeList[i]);

            if (null != control)
            {
                m_OnFinished = onFinished;
                control.DoAlphaFadeOut(gameObject, animationName);
                m_bNeedPlayAni = true;

                control = null;
            }
        }
    }

    /// <summary>
    /// Resets every registered control, including ones that were not part of the last fade.
    /// </summary>
    public void FinishTweenAlphaFadeOut()
    {
        foreach (KeyValuePair<LanternTweenAlphaType, LanternTweenAlphaControl> pair in m_DicTweenAlphaControl)
        {
            pair.Value.ResetTweenAlpha();
        }
    }

    /// <summary>
    /// Checks zones 1 to 4 in order and returns the first match's TransCenter, so a stage index
    /// present in zones 2 and 4 resolves to zone 2; returns null when no zone has it.
    /// </summary>
    public Transform GetGuideTrans(byte stageIndex)
    {
        Transform trans = null;
        LanternStageBehaviour stage = null;

        if (null != m_DicZone_1 && m_DicZone_1.ContainsKey(stageIndex))
        {
            stage = m_DicZone_1[stageIndex];
        }
        else if (null != m_DicZone_2 && m_DicZone_2.ContainsKey(stageIndex))
        {
            stage = m_DicZone_2[stageIndex];
        }
        else if (null != m_DicZone_3 && m_DicZone_3.ContainsKey(stageIndex))
        {
            stage = m_DicZone_3[stageIndex];
        }
        else if (null != m_DicZone_4 && m_DicZone_4.ContainsKey(stageIndex))
        {
            stage = m_DicZone_4[stageIndex];
        }

        if (null != stage)
        {
            trans = stage.TransCenter;
        }

        return trans;
    }

    private LanternTweenAlphaControl GetLanternTweenAlphaControlByType(LanternTweenAlphaType type)
    {
        LanternTweenAlphaControl control = null;

        if (m_DicTweenAlphaControl.ContainsKey(type))
        {
            control = m_DicTweenAlphaControl[type];
        }
        
        return control;
    }

    /// <summary>
    /// One dictionary per zone, keyed by the stage's m_nStage.
    /// </summary>
    private Dictionary<byte, LanternStageBehaviour> m_DicZone_1 = new Dictionary<byte, LanternStageBehaviour>();
    private Dictionary<byte, LanternStageBehaviour> m_DicZone_2 = new Dictionary<byte, LanternStageBehaviour>();
    private Dictionary<byte, LanternStageBehaviour> m_DicZone_3 = new Dictionary<byte, LanternStageBehaviour>();
    private Dictionary<byte, LanternStageBehaviour> m_DicZone_4 = new Dictionary<byte, LanternStageBehaviour>();

    /// <summary>
    /// Stages whose m_nZone is outside 1 to 4 are stored nowhere but are still marked registered;
    /// Dictionary.Add throws if the same stage index is added twice to one zone.
    /// </summary>
    private void RegisterStageItem(LanternStageBehaviour stage)
    {
        if (null != stage)
        {
            if (stage.m_nZone == 1)
            {
                m_DicZone_1.Add(stage.m_nStage, stage);
            }
            else if (stage.m_nZone == 2)
            {
                m_DicZone_2.Add(stage.m_nStage, stage);
            }
            else if (stage.m_nZone == 3)
            {
                m_DicZone_3.Add(stage.m_nStage, stage);
            }
            else if (stage.m_nZone == 4)
            {
                m_DicZone_4.Add(stage.m_nStage, stage);
            }

            stage.SetRegisterState(true);
        }
    }

    /// <summary>
    /// Applies each brief info (active, stars, story) to the stage in the chosen zone. This needs
    /// m_ChoosedZone between 1 and 4 and every listed m_StageIndex registered in that zone, because
    /// the dictionary indexer throws for a missing key.
    /// </summary>
    private void InitStageInfo()
    {
        Dictionary<byte, LanternStageBehaviour> dicSelectStage = null;
            
        if (LanternData.m_ChoosedZone == 1)
        {
            dicSelectStage = m_DicZone_1;
        }
        else if (LanternData.m_ChoosedZone == 2)
        {
            dicSelectStage = m_DicZone_2;
        }
        else if (LanternData.m_ChoosedZone == 3)
        {
            dicSelectStage = m_DicZone_3;
        }
        else if (LanternData.m_ChoosedZone == 4)
        {
            dicSelectStage = m_DicZone_4;
        }

        if(null != LanternData.m_CurZoneInfo)
        {
            List<LanternZoneStageBriefInfo> curInfo = LanternData.m_CurZoneInfo.m_StageList;
            LanternZoneStageBriefInfo zoneInfo = null;
            LanternStageBehaviour stage = null;

            for (int i = 0; i < curInfo.Count; i++)
            {
                zoneInfo = curInfo[i];

                if (null != zoneInfo)
                {
                    stage = dicSelectStage[zoneInfo.m_StageIndex];
                    
                    if(null != stage)
                    {
                        stage.SetStageInfo(zoneInfo.m_IsActived, zoneInfo.m_StarGained, zoneInfo.m_HasStory);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clearing the flag before sending the event allows only one page turn per pending animation;
    /// further calls do nothing until the flag is set again.
    /// </summary>
    private void PreviousPage()
    {
        if (m_bNeedPlayAni && null != m_PlayMaker)
        {
            m_bNeedPlayAni = false;

            m_PlayMaker.SendEvent("TurnPageBack");
        }
    }

    private void NextPage()
    {
        if (m_bNeedPlayAni && null != m_PlayMaker)
        {
            m_bNeedPlayAni = false;

            m_PlayMaker.SendEvent("TurnPage");
        }
    }

    /// <summary>
    /// Writes the chosen zone to showBookIndex before OpenBook, so the book opens on that zone's
    /// page.
    /// </summary>
    private void ShowMap()
    {
        if (null != m_PlayMaker)
        {
            FsmInt bookIndex = m_PlayMaker.FsmVariables.FindFsmInt("showBookIndex");

            if (null != bookIndex)
            {
                bookIndex.Value = LanternData.m_ChoosedZone;
            }

            m_PlayMaker.SendEvent("OpenBook");
        }
    }

    /// <summary>
    /// Same camera move as MoveCamerToStage(0), but it leaves m_OnCameraFinished untouched.
    /// </summary>
    private void HideMap()
    {
        if (null != m_PlayMaker)
        {
            FsmInt dirTest = m_PlayMaker.FsmVariables.FindFsmInt("showLookDirection");

            if (null != dirTest)
            {
                dirTest.Value = 0;
            }

            m_PlayMaker.SendEvent("MoveCameraTo");
        }
    }

    /// <summary>
    /// Clearing the flag first releases the OpenMagicBook coroutine; the callback then fires once.
    /// </summary>
    private void FinishPlayAnimation()
    {
        m_bNeedPlayAni = false;

        if(null != m_OnFinished)
        {
            m_OnFinished();

            m_OnFinished = null;
        }
    }

    /// <summary>
    /// Stage state is refreshed before the callback runs, so the callback sees the updated stages.
    /// </summary>
    private void FinishOpenBook()
    {
        InitStageInfo();

        if (null != m_OnFinished)
        {
            m_OnFinished();

            m_OnFinished = null;
        }
    }

    private void FinishCloseBook()
    {
        if (null != m_OnFinished)
        {
            m_OnFinished();

            m_OnFinished = null;
        }
    }

    /// <summary>
    /// Runs the general callback before the camera one; after ChangeMap this means onFinished runs
    /// before ShowMap opens the book.
    /// </summary>
    private void FinishLookStage()
    {
        if (null != m_OnFinished)
        {
            m_OnFinished();

            m_OnFinished = null;
        }

        if (null != m_OnCameraFinished)
        {
            m_OnCameraFinished();

            m_OnCameraFinished = null;
        }
    }

    /// <summary>
    /// A pending camera callback takes priority; without one, the book opens at index 0.
    /// </summary>
    private void FinishMoveBackCamera()
    {
        if (null != m_OnCameraFinished)
        {
            m_OnCameraFinished();

            m_OnCameraFinished = null;
        }
        else if (null != m_PlayMaker)
        {
            FsmInt bookIndex = m_PlayMaker.FsmVariables.FindFsmInt("showBookIndex");

            if (null != bookIndex)
            {
                bookIndex.Value = 0;
            }

            m_PlayMaker.SendEvent("OpenBook");
        }
    }
    
    /// <summary>
    /// Inactive stages are ignored. An active stage becomes the chosen stage: with a story it
    /// requests the StageStart story, otherwise its zone-stage info. Each request then waits for
    /// its matching result or fail message.
    /// </summary>
    private void OnClickStage(GameObject go)
    {
        if (null != go)
        {
            LanternStageBehaviour stage = go.GetComponent<LanternStageBehaviour>();

            if(null != stage && stage.m_bIsActived)
            {
                LanternData.m_ChoosedStage = stage.m_nStage;

                if (stage.m_bHasStory)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestLanternStory()
                    {
                        m_StoryType = (int)LanternStroyType.StageStart,
                        m_IsMainStage = true,
                        m_ZoneID = stage.m_nZone,
                        m_StageID = stage.m_nStage
                    });

                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
                }
                else
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestZoneStageInfo()
                    {
                        m_IsMainStage = true,
                        m_ZoneIndex = stage.m_nZone,
                        m_StageIndex = stage.m_nStage
                    });

                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
                }
            }
        }
    }

    void Awake()
    {
        // Every FSM call in this class checks m_PlayMaker for null, so a missing component turns
        // those calls into no-ops.
        m_PlayMaker = gameObject.GetComponent<PlayMakerFSM>();

        // 把VSync设为待机的值
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;
    }

    /// <summary>
    /// 玩家进入LanternScene
    /// </summary>
    /// <param name="bNewStyle">玩家是否需要改变动画状态</param>
    public void PlayerEnterScene(bool bNewStyle)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (bNewStyle && null != mainPlayer)
        {
            mainPlayer.CurrentStyle = PlayerStyleType.World;			
        }
    }

    /// <summary>
    /// 玩家进入LanternScene
    /// </summary>
    /// <param name="bNewStyle">玩家是否需要改变动画状态</param>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);

        yield return null;
    }
}
