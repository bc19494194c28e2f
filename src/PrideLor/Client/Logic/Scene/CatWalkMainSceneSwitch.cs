/*
 * Switches the client into the catwalk main scene. Before loading, it drops the cached animations
 * of the room, stage, studio and guide scenes. Once the scene is up, it marks the main player to
 * be shown in world style and opens the catwalk switching screen, then the catwalk main screen.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Logic.Scene
{
    public class CatWalkMainSceneSwitch : SceneSwitchBase
    {
        #region 属性

        public override string SceneName
        {
            get { return CommonDef.CATWALK_MAIN_SCENENAME; }
        }

        #endregion

        #region 重载实现

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearRoomSceneAnimation();
            AnimationLoader.ClearStageSceneAnimation();
            AnimationLoader.ClearStudioSceneAnimation();
            AnimationLoader.ClearGuideSceneAnimation();

            yield return null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            CommonLogicData.MainPlayer.IsToShow = true;
            CommonLogicData.MainPlayer.CurrentStyle = PlayerStyleType.World;

            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                IEnumerator itor;

                // Each ShowUIAsync enumerator is drained one step per frame, so the switching
                // screen is fully shown before the main screen starts; when UnityLogic is null no
                // screen opens.
                itor = unityLogic.ShowUIAsync(UIFlag.ui_catwalkswitching, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                itor = unityLogic.ShowUIAsync(UIFlag.ui_catwalkmain, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        #endregion
    }
}
