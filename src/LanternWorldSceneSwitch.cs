/*
 * Switches into the lantern world map, which has a fixed scene name. It clears four animation
 * sets, attaches a LanternScene when a current scene exists, and shows the lantern world UI as the
 * main UI. No player creation step is overridden.
 */
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class LanternWorldSceneSwitch : SceneSwitchBase
{
    public override string SceneName
    {
        get { return "map_of_new_lantern"; }
    }

    public override IEnumerator LoadSceneAnimation()
    {
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        yield return null;
    }

    public override IScenceType AddComponent()
    {
        IScenceType result = null;
        if (CSceneBehaviour.Current != null)
        {
            result = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
        }
        return result;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternworld, null);
        while (itor.MoveNext())
            yield return null;

        UIMgr.SetMainUI(UIFlag.ui_lanternworld);
    }
}
