/*
 * Returns to the match room scene after a match, using the scene name from RoomData. It resets the
 * room, swaps stage animations for room animations and attaches a RoomScene. It reverts clothing
 * and loads the vehicles of seated players, then prepares the room UI and curtain. The room UI
 * becomes the main UI only when the player is no longer in a match.
 */
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

public class MatchResultSceneSwitch : SceneSwitchBase
{
    public override bool IsCreatingScene
    {
        set
        {
            RoomData.IsCreatingRoom = value;
        }
    }

    public override string SceneName
    {
        get { return RoomData.RoomSceneName(); }
    }

    public override IEnumerator PrepareSwitch()
    {
        // Room state is reset before the scene loads.
        RoomData.ResetRoom();
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        PrideLor.Client.Loader.AnimationLoader.ClearStageSceneAnimation();

        IEnumerator itor = PrideLor.Client.Loader.AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
            yield return null;
    }

    public override IScenceType AddComponent()
    {
        IScenceType result = null;
        if (CSceneBehaviour.Current != null)
        {
            result = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }
        return result;
    }

    public override IEnumerator CreateScenePlayer()
    {
        IEnumerator itor = UIMgr.RevertCloth();
        while (itor.MoveNext())
            yield return null;

        // Checks the four fixed seat positions, 0 to 3, skipping empty seats and players without
        // role attributes.
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null && player.RoleAttr != null)
            {
                // Each vehicle load finishes before the next seat is checked.
                itor = player.LoadVehicleAsync(player.RoleAttr.VehicleID, false);
                while (itor.MoveNext())
                    yield return null;
            }
        }
    }

    public override IEnumerator PrepareUIAndData()
    {
        // The room UI is only prepared here; FinishSwitch is what switches to it.
        IEnumerator itor = UIMgr.PrepareUIAsync(UIFlag.ui_room);
        while (itor.MoveNext())
            yield return null;

        itor = RoomData.PrepareCurtain();
        while (itor.MoveNext())
            yield return null;
    }

    public override IEnumerator FinishSwitch()
    {
        // While RoomData still reports a match, FinishSwitch leaves the current UI unchanged.
        if (!RoomData.HasInMatch)
        {
            IEnumerator itor = UIMgr.SwitchUIAsync(UIFlag.ui_room, null);
            while (itor.MoveNext())
                yield return null;

            UIMgr.SetMainUI(UIFlag.ui_room);
        }
    }
}
