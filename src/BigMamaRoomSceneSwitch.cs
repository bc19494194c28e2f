/*
 * Switches into the dance group ceremony scene, which has a fixed name. PrepareSwitch marks that a
 * room exists. The animation step reverts clothing, destroys the current room data and clears five
 * other animation sets before loading the ceremony set. The remaining steps create the ceremony
 * players and show the ceremony UI as the main UI.
 */
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class BigMamaRoomSceneSwitch : SceneSwitchBase
{
    public override bool IsCreatingScene
    {
        set
        {
            // Only a setter exists; the flag lives in DanceGroupBigMamaData.
            DanceGroupBigMamaData.m_bIsCreatingRoom = value;
        }
    }

    public override string SceneName
    {
        get { return "stage_ceremony_outdoor"; }
    }

    public override IEnumerator PrepareSwitch()
    {
        DanceGroupBigMamaData.m_bHadRoom = true;
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        IEnumerator itor = UIMgr.RevertCloth();
        while (itor.MoveNext())
            yield return null;

        // The room is destroyed after the clothing is reverted and before the animation sets
        // change.
        RoomData.DestroyRoom();

        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();


        // Loads the ceremony animation set after the other five sets are cleared.
        itor = AnimationLoader.LoadBigMamaSceneAnimation();
        while (itor.MoveNext())
            yield return null;
    }

    public override IScenceType AddComponent()
    {
        IScenceType result = null;
        if (CSceneBehaviour.Current != null)
        {
            result = CSceneBehaviour.Current.gameObject.AddComponent<BigMamaScene>();
        }
        return result;
    }

    public override IEnumerator CreateScenePlayer()
    {
        IEnumerator itor = DanceGroupBigMamaData.CreateBigMamaPlayer();
        while (itor.MoveNext())
            yield return null;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_dancegroupbigmama, null);
        while (itor.MoveNext())
            yield return null;

        UIMgr.SetMainUI(UIFlag.ui_dancegroupbigmama);
    }
}
