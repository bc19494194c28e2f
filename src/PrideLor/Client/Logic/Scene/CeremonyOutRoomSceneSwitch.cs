/*
 * Builds the outdoor ceremony scene from DanceGroupCeremonyData. BeginSwitch records that a
 * ceremony room exists, animation loading drops the other scenes' caches and loads the outdoor
 * ceremony set, and CreateScenePlayer spawns the ceremony players. The ceremony room screen is
 * opened and made the main UI only when no ceremony has started yet.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;

namespace PrideLor.Client.Logic.Scene
{
    /* 
     * 婚礼 室外
     */
    public class CeremonyOutRoomSceneSwitch : SceneSwitchBase
    {
        /// <summary>
        /// Setter only: the base class's creating-scene state is written into
        /// DanceGroupCeremonyData.m_bIsCreatingRoom, the flag the indoor ceremony switch waits on.
        /// </summary>
        public override bool IsCreatingScene
        {
            set { DanceGroupCeremonyData.m_bIsCreatingRoom = value; }
        }

        #region 属性
        public override string SceneName
        {
            get { return "stage_ceremony_outdoor"; }
        }
        #endregion

        #region 重载实现
        public override IEnumerator BeginSwitch()
        {
            DanceGroupCeremonyData.m_bHasRoom = true;
            yield return null;
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearGuideSceneAnimation();
            AnimationLoader.ClearRoomSceneAnimation();
            AnimationLoader.ClearStageSceneAnimation();
            AnimationLoader.ClearStudioSceneAnimation();
            // The outdoor ceremony cache is left in place here, unlike in the indoor switch, since
            // LoadCeremonyOutSceneAnimation fills it right after.
            AnimationLoader.ClearWeddingOutSceneAnimation();

            IEnumerator itor = AnimationLoader.LoadCeremonyOutSceneAnimation();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public override IScenceType AddComponent()
        {
            IScenceType scene = null;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                scene = unityLogic.AddCompent(ScenceType.CeremonyOut_Scene);
            }

            return scene;
        }

        public override IEnumerator CreateScenePlayer()
        {
            IEnumerator itor = DanceGroupCeremonyData.CreateAllCeremonyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public override IEnumerator PrepareUIAndData()
        {
            // When m_bIsStartCeremony is already set, no screen is opened and the current main UI
            // is left as is.
            if (false == DanceGroupCeremonyData.m_bIsStartCeremony)
            {
                IUnityLogic unityLogic = CommonLogicData.UnityLogic;
                if (null != unityLogic)
                {
                    IEnumerator itor = unityLogic.ShowUIAsync(UIFlag.ui_dancegroupceremonyroom, null);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    unityLogic.SetMainUI(UIFlag.ui_dancegroupceremonyroom);
                }
            }
        }
        #endregion
    }
}
