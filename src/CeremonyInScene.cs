/*
 * Runs the indoor ceremony scene. Awake finds the CeremonySceneBehaviour on the same object, keeps
 * its camera and applies the game font to its UI root. IEPlayerEnterScene is a coroutine: it moves
 * the applicant and then each sorted rookie onto their stand objects by running
 * DanceGroupCeremonyData's own coroutines to completion, hides the main player, and then starts
 * the ceremony with the rookie indices. OnDestroy makes the main player visible again.
 * IEPlayerEnterScene uses m_SceneBehaviour without checking it, so it relies on Awake having found
 * the behaviour first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class CeremonyInScene : ICeremonyInScene
{
    // 场景
    CSceneCamera m_SceneCamera;
    CeremonySceneBehaviour m_SceneBehaviour;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // If the component is absent, both fields stay null. HideCeremonyUI then does nothing and
        // GetTransScreenPos returns zero, and the error below is the only sign of the problem.
        m_SceneBehaviour = transform.GetComponent<CeremonySceneBehaviour>();
        if (m_SceneBehaviour != null)
        {
            m_SceneCamera = m_SceneBehaviour.CameraControl;
            GlobalFunc.SetFont(m_SceneBehaviour.UIRoot);
        }
        else
        {
            Debug.LogError("Start Ceremony Failed. CeremonySceneBehaviour is Missing!");
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Makes the main player visible again after IEPlayerEnterScene hid it. The RoleAttr check
        // matches the condition used when hiding.
        PlayerBase gtMainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
        {
            gtMainPlayer.IsToShow = true;
        }
        m_SceneBehaviour = null;
    }
    /// <summary>
    /// 隐藏仪式UI
    /// </summary>
    public override void HideCeremonyUI()
    {
        // Once OnDestroy has cleared m_SceneBehaviour, this call does nothing.
        if (m_SceneBehaviour != null)
        {
            m_SceneBehaviour.StopCeremony();
        }
    }
    /// <summary>
    /// 转换相机位置
    /// </summary>
    /// <param name="pos"></param>
    public override Vector3 GetTransScreenPos(Vector3 pos)
    {
        // With no camera the result stays Vector3.zero, which is the bottom-left screen origin.
        Vector3 rePos = Vector3.zero;
        if (m_SceneCamera != null)
		{
			// Unity returns pixel coordinates in x and y, and the distance from the camera in z.
			rePos = m_SceneCamera.TargetCamera.WorldToScreenPoint(pos);
		}
        return rePos;
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Each inner coroutine is stepped by hand with MoveNext and yields one frame per step.
        // This coroutine therefore finishes only after every inner one has finished. The values
        // the inner coroutines yield are discarded.
        IEnumerator itor = null;        
        CeremonyPlayerShowInfo tempApplicantInfo = DanceGroupCeremonyData.m_ApplicantInfo;
        if (tempApplicantInfo != null)
        {
            PlayerBase tempPlayer = tempApplicantInfo.m_Player as PlayerBase;
            if (tempPlayer != null)
            {
                Transform tempTrans = m_SceneBehaviour.TransApplicant;
                if (tempTrans != null)
                {
                    tempTrans.gameObject.SetActive(true);
                    // The stand object is activated before ReplacePlayer runs. DestroyGuest starts
                    // only after ReplacePlayer has completed, so the two never overlap.
                    itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //删除，为了不影响现在的问题
                    itor = DanceGroupCeremonyData.DestroyGuest(tempApplicantInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // An index is collected for every non-null rookie info, even when its player or stand
        // transform is missing. StartCeremony can therefore receive indices whose stands were not
        // filled.
        List<int> tempRookieIndexList = new List<int>();
        // Sorting first fixes both the order in which rookies are placed and the order of the
        // indices passed to StartCeremony.
        DanceGroupCeremonyData.SortRookieList();
        for (int i = 0; i < DanceGroupCeremonyData.m_ListRookieInfos.Count; ++i)
        {
            CeremonyPlayerShowInfo tempInfo = DanceGroupCeremonyData.m_ListRookieInfos[i];
            if (tempInfo != null)
            {
                tempRookieIndexList.Add(tempInfo.m_nRookieIndex);
                PlayerBase tempPlayer = tempInfo.m_Player as PlayerBase;
                if (tempPlayer != null)
                {
                    Transform tempTrans = m_SceneBehaviour.GetRookieTransByIndex(tempInfo.m_nRookieIndex);
                    if (tempTrans != null)
                    {
                        tempTrans.gameObject.SetActive(true);
                        itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        //删除，为了不影响现在的问题
                        itor = DanceGroupCeremonyData.DestroyGuest(tempInfo);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
        // Runs only after the applicant and all rookies have been placed.
        itor = DanceGroupCeremonyData.DestroyCeremonyOutPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        //设置主角色不显示
        PlayerBase gtMainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
        {
            // Moves the main player from the Player layer to Player_UI and hides it for the
            // ceremony. OnDestroy sets IsToShow back to true.
            gtMainPlayer.ChangeCurrentLayer(GameLayer.Player, GameLayer.Player_UI);
            gtMainPlayer.IsToShow = false;
        }

        // Reached only after every loading coroutine has finished. With no rookies, the list
        // passed here is empty.
        m_SceneBehaviour.StartCeremony(tempRookieIndexList); 
    }

    void ShowRookie(int index)
    {
        // Listeners must subscribe to this exact event string and take an int argument.
        Messenger<int>.Broadcast("Ceremony_ShowPraisePlayer", index);
    }

    void HideRookie()
    {
        Messenger.Broadcast("Ceremony_HidePraisePlayer");
    }

    void ShowPraiseBtn()
    {
        if (m_SceneBehaviour != null)
        {
            // The title is shown before the broadcast, and only when the scene behaviour still
            // exists.
            m_SceneBehaviour.ShowPlayerTitle();
        }
        Messenger.Broadcast("Ceremony_ShowPraiseButton");
    }
}
