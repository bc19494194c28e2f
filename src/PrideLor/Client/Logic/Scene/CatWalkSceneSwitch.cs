/*
 * Drives the switch into the catwalk PK scene and ties it to the global SceneSwitchData flag:
 * PrepareSwitch marks a CatWalkPK switch as running, CanSwitch refuses a new switch while any flag
 * is set, and FinishSwitch clears it. In between, the room data is reset for the PK and the main
 * player is hidden. Only the room-scene animation cache is dropped and the CatWalkPK component is
 * attached. The switching, PK and tempo screens then open in turn before the scene script is asked
 * for the next round.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Room;
using UnityEngine;

namespace PrideLor.Client.Logic.Scene
{
    public class CatWalkSceneSwitch : SceneSwitchBase
    {
        #region 属性

        public override string SceneName
        {
            get { return CommonDef.CATWALK_PK_SCENENAME; }
        }

        public override bool CanSwitch
        {
            // True only while SceneSwitchData holds SwitchType.None, so another switch of this
            // kind cannot start until FinishSwitch has called EndSwitch.
            get { return (false == SceneSwitchData.CheckSwitchNow()); }
        }

        #endregion

        #region 重载实现

        public override IEnumerator PrepareSwitch()
        {
            SceneSwitchData.BeginSwitch(SceneSwitchData.SwitchType.CatWalkPK);
            yield return null;
        }

        public override IEnumerator BeginSwitch()
        {
            // Resets the room for the PK with Osu song mode, no song level, and zero or null for
            // every other argument.
            RoomData.PrepareRoom(true, 0, 0, SongMode.Osu, SongLevel.None, null, null, 0);

            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (null != mainPlayer)
            {
                mainPlayer.IsToShow = false;
                CommonLogicData.MainPlayer.CurrentStyle = PlayerStyleType.None;
            }
            yield return null;
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearRoomSceneAnimation();
            yield return null;
        }

        public override IScenceType AddComponent()
        {
            IScenceType scene = null;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                scene = unityLogic.AddCompent(ScenceType.CatWalkPK);
            }
            return scene;
        }

        public override IEnumerator PrepareUIAndData()
        {
            CommonLogicData.MainPlayer.CurrentStyle = PlayerStyleType.World;

            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            IEnumerator itor = null;

            // The switching screen is opened only when it is not already showing, so a screen left
            // open by an earlier step is not shown twice.
            if (false == unityLogic.IsInShowUI(UIFlag.ui_catwalkswitching))
            {
                itor = unityLogic.ShowUIAsync(UIFlag.ui_catwalkswitching, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            itor = unityLogic.ShowUIAsync(UIFlag.ui_catwalkpk, null);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The PK screen becomes the main UI before the tempo mode screen opens on top of it.
            unityLogic.SetMainUI(UIFlag.ui_catwalkpk);

            itor = unityLogic.ShowUIAsync(UIFlag.ui_catwalktempomode, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            yield return null; // 后面接收到复活角色消息会触发动画，这里要让UI的控制脚本先获取到相机
            yield return null;
            // The next round request is sent only when the current scene object carries an
            // ICatWalkScene component; otherwise the step ends quietly.
            ICatWalkScene tempScene = null;
            if (null != CommonLogicData.CurrentSceneBehaviour)
            {
                tempScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<ICatWalkScene>();
                if (null != tempScene)
                {
                    tempScene.SendGetNextRoundInfo();
                }
            }
        }

        public override IEnumerator FinishSwitch()
        {
            SceneSwitchData.EndSwitch();
            yield return null;
        }

        #endregion
    }
}
