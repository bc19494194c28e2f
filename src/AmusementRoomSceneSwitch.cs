/*
 * Runs the switch into an amusement room scene in one of two modes, catwalk or normal, fixed when
 * the object is built. Each overridden step is a coroutine that drains a nested enumerator with
 * MoveNext and yields null once for each inner step. PrepareSwitch opens a SceneSwitchData switch
 * of the matching type and FinishSwitch closes it with EndSwitch, so both steps must run for the
 * switch to end. The scene name is chosen from shared AmusementData state, while the mode flag
 * held here goes to the scene component and the room UI.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Amusement;


public class AmusementRoomSceneSwitch : SceneSwitchBase
{
    private bool m_IsCatWalk;
    private AmusementRoomInfo m_RoomInfo;

    /// <summary>
    /// The parameterless form selects catwalk mode with no room info; the form that takes room info
    /// selects normal mode.
    /// </summary>
    public AmusementRoomSceneSwitch() : this(true, null) { }
    public AmusementRoomSceneSwitch(AmusementRoomInfo roomInfo) : this(false, roomInfo) { }
    private AmusementRoomSceneSwitch(bool isCatWalk, AmusementRoomInfo roomInfo)
    {
        m_IsCatWalk = isCatWalk;
        m_RoomInfo = roomInfo;
    }

    public override bool IsCreatingScene
    {
        set
        {
            // Only a setter exists, and the flag is stored in shared AmusementData rather than on
            // this object.
            AmusementData.m_IsCreatingRoom = value;
        }
    }

    public override string SceneName
    {
        get 
        {
            string sceneName = null;

            AmusementSceneData sceneData = null;
            // Uses the cross-line table when the shared AmusementData catwalk flag is set and the
            // no-cross-line table otherwise. The name stays null when the scene id has no entry in
            // the chosen table.
            if (AmusementData.m_isCatWalk)
            {
                sceneData = StaticData.AmusementMgr.GetCrossLineAmusementSceneByID(AmusementData.m_SceneId);
            }
            else
            {
                sceneData = StaticData.AmusementMgr.GetNoCrossLineAmusementSceneByID(AmusementData.m_SceneId);
            }

            if (sceneData != null)
            {
                sceneName = sceneData.m_UnityName;
            }

            return sceneName; 
        }
    }

    public override IEnumerator PrepareSwitch()
    {
        if (m_IsCatWalk)
        {
            SceneSwitchData.BeginSwitch(SceneSwitchData.SwitchType.CatWalkAmusement);
            CatWalkBackStageData.Instance.HasRoom = true;
        }
        else
        {
            // Room info is serialized only when it was given, so a normal switch built with null
            // uses whatever AmusementData already holds.
            if (m_RoomInfo != null)
            {
                AmusementData.SerializeAmusementRoom(m_RoomInfo);
            }
            SceneSwitchData.BeginSwitch(SceneSwitchData.SwitchType.NormalAmusement);
        }

        // 离开Match房间场景
        if (RoomData.RoomID != 0)
        {
            // When a match room id is recorded (non-zero), the player quits that room to the world
            // before the amusement scene is shown.
            IEnumerator itor = RoomData.QuitRoom(RoomQuitType.None, RoomQuitTo.World, 0, false);
            while (itor.MoveNext())
                yield return null;
        }

        CommonLogicData.MainPlayer.IsToShow = true;
        CommonLogicData.MainPlayer.CurrentStyle = PlayerStyleType.World;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        // Clears four scene animation sets before loading the wedding-out set.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        IEnumerator itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        while (itor.MoveNext())
            yield return null;
    }

    public override IScenceType AddComponent()
    {
        IScenceType result = null;
        if (CSceneBehaviour.Current != null)
        {
            result = CSceneBehaviour.Current.gameObject.AddComponent<AmusementScene>();
        }
        return result;
    }

    public override IEnumerator CreateScenePlayer()
    {
        IEnumerator itor = AmusementData.CreateAllAmusementPlayer();
        while (itor.MoveNext())
            yield return null;
    }

    public override IEnumerator PrepareUIAndData()
    {
        // 检查乘坐载具，加载场景预制体
        IEnumerator itor = AmusementData.CheckAllAmusePlayerVehicle();
        // Vehicles are checked before the actions and events below are applied to the players.
        while (itor.MoveNext())
            yield return null;

        // 设置设备邀请类型
        AmusementData.SetAllDeviceInviteType();

        // 执行动作表动作
        AmusementData.DoAllAmusementAction();
        AmusementData.DoAllCatWalkAmusementAction();
        AmusementData.DoAllCatWalkAmusementPose();

        // 执行场景交互事件
        AmusementData.DoAllAmusementEvent();
    }

    public override IEnumerator FinishSwitch()
    {
        AmusementScene gtAmuseScene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
        if (gtAmuseScene != null)
        {
            // Passes the mode to the AmusementScene added in AddComponent, when that component is
            // found.
            gtAmuseScene.IsCatWalk = m_IsCatWalk;
        }

        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_amusementroom, m_IsCatWalk);
        while (itor.MoveNext())
            yield return null;

        UIMgr.SetMainUI(UIFlag.ui_amusementroom);
        // Closes the switch that PrepareSwitch opened.
        SceneSwitchData.EndSwitch();
    }
}
