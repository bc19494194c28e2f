/*
 * Handles the switch into the indoor wedding scene, choosing between two scene variants by a room
 * type byte. Before the switch it stops music, starts the wedding through MyWeddingRoomData and
 * hides chat bubbles. It then waits on the shared room-creation flag, which
 * WeddingOutRoomSceneSwitch's IsCreatingScene setter writes. It clears other scenes' animations
 * and attaches a WeddingInScene component. Last, it shows the wedding start UI and calls
 * WeddingEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Loader;

public class WeddingInRoomSceneSwitch : SceneSwitchBase
{
    private byte m_RoomType;

    public WeddingInRoomSceneSwitch(byte roomType)
    {
        m_RoomType = roomType;
    }

    public override string SceneName
    {
        get
        {
            string strScene = null;
            // Room type 1 and 2 select the two scene variants, and any other value returns null.
            if (m_RoomType == 1)
            {
                strScene = "stage_wedding_e_inside";
            }
            else if(m_RoomType == 2)
            {
                strScene = "stage_wedding_e_inside_01";
            }
            return strScene;
        }
    }

    public override IEnumerator PrepareSwitch()
    {
        PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.StopMusic();
        MyWeddingRoomData.WeddingStart();
        MyWeddingRoomData.HidePlayerChatBubble();
        // Checks the static flag once per frame, so this step does not finish until the flag is
        // cleared.
        while (MyWeddingRoomData.m_IsCreatingRoom)
        {
            yield return null;
        }
    }

    public override IEnumerator LoadSceneAnimation()
    {
        // Only clears animations of other scenes and loads none of its own, unlike the outdoor
        // switch.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        yield return null;
    }

    public override PrideLor.Client.Logic.IScenceType AddComponent()
    {
        IScenceType scene = null;
        // With no current scene behaviour, no component is attached and null is returned.
        if (CSceneBehaviour.Current != null)
        {
            scene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingInScene>();
        }
        return scene;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_weddingstart, null);
        // Steps the UI coroutine by hand and waits one frame per step, discarding the values it
        // yields.
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIMgr.SetMainUI(UIFlag.ui_weddingstart);
        // Runs only after the start UI has become the main UI.
        MyWeddingRoomData.WeddingEnd();
    }
}
