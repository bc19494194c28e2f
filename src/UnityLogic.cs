/*
 * Implements IUnityLogic by forwarding player creation, scene switching, UI, platform and
 * analytics calls to client managers such as PlayerManager, SceneSwitchMgr, UIMgr and
 * SwitchingControl. Each coroutine method steps the inner enumerator with MoveNext and yields null
 * once per step, so the caller waits frames but never sees the inner yielded values. JudgeInStage,
 * IsInShowUI and AddAnimationEvent add their own logic. AddCompent attaches scene logic components
 * to the current scene object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;

public class UnityLogic : IUnityLogic
{
    #region PlayerApi

    public PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf)
    {
        // This overload always passes true for dontDestroyOnLoad.
        return PlayerManager.CreateLogic(briefAttr, bVisible, itemBuf, geneBuf, true);
    }

    public PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        return PlayerManager.CreateLogic(briefAttr, bVisible, itemBuf, geneBuf, dontDestroyOnLoad);
    }

    public PlayerBase CreateRoleLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        return PlayerManager.CreateLogic(targetObject, briefAttr, bVisible, itemBuf, geneBuf, dontDestroyOnLoad);
    }

    public PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO)
    {
        return PlayerManager.CopyLogic(srcPlayer, targetGO);
    }
    #endregion

    #region Distribute

    public IEnumerator BackToWorld(UIFlag flag, BackToWorldData data)
    {
        // The world scene switch carries the UI flag and return data into SwitchToScence.
        IEnumerator itor = SceneSwitchMgr.SwitchToScence(new WorldSceneSwitch(flag, data));
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    #endregion

    #region UI
    public bool JudgeInStage()
    {
        // The result is false only when a current scene exists, it has no StageScene component,
        // and no room match is active.
        bool isIn = false;
        if (null != CSceneBehaviour.Current)
        {
            StageScene sceneComponent = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (null != sceneComponent)
            {
                isIn = true;
            }
        }
        else
        {
            // With no current scene at all, the player is treated as being in a stage.
            isIn = true;
        }//end if
        
        if (PrideLor.Client.Logic.Room.RoomData.HasInMatch)
        {
            isIn = true;
        }

        return isIn;
    }
    
    public void ShowUISync(UIFlag showID, object exData)
    {
        UIMgr.ShowUISync(showID, exData);
    }

    public void ShowUISync(UIFlag showID, object exData, UIFlag hideID)
    {
        UIMgr.ShowUISync(showID, exData, hideID);
    }

    public IEnumerator ShowUIAsync(UIFlag showID, object exData)
    {
        IEnumerator itor = UIMgr.ShowUIAsync(showID, exData);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void HideUI(UIFlag hideID)
    {
        UIMgr.HideUI(hideID);
    }
   
    public IEnumerator DestoryAllUIAsync()
    {
        IEnumerator itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public IEnumerator LoadMatch(byte[] stageInfo)
    {
        IEnumerator itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void DestoryAllUI()
    {
        UIMgr.DestoryAllUI();
    }

    public bool IsInShowUI(UIFlag uiFlag)
    {
        // When the window object exists, its showing state is returned; otherwise the cache state
        // of that flag is returned.
        if (UIMgr.GetUIWnd(uiFlag))
        {
            return UIMgr.IsUIShowing(uiFlag);
        }

        return UIMgr.IsUICaching(uiFlag);
    }

    public void ShowToast(string toast)
    {
        PCommonLogic.ShowToast(toast);
    }
    #endregion

    #region Analytics

    public void IOSSavePhotos(String path,String filename)
    {
        // Path and filename are passed as a two-element string array to the platform method
        // "ThirdSavePhotos".
        PCommonLogic.CallPlatformMethod("ThirdSavePhotos", new  String[]{path, filename});
    }

    public void MobclickAgentEvent(String eventName)
    {
        GlobalFunc.SendUmengEventName(eventName);
    }
    #endregion
#region AniamtionEventFuntion
    public IPlayerMoveController AddMoveController(GameObject go)
    {
        // A new controller is added on every call, even if the object already has one.
        PlayerMoveController propmoveController= go.AddComponent<PlayerMoveController>();
        return propmoveController;
    }

   
    /// <summary>
    /// 给物体添加动画绑定事件
    /// </summary>
    /// <param name="clipName">动画片段名</param>
    /// <param name="ani">绑定动画</param>
    /// <param name="bindGo">绑定物体</param>
    /// <param name="target">执行事件物体</param>
    /// <param name="funcName">执行事件函数名</param>
    public void AddAnimationEvent(String clipName,Animation ani,GameObject bindGo,GameObject target,String funcName)
    {       
        // The event is bound and added only when bindGo has no noticer yet; if one already exists,
        // this call does nothing.
        CAniEventNoticer bindGameObject = bindGo.GetComponent<CAniEventNoticer>();
        if (null == bindGameObject)
        {
            bindGameObject = bindGo.AddComponent<CAniEventNoticer>();
            bindGameObject.Bind(ani, target);
            AnimationEvent aniEvent = new AnimationEvent();
            // clipName must name a clip on ani, because its length is read right away.
            AnimationClip animationClip = ani.GetClip(clipName);
            // The event fires at the very end of the clip; a 2.5 s clip calls funcName at 2.5 s.
            aniEvent.time = animationClip.length;
            aniEvent.functionName = funcName;
            // DontRequireReceiver lets the event fire even when no object handles funcName.
            aniEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
            bindGameObject.AddAniEvent(clipName, aniEvent);
        }
    }

    public void AddUICamera(GameObject go)
    {
        if (null != go)
        {
            UICamera cameraCom = go.GetComponent<UICamera>();
            // A second UICamera is never added to the same object.
            if (null == cameraCom)
            {
                go.AddComponent<UICamera>();
            }//end if
        }//end if
    }

    public IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount)
    {
        IEnumerator itor = SwitchingControl.ShowSwitching(isShowProgress, nPercentCount);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void HideSwitching()
    {
        SwitchingControl.HideSwitching();
    }


    #endregion
#region ScenceScript
    public IScenceType AddCompent(ScenceType type)
    {
        IScenceType scenceTypeLogic = null;
        // The result is null when there is no current scene or when the type matches none of the
        // cases.
        if (null != CSceneBehaviour.Current)
        {
            switch (type)
            {
                case ScenceType.CeremonyOut_Scene:
                    // Each case adds a new component to the current scene's object on every call.
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyOutScene>();
                    break;
                case ScenceType.CeremonyIn_Scene:
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyInScene>();
                    break;
                case ScenceType.Divorce_Scene:
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<DivorceScene>();
                    break;
                case ScenceType.Fairy_Scene:
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<FairyScene>();
                    break;
                case ScenceType.StarShow_Scene:
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<StarShowScene>();
                    break;
                case ScenceType.CatWalkPK:
                    Debug.Log("AddComponent<CatWalkScene>");
                    scenceTypeLogic = CSceneBehaviour.Current.gameObject.AddComponent<CatWalkScene>();
                    break;
            }
        }
        return scenceTypeLogic;
    }
#endregion 

    public void SetMainUI(UIFlag flag)
    {
        UIMgr.SetMainUI(flag);
    }
}
