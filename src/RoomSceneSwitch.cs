/*
 * Supplies the room-specific steps of a scene switch. PrepareSwitch puts the room info passed in
 * into RoomData, and the stage animations are cleared and reloaded for the room. A RoomScene
 * component is put on the current scene root, RoomData builds every room player, and the room
 * window is loaded and then made the main window.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Lantern;

/// <summary>
/// Into a dance room: the room the server sent (an ordinary, live or lantern room) becomes
/// RoomData's room, the room's stage scene loads, its players appear and the room window opens.
/// Without room info the switch goes back to the room RoomData already holds.
/// </summary>
public class RoomSceneSwitch : SceneSwitchBase
{
    /// <summary>
    /// Unknown keeps the type already in a RoomWholeInfo; any other value overwrites it before
    /// RoomData reads the info.
    /// </summary>
    private CreateRoomType m_RoomType;
    /// <summary>
    /// Anything that is not one of the three info types, null included, ends in RoomData.ResetRoom.
    /// </summary>
    private object m_RoomInfo;

    public RoomSceneSwitch(CreateRoomType roomType) : this(roomType, null)
    {
    }

    public RoomSceneSwitch(CreateRoomType roomType, object roomInfo)
    {
        m_RoomType = roomType;
        m_RoomInfo = roomInfo;
    }

    public override bool IsCreatingScene
    {
        set { RoomData.IsCreatingRoom = value; }
    }

    public override string SceneName
    {
        get { return RoomData.RoomSceneName(); }
    }

    public override IEnumerator PrepareSwitch()
    {
        // Each as-cast gives null when the type does not match; the first non-null one in the
        // chain below is used.
        RoomWholeInfo wholeInfo = m_RoomInfo as RoomWholeInfo;
        LiveRoomWholeInfo liveInfo = m_RoomInfo as LiveRoomWholeInfo;
        LanternRoomCompleteInfo lanternInfo = m_RoomInfo as LanternRoomCompleteInfo;
        if (wholeInfo != null)
        {
            if (m_RoomType != CreateRoomType.Unknown)
            {
                // The type is written into the info itself, so Serialize stores the type this
                // switch was built with.
                wholeInfo.m_nRoomType = (byte)m_RoomType;
            }
            RoomData.Serialize(wholeInfo);
        }
        else if (liveInfo != null)
        {
            RoomData.Serialize(liveInfo);
        }
        else if (lanternInfo != null)
        {
            RoomData.SerializeLanternRoom(lanternInfo);
        }
        else
        {
            RoomData.ResetRoom();
        }
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        PrideLor.Client.Loader.AnimationLoader.ClearStageSceneAnimation();
        IEnumerator itor = PrideLor.Client.Loader.AnimationLoader.LoadRoomSceneAnimation();
        // Each MoveNext runs the loader one step and each step takes a frame, so a long load is
        // spread over frames.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public override IScenceType AddComponent()
    {
        IScenceType scene = null;
        // With no current scene behaviour nothing is added and null is returned.
        if (CSceneBehaviour.Current != null)
        {
            scene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }
        return scene;
    }

    public override IEnumerator CreateScenePlayer()
    {
        IEnumerator itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_room, null);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The window becomes main only after its async show has run to the end.
        UIMgr.SetMainUI(UIFlag.ui_room);
    }
}
