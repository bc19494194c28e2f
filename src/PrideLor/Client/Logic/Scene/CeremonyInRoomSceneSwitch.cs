/*
 * Moves players into the indoor ceremony stage. It stops music, starts the ceremony, hides chat
 * bubbles, and waits each frame while DanceGroupCeremonyData reports a room being created. After
 * dropping the cached animations of every other scene type, it attaches the indoor ceremony
 * component and opens the dance group ceremony screen. FinishCeremony is called only after that
 * screen has been fully shown.
 */
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.MediaPlayer;

namespace PrideLor.Client.Logic.Scene
{
    /* 
     * 婚礼 室内
     */
    public class CeremonyInRoomSceneSwitch : SceneSwitchBase
    {
        #region 属性
        public override string SceneName
        {
            get { return "stage_ceremony_indoor"; }
        }
        #endregion

        #region 重载实现
        public override IEnumerator PrepareSwitch()
        {
            MediaPlayerMgr.StopMusic();

            DanceGroupCeremonyData.StartCeremony();
            DanceGroupCeremonyData.HidePlayerChatBubble();
            // m_bIsCreatingRoom is shared state that CeremonyOutRoomSceneSwitch writes through its
            // IsCreatingScene setter; this loop yields one frame at a time and does not return
            // while the flag stays true.
            while (DanceGroupCeremonyData.m_bIsCreatingRoom)
            {
                yield return null;
            }
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearGuideSceneAnimation();
            AnimationLoader.ClearRoomSceneAnimation();
            AnimationLoader.ClearStageSceneAnimation();
            AnimationLoader.ClearStudioSceneAnimation();
            AnimationLoader.ClearWeddingOutSceneAnimation();
            AnimationLoader.ClearCeremonyOutSceneAnimation();
            yield return null;
        }

        public override IScenceType AddComponent()
        {
            IScenceType scene = null;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                scene = unityLogic.AddCompent(ScenceType.CeremonyIn_Scene);
            }

            return scene;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (null != unityLogic)
            {
                IEnumerator itor = unityLogic.ShowUIAsync(Client.Common.UIFlag.ui_dancegroupceremony, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            DanceGroupCeremonyData.FinishCeremony();
        }
        #endregion
    }
}
