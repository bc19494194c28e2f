/*
 * Runs the steps of switching into the divorce stage. It stops the music, clears both the room and
 * the stage scene animations, adds the divorce scene component through the shared UnityLogic, and
 * opens the divorce animation window as the main UI. Each step overrides SceneSwitchBase and is a
 * coroutine, so the caller can spread them over frames.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Scene;

namespace PrideLor.Client.Logic.Divorce
{
    /// <summary>
    /// Switch into the divorce replay scene (DivorceScene) with the room in DivorceData.
    /// </summary>
    public class DivorceSceneSwitch : SceneSwitchBase
    {
        public const string DIVORCE_SCENE_NAME = "stage_divorce";

        public override string SceneName
        {
            get { return DIVORCE_SCENE_NAME; }
        }

        public override IEnumerator PrepareSwitch()
        {
            MediaPlayerMgr.StopMusic();
            // The music stop runs before this, on the first MoveNext, and the coroutine then ends
            // at once.
            yield break;
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearRoomSceneAnimation();
            AnimationLoader.ClearStageSceneAnimation();
            yield return null;
        }

        public override IScenceType AddComponent()
        {
            IScenceType scene = null;
            // Without a UnityLogic no component is added, and null is returned.
            if (CommonLogicData.UnityLogic != null)
            {
                scene = CommonLogicData.UnityLogic.AddCompent(ScenceType.Divorce_Scene);
            }
            return scene;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_divorceanimation, null);
            // Steps the window's load coroutine by hand and yields one frame for each step, so
            // SetMainUI runs only after the whole load has finished.
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_divorceanimation);
        }
    }
}
