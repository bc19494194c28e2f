/*
 * Handles the switch to the outdoor wedding scene described by a WeddingRoomWholeInfo. The room
 * info picks the scene variant and is passed to MyWeddingRoomData for serializing. Other scenes'
 * animations are cleared, and this scene's own animations are loaded. After a WeddingOutScene
 * component is attached, all wedding players are created and their vehicles checked. The room UI
 * is shown only if the wedding has not started, and the creating-scene setter writes the same
 * static flag the indoor switch waits on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Loader;

public class WeddingOutRoomSceneSwitch : SceneSwitchBase
{
    private WeddingRoomWholeInfo m_RoomInfo;

    public WeddingOutRoomSceneSwitch(WeddingRoomWholeInfo roomInfo)
    {
        m_RoomInfo = roomInfo;
    }

    /// <summary>
    /// Write-only property. It stores its value straight into MyWeddingRoomData.m_IsCreatingRoom,
    /// the flag that WeddingInRoomSceneSwitch.PrepareSwitch polls each frame.
    /// </summary>
    public override bool IsCreatingScene
    {
        set
        {
            MyWeddingRoomData.m_IsCreatingRoom = value;
        }
    }

    public override string SceneName
    {
        get
        {
            string strScene = null;
            // A null room info logs an error and returns null. A wedding type other than 1 or 2
            // returns null with no log.
            if (m_RoomInfo != null)
            {
                if (m_RoomInfo.m_nWeddingType == 1)
                {
                    strScene = "stage_wedding_e_outside";
                }
                else if (m_RoomInfo.m_nWeddingType == 2)
                {
                    strScene = "stage_wedding_e_outside_01";
                }
            }
            else
            {
                Debug.LogError("WeddingOutRoomSceneSwitch.SceneName m_RoomInfo can not be null");
            }
            return strScene;
        }
    }

    public override IEnumerator PrepareSwitch()
    {
        // Hands the room info to MyWeddingRoomData before any later step of the switch.
        MyWeddingRoomData.SerializeWeddingRoom(m_RoomInfo);
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        // 创建场景自己的资源加载器
        IEnumerator itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        // Runs the animation loader to completion and waits one frame per step.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public override PrideLor.Client.Logic.IScenceType AddComponent()
    {
        IScenceType scene = null;
        if (CSceneBehaviour.Current != null)
        {
            scene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>();
        }
        return scene;
    }

    public override IEnumerator CreateScenePlayer()
    {
        // Waits one frame for each step of player creation, so the vehicle check in
        // PrepareUIAndData follows it.
        IEnumerator itor = MyWeddingRoomData.CreateAllWeddingPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = MyWeddingRoomData.CheckAllWeddingPlayerVehicle();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // If the wedding has already started, the room UI is neither shown nor made the main UI.
        if (!MyWeddingRoomData.m_StartWedding)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.ui_weddingroom, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_weddingroom);
        }
    }
}
