/*
 * Switches into the star show scene. It loads the star show animations with the agent animation
 * list from the static star show data manager, attaches the star show scene component, and opens
 * the star show screen as the main UI with m_IsShowScene set.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Scene
{
    public class StarShowSceneSwitch : SceneSwitchBase
    {
        #region 属性

        public override string SceneName
        {
            get { return "mxxc_yltt"; }
        }

        #endregion

        #region 重载实现

        public override IEnumerator LoadSceneAnimation()
        {
            // Stays null when StaticData has no star show manager, and that null list is still
            // passed to LoadStarShowSceneAnimation.
            List<string> allAgentAniList = null;
            CStarShowDataMgr dataMgr = Data.StaticData.StarShowDataMgr;
            if (null != dataMgr)
            {
                allAgentAniList = dataMgr.AllAgentAniList;
            }

            IEnumerator itor = AnimationLoader.LoadStarShowSceneAnimation(allAgentAniList);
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
                scene = unityLogic.AddCompent(ScenceType.StarShow_Scene);
            }
            return scene;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = null;
            StarShowParam param = new StarShowParam();
            // m_IsShowScene is true on every open made by this switch.
            param.m_IsShowScene = true;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (null != unityLogic)
            {
                itor = unityLogic.ShowUIAsync(UIFlag.ui_starshow, param);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                unityLogic.SetMainUI(UIFlag.ui_starshow);
            }
            else
            {
                // When UnityLogic is null the screen is not opened; the error is logged and the
                // step ends without setting a main UI.
                Debug.LogError("StarShowSceneSwitch.PrepareUIAndData unityLogic can not be null");
            }
        }

        #endregion
    }
}
